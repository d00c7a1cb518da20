using System;
using GameItems;
using UnityEngine;

[Serializable]
public class ItemCount
{
    public int id;
    public int count;
}

/// <summary>
/// The selected recipe and the craft in progress; the made item goes into the inventory when its
/// time runs out, or at once on Skip.
/// </summary>
public class CraftManager : MonoBehaviour
{
    public static CraftManager instance;

    public ItemCount recipeItem;
    public ItemCount[] recipeIngredients;
    public float craftTime;

    private ItemCount _crafting;
    private float _timeLeft;

    private void Awake()
    {
        instance = this;
    }

    public void StartCraft()
    {
        _crafting = recipeItem;
        _timeLeft = craftTime;
    }

    private void Update()
    {
        if (_crafting == null) return;
        _timeLeft -= Time.deltaTime;
        if (_timeLeft <= 0) Skip();
    }

    public void Skip()
    {
        if (_crafting == null) return;
        InventoryDB.inventoryDB.AddItem(_crafting.id, _crafting.count, false);
        _crafting = null;
    }

    public void AddNessesaryItems()
    {
        foreach (ItemCount ingredient in recipeIngredients)
            InventoryDB.inventoryDB.AddItem(ingredient.id, ingredient.count, false);
    }
}
