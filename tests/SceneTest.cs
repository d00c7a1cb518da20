using GameItems;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's scene, with the outside services back to their defaults.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Advertisement.notReady.Clear();
        Advertisement.shown.Clear();
        Advertisement.viewerResult = ShowResult.Finished;
        UM_InAppPurchaseManager.Client.SetPurchasedForTest("disable_ads", false);
        GoogleAnalyticsService.hits.Clear();
        InventoryDB.inventoryDB = new InventoryDB();
        PlayerPrefs.DeleteAll();
        DemoScene.Build();
    }

    protected static int Count(AllItems item) => Count((int)item);

    protected static int Count(int id) => InventoryDB.inventoryDB.counts.TryGetValue(id, out int n) ? n : 0;
}
