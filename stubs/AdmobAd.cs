// Stand-in for the AdMob ad plug-in, which cannot run here: it shows no ad and only says that
// one was asked for.
using System;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd ();

	public static AdmobAd Instance ()
	{
		return instance;
	}

	public void LoadInterstitialAd (bool show)
	{
		Console.WriteLine ("AdmobAd: an interstitial ad was asked for");
	}
}
