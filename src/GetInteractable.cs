/*
 * Editor helper that runs in edit mode: ticking getInteractable in the inspector makes the next
 * Update reset the flag, then collect and log every IInteractable component on this object.
 */
using GameItems;
using UnityEngine;

[ExecuteInEditMode]
public class GetInteractable : MonoBehaviour {

    [SerializeField]
    private IInteractable[] inter;
    [SerializeField]
    private bool getInteractable;

    void Start()
    {
        
    }

    void Update()
    {
        if (getInteractable)
        {
            getInteractable = false;
            GetInter();
        }
    }

    private void GetInter()
    {
        inter = transform.GetComponents<IInteractable>();
        foreach (var t in inter)
        {
            Debug.Log(t);
        }
    }
}
