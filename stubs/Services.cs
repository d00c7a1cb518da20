// Stand-ins for the outside services the scripts call: the Ultimate Mobile billing client, the
// Google Analytics service and the SmartPool pooling plug-in.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Billing stand-in: nothing is purchased unless a test's own call says so.</summary>
public class UM_InAppPurchaseManager
{
    public static readonly UM_InAppPurchaseManager Client = new UM_InAppPurchaseManager();
    private readonly HashSet<string> _purchasedByTest = new HashSet<string>();

    public bool IsProductPurchased(string productId) => _purchasedByTest.Contains(productId);

    /// <summary>Not the client's API: for tests only.</summary>
    public void SetPurchasedForTest(string productId, bool purchased)
    {
        if (purchased) _purchasedByTest.Add(productId); else _purchasedByTest.Remove(productId);
    }
}

/// <summary>Analytics server stand-in: records each hit and logs it.</summary>
public static class GoogleAnalyticsService
{
    public static readonly List<string> hits = new List<string>();

    public static void SendEvent(string category, string action, string label, int value = 1) => Hit("event", category, action, label, value);

    public static void TrackTime(string category, string variable, int milliseconds, string label) => Hit("timing", category, variable, milliseconds, label);

    private static void Hit(params object[] fields)
    {
        hits.Add(string.Join("|", fields));
        Debug.Log("Analytics hit: " + hits[hits.Count - 1]);
    }
}

/// <summary>Pool stand-in: a despawned object is deactivated after the delay and kept.</summary>
public class SmartPool : MonoBehaviour
{
    public static SmartPool Instance { get; private set; }
    public readonly List<GameObject> pooled = new List<GameObject>();

    private void Awake()
    {
        Instance = this;
    }

    public void Despawn(GameObject go, float delay)
    {
        StartCoroutine(DespawnAfter(go, delay));
    }

    private IEnumerator DespawnAfter(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        go.SetActive(false);
        pooled.Add(go);
    }
}
