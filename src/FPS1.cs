using UnityEngine;

/// <summary>
/// The gun model in hand. Its aim animation calls AimMoment as an animation event, which tells
/// SniperControl through AimEvent that the scope has come up or gone down.
/// </summary>
public class FPS1 : MonoBehaviour
{
	public delegate void Aim();
	public static event Aim AimEvent;

	public Animator anim;

	void Awake()
	{
		anim = GetComponent<Animator>();
	}

	public void AimMoment()
	{
		if (AimEvent != null)
			AimEvent();
	}
}
