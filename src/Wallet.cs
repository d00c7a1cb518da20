using UnityEngine;

/// <summary>
/// The player's gold, kept in PlayerPrefs.
/// </summary>
public class Wallet : SingletonMonoBehaviour<Wallet>
{
    public const string GOLD_KEY = "gold";

    public void AddGold(int amount)
    {
        PlayerPrefs.SetInt(GOLD_KEY, PlayerPrefs.GetInt(GOLD_KEY) + amount);
    }
}
