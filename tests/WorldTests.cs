/*
 * Plays the survival world and the arena through the World commands: spawning and hunger, death
 * and respawn, the campfire and boat buttons, looting, beast attacks and assists, shared
 * buildings, the inventory and gift, and equipment. Time moves forward only through wait, so each
 * timed event is checked just before and just after its threshold.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What a player does in the survival world.
/// </summary>
public class WorldTests : World
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ThePlayerSpawnsWithGirlIconsAndHungerFallsUntilTheAdRefillsIt(bool offline)
    {
        ToLobby();
        Do("click Lobby.OnChangeGirl", "set PhotonNetwork.offlineMode " + offline, "click Lobby.JoinOrCreateRoom", "wait 0.1");
        // Offline the player's view has no owner, and online it belongs to PhotonNetwork.player.
        // Health starts full either way.
        Assert.Equal(offline ? null : PhotonNetwork.player, Me.photonView.owner);
        Assert.True(Shown("GirlIcon"));
        Assert.False(Shown("BoyIcon"));
        Assert.Equal(1, Get<Image>("Health").fillAmount);

        Do("wait 2");
        // Two seconds lower food only a little, to between 0.98 and 0.995. At 0.01 the hunger ad
        // appears, and AddHungry refills food to at least 0.99.
        Assert.InRange(Get<Image>("Food").fillAmount, 0.98f, 0.995f);
        Me.currFood = 0.01f;
        Do("wait 0.1");
        Assert.True(Shown("HungryAd"));
        Do("click Game.AddHungry", "wait 0.1");
        Assert.False(Shown("HungryAd"));
        Assert.InRange(Get<Image>("Food").fillAmount, 0.99f, 1);
    }

    [Fact]
    public void DeathShowsTheKillerAndTheRespawnFollowsThreeSecondsLater()
    {
        ToArena();
        // Bob is player 2, so 60 damage from player 2 leaves 40 of 100, a health fill of 0.4. A
        // second hit of 60 kills the player and names Bob.
        Do("join Bob", "click NetworkPlayer.OnDmgReceived 60 2");
        Assert.Equal(0.4f, Get<Image>("Health").fillAmount, 3);
        NetworkPlayer me = Me;
        Do("click NetworkPlayer.OnDmgReceived 60 2");
        Assert.Equal("You have been killed by Bob", TextOf("KillText"));
        Assert.False(me.body.activeSelf);
        Assert.False(me.GetComponent<PlayerMoveController>().enabled);

        // At 2.9 s the body is still hidden. By 3.0 s the player has respawned with movement and
        // full health, and the kill text is off.
        Do("wait 2.9");
        Assert.False(me.body.activeSelf);
        Do("wait 0.1");
        Assert.True(me.body.activeSelf);
        Assert.True(me.GetComponent<PlayerMoveController>().enabled);
        Assert.False(Get<Text>("KillText").enabled);
        Assert.Equal(1, Get<Image>("Health").fillAmount);
    }

    [Fact]
    public void TheCampfireAndBoatButtonsTheBoatAndALevelsPoints()
    {
        ToWorld();
        // GoCampfire false shows the campfire button and true hides it, while ComeBoat true shows
        // the boat button.
        Do("click Game.GoCampfire false");
        Assert.True(Shown("CampfireButton"));
        Do("click Game.GoCampfire true", "click Game.ComeBoat true", "click Game.OnBoatPlayer");
        Assert.False(Shown("CampfireButton"));
        Assert.True(Shown("BoatButton"));
        Assert.True(Me.ontheBoat);

        // Boat 0 puts the player at (200, 0, 0) and the boat 20 units further along z. LoadLevel2
        // moves the player to (600, 0, 0).
        Do("click Game.BoatAndPlayerRe me Boat 0");
        Assert.Equal(new Vector3(200, 0, 0), Me.transform.position);
        Assert.Equal(new Vector3(200, 0, 20), Get<Transform>("Boat").position);
        Do("click Game.LoadLevel2 me");
        Assert.Equal(new Vector3(600, 0, 0), Me.transform.position);
    }

    [Fact]
    public void LootingADeadBeastWithinReachGivesRawMeatAndTheBodyGoes()
    {
        ToWorld();
        BeastController beast = Object.FindObjectOfType<BeastController>();
        beast.transform.position = Me.transform.position + new Vector3(2, 0, 0);
        // Looting a living beast 2 units away gives nothing. Once 100 damage has killed it,
        // looting removes the body and puts 1 raw meat in slot 0.
        Do("click NetworkPlayer.Loot");
        Assert.Null(Inventory.items[0].itemName);

        Do("click BeastController.OnDamageReceived 100 1", "click NetworkPlayer.Loot");
        Assert.True(beast == null);
        Assert.Equal("raw meat", Inventory.items[0].itemName);
        Assert.Equal("1", Inventory.Slots[0].GetComponent<SlotScript>().amount.text);
    }

    [Fact]
    public void BeastsSpawnNearThePlayerAndAttackIt()
    {
        ToWorld();
        GameObject beast = GameObject.FindGameObjectWithTag("Beast");
        Assert.InRange(Vector3.Distance(beast.transform.position, Me.transform.position), 0, 43);
        beast.transform.position = Me.transform.position + new Vector3(5, 0, 0);
        Do("wait 3");
        Assert.True(Me.currHp < 100);
    }

    [Fact]
    public void BeastsCountAssistsDieAndVanishAfterThirtySeconds()
    {
        ToWorld();
        BeastController beast = Object.FindObjectOfType<BeastController>();
        Do("click BeastController.OnDamageReceived 40 1", "click BeastController.OnDamageReceived 40 2", "click BeastController.OnDamageReceived 40 1");
        // Players 1, 2 and 1 each deal 40 damage. The assist list keeps 1 and 2 once each, in the
        // order of their first hit, and the beast dies.
        Assert.Equal(new[] { 1, 2 }, beast.asists);
        Assert.True(beast.isDie);
        Assert.True(beast.GetComponent<Animator>().WasTriggered("Death"));

        // Even 300 units away, the dead body is still there at 29.9 s and is gone at 30 s.
        beast.transform.position = Me.transform.position + new Vector3(300, 0, 0);
        Do("wait 29.9");
        Assert.False(beast == null);
        Do("wait 0.1");
        Assert.True(beast == null);
    }

    [Fact]
    public void BuildingsAreAnnouncedRegisteredBuiltForOthersAndSentToNewcomers()
    {
        ToWorld();
        // Ann is in the room before SetId, so the campfire is announced to the other players. The
        // wall built by OnBuilding is sent again to Bob when he joins later, with its id, position
        // and rotation.
        Do("join Ann", "click BuildingId.SetId");
        BuildingController buildings = Object.FindObjectOfType<BuildingController>();
        Assert.Equal("PlacedCampfire", buildings._buildings[0].gameObject.name);
        Assert.Contains("RPC OnBuilding sent to the other players", log.ToString());

        Do("click BuildingController.OnBuilding 1 5,0,5 0,90,0");
        BuildingId wall = buildings._buildings[1];
        Assert.Equal(1, wall.id);
        Assert.Equal(new Vector3(5, 0, 5), wall.transform.position);
        Assert.Equal(90, wall.transform.eulerAngles.y);

        Do("join Bob", "wait 0.1");
        Assert.Contains("RPC OnBuilding sent to Bob: 1, (5.0, 0.0, 5.0), (0.0, 90.0, 0.0)", log.ToString());
    }

    [Fact]
    public void TheInventoryOpensByButtonOrKeyAndTheGiftAndAdGiveMaterials()
    {
        ToWorld();
        Canvas canvas = Inventory.GetComponentInParent<Canvas>();
        Do("key I");
        Assert.True(canvas.enabled);
        Assert.False(Shown("QuickSlots"));
        Do("click MainCanvas.OnChangeLayer 1");
        Assert.True(Shown("Craft"));
        Assert.False(Shown("Items"));
        Do("click MainCanvas.OnInventoryClose");
        Assert.False(canvas.enabled);

        // The gift appears between 179.8 s and 180 s. The gift, the reward and the ad then give 10
        // each of items 1 to 3 in the first three slots.
        Do("wait 179.8");
        Assert.False(Shown("Gift"));
        Do("wait 0.2");
        Assert.True(Shown("Gift"));
        Do("click MainCanvas.OnOpenGift", "click MainCanvas.Reward", "click MainCanvas.ShowAd");
        Assert.False(Shown("Gift"));
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i + 1, Inventory.items[i].itemId);
            Assert.Equal("10", Inventory.Slots[i].GetComponent<SlotScript>().amount.text);
        }
    }

    [Fact]
    public void EquipmentTakesDroppedItemsBySlotTypeGivesThemBackAndIsRestored()
    {
        ToLobby();
        Inventory.AddItem(39, 1);
        Inventory.AddItem(44, 1);
        Inventory.AddItem(1, 5);
        // Dropping helmet 39 on the equipment fills the head slot and saves 39 under AmoId_1.
        // Dropping 44 swaps it and returns 39 to slot 0. The wood is not taken: it lands in slot 1
        // and the drag ends.
        Do("press Slot0", "drop Equipment");
        Assert.Equal(39, Get<MenuPlayerSlots>("HeadSlot").item.itemId);
        Assert.Equal(39, ZPlayerPrefs.GetInt("AmoId_1"));

        Do("press Slot1", "drop Equipment");
        Assert.Equal(44, Get<MenuPlayerSlots>("HeadSlot").item.itemId);
        Assert.Equal("simple helmet", Inventory.items[0].itemName);
        Do("press Slot2", "drop Equipment");
        Assert.Equal("wood", Inventory.items[1].itemName);
        Assert.False(Inventory.draggingItem);

        // After Restart the head slot holds 44 again. Pressing it empties the slot, returns the
        // glass helmet to slot 0 and saves -1 under AmoId_1.
        Restart();
        Assert.Equal(44, Get<MenuPlayerSlots>("HeadSlot").item.itemId);
        Do("press HeadSlot");
        Assert.Null(Get<MenuPlayerSlots>("HeadSlot").item.itemName);
        Assert.Equal("glass helmet", Inventory.items[0].itemName);
        Assert.Equal(-1, ZPlayerPrefs.GetInt("AmoId_1"));
    }
}
