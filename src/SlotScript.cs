/*
 * Shows one inventory slot and lets a press lift its item out for dragging. Awake finds the
 * controller by the object name "Inventory" and its own index by position in that controller's
 * Slots. SlotUpdate and OnPointerDown both read items at that index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One inventory slot: shows its item, and a press on it starts dragging the item.
/// </summary>
public class SlotScript : MonoBehaviour, IPointerDownHandler {

    public Image icon;
    public Text amount;

    private InventoryController inventory;
    private int slot;

    void Awake()
    {
        inventory = GameObject.Find("Inventory").GetComponent<InventoryController>();
        slot = System.Array.IndexOf(inventory.Slots, gameObject);
    }

    public void SlotUpdate()
    {
        Item item = inventory.items[slot];
        icon.enabled = item.itemName != null;
        icon.sprite = item.itemIcon;
        amount.text = item.itemName != null ? item.itemValue.ToString() : string.Empty;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (inventory.items[slot].itemName != null)
        {
            inventory.dragItem = inventory.items[slot];
            inventory.draggingItem = true;
            // The slot empties at once, so the item is held only in dragItem until
            // closeDraggerItem replaces it with an empty Item.
            inventory.items[slot] = new Item();
            SlotUpdate();
        }
    }
}
