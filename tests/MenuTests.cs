/*
 * Drives the login, lobby and arena through the World base class, then reads the results back. Do
 * runs script commands such as click, type, set, wait and join, and Shown, TextOf and Get read the
 * scene. Each test enters through ToLobby, ToArena or a connect wait, then acts and checks
 * Engine.loaded, the visible objects, the texts and what ZPlayerPrefs kept. Restart begins a later
 * start of the game, so values saved before it show what carries over.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What a player does in the login, the lobby and the arena.
/// </summary>
public class MenuTests : World
{
    [Theory]
    [InlineData(0, "Lobby")]
    [InlineData(1, "Arena")]
    public void ConnectingLeadsToTheLobbyOrWithTheArenaFlagToAnArena(int arenaFlag, string scene)
    {
        // The flag is set through the plain PlayerPrefs before connecting. With flag 1 the arena
        // is entered and the flag is read back as 0, so it is cleared once used.
        PlayerPrefs.SetInt("Arena", arenaFlag);
        Do("wait 0.2");
        Assert.Equal(scene, Engine.loaded);
        if (arenaFlag > 0)
        {
            Assert.Equal(0, ZPlayerPrefs.GetInt("Arena"));
        }
    }

    [Fact]
    public void AFailedConnectionShowsTheFailMenuWhichQuits()
    {
        Do("set PhotonNetwork.serverUp false", "wait 0.1");
        Assert.True(Shown("FailMenu"));
        Do("click Login.QuitApp");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheCharacterIsSavedAndALaterStartShowsItWithTheRatePromptOnce()
    {
        Do("wait 0.1", "type NameInput Rex", "click Lobby.OnChangeGirl");
        Assert.True(Shown("GirlModel"));
        Assert.False(Shown("BoyModel"));
        Assert.Equal("b_female-active", Get<Image>("GirlButton").sprite.name);
        Assert.Equal("b_male", Get<Image>("BoyButton").sprite.name);
        Do("click Lobby.OnSaveNick");
        Assert.True(Shown("Settings"));
        // FirstRun drops to 0 on the first save. The rate prompt then shows on the next start and
        // is gone on the one after.
        Assert.Equal(0, ZPlayerPrefs.GetInt("FirstRun", 1));

        Restart();
        Assert.Equal("Rex", TextOf("Nickname"));
        Assert.True(Shown("GirlIcon"));
        Assert.True(Shown("RateUs"));
        Restart();
        Assert.False(Shown("RateUs"));
    }

    [Fact]
    public void SettingsAreSavedAndAppliedOnCloseAndTheQualityAtTheNextStart()
    {
        ToLobby();
        // The volume takes effect within 0.1 s while the panel is still open. Quality and
        // sensitivity are applied and saved only on close.
        Do("click Lobby.OnOpenSettings", "set Quality 4", "set Sensitivity 0.7", "set Volume 0.3", "wait 0.1");
        Assert.Equal(0.3f, AudioListener.volume);
        Do("click Lobby.OnCloseSettings");
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(0.7f, ZPlayerPrefs.GetFloat("Sens"));

        // Quality is forced back to 0, so reading 4 after Restart proves the saved setting was
        // applied again rather than left over.
        QualitySettings.SetQualityLevel(0);
        Restart();
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(0.3f, Object.FindObjectOfType<Lobby>().audioS.value);
    }

    [Fact]
    public void WorldsAreCreatedByNameJoinedByQuickPlayOrByNameAndLeftToTheMenu()
    {
        ToLobby();
        Do("click Lobby.OnOpenServerList", "click Lobby.OnOpenCreateField", "type RoomName Den", "click Lobby.CreateRoom", "wait 0.1");
        Assert.Equal("Game", Engine.loaded);
        Assert.Equal("Den", PhotonNetwork.room.name);
        // Bob stays in Den when the player leaves to the menu, and quick play later puts the
        // player back into that same room.
        Do("join Bob", "click Game.OnMainMenu", "wait 0.2");
        Assert.Equal("Lobby", Engine.loaded);
        Assert.Null(PhotonNetwork.room);

        Do("click Lobby.JoinOrCreateRoom", "wait 0.1");
        Assert.Equal("Den", PhotonNetwork.room.name);
        Do("click Game.OnMainMenu", "wait 0.2", "click Lobby.OnOpenServerList", "click Lobby.OnOpenSearchField", "type SearchName Nope", "click Lobby.SerachRoom", "wait 0.1");
        Assert.True(Shown("NotFound"));
        Do("click Loading.OnExitLobby", "wait 0.1");
        Assert.Equal("Lobby", Engine.loaded);
    }

    [Fact]
    public void AnArenaRoundIsWonAtTenPointsTheX2RewardBanksTheDoubleAndRestartGoesRound()
    {
        ToArena();
        Assert.Equal("Arena", Engine.loaded);
        Do("wait 1");
        Assert.Equal("98", TextOf("Timer"));
        // The ArenaScore of 6 is what the win panel later shows as points, and the ten UpdateScore
        // clicks end the round in a win at rank 1.
        Me.ArenaScore = 6;
        for (int i = 0; i < 10; i++)
        {
            Do("click LocalInArenaTimer.UpdateScore");
        }
        Assert.True(Shown("Win"));
        Assert.Equal("6", TextOf("PointsWin"));
        Assert.Equal("1", TextOf("RankWin"));

        // The x2 reward doubles the 6 points to 12 and stores 12 under Points. It also disables
        // its button, so the reward cannot be taken twice.
        Do("click LocalInArenaTimer.ShowAd");
        Assert.Equal("12", TextOf("PointsWin"));
        Assert.Equal(12f, ZPlayerPrefs.GetFloat("Points"));
        Assert.False(Get<Button>("X2Win").interactable);

        Do("click LocalInArenaTimer.RestartArena", "wait 0.3");
        // RestartArena goes through a new arena join, which shows in the log. After 0.3 s the
        // Arena is loaded again with the win panel hidden.
        Assert.Contains("join arena", log.ToString());
        Assert.Equal("Arena", Engine.loaded);
        Assert.False(Shown("Win"));
    }

    [Fact]
    public void TheStatListSortsPlayersByScoreWithTheirKillsAndStaysLive()
    {
        ToArena();
        // Bob joins with 5 and Ann with 9, and Rex comes last, so the rows read Ann, Bob, Rex from
        // the top. The first child of Ann's row shows her 9.
        Do("join Bob 5", "join Ann 9", "click ArenaStatList.OnOpenStat");
        Assert.Equal(new[] { "Ann", "Bob", "Rex" }, new[] { "Player1", "Player2", "Player3" }.Select(TextOf));
        Assert.Equal("9", Get<Transform>("Player1").GetChild(0).GetComponent<Text>().text);

        // Raising ArenaScore to 3 reaches Rex's row within 0.1 s while the list is open. Rex stays
        // third, below Bob's 5.
        Me.ArenaScore = 3;
        Do("wait 0.1");
        Assert.Equal("3", Get<Transform>("Player3").GetChild(1).GetComponent<Text>().text);
        Do("click ArenaStatList.OnCloseStat");
        Assert.False(Shown("Stats"));
    }

    [Fact]
    public void TheLanguageFollowsTheSystemAtFirstStartThenChangesAndNamesItems()
    {
        // The UI culture is set before the first start, when no Lang is saved yet, so both the
        // German text and the saved code de come from it.
        CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        ToLobby();
        Assert.Equal("Spielen", TextOf("PlayText"));
        Assert.Equal("de", ZPlayerPrefs.GetString("Lang"));

        // Language 7 and item 5 fill the play text and the two item texts. Language 1 afterwards
        // gives English back and saves en.
        Do("click MyLanguageManager.OnChangeLanguage 7", "click MyLanguageManager.SetItemText 5 ItemName ItemDesc");
        Assert.Equal("खेलें", TextOf("PlayText"));
        Assert.Equal("raw meat", TextOf("ItemName"));
        Assert.Equal("Cook it on fire!", TextOf("ItemDesc"));

        Do("click MyLanguageManager.OnChangeLanguage 1", "wait 0.1");
        Assert.Equal("Play", TextOf("PlayText"));
        Assert.Equal("en", ZPlayerPrefs.GetString("Lang"));
    }

    [Fact]
    public void GetItemGivesACopyAndNullOutsideTheCatalogue()
    {
        ToLobby();
        ItemDatabase database = Get<ItemDatabase>("ItemDatabase");
        // Entry 74 is the last one GetItem returns. Changing its copy leaves database.items
        // untouched, and 75 and -1 both give null.
        Item copy = database.GetItem(74);
        Assert.Equal("glass pvp helmet", copy.itemName);
        copy.itemValue = 9;
        Assert.Equal(1, database.items[74].itemValue);
        Assert.Null(database.GetItem(75));
        Assert.Null(database.GetItem(-1));
    }

    [Fact]
    public void TheMenuOpensLinksAndPanelsGivesTheRewardAndQuitsWithAnAd()
    {
        ToLobby();
        // The second start is the one on which the rate prompt shows. OnRateUs hides the prompt
        // and logs its store link.
        Restart();
        Do("click Lobby.OnRateUs");
        Assert.False(Shown("RateUs"));
        // The trailing newline pins the logged link to end here. Without it the pro-version link,
        // which starts with this one, would also satisfy the check.
        Assert.Contains("OpenURL market://details?id=com.example.heroessurvival" + System.Environment.NewLine, log.ToString());
        string[][] panels =
        {
            new[] { "OnOpenServerList", "OnCloseServerList", "Worlds" },
            new[] { "OnClearCharacter", "CancelClearCharacter", "ClearCharacter" },
            new[] { "OnOpenRewardView", "OnCloseRewarView", "Reward" },
        };
        foreach (string[] panel in panels)
        {
            Do("click Lobby." + panel[0]);
            Assert.True(Shown(panel[2]));
            Do("click Lobby." + panel[1]);
            Assert.False(Shown(panel[2]));
        }
        Do("click Lobby.OnOpenInventory");
        Assert.True(Inventory.GetComponentInParent<Canvas>().enabled);

        Do("click Lobby.OnOpenRewardView", "click Lobby.ShowAd");
        Assert.False(Shown("Reward"));
        Assert.Equal(new[] { "5", "5", "5" }, new[] { 0, 1, 2 }.Select(i => Inventory.Slots[i].GetComponent<SlotScript>().amount.text));

        Do("click Lobby.OnProVersionButton", "click Lobby.OnQuitButton");
        Assert.Contains("OpenURL market://details?id=com.example.heroessurvivalfull", log.ToString());
        Assert.Contains("Ad shown: video", log.ToString());
        Assert.True(Shown("QuitLayer"));
        Do("click Lobby.OnEnterQuit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ClearingTheCharacterWipesTheSavedDataOnTheWayToTheLobby()
    {
        ToLobby();
        // ClearCharacter reloads the Lobby and shows character creation. Nick is emptied and the
        // Delete key is back at 0.
        Do("click Lobby.ClearCharacter", "wait 0.1");
        Assert.Equal("Lobby", Engine.loaded);
        Assert.True(Shown("CreateCharacter"));
        Assert.Equal("", ZPlayerPrefs.GetString("Nick"));
        Assert.Equal(0, ZPlayerPrefs.GetInt("Delete"));
    }

    [Fact]
    public void CloudsDriftAndWrapAtTwoThousand()
    {
        ToLobby();
        Transform cloud = Get<Transform>("Cloud1");
        float x = cloud.localPosition.x;
        Do("wait 1");
        Assert.InRange(cloud.localPosition.x - x, 1.99f, 5.01f);
        // Over one second a cloud moves between 2 and 5 units. Placed 0.01 short of 2000, the next
        // 0.02 s carries it past 2000, and it wraps to exactly -2000.
        cloud.localPosition = new Vector3(1999.99f, 300, 0);
        Do("wait 0.02");
        Assert.Equal(-2000, cloud.localPosition.x);
    }
}
