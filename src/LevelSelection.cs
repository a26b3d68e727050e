using UnityEngine;

/// <summary>
/// The level wheel of the menu. flag is true while a level's marker (col) is enlarged under the
/// pointer.
/// </summary>
public class LevelSelection : MonoBehaviour
{
	public static bool flag;
}
