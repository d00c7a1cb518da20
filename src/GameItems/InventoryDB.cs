using System.Collections.Generic;

namespace GameItems
{
    /// <summary>
    /// Count per item id; a negative count takes items away.
    /// </summary>
    public class InventoryDB
    {
        public static InventoryDB inventoryDB = new InventoryDB();

        public readonly Dictionary<int, int> counts = new Dictionary<int, int>();

        public void AddItem(int id, int count, bool flag)
        {
            int current;
            counts.TryGetValue(id, out current);
            counts[id] = current + count;
        }
    }
}
