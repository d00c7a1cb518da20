/*
 * Pickup adds one of the item's id to the shared inventory, then tells any ItemPickuped
 * subscribers. Awake makes the last woken instance the static one.
 */
using System;
using GameItems;
using UnityEngine;

/// <summary>
/// The player's pick-up of an item.
/// </summary>
public class InteractionController : MonoBehaviour
{
    public static InteractionController instance;

    public event Action<DB_Core> ItemPickuped;

    private void Awake()
    {
        instance = this;
    }

    public void Pickup(DB_Core item)
    {
        InventoryDB.inventoryDB.AddItem(item.id, 1, false);
        if (ItemPickuped != null) ItemPickuped(item);
    }
}
