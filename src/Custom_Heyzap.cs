/*
 * Starts the Heyzap SDK in Start, registers display listeners for interstitial, video and banner
 * ads, and pre-fetches the first two. Each listener turns Heyzap's state strings into GameLogic
 * calls. An interstitial that hides is fetched again before GameLogic hears it finished, and a
 * video's incentive result decides between reward and stop. The singleton is made on first use if
 * none exists and survives scene loads, and the public methods let GameLogic and the buttons
 * check, fetch, show or hide ads.
 */
using UnityEngine;
using Heyzap;

/// <summary>
/// Starts the ad network, fetches the ads and hands every ad event on to GameLogic.
/// </summary>
public class Custom_Heyzap : MonoBehaviour {

	/// <summary>
	/// Set true by the banner's first "loaded" state. Nothing in this class sets it back to false.
	/// </summary>
	public static bool isBannerLoaded;

	static Custom_Heyzap m_instance; //singleton
	public static Custom_Heyzap instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new GameObject("Custom_Heyzap").AddComponent<Custom_Heyzap>();
			}

			return m_instance;
		}
	}

	void Awake()
	{
		// if there isn't a instance, set it to this
		if(m_instance == null)
		{
			m_instance = this;
		}
		// if there is one already, make sure it isn't this
		else if(m_instance != this)
		{
			Destroy(gameObject);
		}

		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		// Heyzap is started before the listeners are set, and the fetches come after the
		// listeners, so each ad unit has its listener in place before any ad is fetched.
		HeyzapAds.Start();

		HZAdUnit.Interstitial.SetDisplayListener(InterstitialListener);
		HZAdUnit.Video.SetDisplayListener(VideoListener);
		HZAdUnit.Banner.SetDisplayListener(BannerListener);

		HZAdUnit.Interstitial.Fetch();
		HZAdUnit.Video.Fetch();
	}

	void InterstitialListener(string adState, string adTag)
	{
		if (adState == "show") {
			GameLogic._instance.Heyzap_Showing_Interstital();
		} else if (adState == "hide") {
			HZAdUnit.Interstitial.Fetch();	//Re cache..
			GameLogic._instance.Delay_show_InterstitialFinished();
		}
	}

	void VideoListener(string adState, string adTag)
	{
		if (adState == "show") {
			GameLogic._instance.HeyZap_VideoStarted();
		} else if (adState == "incentivized_result_complete") {
			GameLogic._instance.HeyZap_GiveReward();
		} else if (adState == "incentivized_result_incomplete") {
			GameLogic._instance.HeyZap_VideoStopped();
		} else if (adState == "audio_starting") {
			GameLogic._instance.HeyZap_AudioStarted();
		} else if (adState == "audio_finished") {
			GameLogic._instance.HeyZap_AudioFinished();
		}
	}

	void BannerListener(string adState, string adTag)
	{
		// State strings other than "loaded" are ignored for the banner.
		if (adState == "loaded") {
			isBannerLoaded = true;
		}
	}

	public bool isHeyZapInterstitalAvaialble()
	{
		return HZAdUnit.Interstitial.IsAvailable();
	}

	public void ShowHeyZapInterstital()
	{
		HZAdUnit.Interstitial.Show();
	}

	public bool isHeyZapRewardedVideoAvaialble()
	{
		return HZAdUnit.Video.IsAvailable();
	}

	public void fetchHeyZapRewardedVideo()
	{
		HZAdUnit.Video.Fetch();
	}

	//The rewarded video button..
	public void ShowHeyZapRewardedVideo()
	{
		HZAdUnit.Video.Show();
	}

	public void ShowHeyZapBanner()
	{
		HZAdUnit.Banner.Show();
	}

	public void HideHeyZapBanner()
	{
		HZAdUnit.Banner.Hide();
	}
}
