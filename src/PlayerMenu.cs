using UnityEngine;

/// <summary>
/// Saves what each equipment slot holds under "AmoId_" plus the slot index; MenuPlayerWindow reads
/// it back at start, and -1 marks an empty slot.
/// </summary>
public class PlayerMenu : MonoBehaviour {

    public MenuPlayerWindow window;

    public void UpdateAmo(int id)
    {
        ZPlayerPrefs.SetInt("AmoId_" + SlotIndex(id), id);
    }

    public void DropAmo(int id)
    {
        ZPlayerPrefs.SetInt("AmoId_" + SlotIndex(id), -1);
    }

    // The index of the equipment slot that takes this item's type.
    int SlotIndex(int id)
    {
        Item.ItemType type = GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<ItemDatabase>().items[id].itemType;
        return System.Array.FindIndex(window.slots, s => s.type == type);
    }
}
