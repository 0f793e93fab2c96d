/*
 * Keeps one ad controller alive across scene loads and chooses between AdColony, Unity Ads and
 * Chartboost by market and by a rotating provider order. Start copies the market's AdColony ids
 * into the working fields, sets up the SDKs and starts a cooldown that Update counts down. ShowAds
 * and ShowAdsReward read that cooldown and rotate their order index, so repeated calls try a
 * different network first. Chartboost events, subscribed only while the component is enabled, feed
 * back into the same state: a display restarts the cooldown, repeated main-menu load failures
 * advance the rotation, and a completed rewarded video grants coins. Rewards from all three
 * networks end in RewardUser.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {
	
	/// <summary>
	/// Picks which AdColony id set Start copies; Unity Ads is only initialized and offered when
	/// this is GooglePlay.
	/// </summary>
	public Market market;
	public string bundleVersion;
	
	public string adcolonyAppId_GP;
	public string adcolonyZone_GP;
	public string adcolonyZoneV4VC_GP;
	
	public string adcolonyAppId_Amazon;
	public string adcolonyZone_Amazon;
	public string adcolonyZoneV4VC_Amazon;
	
	public string unityadsGameId;
	public string unityadsZoneV4VC;
	
	public bool adsInMainMenu;
	public bool adsInGarage;
	public bool adsInPreview;
	public bool adsAtPause;
	public bool adsAtMissionEnd;
	public bool adsAtQuit;
	
	/// <summary>
	/// Seconds of cooldown, at startup and after each counted ad, before the gated locations show
	/// another ad.
	/// </summary>
	public float delayBetweenAds;
	
	public bool autoLoadNextScene;
	public string levelName;
	
	public static AdsManager Instance { get; private set; }
	
	/// <summary>
	/// Rotation index 0..2 that decides which provider the MainMenu location tries first;
	/// ResetAdsTimer advances it, and so does every third main-menu Chartboost load failure.
	/// </summary>
	private int curAdsId = 0;
	/// <summary>
	/// Rotation index 0..2 for rewarded ads; it advances on every ShowAdsReward call.
	/// </summary>
	private int curAdsV4VCId = 0;
	
	/// <summary>
	/// Filled in Start from the _GP or _Amazon fields; for any other market they stay null, and
	/// Start then skips AdColony.Configure.
	/// </summary>
	private string adcolonyAppId;
	private string adcolonyZone;
	private string adcolonyZoneV4VC;
	
	//////////////////////////
	
	private bool itsTimeToShowAds = false;
	/// <summary>
	/// Set to delayBetweenAds in Start, so no gated ad appears until that many seconds after
	/// launch.
	/// </summary>
	private float timeToShowAdsDelay = 0f;
	/// <summary>
	/// Chartboost main-menu load failures since the last ResetAdsTimer; it is cleared when it
	/// reaches 3.
	/// </summary>
	private int fail = 0;
	
	//////////////////////////
	
	private void Awake() {
		// A later copy, for example one in a scene that is loaded again, destroys its own object
		// at once, so Instance keeps the first manager, which survives scene loads.
		if (Instance) {
			DestroyImmediate(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}
	}
	
	/// <summary>
	/// Handlers are attached here and removed in OnDisable, so the static Chartboost events do not
	/// call into a disabled manager.
	/// </summary>
	private void OnEnable() {
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}
	
	private void OnDisable() {
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
	}
	
	///////////////////////////
	
	private void Start() {
		// AdColony rewarded results go to OnV4VCResult, which pays out only on success.
		AdColony.OnV4VCResult = OnV4VCResult;
		
		//unity ads init
		if (market == Market.GooglePlay && unityadsGameId != null && !unityadsGameId.Equals(string.Empty)) Advertisement.Initialize (unityadsGameId);
		
		//adcolony init
		switch(market) {
		case Market.GooglePlay:
			adcolonyAppId = adcolonyAppId_GP;
			adcolonyZone = adcolonyZone_GP;
			adcolonyZoneV4VC = adcolonyZoneV4VC_GP;
			break;
		case Market.Amazon:
			adcolonyAppId = adcolonyAppId_Amazon;
			adcolonyZone = adcolonyZone_Amazon;
			adcolonyZoneV4VC = adcolonyZoneV4VC_Amazon;
			break;
		}
		// Both the interstitial zone and the rewarded zone are registered in one call; the call is
		// skipped when the app id is null or empty.
		if (adcolonyAppId != null && !adcolonyAppId.Equals(string.Empty)) AdColony.Configure (bundleVersion, adcolonyAppId, new string[] { adcolonyZone, adcolonyZoneV4VC });
		
		timeToShowAdsDelay = delayBetweenAds;
		
		if (autoLoadNextScene) Application.LoadLevel(levelName);
		
		Chartboost.cacheMoreApps(CBLocation.Default);
	}
	
	private void Update() {
		// The timer runs only while ads are blocked. Time.deltaTime is scaled, so while
		// GameController sets timeScale near zero the cooldown practically stops.
		if (!itsTimeToShowAds) {
			timeToShowAdsDelay -= Time.deltaTime;
			if (timeToShowAdsDelay < 0) {
				itsTimeToShowAds = true;
			}
		}
	}
	////////////////////////////
	
	public void ShowAds(Location loc) {
		// Every location except Quit and MoreGames needs both its flag and an expired cooldown.
		switch(loc) {
		case Location.MainMenu:
			if (adsInMainMenu && itsTimeToShowAds) {
				// Order by curAdsId: 0 tries AdColony, then Unity Ads, then Chartboost; 1 tries
				// Unity Ads first; 2 uses only Chartboost. AdColony and Unity Ads reset the timer
				// here. Chartboost resets it later in didDisplayInterstitial, and only if it
				// actually displays.
				switch(curAdsId) {
				case 0:
					if (AdColony.IsVideoAvailable(adcolonyZone)) {
						AdColony.ShowVideoAd(adcolonyZone);
						ResetAdsTimer();
					} else if (market == Market.GooglePlay && Advertisement.IsReady()) {
						Advertisement.Show ();
						ResetAdsTimer();
					} else {
						Chartboost.showInterstitial(CBLocation.MainMenu); 
					}
					break;
				case 1:
					if (market == Market.GooglePlay && Advertisement.IsReady()) {
						Advertisement.Show ();
						ResetAdsTimer();
					} else if (AdColony.IsVideoAvailable(adcolonyZone)) {
						AdColony.ShowVideoAd(adcolonyZone);
						ResetAdsTimer();
					} else {
						Chartboost.showInterstitial(CBLocation.MainMenu);
					}
					break;
				case 2:
					Chartboost.showInterstitial(CBLocation.MainMenu);
					break;
				}
			}
			break;
		case Location.Garage:
			if (adsInGarage && itsTimeToShowAds) {
				// The cooldown is not reset here; didDisplayInterstitial restarts it on display
				// without advancing curAdsId.
				Chartboost.showInterstitial(CBLocation.Default);
			}
			break;
		case Location.Preview:
			if (adsInPreview && itsTimeToShowAds) {
				Chartboost.showInterstitial(CBLocation.Default);
			}
			break;
		case Location.Pause:
			if (adsAtPause && itsTimeToShowAds) {
				Chartboost.showInterstitial(CBLocation.Default);
			}
			break;
		case Location.MissionEnd:
			if (adsAtMissionEnd && itsTimeToShowAds) {
				Chartboost.showInterstitial(CBLocation.Default);
			}
			break;
		case Location.Quit:
			// The app always exits through the delayed ExitFromApp. On GooglePlay with quit ads
			// on, the delay is 2.1 s and a ready Unity Ads or AdColony video may start first.
			// These shows do not reset the timer.
			if (adsAtQuit) {
				if (market == Market.GooglePlay) {
					if (Advertisement.IsReady() && itsTimeToShowAds) {
						Advertisement.Show ();
					} else if (AdColony.IsVideoAvailable(adcolonyZone) && itsTimeToShowAds) {
						AdColony.ShowVideoAd(adcolonyZone);
					}
					Invoke("ExitFromApp", 2.1f);
				} else {
					Invoke("ExitFromApp", 1.2f);
				}
			} else {
				Invoke("ExitFromApp", 1.2f);
			}
			break;
		case Location.MoreGames:
			// More-apps ignores every flag and the cooldown.
			Chartboost.showMoreApps(CBLocation.Default);
			break;
		}
	}
	
	/// <summary>
	/// Returns whether a rewarded ad was started; the reward itself comes later through RewardUser.
	/// curAdsV4VCId picks the first provider: 0 is AdColony, 1 is Unity Ads, 2 is Chartboost, and
	/// each falls back to the other two. Whenever Chartboost is not the one shown, a Chartboost
	/// rewarded video is cached for a later call. The cooldown is not consulted.
	/// </summary>
	public bool ShowAdsReward() {
		bool showed = false;
		switch(curAdsV4VCId) {
		case 0:
			if (AdColony.IsV4VCAvailable(adcolonyZoneV4VC)) {
				showed = true;
				AdColony.OfferV4VC(true, adcolonyZoneV4VC);
				if (!Chartboost.hasRewardedVideo(CBLocation.Default)) Chartboost.cacheRewardedVideo(CBLocation.Default);
			} else if (market == Market.GooglePlay && UnityAdsHelper.IsReady(unityadsZoneV4VC)) {
				showed = true;
				UnityAdsHelper.ShowAd(unityadsZoneV4VC, RewardUser);
				if (!Chartboost.hasRewardedVideo(CBLocation.Default)) Chartboost.cacheRewardedVideo(CBLocation.Default);
			} else if (Chartboost.hasRewardedVideo(CBLocation.Default)) {
				showed = true;
				Chartboost.showRewardedVideo(CBLocation.Default);
			} else {
				if (!Chartboost.hasRewardedVideo(CBLocation.Default)) Chartboost.cacheRewardedVideo(CBLocation.Default);
				showed = false;
			}
			break;
		case 1:
			if (market == Market.GooglePlay && UnityAdsHelper.IsReady(unityadsZoneV4VC)) {
				showed = true;
				UnityAdsHelper.ShowAd(unityadsZoneV4VC, RewardUser);
				if (!Chartboost.hasRewardedVideo(CBLocation.Default)) Chartboost.cacheRewardedVideo(CBLocation.Default);
			} else if (AdColony.IsV4VCAvailable(adcolonyZoneV4VC)) {
				showed = true;
				AdColony.OfferV4VC(true, adcolonyZoneV4VC);
				if (!Chartboost.hasRewardedVideo(CBLocation.Default)) Chartboost.cacheRewardedVideo(CBLocation.Default);
			} else if (Chartboost.hasRewardedVideo(CBLocation.Default)) {
				showed = true;
				Chartboost.showRewardedVideo(CBLocation.Default);
			} else {
				if (!Chartboost.hasRewardedVideo(CBLocation.Default)) Chartboost.cacheRewardedVideo(CBLocation.Default);
				showed = false;
			}
			break;
		case 2:
			if (Chartboost.hasRewardedVideo(CBLocation.Default)) {
				showed = true;
				Chartboost.showRewardedVideo(CBLocation.Default);
			} else if (market == Market.GooglePlay && UnityAdsHelper.IsReady(unityadsZoneV4VC)) {
				showed = true;
				UnityAdsHelper.ShowAd(unityadsZoneV4VC, RewardUser);
				if (!Chartboost.hasRewardedVideo(CBLocation.Default)) Chartboost.cacheRewardedVideo(CBLocation.Default);
			} else if (AdColony.IsV4VCAvailable(adcolonyZoneV4VC)) {
				showed = true;
				AdColony.OfferV4VC(true, adcolonyZoneV4VC);
				if (!Chartboost.hasRewardedVideo(CBLocation.Default)) Chartboost.cacheRewardedVideo(CBLocation.Default);
			} else {
				if (!Chartboost.hasRewardedVideo(CBLocation.Default)) Chartboost.cacheRewardedVideo(CBLocation.Default);
				showed = false;
			}
			break;
		}
		
		// The index advances even when nothing was shown, so calls cycle 0,1,2,0 whatever the
		// outcome.
		curAdsV4VCId++;
		if (curAdsV4VCId == 3) curAdsV4VCId = 0;
		
		return showed;
	}
	
	private void RewardUser() {
		// Needs an active object tagged MAIN with a GarageController in the scene that is loaded
		// when the ad callback fires.
		GameObject.FindGameObjectWithTag("MAIN").GetComponent<GarageController>().FreeCoinsReward();
	}
	
	////////////////////////////
	
	private void OnV4VCResult(bool success, string name, int amount) {
		// The name and amount are ignored; the payout is always GarageController's
		// freeCoinsAmount.
		if (success) {
			RewardUser();
		}
	}
	
	// Called when an interstitial has been closed.
	private void didCloseInterstitial(CBLocation location) {
		// Passing false releases the preview loader's wait.
		WaitAds(false);
	}
	
	// Called when an interstitial has been displayed.
	private void didDisplayInterstitial(CBLocation location) {
		// A main-menu display also advances the rotation and clears fail through ResetAdsTimer;
		// any other location only restarts the cooldown.
		WaitAds(true);
		if (location == CBLocation.MainMenu) {
			ResetAdsTimer();
		} else {
			itsTimeToShowAds = false;
			timeToShowAdsDelay = delayBetweenAds;
		}
	}
	
	// Called when the user has tapped on an interstitial.
	private void didClickInterstitial(CBLocation location) {
		WaitAds(false);
	}
	
	private void didCompleteRewardedVideo(CBLocation location, int reward) {
		RewardUser();
	}
	
	// Called when an interstitial has failed to come back from the server
	private void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
		// Only main-menu failures count. The third one moves to the next provider order; for
		// example, curAdsId 2 (Chartboost only) failing three times wraps to 0, which tries
		// AdColony first.
		if (location == CBLocation.MainMenu) {
			fail++;
			if (fail == 3) {
				fail = 0;
				curAdsId++;
				if (curAdsId == 3) curAdsId = 0;
			}
		}
	}
	
	///////////////////////////
	
	private void WaitAds(bool wait) {
		// GameObject.Find returns null when no object has that name, and then nothing is
		// forwarded.
		GameObject previewSceneController = null;
		try {
			previewSceneController = GameObject.Find("PreviewSceneController");
		} catch {
		}
		if (previewSceneController) previewSceneController.GetComponent<LevelLoader>().WaitAds(wait);
	}
	
	private void ExitFromApp() {
		Application.Quit();
	}
	
	/// <summary>
	/// Called after an AdColony or Unity Ads show and a main-menu Chartboost display: it moves to
	/// the next provider order, restarts the cooldown and clears the failure count.
	/// </summary>
	private void ResetAdsTimer() {
		//get next ads
		curAdsId++;
		if (curAdsId == 3) curAdsId = 0;
		//cooldown ads
		itsTimeToShowAds = false;
		timeToShowAdsDelay = delayBetweenAds;
		fail = 0;
	}
	
}
