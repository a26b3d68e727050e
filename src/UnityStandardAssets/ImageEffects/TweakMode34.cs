/*
 * Two tuning levels, basic or complex, with fixed values zero and one.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode34
	{
		Basic = 0,
		Complex = 1,
	}
}
