using System;
using System.IO;
using GameItems;
using UnityEngine;

/// <summary>
/// First scene's loader: reads the balance JSON that ships with the game into BalanceManager and
/// tells whether it worked.
/// </summary>
public class Verify : MonoBehaviour
{
    public static event Action<bool> OnJsonLoaded;

    [SerializeField]
    private string balanceFile = "balance.json";

    private void Start()
    {
        bool isSuccess = true;
        try
        {
            BalanceManager.Load(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, balanceFile)));
        }
        catch (Exception e)
        {
            Debug.Log("Balance not loaded: " + e.Message);
            isSuccess = false;
        }

        if (OnJsonLoaded != null) OnJsonLoaded(isSuccess);
    }
}
