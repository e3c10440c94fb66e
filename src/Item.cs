using System;
using UnityEngine;

/// <summary>
/// One catalogue entry or inventory stack; itemValue is the amount, and an item made with new Item()
/// has no name and marks an empty slot.
/// </summary>
[Serializable]
public class Item
{
    public enum ItemType
    {
        Weapon,
        Craft,
        Food,
        OffHand,
        Amo,
        Shoes,
        Legs,
        Arms,
        Chest,
        Head
    }

    public string itemName;
    public int itemId;
    public string itemDesc;
    public Sprite itemIcon;
    public int itemPower;
    public int itemValue;
    public ItemType itemType;
    public int wood;
    public int stone;
    public int metall;

    public Item(string name, int id, string desc, int power, int value, ItemType type, int wood, int stone, int metall)
    {
        itemName = name;
        itemId = id;
        itemDesc = desc;
        // The icon is the sprite in Resources named after the item.
        itemIcon = Resources.Load<Sprite>(name);
        itemPower = power;
        itemValue = value;
        itemType = type;
        this.wood = wood;
        this.stone = stone;
        this.metall = metall;
    }

    public Item()
    {
    }
}
