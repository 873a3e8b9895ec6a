/*
 * Drives a main menu: on start it seeds first-run preferences, mirrors the stored sound and music
 * flags onto paired on/off toggle objects, and shows the stored dollar balance. Public handlers
 * switch between the main, settings and quit panels, flip the audio flags in PlayerPrefs, open
 * store pages, load the gameplay scene or quit. The SettingCheck flag, set and cleared by the
 * settings handlers and read in Update, keeps Escape from raising the quit panel while settings
 * are open. Several handlers show an interstitial ad and then request the next one.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {

	public GameObject MusicON;
	public GameObject MusicOFF;
	public GameObject SoundON;
	public GameObject SoundOFF;

	public GameObject MainPanel;
	public GameObject SettingPanel;
	public GameObject QuitPanel;

	public GameObject Sound;
	public GameObject Music;

	public Text DollarsText;

	public GameObject LoadingText;
	bool SettingCheck;

	/// <summary>
	/// Resets the time scale to 1 so that a menu entered with time paused or slowed runs at normal
	/// speed.
	/// </summary>
	void Awake(){
		Time.timeScale=1f;
	}

	void Start () {

		AdmobAd.Instance().LoadInterstitialAd(true);

		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("MainMenu");
		}

		// PlayCount reads 0 when the key is absent, so this block runs on first launch and stores
		// defaults with both audio flags on; setting PlayCount to 1 makes later starts skip it.
		if(PlayerPrefs.GetInt("PlayCount")==0)
		{
			PlayerPrefs.SetInt("BtnSound",1);
			PlayerPrefs.SetInt("BGMusic",1);
			PlayerPrefs.SetInt("Dollars",0);
			PlayerPrefs.SetInt("PlayCount",1);
			PlayerPrefs.SetInt("Task",1);
		}

		// A stored 0 means off: the OFF toggle shows and the Sound object is disabled. Any other
		// value counts as on.
		if(PlayerPrefs.GetInt("BtnSound")==0)
		{
			SoundON.SetActive(false);
			SoundOFF.SetActive(true);
			Sound.SetActive(false);
		}
		else
		{
			SoundOFF.SetActive(false);
			SoundON.SetActive(true);
			Sound.SetActive(true);
		}

		if(PlayerPrefs.GetInt("BGMusic")==0)
		{
			MusicON.SetActive(false);
			MusicOFF.SetActive(true);
			Music.SetActive(false);
		}
		else
		{
			MusicOFF.SetActive(false);
			MusicON.SetActive(true);
			Music.SetActive(true);
		}

		DollarsText.text= PlayerPrefs.GetInt("Dollars").ToString();

		SettingCheck = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GetKey is true on every frame the key is held. This branch only opens the quit panel and
		// never closes it.
		if(Input.GetKey(KeyCode.Escape))
		{
			if(SettingCheck==false)
			{
				MainPanel.SetActive(false);
				SettingPanel.SetActive(false);
				QuitPanel.SetActive(true);
			}
		}
	
	}

	public void Start_GamePlay_Fnc()
	{
		LoadingText.SetActive(true);
		// Loads the gameplay scene by name, so that scene must be in the build settings.
		Application.LoadLevel("City Test scaled");
	}
	
	/// <summary>
	/// Named for the ON button being pressed. It turns music off by storing 0 and swapping in the
	/// OFF button, while MusicOFF_Fnc does the reverse without showing an ad.
	/// </summary>
	public void MusicON_Fnc()
	{
		PlayerPrefs.SetInt("BGMusic",0);
		Music.SetActive(false);
		MusicON.SetActive(false);
		MusicOFF.SetActive(true);

		// Shows the loaded interstitial, then requests another so the next handler has one ready.
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	public void MusicOFF_Fnc()
	{
		PlayerPrefs.SetInt("BGMusic",1);
		Music.SetActive(true);
		MusicOFF.SetActive(false);
		MusicON.SetActive(true);
	}
	
	public void SoundON_Fnc()
	{
		PlayerPrefs.SetInt("BtnSound",0);
		Sound.SetActive(false);
		SoundON.SetActive(false);
		SoundOFF.SetActive(true);

		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	public void SoundOFF_Fnc()
	{
		PlayerPrefs.SetInt("BtnSound",1);
		Sound.SetActive(true);
		SoundOFF.SetActive(false);
		SoundON.SetActive(true);
	}

	/// <summary>
	/// Clearing SettingCheck lets Escape in Update open the quit panel again.
	/// </summary>
	public void BackfromSetting_Fnc()
	{
		SettingCheck = false;
		SettingPanel.SetActive(false);
		MainPanel.SetActive(true);

		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	public void Yes_Fnc()
	{
		Application.Quit();
	}
	
	public void No_Fnc()
	{
		QuitPanel.SetActive(false);
		MainPanel.SetActive(true);

		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);

	}

	public void RateUs_Fnc()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.quaderio.truck.simulator.city.package.delivery.racing&hl=en");
	}

	public void Extreme_Fnc()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.quaderio.extreme.highway.rider.traffic.motobikers&hl=en");
	}

	public void Lone_Fnc()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.quaderio.lone.heavy.gunner.war.survival.kill&hl=en");
	}

	public void Bottle_Fnc()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.quaderio.real.expert.shooting.fun.adventure3d&hl=en");
	}

	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=QUADERIO+-+Top+Action+Games&hl=en");
	}
			
	/// <summary>
	/// Setting SettingCheck stops Escape from opening the quit panel until BackfromSetting_Fnc
	/// clears it.
	/// </summary>
	public void Setting_Fnc()
	{
		SettingCheck = true;
		MainPanel.SetActive(false);
		SettingPanel.SetActive(true);

		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
}
