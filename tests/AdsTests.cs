/*
 * Checks how the demo scene's advertising code drives the ad service, read through static state on
 * Advertisement: shown lists the placements put on screen, notReady makes placements unavailable,
 * and viewerResult decides how a viewing ends. Debug.messages holds what was logged. Each test
 * gets a freshly built scene from SceneTest and sets outside state either before or after the
 * first Host.Frame, as the case needs. It then advances time with Host.Frame or DemoScene.Play.
 * Rewards are seen through AdvertiseService.Instance.OnRewardRecieved and through the saved keys,
 * inventory counts and player state they change.
 */
using System.Collections.Generic;
using Advertise;
using GameItems;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AdsTests : SceneTest
{
    [Fact]
    public void Start_InitialisesTheServiceWithTheGameIdAndTestModeOff()
    {
        Host.Frame();

        // The whole log line is matched, so changing its wording or the configured game id breaks
        // this test.
        Assert.Contains("Advertisement initialized True for YOUR_GAME_ID", Debug.messages);
        Assert.False(Advertisement.testMode);
    }

    [Fact]
    public void SkippableAds_AreShownOnlyWhenReadyAndAdRemovalIsNotBought()
    {
        Host.Frame();
        var button = DemoScene.adButton.GetComponent<AdButton>();
        // Drops any ad shown during the first frame so that only the calls below are counted.
        Advertisement.shown.Clear();

        // There are three attempts: one with nothing blocking, one with ad removal bought, and one
        // with the placement not ready. Only the first may add to shown, and it uses the
        // rewardedVideo placement.
        button.ShowSkipableAds();
        UM_InAppPurchaseManager.Client.SetPurchasedForTest("disable_ads", true);
        button.ShowSkipableAds();
        UM_InAppPurchaseManager.Client.SetPurchasedForTest("disable_ads", false);
        Advertisement.notReady.Add("rewardedVideo");
        button.ShowSkipableAds();
        Advertisement.notReady.Clear();
        // One more frame with the placement ready again checks that the blocked calls were not
        // kept and shown later.
        Host.Frame();

        Assert.Equal(new[] { "rewardedVideo" }, Advertisement.shown);
    }

    [Theory]
    [InlineData("balance.json", true)]
    [InlineData("missing.json", false)]
    public void Verify_LoadsTheBalanceAndTheMainMenuAdIsShownEitherWay(string file, bool loaded)
    {
        var results = new List<bool>();
        // Kept in a variable so the same delegate can be removed from the static event, since a
        // handler left attached would keep recording in later tests.
        System.Action<bool> record = results.Add;
        Verify.OnJsonLoaded += record;
        // Set before the first frame, because the load result is expected once that frame has run.
        Object.FindObjectOfType<Verify>().Set("balanceFile", file);

        Host.Frame();
        Verify.OnJsonLoaded -= record;

        Assert.Equal(new[] { loaded }, results);
        // The main menu ad is expected exactly once, whether or not the balance file loaded.
        Assert.Equal(new[] { "mainMenu" }, Advertisement.shown);
        if (loaded) Assert.Equal(15, BalanceManager.GetItemData(AllItems.MakeshiftWoodenArrows).damageScores);
    }

    [Fact]
    public void PauseAd_IsShownWhenTheAppComesBackOnly()
    {
        Host.Frame();
        Advertisement.shown.Clear();

        // Pausing shows nothing, and only the return with false shows the pause ad.
        DemoScene.ads.SendMessage("OnApplicationPause", true);
        Assert.Empty(Advertisement.shown);
        DemoScene.ads.SendMessage("OnApplicationPause", false);
        Assert.Equal(new[] { "pause" }, Advertisement.shown);
    }

    [Fact]
    public void RewardedVideo_WatchedToTheEnd_PaysEachRewardThenRaisesTheEvent()
    {
        // The position at the first frame is where PLAYER_RESPAWN is expected to put the player
        // back. The player is moved elsewhere afterwards, and x is checked for 1 at the end.
        DemoScene.player.transform.position = new Vector3(1, 0, 1);
        Host.Frame();
        var button = DemoScene.adButton.GetComponent<AdButton>();
        var received = new List<RewardType>();
        AdvertiseService.Instance.OnRewardRecieved += received.Add;
        PlayerStats.instance.health = 10;
        CraftManager.instance.StartCraft();
        DemoScene.player.transform.position = new Vector3(7, 0, 7);

        // Seven ids are tried but six events are expected. One id raises no event and logs Null
        // Reward instead, and PET_FOX raises its event even though Pet delegate not exist is
        // logged.
        for (int id = 0; id <= 6; id++)
        {
            button.ShowRewarded(id);
            if ((RewardType)id != RewardType.HEAL_UP) continue;
            Assert.Equal(100, PlayerStats.instance.health);
            // Health goes back to 10 after the heal is checked, so the final 100 must come from a
            // reward later in the loop.
            PlayerStats.instance.health = 10;
        }

        Assert.Equal(new[] { RewardType.ADD_GOLD, RewardType.HEAL_UP, RewardType.SKIP_CRAFT, RewardType.ADD_RESOURCES, RewardType.PLAYER_RESPAWN, RewardType.PET_FOX }, received);
        Assert.Equal(5, PlayerPrefs.GetInt(Wallet.GOLD_KEY));
        Assert.Equal(100, PlayerStats.instance.health);
        Assert.Equal(5, Count(AllItems.MakeshiftWoodenArrows));
        Assert.Equal(2, Count(1));
        Assert.True(DemoScene.banner.activeSelf);
        Assert.Equal(1, DemoScene.player.transform.position.x);
        Assert.True(PlayerPrefs.HasKey(SaveController.GAME_OVER_KEY));
        Assert.Equal(0, PlayerPrefs.GetInt(SaveController.GAME_OVER_KEY));
        Assert.Contains("Null Reward", Debug.messages);
        Assert.Contains("Pet delegate not exist", Debug.messages);
    }

    [Theory]
    [InlineData(ShowResult.Skipped, true)]
    [InlineData(ShowResult.Failed, true)]
    [InlineData(ShowResult.Finished, false)]
    public void RewardedVideo_NotWatchedOrNotReady_PaysNothing(ShowResult result, bool ready)
    {
        // The cases are a skipped viewing and a failed viewing with the placement ready, and a
        // finished viewing with it not ready. None of them may pay gold, raise the event or log
        // AddGold.
        Host.Frame();
        var received = new List<RewardType>();
        AdvertiseService.Instance.OnRewardRecieved += received.Add;
        Advertisement.viewerResult = result;
        if (!ready) Advertisement.notReady.Add("rewardedVideo");

        DemoScene.adButton.GetComponent<AdButton>().ShowRewarded((int)RewardType.ADD_GOLD);

        Assert.Empty(received);
        Assert.Equal(0, PlayerPrefs.GetInt(Wallet.GOLD_KEY));
        Assert.DoesNotContain("AddGold", Debug.messages);
    }

    [Fact]
    public void AdButton_FollowsTheAdsReadinessEveryTwoSeconds()
    {
        var button = DemoScene.adButton.GetComponent<Button>();
        Advertisement.notReady.Add("rewardedVideo");
        Host.Frame();
        Assert.False(button.interactable);

        Advertisement.notReady.Clear();
        // At 1.9 s after the first frame the two-second check has not yet run, and 0.2 s more
        // passes it, so changing the polling interval breaks this split.
        DemoScene.Play(1.9f);
        Assert.False(button.interactable);
        DemoScene.Play(0.2f);
        Assert.True(button.interactable);
    }
}
