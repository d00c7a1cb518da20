/*
 * Activates a given interface panel and raises onSetActiveInterfacePanel with it. IsInventoryTab
 * tells whether a panel is the serialized inventory tab. Instance is set in the base Awake.
 */
using System;
using UnityEngine;

public class InterfaceController : SingletonMonoBehaviour<InterfaceController>
{
    public event Action<GameObject> onSetActiveInterfacePanel;

    [SerializeField]
    private GameObject inventoryTab;

    public void SetActiveInterfacePanel(GameObject panel)
    {
        panel.SetActive(true);
        if (onSetActiveInterfacePanel != null) onSetActiveInterfacePanel(panel);
    }

    public bool IsInventoryTab(GameObject panel)
    {
        return panel == inventoryTab;
    }
}
