/*
 * Handles one equipment or ammo slot in the player window. It takes the item being dragged from
 * the inventory and hands any previous item back. When pressed, it returns its item to the
 * inventory and tells the window, so the ammo state follows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuPlayerSlots : MonoBehaviour,IPointerDownHandler {

    private MenuPlayerWindow window;
    private InventoryController inventory;
    public Item.ItemType type;
    public Item item;
    private Image icon;

	void Start () 
    {
        window = GetComponentInParent<MenuPlayerWindow>();
        inventory = GameObject.Find("Inventory").GetComponent<InventoryController>();

        icon = transform.GetChild(1).GetComponent<Image>();
    }

    public void Drop()
    {      
        // A nonzero value means the slot already holds something, which goes back to the inventory
        // before the dragged item replaces it.
        if (item.itemValue != 0)
        {
            window.DropAmo(item.itemId);
            inventory.AddItem(item.itemId,item.itemValue);
            item = inventory.dragItem;
            icon.sprite = item.itemIcon;
            inventory.closeDraggerItem();
            inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
            window.UpdateAmo(item.itemId);
        }
        else
        {        
            item = inventory.dragItem;
            icon.enabled = true;
            icon.sprite = item.itemIcon;
            window.UpdateAmo(item.itemId);
            inventory.closeDraggerItem();
        }       
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A null name marks an empty slot; pressing one does nothing.
        if (item.itemName != null)
        {
            inventory.AddItem(item.itemId, item.itemValue);
            icon.enabled = false;
            inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
            window.DropAmo(item.itemId);
            item = new Item();
        }
    }
}
