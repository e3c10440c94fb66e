/*
 * Checks the rules the game rests on at their edges, using the same World commands: name lengths,
 * room matching, inventory stacking, arena loss and rank, beast behaviour and despawning, the
 * spawner limit and the paid version. Theories feed in the boundary or branch values. Each case
 * sets prefab or prefs values before it enters the scene that reads them.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the game rests on.
/// </summary>
public class RuleTests : World
{
    [Theory]
    [InlineData("", false)]
    [InlineData("A", true)]
    [InlineData("TenLetters", true)]
    [InlineData("ElevenChars", false)]
    public void NamesAndRoomNamesTakeOneToTenCharacters(string name, bool allowed)
    {
        // Empty and 11-character names are refused, while 1 and 10 characters are accepted. The
        // same string then decides whether the Create button works for a room name.
        Do("wait 0.1", "type NameInput " + name);
        Assert.Equal(allowed, Get<Button>("SaveNick").interactable);
        Do("click Lobby.OnSaveNick", "click Lobby.OnCloseSettings", "click Lobby.OnOpenServerList", "click Lobby.OnOpenCreateField", "type RoomName " + name);
        Assert.Equal(allowed, Get<Button>("Create").interactable);
    }

    [Fact]
    public void RandomJoinLeavesOutHiddenRoomsAndRoomsOfTheOtherKind()
    {
        ToLobby();
        Do("click Lobby.OnOpenServerList", "click Lobby.OnOpenCreateField", "type RoomName Den", "set Hidden true", "click Lobby.CreateRoom", "wait 0.1");
        Assert.False(PhotonNetwork.room.visible);
        Do("join Bob", "click Game.OnMainMenu", "wait 0.2", "click Lobby.JoinOrCreateArena", "wait 0.2", "join Ann");
        string arena = PhotonNetwork.room.name;
        Assert.NotEqual("Den", arena);

        Do("click Game.OnMainMenu", "wait 0.2", "click Lobby.JoinOrCreateRoom", "wait 0.2");
        // Quick play avoids both the hidden Den and the arena, while a search by name still
        // reaches Den.
        Assert.DoesNotContain(PhotonNetwork.room.name, new[] { "Den", arena });
        Do("click Game.OnMainMenu", "wait 0.2", "click Lobby.OnOpenServerList", "click Lobby.OnOpenSearchField", "type SearchName Den", "click Lobby.SerachRoom", "wait 0.2");
        Assert.Equal("Den", PhotonNetwork.room.name);
    }

    [Fact]
    public void AddItemStacksOnTheSlotHoldingTheItemElseTakesTheFirstEmptySlotAndAddsNothingOutsideTheCatalogue()
    {
        ToLobby();
        Inventory.AddItem(1, 5);
        Inventory.AddItem(2, 5);
        // Pressing Slot0 lifts its wood out, so slot 0 counts as empty and the stone (item 3)
        // lands there. Item 2 then stacks 5 + 4 = 9 in slot 1.
        Do("press Slot0");
        Inventory.AddItem(3, 5);
        Assert.Equal(0, Inventory.idSlotUpdate);
        Assert.Equal("stone", Inventory.items[0].itemName);
        Inventory.AddItem(2, 4);
        Assert.Equal(1, Inventory.idSlotUpdate);
        Assert.Equal(9, Inventory.items[1].itemValue);

        // Item 99 is outside the catalogue, so no slot changes. Item 4 then takes slot 2, the
        // first empty one.
        Inventory.AddItem(99, 1);
        Assert.Equal(1, Inventory.idSlotUpdate);
        Inventory.AddItem(4, 1);
        Assert.Equal(2, Inventory.idSlotUpdate);
        Assert.Equal("pick", Inventory.items[2].itemName);
    }

    [Theory]
    [InlineData(0f, "1", false)]
    [InlineData(100f, "2", true)]
    public void RunningOutOfTimeLosesAndShowsTheNextRankOnceTheExperienceReachesItsStep(float exp, string rank, bool rankUp)
    {
        // With Exp 0 the rank stays 1 and no Up trigger fires, while Exp 100 reaches rank 2 and
        // triggers Up. In both cases 100 s run the timer down to 0 and the round is lost.
        ZPlayerPrefs.SetFloat("Exp", exp);
        ToArena();
        Do("wait 100");
        Assert.True(Shown("Lose"));
        Assert.Equal("0", TextOf("Timer"));
        Assert.Equal(rank, TextOf("Rank"));
        Assert.Equal(rankUp, Get<Animator>("RankUp").WasTriggered("Up"));
    }

    [Theory]
    [InlineData(0, 0f, false, true)]
    [InlineData(1, 0f, false, false)]
    [InlineData(1, 10f, true, true)]
    [InlineData(2, 0f, true, true)]
    public void BanditsFleeBerserksChaseOnceHurtAndBeastsChase(int beastType, float damage, bool chases, bool runs)
    {
        // The type is set on the prefab that Resources.Load hands out, before the world loads, so
        // every beast spawned there takes this type.
        Resources.Load<GameObject>("Beast").GetComponent<BeastController>().beastType = beastType;
        ToWorld();
        // Another player far away, whom the beasts see once they look for players again after 10 s.
        Do("join Bob", "wait 0.1");
        GameObject.Find("Player(Clone)").transform.position = Me.transform.position + new Vector3(300, 0, 0);
        Do("wait 10");
        BeastController beast = Object.FindObjectOfType<BeastController>();
        beast.currHp -= damage;
        // The beast is moved 4 units from the player. A running beast is one whose agent speed
        // equals runSpeed and whose Run bool is on, and a chasing beast has the player's position
        // as its destination.
        beast.transform.position = Me.transform.position + new Vector3(4, 0, 0);
        Do("wait 0.1");
        NavMeshAgent agent = beast.GetComponent<NavMeshAgent>();
        Assert.Equal(runs, agent.speed == beast.runSpeed);
        Assert.Equal(runs, beast.GetComponent<Animator>().GetBool("Run"));
        Assert.Equal(chases, agent.destination.Equals(Me.transform.position));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BeastsFarFromEveryPlayerDespawnUnlessThePlayerIsOnTheBoat(bool onBoat)
    {
        ToWorld();
        Me.ontheBoat = onBoat;
        BeastController beast = Object.FindObjectOfType<BeastController>();
        // Placed far from every player, the beast is gone after 10.1 s unless the player is on the
        // boat.
        beast.transform.position = new Vector3(500, 0, 500);
        Do("wait 10.1");
        Assert.Equal(onBoat, beast != null);
    }

    [Fact]
    public void TheSpawnerKeepsAtMostItsMaximumOfBeastsAndSpawnsAgainOnceOneDies()
    {
        ToWorld();
        Do("set SpawnController.maxBeasts 2", "set SpawnController.spawnDelay 1", "set SpawnController.spawnRange 5", "wait 10");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Beast").Length);
        // With a maximum of 2, killing one beast with 100 damage from player 1 lets the count
        // reach 3 one second later, which matches the spawn delay of 1.
        Do("click BeastController.OnDamageReceived 100 1", "wait 1");
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Beast").Length);
    }

    [Fact]
    public void ThePaidVersionShowsNoAdsNoGiftAndNoHungerButton()
    {
        ToLobby();
        Inventory.paidVersion = true;
        Do("click Lobby.OnQuitButton", "click Lobby.JoinOrCreateRoom", "wait 0.04");
        Assert.Equal("Game", Engine.loaded);
        // The flag is set again after loading into Game, as well as in the lobby. The 181 s wait
        // passes the 180 s mark at which WorldTests shows the gift appearing.
        Inventory.paidVersion = true;
        Do("wait 181", "click Game.HungryBtn true");
        Assert.False(Shown("Gift"));
        Assert.False(Shown("HungryAd"));
        Assert.DoesNotContain("Ad shown", log.ToString());
    }
}
