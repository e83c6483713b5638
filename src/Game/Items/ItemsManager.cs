/*
 * Keeps the item list, reached through the static Instance set in Awake; GetItem returns the first
 * item with a matching id, or null when none matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Items
{
    public class Item
    {
        public int Id;
    }

    public class ItemsManager : MonoBehaviour
    {
        public static ItemsManager Instance;

        // - Filled by the scene.
        public List<Item> Items = new List<Item>();


        private void Awake()
        {
            Instance = this;
        }
        public Item GetItem(int id)
        {
            return Items.Find(item => item.Id == id);
        }
    }
}
