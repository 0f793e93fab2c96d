/*
 * Checks small scene behaviours one test at a time: the Escape pause with its delay, ads and
 * frozen time; menu buttons that load a level, open a store link or show ads; money kept in
 * PlayerPrefs with a hash check; the stop light and shadow fade; and GUI scaling to the screen.
 * Each test builds components with Add or Make and steps one frame so their setup runs. It then
 * calls their methods or sends OnMouseDown as a tap would. Click steps a frame after the message
 * so next-frame changes such as a level load are visible to the asserts.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GuiTests : SceneTest
{
    static void Click(Component button)
    {
        button.SendMessage("OnMouseDown");
        Host.Step(0.02f);
    }

    [Fact]
    public void EscapePausesAfterAQuarterSecondAndResumes()
    {
        // With Chartboost reporting ads, pausing is expected to show an interstitial at the
        // Default location.
        Chartboost.hasAds = true;
        Paused pause = Add<Paused>("Pause");
        GameObject menu = Make("Menu", pause.transform);
        GUITexture gas = Add<GUITexture>("CarAccelerator"), brake = Add<GUITexture>("CarBrakePedal");
        Host.Step(0.02f);
        Assert.False(menu.activeSelf);
        Host.Press(KeyCode.Escape);
        // At 0.2 s after Escape the menu is still hidden and by 0.3 s it is open, which puts the
        // pause delay between those two times.
        Run(0.2f);
        Assert.False(menu.activeSelf);
        Run(0.1f);
        Assert.True(menu.activeSelf && AudioListener.pause);
        // Pausing disables both on-screen pedals and stops time; the second Escape restores them.
        Assert.False(gas.enabled || brake.enabled);
        Assert.True(Time.timeScale == 0f);
        Assert.Contains("interstitial Default", Chartboost.shown);
        // Resuming needs no delay: one frame after the second Escape everything is running again.
        Host.Press(KeyCode.Escape);
        Host.Step(0.02f);
        Assert.False(menu.activeSelf || AudioListener.pause);
        Assert.True(gas.enabled && brake.enabled && Time.timeScale == 1f);
    }

    [Fact]
    public void GuiButtonsLoadOpenAndShowAds()
    {
        Advertisement.hasAds = true;
        LoadLevel load = Add<LoadLevel>("Play");
        load.levelName = "menu";
        GoGooglePlay store = Add<GoGooglePlay>("Store");
        store.googlePlayLink = "market://x";
        // One object carries both UnityAdis and MoreApps, so a single tap is expected to show one
        // Unity Ads video and a Chartboost moreApps at Default.
        GameObject more = Make("More", null, typeof(UnityAdis), typeof(MoreApps));
        more.GetComponent<UnityAdis>().initUnityAds = true;
        more.GetComponent<UnityAdis>().GameId = "1";
        Host.Step(0.02f);
        Click(store);
        Assert.Equal(new[] { "market://x" }, Host.OpenedUrls);
        Click(more.transform);
        Assert.Equal(1, Advertisement.shown);
        Assert.Contains("moreApps Default", Chartboost.shown);
        // Time and audio are frozen before the tap, so the test can see the load button restore
        // both.
        Time.timeScale = 0f;
        AudioListener.pause = true;
        Click(load);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.True(!AudioListener.pause && Time.timeScale == 1f);
    }

    [Fact]
    public void GuiButtonsWithoutTargetOnlyWarn()
    {
        // Neither button gets a target, because the level name is not assigned and the link is
        // empty, so each tap only logs a warning and nothing loads.
        LoadLevel load = Add<LoadLevel>("Play");
        GoGooglePlay store = Add<GoGooglePlay>("Store");
        store.googlePlayLink = "";
        Host.Step(0.02f);
        Click(load);
        Click(store);
        Assert.Equal("", Application.loadedLevelName);
        // The log must hold exactly these two lines, in tap order.
        Assert.Equal(new[] { "Warning: Level Scene not setup", "Warning: Google Play Link is not define" }, Host.Logs);
    }

    /// <summary>
    /// Saves the amount and a hash of the hashed text under the verify key, so passing text other
    /// than the amount gives a tampered save; one frame lets PlayerMoney load and check them.
    /// </summary>
    static PlayerMoney Purse(int money, string hashed, bool sound)
    {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetString(Utilities.moneyVerifyField, Utilities.Md5Sum(hashed));
        PlayerMoney purse = Add<PlayerMoney>("MAIN");
        purse.withSound = sound;
        Host.Step(0.02f);
        return purse;
    }

    [Fact]
    public void MoneyWithMatchingHashIsKeptAndAddsWithSound()
    {
        // 500 against a hash of "500" passes the check and is kept.
        PlayerMoney purse = Purse(500, "500", true);
        Assert.Equal(500, purse.GetMoney());
        // Subtracting 200 without sound leaves 300 and plays nothing; adding 0 with sound still
        // plays, so the sound does not depend on the amount.
        purse.AddMoney(-200, false);
        Assert.False(purse.GetComponent<AudioSource>().isPlaying);
        purse.AddMoney(0, true);
        Assert.True(purse.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(300, PlayerPrefs.GetInt("money"));
        // python: hashlib.md5(b"300" + randomString), with a byte 0b
        Assert.Equal("7d7ffb5c23e73355263bf864b90b8773", PlayerPrefs.GetString(Utilities.moneyVerifyField));
    }

    [Fact]
    public void TamperedMoneyResetsAndNoSoundWithoutIt()
    {
        // 900 against a hash of "500" fails, so the balance resets to 0 and the stored hash is
        // rewritten for "0".
        PlayerMoney purse = Purse(900, "500", false);
        Assert.Equal(0, purse.GetMoney());
        Assert.Equal(Utilities.Md5Sum("0"), PlayerPrefs.GetString(Utilities.moneyVerifyField));
        purse.AddMoney(5, true);
        // With withSound false no AudioSource is added, even when AddMoney asks for sound.
        Assert.Null(purse.GetComponent<AudioSource>());
    }

    [Fact]
    public void StopLightSwitchesAndShadowFadesAfter12Misses()
    {
        CarLights lights = Add<CarLights>("Car");
        lights.lightOnMaterial = new Material();
        lights.lightOffMaterial = new Material();
        lights.stopLight = Make("Stop", lights.transform, typeof(Renderer));
        Shadow shadow = Make("Shadow", null, typeof(Renderer), typeof(Shadow)).GetComponent<Shadow>();
        // Only layer 8 is cast against, and the ground is put on it 0.8 below the shadow; the 90
        // degree turn about x points the shadow's forward axis straight down.
        shadow.raycastLayers = 1 << 8;
        shadow.transform.rotation = Quaternion.AngleAxis(90f, new Vector3(1f, 0f, 0f));
        GameObject ground = Make("Ground", null, typeof(Collider));
        ground.layer = 8;
        ground.transform.position = new Vector3(0f, -0.8f, 0f);
        Host.Step(0.02f);
        lights.StopMove(true);
        Assert.Same(lights.lightOnMaterial, lights.stopLight.renderer.material);
        lights.StopMove(false);
        Assert.Same(lights.lightOffMaterial, lights.stopLight.renderer.material);
        // Eleven frames (0.22 s) pass without ground, then one frame with ground is expected to
        // reset the miss count.
        ground.SetActive(false);
        Run(0.22f);
        ground.SetActive(true);
        Host.Step(0.02f);
        // Eleven more misses leave the alpha at 160, and the twelfth drops it to 100, so only
        // consecutive misses add up.
        ground.SetActive(false);
        Run(0.22f);
        Assert.Equal(160, ((Color32)shadow.renderer.material.GetColor("_Color")).a);
        Host.Step(0.02f);
        Assert.Equal(100, ((Color32)shadow.renderer.material.GetColor("_Color")).a);
    }

    static Vector2 Scaled(SizeBy by)
    {
        GUIAspectRatioScale s = Add<GUIAspectRatioScale>("Icon");
        s.gameObject.AddComponent<GUITexture>().texture = new Texture2D(200, 100) { name = "icon" };
        s.sizeBy = by;
        s.sizePercent = 20f;
        Host.Step(0.02f);
        // localScale is a fraction of the screen, so multiplying x by 800 and y by 960 gives
        // pixels, rounded so they compare exactly.
        return new Vector2(Mathf.RoundToInt(s.transform.localScale.x * 800), Mathf.RoundToInt(s.transform.localScale.y * 960));
    }

    [Fact]
    public void GuiScalesToTheScreen()
    {
        Screen.SetResolution(800, 960, true);
        GUIText text = Add<GUIText>("Label");
        text.fontSize = 20;
        // No frame is stepped here; the resize runs during the step inside Scaled.
        text.gameObject.AddComponent<GUITextResize>();
        // pixels: 2:1 kept, 20 % of the width (by height too)
        Assert.Equal(new Vector2(160, 80), Scaled(SizeBy.Width));
        // At this resolution the font size is expected to double, from 20 to 40.
        Assert.Equal(40, text.fontSize);
        Assert.Equal(new Vector2(320, 160), Scaled(SizeBy.Height));
    }
}
