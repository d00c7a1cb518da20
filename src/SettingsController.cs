/*
 * A scene singleton, set up by its base Awake, that exposes the first-person camera.
 */
using UnityEngine;

public class SettingsController : SingletonMonoBehaviour<SettingsController>
{
    public Camera FPCamera;
}
