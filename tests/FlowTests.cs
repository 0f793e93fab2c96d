/*
 * Drives the game's start-up, logo, menu, level-select and preview scripts, and the ads shown
 * through them, over simulated frames. Each test builds its objects with Add and Make, then moves
 * time on with Host.Step for one 0.02 s frame or Run for a longer span. It then checks the static
 * state the stubs record: Application.loadedLevelName, the shown lists of AdColony, Advertisement
 * and Chartboost, Host.OpenedUrls, Host.Logs and Host.HasQuit. The assertions expect that state to
 * start each test empty, so a check such as Assert.Empty(Chartboost.shown) counts only what this
 * test caused. Ads and Menu build the two scripts most tests share and step one frame, so their
 * start-up code has already run before the test acts.
 */
using System;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// Start-up, logo, menus, level select, previews and the ads through them.
public class FlowTests : SceneTest
{
    static void Loads(string level)
    {
        // The tests pass "" to check that no level has been loaded yet.
        Assert.Equal(level, Application.loadedLevelName);
    }

    // The start scene's AdsManager, every placement on, after one frame.
    static AdsManager Ads(Market market = Market.GooglePlay, float delay = 0f, string next = null)
    {
        AdsManager a = Add<AdsManager>("AdsManager");
        a.market = market;
        a.adcolonyAppId_GP = "gp";
        a.adcolonyZone_GP = "zgp";
        a.adcolonyAppId_Amazon = "am";
        a.adcolonyZone_Amazon = "zam";
        a.unityadsGameId = "u";
        a.adsInMainMenu = a.adsInGarage = a.adsInPreview = a.adsAtPause = a.adsAtMissionEnd = a.adsAtQuit = true;
        a.delayBetweenAds = delay;
        // The automatic load is on only when a next level is given, so by default the manager's
        // first frame loads nothing.
        a.autoLoadNextScene = next != null;
        a.levelName = next;
        // One frame lets the manager set up its networks, and load the next level if one was
        // given, before the caller asks for ads.
        Host.Step(0.02f);
        return a;
    }

    static MainMenuController Menu(string link)
    {
        MainMenuController m = Add<MainMenuController>("MainMenu");
        m.menuGuiElements = new[] { Make("Buttons", null) };
        m.loadingGuiElements = new[] { Make("Loading", null) };
        // The loading group starts hidden so that a button click can be seen to swap it in for the
        // menu group.
        m.loadingGuiElements[0].SetActive(false);
        m.playLevel = "selectLevel";
        m.freeRideLevel = "freeRide";
        m.garageLevel = "garage";
        m.exitLevel = "exit";
        // All three links share one value, so a test either gives every link or leaves them all
        // empty.
        m.bundleIdentifier = m.vkLink = m.fbLink = link;
        Host.Step(0.02f);
        return m;
    }

    [Fact]
    public void StartUpLoadsTheMenuAtTheFirstCheckOnceBothAdObjectsAreReady()
    {
        Add<InitSceneController>("Init");
        Add<UnityAdis>("UnityAdis").initUnityAds = true;
        Add<AdcolonyAdis>("AdcolonyAdis");
        // At 0.96 s nothing has loaded; by 1.16 s the menu has, because both ad objects exist and
        // no longer wait is needed.
        Run(0.96f);
        Loads("");
        Run(0.2f);
        Loads("menu");
    }

    [Fact]
    public void StartUpWithAnAdObjectMissingWarnsAndLoadsTheMenuAfterTheWait()
    {
        Add<InitSceneController>("Init").waitForAds = 3f;
        Add<UnityAdis>("UnityAdis").initUnityAds = true;
        // With AdcolonyAdis absent the full 3 s wait runs: nothing at 2.9 s, then the menu and the
        // warning by 3.1 s.
        Run(2.9f);
        Loads("");
        Run(0.2f);
        Loads("menu");
        Assert.Contains("Warning: Some of Ads fail on load", Host.Logs);
    }

    [Fact]
    public void LogoFadesInThenOutAndLoadsTheNextScene()
    {
        ScreenFader f = Make("Fader", null, typeof(Image), typeof(ScreenFader)).GetComponent<ScreenFader>();
        f.showLogoDelay = 4f;
        f.nextLevelName = "menu";
        Image image = f.GetComponent<Image>();
        Host.Step(0.02f);
        // Timeline for a 4 s delay: nearly transparent after the first frame, fully opaque at 3.92
        // s with nothing loaded, then faded out with "menu" loaded by 7.12 s.
        Assert.True(image.color.a < 0.1f);
        Run(3.9f);
        Assert.True(image.color.a > 0.99f);
        Loads("");
        Run(3.2f);
        Assert.True(image.color.a <= 0.01f);
        Loads("menu");
    }

