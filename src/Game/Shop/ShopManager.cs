/*
 * Counts the items the player holds by id in Stock, reached through the static Instance that Awake
 * sets.
 */
using System.Collections.Generic;
using Game.Items;
using UnityEngine;

namespace Game.Shop
{
    public class ShopManager : MonoBehaviour
    {
        public static ShopManager Instance;

        // - The player's stock: item id to count.
        public Dictionary<int, int> Stock = new Dictionary<int, int>();


        private void Awake()
        {
            Instance = this;
        }
        public void Give(Item item, bool save)
        {
            // A missing id reads as 0, so the first Give stores 1, and with save the key is e.g.
            // Item-2720466.
            Stock.TryGetValue(item.Id, out var count);
            Stock[item.Id] = ++count;
            if (save)
                PlayerPrefs.SetInt("Item" + item.Id, count);
        }
    }
}
