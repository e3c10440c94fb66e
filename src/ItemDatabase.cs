/*
 * Builds the game's fixed item catalogue once in Awake and hands out copies of entries by id. Each
 * entry's id, the second constructor argument, equals its position in items, because GetItem and
 * other scripts index the list directly with an id. Inserting or reordering an entry therefore
 * shifts every later id. GetItem rebuilds an item from the stored entry's fields, so callers get a
 * separate object rather than the catalogue entry itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemDatabase : MonoBehaviour 
{
    /// <summary>
    /// List index and itemId must stay equal; ids run from 0 to 74 without gaps, giving 75 entries.
    /// </summary>
    public List<Item> items = new List<Item>();

    /// <summary>
    /// Filled in Awake so that scripts reading the list from their Start, such as the slot restore
    /// and the item text setup, find it complete.
    /// </summary>
    void Awake()     {
        // Arguments follow the order GetItem uses when it copies an item: name, id, description,
        // power, value, type, then the three numbers kept as wood, stone and metall. Value is 1
        // everywhere except the ammo stacks at ids 14 and 15, which hold 10. The name also serves
        // as the item's localisation key, and the name plus " desc" as its description key, so
        // renaming an item changes which translations are found.
        items.Add(new Item("axe", 0, "Heavy axe. Cuts trees.", 10, 1, Item.ItemType.Weapon,0, 0, 0));
        items.Add(new Item("wood", 1, "Used in crafting", 25, 1, Item.ItemType.Craft, 0, 0, 0));
        items.Add(new Item("metall", 2, "Used in crafting", 25, 1, Item.ItemType.Craft, 0, 0, 0));
        items.Add(new Item("stone", 3, "Used in crafting", 25, 1, Item.ItemType.Craft, 0, 0, 0));
        items.Add(new Item("pick", 4, "Just a pick. Good for mining stone and metals", 10, 1, Item.ItemType.Weapon, 0, 0, 0));
        items.Add(new Item("raw meat", 5, "Cook it on fire!", 20, 1, Item.ItemType.Food, 0, 0, 0));
        items.Add(new Item("bow", 6, "A solid bow. Good for hunting. Uses arrows to shoot.", 23, 1, Item.ItemType.Weapon, 3100, 0, 0));
        items.Add(new Item("simple sword", 7, "Rusty sword. It's okay to hunt with it.", 13, 1, Item.ItemType.Weapon, 600, 0, 0));
        items.Add(new Item("crossbow", 8, "A nice crossbow. Uses bolts to shoot.", 34, 1, Item.ItemType.Weapon, 10, 0, 5));
        items.Add(new Item("glass bow", 9, "Awesome bow! Use it for hunting!", 45, 1, Item.ItemType.Weapon, 25900, 0, 0));
        items.Add(new Item("glass axe", 10, "Heavy AXE!", 27, 1, Item.ItemType.Weapon, 4700, 0, 0));
        items.Add(new Item("runic sword", 11, "Mysterious sword! Perfect for hunting!", 29, 1, Item.ItemType.Weapon, 6300, 0, 0));
        // Ids 12 to 34 are OffHand items: fire, light, building parts, farm pieces, furniture and
        // vessels.
        items.Add(new Item("bonfire", 12, "Cook meat on it.", 20, 1, Item.ItemType.OffHand, 10, 5, 0));
        items.Add(new Item("torch", 13, "A flash of light in the darkest night.", 20, 1, Item.ItemType.OffHand, 1, 0, 0));
        items.Add(new Item("arrows", 14, "Wooden arrows, nothing special.", 20, 10, Item.ItemType.Amo, 20, 0, 0));
        items.Add(new Item("bolts", 15, "Ammo for your crossbow.", 20, 10, Item.ItemType.Amo, 10, 0, 0));
        items.Add(new Item("grilled meat", 16, "Oh, god. So delicious!", 80, 1, Item.ItemType.Food, 0, 0, 0));
        items.Add(new Item("base", 17, "A base for your house.", 20, 1, Item.ItemType.OffHand, 0, 30, 0));
        items.Add(new Item("wall", 18, "Place them on base.", 20, 1, Item.ItemType.OffHand, 0, 30, 0));
        items.Add(new Item("wall with window", 19, "Place them on base.", 70, 1, Item.ItemType.OffHand, 0, 30, 0));
        items.Add(new Item("wall with door", 20, "Place them on base.", 70, 1, Item.ItemType.OffHand, 0, 30, 0));
        items.Add(new Item("door", 21, "Place it in wall with door.", 70, 1, Item.ItemType.OffHand, 10, 0, 0));
        items.Add(new Item("roof", 22, "Place it on walls.", 70, 1, Item.ItemType.OffHand, 30, 0, 0));
        items.Add(new Item("fence", 23, "Simple fence. Keeps animals away.", 70, 1, Item.ItemType.OffHand, 10, 0, 0));
        items.Add(new Item("gate", 24, "Entering point to your farm.", 70, 1, Item.ItemType.OffHand, 5, 0, 0));
        items.Add(new Item("farm", 25, "Grow vegetables.", 70, 1, Item.ItemType.OffHand, 25, 0, 0));
        items.Add(new Item("cote", 26, "Your animals will live in there.", 70, 1, Item.ItemType.OffHand,50, 50, 25));
        items.Add(new Item("table", 27, "Wooden table, pretty cool.", 70, 1, Item.ItemType.OffHand, 35, 0, 0));
        items.Add(new Item("chair", 28, "Wooden chair, very cozy.", 70, 1, Item.ItemType.OffHand, 25, 0, 0));
        items.Add(new Item("bed", 29, "Good night, sweet dreams. Save your progress.", 70, 1, Item.ItemType.OffHand, 50, 0, 0));
        items.Add(new Item("cupboard", 30, "Pretty solid cupboard.", 70, 1, Item.ItemType.OffHand, 5, 0, 0));
        items.Add(new Item("couch", 31, "Comfortable place to lay on.", 70, 1, Item.ItemType.OffHand, 5, 0, 0));
        items.Add(new Item("raft", 32, "Pretty slow, but still you can travel on it.", 70, 1, Item.ItemType.OffHand, 50, 0, 0));
        items.Add(new Item("boat", 33, "You can travel on it to far far lands!", 70, 1, Item.ItemType.OffHand, 250, 0, 0));
        items.Add(new Item("ship", 34, "Good lord, amazing ship!", 70, 1, Item.ItemType.OffHand, 200, 50, 50));

        // Ids 35 to 44 are wearable pieces, one for each of the Shoes, Legs, Arms, Chest and Head
        // types, first a simple set and then a glass set.
        items.Add(new Item("simple boots", 35, "Simple boots.", 3, 1, Item.ItemType.Shoes, 50, 50,0));
        items.Add(new Item("simple pants", 36, "Simple pants.", 5, 1, Item.ItemType.Legs, 50, 50, 0));
        items.Add(new Item("simple gloves", 37, "Simple gloves.", 2, 1, Item.ItemType.Arms, 25, 25, 0));
        items.Add(new Item("simple armour", 38, "Simple armour.", 5, 1, Item.ItemType.Chest, 75, 75, 0));
        items.Add(new Item("simple helmet", 39, "Simple helmet.", 2, 1, Item.ItemType.Head, 50, 50, 0));
        items.Add(new Item("glass boots", 40, "Super cool boots!", 16, 1, Item.ItemType.Shoes, 50, 50, 100));
        items.Add(new Item("glass pants", 41, "Super cool pants!", 18, 1, Item.ItemType.Legs, 50, 50, 100));
        items.Add(new Item("glass gloves", 42, "Super cool gloves!", 5, 1, Item.ItemType.Arms, 25, 50, 75));
        items.Add(new Item("glass armour", 43, "Super cool armour!", 18, 1, Item.ItemType.Chest, 75, 75, 150));
        items.Add(new Item("glass helmet", 44, "Super cool helmet!", 10, 1, Item.ItemType.Head, 50, 50, 100));

        // Ids 45 to 64 form a second weapon line. Several reuse the numbers of earlier entries,
        // for example Bow at 54 matches bow at 6 with power 23 and 3100, but they remain separate
        // ids.
        items.Add(new Item("Pickaxe", 45, "New shiny pickaxe! Looks perfect!", 10, 1, Item.ItemType.Weapon, 200, 0,0));
        items.Add(new Item("Axe", 46, "Battle axe! Fight and conquer!", 9, 1, Item.ItemType.Weapon, 400, 0,0));
        items.Add(new Item("Sword", 47, "A sword of thousand battles! Slice and dice!", 13, 1, Item.ItemType.Weapon, 600, 0, 0));
        items.Add(new Item("Knuckle", 48, "Fits perfectly! Make your hits stronger!", 14, 1, Item.ItemType.Weapon, 800, 0, 0));
        items.Add(new Item("Dagger", 49, "Fast and furious! They'll never see its coming!", 16, 1, Item.ItemType.Weapon, 1100, 0, 0));
        items.Add(new Item("Club", 50, "Strength is the power! Smash them all!", 20, 1, Item.ItemType.Weapon, 1400, 0, 0));
        items.Add(new Item("Hammer", 51, "It's hammer time!", 22, 1, Item.ItemType.Weapon, 1700, 0, 0));
        items.Add(new Item("Massive Club", 52, "There is nothing better than to smash somebody's head.", 21, 1, Item.ItemType.Weapon, 2000, 0, 0));
        items.Add(new Item("Saber", 53, "Wield it skillfully! Make'em suffer!", 24, 1, Item.ItemType.Weapon, 2700, 0, 0));
        items.Add(new Item("Bow", 54, "Smart men prefer to attack from range!", 23, 1, Item.ItemType.Weapon, 3100, 0, 0));
        items.Add(new Item("Steel Pickaxe", 55, "Now you can mine more than ever!", 28, 1, Item.ItemType.Weapon, 4100, 0, 0));
        items.Add(new Item("Runic Axe", 56, "Your enemies will tremble in fear!", 27, 1, Item.ItemType.Weapon, 4700, 0, 0));
        items.Add(new Item("Glorious Sword", 57, "This sword saw only glorious victories!", 29, 1, Item.ItemType.Weapon, 6300, 0, 0));
        items.Add(new Item("Solid Knuckle", 58, "Enemy without teeth is not dangerous!", 33, 1, Item.ItemType.Weapon, 7200, 0, 0));
        items.Add(new Item("Sharp Dagger", 59, "Float like a butterfly, sting like a bee!", 32, 1, Item.ItemType.Weapon, 9600, 0, 0));
        items.Add(new Item("Spiky Club", 60, "You don't want to stand against it!", 32, 1, Item.ItemType.Weapon, 11000, 0, 0));
        items.Add(new Item("Mighty Hammer", 61, "You'd better have a heavy helmet!", 36, 1, Item.ItemType.Weapon, 14600, 0, 0));
        items.Add(new Item("Heavy Club", 62, "Oh, there will be pain!", 35, 1, Item.ItemType.Weapon, 16900, 0, 0));
        items.Add(new Item("Ancient Saber", 63, "Every warrior dreams to have such a friend!", 40, 1, Item.ItemType.Weapon, 22500, 0, 0));
        items.Add(new Item("Composite Bow", 64, "Now you can shoot a fly in the sky!", 45, 1, Item.ItemType.Weapon, 25900, 0, 0));

        // Ids 65 to 74 are a second wearable set with only the first of the last three numbers
        // filled. Within each tier those values fall from boots to helmet.
        items.Add(new Item("simple pvp boots", 65, "Strong but rusty boots", 8, 1, Item.ItemType.Shoes, 2300, 0, 0));
        items.Add(new Item("simple pvp pants", 66, "Strong but rusty pants", 10, 1, Item.ItemType.Legs, 1000, 0, 0));
        items.Add(new Item("simple pvp gloves", 67, "Strong but rusty gloves", 5, 1, Item.ItemType.Arms, 800, 0, 0));
        items.Add(new Item("simple pvp armour", 68, "Strong but rusty chest", 10, 1, Item.ItemType.Chest, 400, 0, 0));
        items.Add(new Item("simple pvp helmet", 69, "Strong but rusty helmet", 7, 1, Item.ItemType.Head, 100, 0, 0));
        items.Add(new Item("glass pvp boots", 70, "Heavy steel boots", 22, 1, Item.ItemType.Shoes, 19500, 0, 0));
        items.Add(new Item("glass pvp pants", 71, "Heavy steel pants", 26, 1, Item.ItemType.Legs, 12700, 0, 0));
        items.Add(new Item("glass pvp gloves", 72, "Heavy steel gloves", 13, 1, Item.ItemType.Arms, 8300, 0, 0));
        items.Add(new Item("glass pvp armour", 73, "Heavy steel chest", 26, 1, Item.ItemType.Chest, 5400, 0, 0));
        items.Add(new Item("glass pvp helmet", 74, "Heavy steel helmet", 18, 1, Item.ItemType.Head, 3600, 0, 0));

    }

    /// <summary>
    /// Returns a fresh Item built from the stored fields, so changing the result leaves the
    /// catalogue untouched. Any id outside 0 to Count - 1 gives null: with 75 entries, GetItem(74)
    /// returns a copy of the glass pvp helmet, while GetItem(75) and GetItem(-1) return null.
    /// </summary>
    public Item GetItem(int id ) 
    {
        // Both bounds are checked because List indexing throws on a negative or too-large index
        // instead of returning null.
        if (id >= 0 && id < items.Count) {
            // Only these nine fields are passed on; anything else an Item holds comes from
            // whatever its constructor sets.
            Item item = new Item(items[id].itemName, items[id].itemId, items[id].itemDesc,
                items[id].itemPower, items[id].itemValue, items[id].itemType, items[id].wood, items[id].stone,items[id].metall);
            return item;
        }
        // Callers must check for null before using the result.
        return null;
    }
}