    [Fact]
    public void LogoWithAnEmptyNextNameLoadsNothing()
    {
        ScreenFader f = Make("Fader", null, typeof(Image), typeof(ScreenFader)).GetComponent<ScreenFader>();
        f.showLogoDelay = 1f;
        // An empty next name lets the fade finish but loads nothing.
        f.nextLevelName = "";
        Run(5f);
        Assert.True(f.GetComponent<Image>().color.a <= 0.01f);
        // The fader object itself must survive; its bool conversion is false once it is destroyed.
        Assert.True(f);
    }

    [Fact]
    public void AdsManagerSetsUpTheNetworksLoadsOnAndStaysAlone()
    {
        // These flags make the stub networks report ads as ready.
        AdColony.hasAds = Advertisement.hasAds = Chartboost.hasAds = true;
        AdsManager ads = Ads(next: "logo");
        Loads("logo");
        Assert.True(AdColony.IsVideoAvailable("zgp"));
        Assert.True(Advertisement.IsReady());
        // A second manager's bool is false, meaning it was destroyed, and Instance still points at
        // the first.
        Assert.False(Ads());
        Assert.Same(ads, AdsManager.Instance);
        Loads("logo");
        // Each placement runs after one frame: one AdColony video in the Google Play zone and one
        // default Chartboost interstitial.
        Add<AdsRunAtStart>("MenuAds").loc = Location.MainMenu;
        Add<GameAds>("GameAds");
        Host.Step(0.02f);
        Assert.Equal(new[] { "zgp" }, AdColony.shown);
        Assert.Equal(new[] { "interstitial Default" }, Chartboost.shown);
    }

    [Fact]
    public void PlacementsNeedTheirFlagAndTheDelayBetweenAds()
    {
        Chartboost.hasAds = true;
        AdsManager ads = Ads(delay: 1f);
        ads.adsAtPause = ads.adsInPreview = false;
        // With a 1 s delay, a garage ad requested in the first frames is held back.
        ads.ShowAds(Location.Garage);
        Assert.Empty(Chartboost.shown);
        Run(1.1f);
        // Only Garage shows here. Pause and Preview have their flags off, and MissionEnd comes one
        // frame after Garage, still inside the 1 s delay.
        foreach (Location loc in new[] { Location.Pause, Location.Preview, Location.Garage, Location.MissionEnd })
        {
            ads.ShowAds(loc);
            Host.Step(0.02f);
        }
        Assert.Single(Chartboost.shown);
        Run(1.1f);
        // After another 1.1 s the delay has passed, so MissionEnd shows the second interstitial.
        ads.ShowAds(Location.MissionEnd);
        Assert.Equal(2, Chartboost.shown.Count);
    }

    [Fact]
    public void MainMenuAdsRotateAfterEachShownAdAndAfterThreeFailedChartboostLoads()
    {
        AdColony.hasAds = Advertisement.hasAds = Chartboost.hasAds = true;
        AdsManager ads = Ads();
        // Four main-menu calls spread over three networks, with AdColony coming round twice, so
        // the turn moves on after each shown ad.
        for (int i = 0; i < 4; i++, Host.Step(0.02f)) ads.ShowAds(Location.MainMenu);
        Assert.Equal(new[] { "zgp", "zgp" }, AdColony.shown);
        Assert.Equal(1, Advertisement.shown);
        Assert.Single(Chartboost.shown);
        AdColony.hasAds = Advertisement.hasAds = Chartboost.hasAds = false;
        // Three calls with nothing ready show nothing.
        for (int i = 0; i < 3; i++, Host.Step(0.02f)) ads.ShowAds(Location.MainMenu);
        AdColony.hasAds = Advertisement.hasAds = Chartboost.hasAds = true;
        // The next call goes to Chartboost rather than Unity Ads: Unity Ads stays at one and
        // Chartboost reaches two.
        ads.ShowAds(Location.MainMenu);
        Assert.Equal(1, Advertisement.shown);
        Assert.Equal(2, Chartboost.shown.Count);
    }

    [Fact]
    public void QuitShowsAnAdAndQuitsAfter2Point1SecondsOr1Point2WithoutAdsAtQuit()
    {
        Advertisement.hasAds = true;
        AdsManager ads = Ads();
        ads.ShowAds(Location.Quit);
        Assert.Equal(1, Advertisement.shown);
        // With adsAtQuit on, the ad shows at once and the quit comes between 2.0 and 2.2 s after
        // the call.
        Run(2f);
        Assert.False(Host.HasQuit);
        Run(0.2f);
        Assert.True(Host.HasQuit);
        // HasQuit is cleared so that the second quit is measured on its own.
        Host.HasQuit = false;
        ads.adsAtQuit = false;
        ads.ShowAds(Location.Quit);
        // Without adsAtQuit, the quit comes between 1.1 and 1.3 s and no further ad is shown.
        Run(1.1f);
        Assert.False(Host.HasQuit);
        Run(0.2f);
        Assert.True(Host.HasQuit);
        Assert.Equal(1, Advertisement.shown);
    }

