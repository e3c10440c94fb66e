/*
 * Restores each slot's item from the saved AmoId_ keys on start. When an inventory item is dropped
 * on the window, it passes the item to the first slot whose type matches, or returns it to the
 * inventory if none does. Ammo updates coming from the slots are forwarded to the player menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuPlayerWindow : MonoBehaviour,IDropHandler {

    public MenuPlayerSlots[] slots;
    public InventoryController inventory;
    public PlayerMenu playerMenu;

    private ItemDatabase database;

    void Start () 
    {
        database = GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<ItemDatabase>();

        for (int i = 0; i < slots.Length;i++)
        {
            // -1 is the default for a slot with nothing saved. A saved id indexes the catalogue
            // list directly, which relies on ids matching list positions.
            if(ZPlayerPrefs.GetInt("AmoId_"+i,-1) >= 0)
            {
                slots[i].item = database.items[ZPlayerPrefs.GetInt("AmoId_" + i)];
            }
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (inventory.draggingItem)
        {
            for (int i = 0; i < slots.Length; i++)
            {
                if (inventory.dragItem.itemType == slots[i].type)
                {                    
                    slots[i].Drop();
                    break;
                }
                else
                {
                    // The item goes back to the inventory only after the last slot also fails to
                    // match.
                    if (i == slots.Length - 1)
                    {
                        inventory.AddItem(inventory.dragItem.itemId, inventory.dragItem.itemValue);
                        inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
                        inventory.closeDraggerItem();
                    }
                }                               
            }
        }
    }

    public void UpdateAmo(int id)
    {
        playerMenu.UpdateAmo(id);
    }

    public void DropAmo(int id)
    {
        playerMenu.DropAmo(id);
    }
}
