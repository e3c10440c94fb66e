using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inventory on the object named "Inventory": one item a slot, stacked by id, and the item
/// being dragged to the equipment panel.
/// </summary>
public class InventoryController : MonoBehaviour {

    // Purchase check: the paid version shows no ads and no gift timer. Nothing here turns it on.
    public bool paidVersion;

    public GameObject[] Slots;
    public List<Item> items = new List<Item>();

    // The slot that the last AddItem changed.
    public int idSlotUpdate;

    public Item dragItem = new Item();
    public bool draggingItem;

    private ItemDatabase database;

    void Awake()
    {
        database = GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<ItemDatabase>();
        for (int i = 0; i < Slots.Length; i++)
        {
            items.Add(new Item());
        }
    }

    /// <summary>
    /// Adds to the slot that holds the item, else puts a copy from the catalogue into the first
    /// empty slot; an id that the catalogue lacks adds nothing.
    /// </summary>
    public void AddItem(int id, int value)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].itemName != null && items[i].itemId == id)
            {
                items[i].itemValue += value;
                idSlotUpdate = i;
                return;
            }
        }

        Item item = database.GetItem(id);
        if (item == null)
        {
            return;
        }

        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].itemName == null)
            {
                items[i] = item;
                items[i].itemValue = value;
                idSlotUpdate = i;
                return;
            }
        }
    }

    /// <summary>
    /// Ends the drag; an equipment slot that took the dragged item keeps it.
    /// </summary>
    public void closeDraggerItem()
    {
        draggingItem = false;
        dragItem = new Item();
    }
}
