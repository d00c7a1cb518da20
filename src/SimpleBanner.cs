/*
 * A scene singleton whose Show activates its serialized banner object.
 */
using UnityEngine;

public class SimpleBanner : SingletonMonoBehaviour<SimpleBanner>
{
    [SerializeField]
    private GameObject banner;

    public void Show()
    {
        banner.SetActive(true);
    }
}
