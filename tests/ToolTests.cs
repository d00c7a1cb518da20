/*
 * Covers small helper components: the Google Analytics listener and event sender, the tree-editing
 * menus on TreeRotator, GetInteractable's one-shot scan, and the start-up steps that clear saved
 * keys and unload the loading scene. Analytics hits are read from GoogleAnalyticsService.hits as
 * pipe-separated strings, and menu commands are run through SendMessage by name.
 */
using System;
using System.Linq;
using Analytics;
using GameItems;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ToolTests : SceneTest
{
    [Fact]
    public void AnalyticsListener_SendsEventsWithDefaultsAndTimesInWholeMilliseconds()
    {
        IListener listener = new GoogleAnalyticsListener();

        // The first call shows the defaults, an empty label and a value of 1, and the timing of
        // 1.5 s is sent as 1500 ms.
        listener.TrackEvent("Craft", "Made");
        listener.TrackEvent("Craft", "Made", "Arrow", 3);
        listener.TrackTime("Craft", "Took", TimeSpan.FromSeconds(1.5), "Arrow");

        Assert.Equal(new[] { "event|Craft|Made||1", "event|Craft|Made|Arrow|3", "timing|Craft|Took|1500|Arrow" }, GoogleAnalyticsService.hits);
    }

    [Fact]
    public void AnalyticsEvent_IsSentAtItsOwnLifecyclePointEachTime_AndOnTheButton()
    {
        var onDisable = new GameObject("OnDisable");
        SendAnalyticsEvent sender = onDisable.AddComponent<SendAnalyticsEvent>().Set("action", "Closed").Set("type", 3);
        DemoScene.Play(0.1f);
        // Only the scene's own start event is expected, so the new sender, set to type 3, sends
        // nothing when it starts.
        Assert.Equal(new[] { "event|Game|SceneStarted|demo|1" }, GoogleAnalyticsService.hits);

        GoogleAnalyticsService.hits.Clear();
        // The two disables and the button press make the three hits, while the enable between them
        // sends nothing.
        onDisable.SetActive(false);
        onDisable.SetActive(true);
        onDisable.SetActive(false);
        sender.BtnSend();
        Assert.Equal(3, GoogleAnalyticsService.hits.Count(h => h.Contains("Closed")));
        Assert.Equal(3, GoogleAnalyticsService.hits.Count);
    }

    [Fact]
    public void TreeHelpers_ChangeEveryTreeAsTheirMenusSay()
    {
        var tree = new GameObject("Tree") { tag = "Tree" };
        tree.transform.position = new Vector3(1, 2, 3);
        tree.transform.rotation = Quaternion.Euler(0, 40, 0);
        var rotator = new GameObject("Trees").AddComponent<TreeRotator>();
        rotator.angle = 10;
        rotator.sckaleMul = 2;

        rotator.gameObject.SendMessage("Random");
        Vector3 e = tree.transform.eulerAngles;
        Assert.Equal(40, e.y, 2);
        // eulerAngles wraps into 0 to 360, so a tilt of up to 10 degrees either way reads below 10
        // or above 350.
        Assert.True((e.x < 10.01f || e.x > 349.99f) && (e.z < 10.01f || e.z > 349.99f));
        rotator.gameObject.SendMessage("RandomScale");
        Assert.InRange(tree.transform.localScale.x, 1, 2);
        rotator.gameObject.SendMessage("DropScale");
        Assert.Equal(Vector3.one, tree.transform.localScale);
        rotator.gameObject.SendMessage("TreeOfset");
        Assert.Equal(-3, tree.transform.position.y, 3);
    }

    [Fact]
    public void GetInteractable_FillsItsListOnceTicked()
    {
        // The flag acts as a one-shot switch: after one frame it should be false again, the list
        // should hold the animal's DamageAplier, and that component's name should be logged.
        var getter = DemoScene.animal.AddComponent<GetInteractable>().Set("getInteractable", true);

        Host.Frame();

        Assert.Equal(new IInteractable[] { DemoScene.animal.GetComponent<DamageAplier>() }, (IInteractable[])getter.Get("inter"));
        Assert.False((bool)getter.Get("getInteractable"));
        Assert.Contains("Wolf (DamageAplier)", Debug.messages);
    }

    [Fact]
    public void ClearKeys_WipesEverySavedKeyAtStart()
    {
        // Both keys are written before the first frame and are expected to be gone after it.
        Wallet.Instance.AddGold(5);
        SaveController.instance.GameOver(true);

        Host.Frame();

        Assert.False(PlayerPrefs.HasKey(Wallet.GOLD_KEY));
        Assert.False(PlayerPrefs.HasKey(SaveController.GAME_OVER_KEY));
    }

    [Fact]
    public void UnloadAtStart_UnloadsOnlyTheLoadingScene()
    {
        Host.Frame();

        Assert.False(SceneManager.GetSceneByName("loadingScene").isLoaded);
        Assert.True(SceneManager.GetSceneByName("game").isLoaded);
    }
}
