// Stand-in for the ad network's SDK wrapper (an ad service, not rebuilt here): it shows no ads and
// only reports each request as one output line; its links are pages on the studio's own site.
using UnityEngine;

public static class AdNetwork
{
	public static void Chartboost_Interstitial_Show ()
	{
		Engine.Report ("ad: interstitial requested");
	}

	public static void Game_Over_Pause_Ads ()
	{
		Engine.Report ("ad: pause ad requested");
	}

	public static string moreAppsLink ()
	{
		return "http://studio.example/more-apps.html";
	}

	public static string rateUsLink ()
	{
		return "http://studio.example/rate.html";
	}
}
