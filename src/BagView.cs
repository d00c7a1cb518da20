/*
 * Shows a mark on the bag icon whenever an item is picked up and hides it when the inventory tab
 * becomes the active panel; handlers are attached in Start and removed in OnDestroy, so both
 * controllers must exist at those times.
 */
using GameItems;
using UnityEngine;

public class BagView : MonoBehaviour
{
    [SerializeField] GameObject mark;

    private void Start()
    {
        InteractionController.instance.ItemPickuped += OnItemPickuped;
        InterfaceController.Instance.onSetActiveInterfacePanel += OnSetActivePanel;
    }

    private void OnDestroy()
    {
        InteractionController.instance.ItemPickuped -= OnItemPickuped;
        InterfaceController.Instance.onSetActiveInterfacePanel -= OnSetActivePanel;
    }

    private void OnSetActivePanel(GameObject go)
    {
        if(InterfaceController.Instance.IsInventoryTab(go))ToggeleMark(false);
    }

    private void OnItemPickuped(DB_Core obj)
    {
        ToggeleMark(true);
    }

    private void ToggeleMark(bool value)
    {
        mark.SetActive(value);
    }
}