    [Fact]
    public void AmazonUsesItsAdColonyIdsHasNoUnityAdsAndQuitsSooner()
    {
        AdColony.hasAds = Advertisement.hasAds = true;
        AdsManager ads = Ads(Market.Amazon);
        // On Amazon, Unity Ads is not set up even though ads are ready, and the Google Play zone
        // is not loaded.
        Assert.False(Advertisement.IsReady());
        Assert.False(AdColony.IsVideoAvailable("zgp"));
        ads.ShowAds(Location.MainMenu);
        Assert.Equal(new[] { "zam" }, AdColony.shown);
        ads.ShowAds(Location.Quit);
        // The quit comes within 1.3 s even though adsAtQuit is on.
        Run(1.3f);
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void PreviewLoaderIsHeldByTheInterstitialAndLoadsTheSavedLevelOnItsClose()
    {
        Chartboost.hasAds = true;
        Ads();
        PlayerPrefs.SetString("playerLevel", "level2");
        LevelLoader loader = Add<LevelLoader>("PreviewSceneController");
        loader.readLevelFromPrefs = true;
        loader.levelName = "level1";
        Add<AdsRunAtStart>("PreviewAds").loc = Location.Preview;
        // Six seconds passes the loader's 5 s fallback seen in the next test, yet nothing loads
        // while the interstitial is open.
        Run(6f);
        Loads("");
        // Closing the interstitial loads the saved "level2" rather than levelName "level1".
        Chartboost.CloseInterstitial();
        Host.Step(0.02f);
        Loads("level2");
    }

    [Fact]
    public void PreviewLoaderWithoutAnAdLoadsItsOwnNameAfterFiveSeconds()
    {
        PlayerPrefs.SetString("playerLevel", "level2");
        Add<LevelLoader>("PreviewSceneController").levelName = "level1";
        // Without readLevelFromPrefs, the saved level2 is ignored and level1 loads between 4.9 and
        // 5.1 s.
        Run(4.9f);
        Loads("");
        Run(0.2f);
        Loads("level1");
    }

    [Fact]
    public void OldPreviewLabelsTheSavedLevelAndLoadsItAfterTheInterstitial()
    {
        Chartboost.hasAds = true;
        PlayerPrefs.SetInt("playerLevel", 1);
        GUIText label = Add<GUIText>("LevelLabel");
        Add<GUIText>("LoadingLabel");
        PreviewSceneController p = Add<PreviewSceneController>("Preview");
        p.levels = new[] { "l1", "l2", "l3" };
        p.waitForAds = 2f;
        Run(3f);
        // Saved index 1 picks "l2" from levels, and the label shows it counted from one as "LEVEL
        // 2".
        Assert.Equal("LEVEL 2", label.text);
        Assert.Single(Chartboost.shown);
        Loads("");
        Chartboost.CloseInterstitial();
        // After the close, the load comes between 1.9 and 2.1 s later.
        Run(1.9f);
        Loads("");
        Run(0.2f);
        Loads("l2");
    }

    [Fact]
    public void OldPreviewAtTheLastEntrySaysComingSoonAndStepsTheSavedLevelBack()
    {
        PlayerPrefs.SetInt("playerLevel", 2);
        GUIText loading = Add<GUIText>("LoadingLabel");
        Add<PreviewSceneController>("Preview").levels = new[] { "l1", "l2", "soon" };
        // Saved index 2 is the last entry. The loading label then says coming soon, the saved
        // index drops to 1, and "soon" itself still loads.
        Run(5.1f);
        Assert.Equal("Coming Soon ...", loading.text);
        Assert.Equal(1, PlayerPrefs.GetInt("playerLevel"));
        Loads("soon");
    }

    [Fact]
    public void MainMenuButtonsLoadOpenAndShowMoreGames()
    {
        Ads();
        MainMenuController m = Menu("x");
        // With an AdsManager present, More shows a Chartboost more-apps screen. Rate, VK and FB
        // open links.
        m.OnBtnMore();
        m.OnBtnRate();
        m.OnBtnVk();
        m.OnBtnFb();
        Assert.Equal(new[] { "moreApps Default" }, Chartboost.shown);
        // Rate builds the Play Store address from the bundle identifier; VK and FB open their
        // links as given.
        Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=x", "x", "x" }, Host.OpenedUrls);
        m.OnBtnGarage();
        // The garage click swaps the groups at once, and the load follows one frame later.
        Assert.False(m.menuGuiElements[0].activeSelf);
        Assert.True(m.loadingGuiElements[0].activeSelf);
        Host.Step(0.02f);
        Loads("garage");
        foreach ((Action<MainMenuController> click, string level) in new (Action<MainMenuController>, string)[] { (c => c.OnBtnPlay(), "selectLevel"), (c => c.OnBtnFreeRide(), "freeRide"), (c => c.OnBtnExit(), "exit") })
        {
            // Each remaining button gets a fresh menu, and its level is loaded one frame after the
            // click.
            click(Menu(""));
            Host.Step(0.02f);
            Loads(level);
        }
    }

    [Fact]
    public void MainMenuWithEmptyLinksOnlyLogsAndWithoutAdsManagerShowsNothing()
    {
        MainMenuController m = Menu("");
        m.OnBtnMore();
        m.OnBtnRate();
        m.OnBtnVk();
        m.OnBtnFb();
        Assert.Empty(Host.OpenedUrls);
        Assert.Empty(Chartboost.shown);
        // Only Rate, VK and FB log, one line each; More with no AdsManager neither shows nor logs
        // anything.
        Assert.Equal(new[] { "Log: Google Play Game Link not defined", "Log: VK Link not defined", "Log: FB Link not defined" }, Host.Logs);
    }

    [Fact]
    public void LevelSelectOpensTheFirstAndSavedLevelsAndLoadsThePick()
    {
        // Only level b has an unlock key saved, with the value 0. Level c has none.
        PlayerPrefs.SetInt("level_b_unlocked", 0);
        SelectLevel s = Add<SelectLevel>("SelectLevel");
        s.loadingLbl = Make("Loading", null);
        s.level = new[] { "a", "b", "c" }.Select(n => new SelectLevel.LevelsDefs { name = n, btn = Make(n, null, typeof(Button)), locker = Make(n + "Lock", null) }).ToArray();
        Host.Step(0.02f);
        Assert.False(s.loadingLbl.activeSelf);
        // Level a, the first, and level b, whose key exists, are open; c stays locked with its
        // locker shown.
        Assert.Equal(new[] { true, true, false }, s.level.Select(l => l.btn.GetComponent<Button>().interactable));
        Assert.Equal(new[] { false, false, true }, s.level.Select(l => l.locker.activeSelf));
        s.OnBtnLevel(1);
        // Picking index 1 hides every level button and shows the loading label. Level b loads on
        // the next frame.
        Assert.All(s.level, l => Assert.False(l.btn.activeSelf));
        Assert.True(s.loadingLbl.activeSelf);
        Host.Step(0.02f);
        Loads("b");
    }

    [Fact]
    public void UnityAdsObjectShowsAtStartAndQuitsASecondLater()
    {
        Advertisement.hasAds = true;
        UnityAdis u = Add<UnityAdis>("UnityAdis");
        u.initUnityAds = u.showAdsImmediately = u.exitFromGameAfterShow = true;
        u.GameId = "g";
        Host.Step(0.02f);
        Assert.Equal(1, Advertisement.shown);
        // The ad shows on the first frame, and the quit comes between 0.92 and 1.12 s.
        Run(0.9f);
        Assert.False(Host.HasQuit);
        Run(0.2f);
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void UnityAdsObjectShowsWithoutQuittingOrQuitsAtOnceWithNoAdReady()
    {
        UnityAdis u = Add<UnityAdis>("UnityAdis");
        u.initUnityAds = true;
        u.GameId = "g";
        // The first frame runs with no ad ready; readiness is switched on only afterwards, for the
        // manual show.
        Host.Step(0.02f);
        Advertisement.hasAds = true;
        u.ShowUnityAdis();
        Run(2f);
        Assert.Equal(1, Advertisement.shown);
        Assert.False(Host.HasQuit);
        Advertisement.hasAds = false;
        u.exitFromGameAfterShow = true;
        // With no ad ready and exit on, the same call quits at once.
        u.ShowUnityAdis();
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void GlobalObjectOutlivesLoadsAndALaterOneIsDestroyed()
    {
        GlobalObject first = Add<GlobalObject>("Global");
        Host.Step(0.02f);
        // The first object's frame runs before the load, so it is marked to survive the load.
        Application.LoadLevel("menu");
        Host.Step(0.02f);
        GlobalObject later = Add<GlobalObject>("Global");
        // The object added after the load is destroyed within its first frame, and Instance stays
        // with the first.
        Host.Step(0.02f);
        Assert.True(first);
        Assert.False(later);
        Assert.Same(first, GlobalObject.Instance);
    }
}
