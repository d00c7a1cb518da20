using System;
using UnityEngine;

namespace GameItems
{
    /// <summary>
    /// Item records from the balance JSON that Verify loads.
    /// </summary>
    [Serializable]
    public class BalanceManager
    {
        public DB_Core[] items;

        private static DB_Core[] _items = new DB_Core[0];

        public static void Load(string json)
        {
            _items = JsonUtility.FromJson<BalanceManager>(json).items;
        }

        public static DB_Core GetItemData(AllItems item)
        {
            return Array.Find(_items, i => i.id == (int)item);
        }
    }
}
