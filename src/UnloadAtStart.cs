using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// unloads loading scene with start
/// </summary>
public class UnloadAtStart : MonoBehaviour {

    /// <summary>
    /// Drops the loading scene once the scene holding this component starts.
    /// </summary>
    void Start()
    {
        SceneManager.UnloadScene("loadingScene");
    }
}
