using UnityEngine;

/// <summary>
/// Keeps whether the game is over, in PlayerPrefs.
/// </summary>
public class SaveController : MonoBehaviour
{
    public const string GAME_OVER_KEY = "gameOver";

    public static SaveController instance;

    private void Awake()
    {
        instance = this;
    }

    public void GameOver(bool isOver)
    {
        PlayerPrefs.SetInt(GAME_OVER_KEY, isOver ? 1 : 0);
    }
}
