/*
 * Checks that rewarded ads pay the garage's free coins into the player's money. One MAIN-tagged
 * object carries both GarageController and PlayerMoney, so the reward lands in the same saved
 * amount and verify hash that PlayerMoney keeps. The test expects successive ShowAdsReward calls
 * to use Chartboost, then Unity Ads, then AdColony, with each completed ad adding 50: 50, 100,
 * then 150.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RewardTests : SceneTest
{
    [Fact]
    public void CompletedRewardedAdsAddFreeCoinsInRotation()
    {
        GameObject main = Make("MAIN", null, typeof(GarageController), typeof(PlayerMoney));
        main.tag = "MAIN";
        GarageController garage = main.GetComponent<GarageController>();
        garage.freeCoinsAmount = 50;
        garage.cars = new GameObject[] { Make("Car0", null, typeof(CarLocked)) };
        garage.carLockedLbl = Make("LockedLabel", null);
        garage.carSelectedLbl = Make("SelectedLabel", null);
        garage.carSelectBtn = Make("SelectButton", null);
        main.GetComponent<PlayerMoney>().withSound = true;
        AdsManager ads = Make("AdsManager", null, typeof(AdsManager)).GetComponent<AdsManager>();
        // Only the Google Play ids are filled, which matches the chosen market.
        ads.market = Market.GooglePlay;
        ads.adcolonyAppId_GP = "app";
        ads.adcolonyZoneV4VC_GP = "zoneV4VC";
        ads.unityadsGameId = "game";
        Host.Step(0.02f);

        // Chartboost has ads but none cached: nothing is shown, and one is cached for later.
        Chartboost.hasAds = true;
        Assert.False(ads.ShowAdsReward());
        Assert.True(Chartboost.hasRewardedVideo(CBLocation.Default));
        Assert.Equal(0, PlayerPrefs.GetInt("money"));

        // The second call finds the cached video and shows it; a frame later 50 coins are saved
        // with a matching hash and the purse's sound plays.
        Assert.True(ads.ShowAdsReward());
        Host.Step(0.02f);
        Assert.Equal(50, PlayerPrefs.GetInt("money"));
        Assert.Equal(Utilities.Md5Sum("50"), PlayerPrefs.GetString(Utilities.moneyVerifyField));
        Assert.True(main.GetComponent<AudioSource>().isPlaying);

        // Unity Ads and then AdColony each serve one call, and AdColony is shown the V4VC zone.
        Advertisement.hasAds = true;
        Assert.True(ads.ShowAdsReward());
        Advertisement.hasAds = false;
        AdColony.hasAds = true;
        Assert.True(ads.ShowAdsReward());
        Assert.Equal(150, PlayerPrefs.GetInt("money"));
        Assert.Equal(new[] { "zoneV4VC" }, AdColony.shown);
        Assert.Equal(1, Advertisement.shown);
    }
}
