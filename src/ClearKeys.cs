/*
 * Deletes all saved PlayerPrefs data as soon as the component starts.
 */
using UnityEngine;

public class ClearKeys : MonoBehaviour {

    void Start()
    {
        PlayerPrefs.DeleteAll();
    }

}
