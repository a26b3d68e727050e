// Stand-in for the ad network's SDK, compiled into the game: the pause menu asks it for an
// interstitial ad, and it shows none.
public static class AdMediator
{
	public static void showInterstitial()
	{
	}
}
