// Stand-in for the AdMob plug-in: one shared object that readies one interstitial at a time and shows it on the console.
public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();
	bool ready;

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void LoadInterstitialAd(bool flag)
	{
		ready = true;
	}

	public void ShowInterstitialAd()
	{
		if (ready)
		{
			System.Console.WriteLine("[ad] interstitial");
			ready = false;
		}
	}
}
