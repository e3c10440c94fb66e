// The scenes and prefabs that the Unity editor would hold, built in code: each scene gets only the
// objects that its scripts look up or are handed through their fields, filled as the inspector
// would fill them. Boot registers them and loads "Login".
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
    /// <summary>
    /// Built once in Boot and given to every world scene's BuildingController; the order follows
    /// the BuildingId types, Campfire 0 and Wall 1.
    /// </summary>
    static GameObject[] buildings;

    public static void Boot()
    {
        Engine.Reset();
        PhotonNetwork.Reset();
        LanguageManager.Instance.ChangeLanguage("en");
        // SpawnController asks PhotonNetwork.Instantiate for "Beast", the key registered here.
        Resources.prefabs["Player"] = PlayerPrefab();
        Resources.prefabs["Beast"] = BeastPrefab();
        buildings = new[] { Building("Campfire", 0), Building("Wall", 1) };
        // Each scene is registered as a builder rather than built here; Load comes last, after all
        // five names exist.
        Engine.AddScene("Login", () => Add<Login>("Login").failMenu = Panel("FailMenu"));
        Engine.AddScene("Loading", () => Add<Loading>("Loading").notFound = Panel("NotFound"));
        Engine.AddScene("Lobby", LobbyScene);
        // Game and Arena share one builder, and the flag only chooses between the spawner, boat
        // and placed campfire or the arena stat list and timer.
        Engine.AddScene("Game", () => WorldScene(false));
        Engine.AddScene("Arena", () => WorldScene(true));
        Engine.Load("Login");
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    // A panel that starts hidden.
    static GameObject Panel(string name, Transform parent = null)
    {
        return Obj(name, parent, false);
    }

    static Text Label(string name, string text = "", Transform parent = null)
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Points lie at y 0. Show prints a position only when it differs from the origin, so Spawn1 at
    /// (0,0,0) shows none.
    /// </summary>
    static Transform Point(string name, float x, float z)
    {
        Transform point = Obj(name).transform;
        point.position = new Vector3(x, 0, z);
        return point;
    }

    static GameObject PlayerPrefab()
    {
        GameObject player = Obj("Player");
        player.tag = "Player";
        player.AddComponent<PhotonView>();
        // NetworkPlayer uses the PhotonView for its ownership check, hides and shows the Body
        // child on death and respawn, and disables PlayerMoveController through GetComponent, so
        // all three must sit on this one object.
        player.AddComponent<NetworkPlayer>().body = Obj("Body", player.transform);
        player.AddComponent<PlayerMoveController>();
        player.AddComponent<Collider>().size = new Vector3(1, 2, 1);
        return player;
    }

    static GameObject BeastPrefab()
    {
        GameObject beast = Obj("Beast");
        // NetworkPlayer.Loot finds beasts by this tag and reads a BeastController from each, so
        // every object with the tag needs that component.
        beast.tag = "Beast";
        beast.AddComponent<PhotonView>();
        BeastController controller = beast.AddComponent<BeastController>();
        controller.maxHp = 100;
        controller.Damage = 10;
        controller.beastType = 2;
        controller.walkSpeed = 2;
        controller.runSpeed = 6;
        controller.rayDistance = 2;
        controller.waypointer = Obj("Waypointer", beast.transform);
        Animator anim = beast.AddComponent<Animator>();
        anim.eventBool = "Attack";
        anim.eventMessage = "BeastAttack";
        beast.AddComponent<AudioSource>();
        beast.AddComponent<CapsuleCollider>().size = new Vector3(1, 2, 1);
        NavMeshAgent agent = beast.AddComponent<NavMeshAgent>();
        agent.enabled = false;
        agent.stoppingDistance = 1;
        return beast;
    }

    static GameObject Building(string name, int type)
    {
        GameObject building = Obj(name);
        building.AddComponent<BuildingId>().type = type;
        return building;
    }

    static GameObject Database()
    {
        GameObject database = Obj("ItemDatabase");
        // InventoryController.Awake and PlayerMenu both find the database by this tag; both scenes
        // build it before the inventory.
        database.tag = "ItemDatabase";
        database.AddComponent<ItemDatabase>();
        return database;
    }

    static InventoryController Inventory(Canvas canvas)
    {
        // Show reports the disabled canvas as canvas off, while the objects under it stay active
        // and still listed.
        canvas.enabled = false;
        InventoryController inventory = Add<InventoryController>("Inventory", canvas.transform);
        // InventoryController.Awake adds one empty Item per slot, so items and Slots have the same
        // length and share indices.
        inventory.Slots = new GameObject[12];
        for (int i = 0; i < inventory.Slots.Length; i++)
        {
            // SlotScript finds its controller by the object name "Inventory" and its index by
            // position in Slots, so both the name and the array order matter.
            SlotScript slot = Add<SlotScript>("Slot" + i, inventory.transform);
            slot.icon = Add<Image>("Icon", slot.transform);
            // Hidden while the slot is empty; SlotUpdate enables it once the slot's item has a
            // name.
            slot.icon.enabled = false;
            slot.amount = Label("Amount", "", slot.transform);
            inventory.Slots[i] = slot.gameObject;
        }
        return inventory;
    }

    static void LobbyScene()
    {
        GameObject database = Database();
        Lobby lobby = Add<Lobby>("Lobby");
        lobby.gameObject.AddComponent<AudioSource>();
        lobby.inventoryCanvas = Add<Canvas>("InventoryCanvas");
        lobby.inventory = Inventory(lobby.inventoryCanvas);
        lobby.restorePurBtn = Obj("RestorePurchase");
        lobby.rateView = Panel("RateUs");
        lobby.quitLayer = Panel("QuitLayer");
        lobby.rewardView = Panel("Reward");
        lobby.clearCharacterPopup = Panel("ClearCharacter");

        lobby.settingsView = Panel("Settings");
        // The set command finds a slider by these object names and writes its value.
        lobby.videoS = Add<Slider>("Quality", lobby.settingsView.transform);
        lobby.sens = Add<Slider>("Sensitivity", lobby.settingsView.transform);
        lobby.audioS = Add<Slider>("Volume", lobby.settingsView.transform);
        lobby.menuC = Add<AudioController>("Music");
        // While its change flag is on, AudioController copies this slider's value into the
        // listener volume every frame, so the settings slider and the music object share one
        // Slider.
        lobby.menuC.audioSlider = lobby.audioS;

        lobby.serverList = Panel("Worlds");
        lobby.joinButton = Add<Button>("Join", lobby.serverList.transform);
        // CreateWorld is nested in the hidden Worlds panel, so the Create button is active in
        // hierarchy only once both are shown; until then click Lobby.CreateRoom prints that the
        // button Create is hidden.
        lobby.createField = Panel("CreateWorld", lobby.serverList.transform);
        lobby.createRoomName = Label("RoomName", "", lobby.createField.transform);
        lobby.createButton = Add<Button>("Create", lobby.createField.transform);
        // Click splits this on the dot, takes the active Lobby component and calls its public
        // CreateRoom that has as many parameters as arguments given.
        lobby.createButton.onClick = "Lobby.CreateRoom";
        lobby.createPass = Add<Toggle>("Hidden", lobby.createField.transform);
        lobby.searchField = Panel("SearchWorld", lobby.serverList.transform);
        lobby.serachNameText = Label("SearchName", "", lobby.searchField.transform);

        lobby.CreateCharacterField = Panel("CreateCharacter");
        lobby.changeNameText = Label("NameInput", "", lobby.CreateCharacterField.transform);
        lobby.saveNickBtn = Add<Button>("SaveNick", lobby.CreateCharacterField.transform);
        lobby.saveNickBtn.onClick = "Lobby.OnSaveNick";
        lobby.manButton = Add<Image>("BoyButton", lobby.CreateCharacterField.transform).gameObject;
        lobby.girlButton = Add<Image>("GirlButton", lobby.CreateCharacterField.transform).gameObject;
        lobby.nicknameField = Panel("NicknameField");
        lobby.nickname = Label("Nickname", "", lobby.nicknameField.transform);
        // Boy and girl pairs start with the boy shown and the girl hidden, for the models as well
        // as the inventory icons.
        lobby.manModel = Obj("BoyModel");
        lobby.girlModel = Panel("GirlModel");
        lobby.InventoryIcons = new[] { Obj("BoyIcon", lobby.inventoryCanvas.transform), Panel("GirlIcon", lobby.inventoryCanvas.transform) };

        MyLanguageManager language = Add<MyLanguageManager>("Language");
        language.database = database.GetComponent<ItemDatabase>();
        foreach (string key in new[] { "Play", "Arena", "Settings", "Inventory" })
        {
            // Each label starts with its key as text and is listed under that key, e.g. the key
            // Play with the label PlayText.
            language.textContainer.Add(new LocalText { key = key, text = Label(key + "Text", key) });
        }
        language.textItemContainer = Enumerable.Range(0, 75).Select(i => new LocalItemText()).ToList();
        Label("ItemName", "", lobby.inventoryCanvas.transform);
        Label("ItemDesc", "", lobby.inventoryCanvas.transform);

        MenuPlayerWindow window = Add<MenuPlayerWindow>("Equipment", lobby.inventoryCanvas.transform);
        window.inventory = lobby.inventory;
        // PlayerMenu sits on the window's own object and gets the window back through its field,
        // because SlotIndex searches the window's slots.
        window.playerMenu = window.gameObject.AddComponent<PlayerMenu>();
        window.playerMenu.window = window;
        Item.ItemType[] types = { Item.ItemType.Weapon, Item.ItemType.Head, Item.ItemType.Chest, Item.ItemType.Arms, Item.ItemType.Legs, Item.ItemType.Shoes };
        // The order of types fixes the indices PlayerMenu saves under: Weapon 0, Head 1, Chest 2,
        // Arms 3, Legs 4, Shoes 5, so a Chest item is stored as AmoId_2.
        window.slots = types.Select(type => EquipmentSlot(type, window.transform)).ToArray();

        for (int i = 0; i < 2; i++)
        {
            Transform cloud = Add<MenuSkyEngine>("Cloud" + i).transform;
            // Cloud0 sits at x -1500 and Cloud1 at x 500, both 300 up and turned 90 degrees about
            // y.
            cloud.position = new Vector3(-1500 + 2000 * i, 300, 0);
            cloud.eulerAngles = new Vector3(0, 90, 0);
        }
    }

    static MenuPlayerSlots EquipmentSlot(Item.ItemType type, Transform parent)
    {
        // Names come from the enum, e.g. WeaponSlot. The nameless Item marks the slot empty, and
        // the hidden icon matches that.
        MenuPlayerSlots slot = Add<MenuPlayerSlots>(type + "Slot", parent);
        slot.type = type;
        slot.item = new Item();
        Add<Image>("Frame", slot.transform);
        Add<Image>("Icon", slot.transform).enabled = false;
        return slot;
    }

    static void WorldScene(bool arena)
    {
        GameObject database = Database();
        database.AddComponent<PhotonView>();
        database.AddComponent<BuildingController>().types = buildings;
        Canvas inventoryCanvas = Add<Canvas>("InventoryCanvas");
        InventoryController inventory = Inventory(inventoryCanvas);
        GameObject ground = Obj("Ground");
        // One unit thick and centred at y -0.5, the ground's top face is at y 0, where all points
        // lie. At 4000 wide it spans -2000 to 2000 on x and z, covering the farthest point at x
        // 600.
        ground.tag = "Arena";
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<Collider>().size = new Vector3(4000, 1, 4000);

        Game game = Add<Game>("Game");
        game.gameObject.AddComponent<PhotonView>();
        game.inventory = inventory;
        game.spawnPoint = new[] { Point("Spawn1", 0, 0), Point("Spawn2", 10, 10) };
        // Player and boat points pair by index; each boat point lies 20 along z from its player
        // point.
        game.playerPoints = new[] { Point("PlayerPoint1", 200, 0), Point("PlayerPoint2", 600, 0) };
        game.boatPoints = new[] { Point("BoatPoint1", 200, 20), Point("BoatPoint2", 600, 20) };
        // Show prints a fill for these bars only when fillAmount is below 1.
        game.hpBar = Add<Image>("Health");
        game.foodBar = Add<Image>("Food");
        game.hngryrewbtn = Panel("HungryAd");
        game.comeCampfire = Panel("CampfireButton");
        game.boatButton = Panel("BoatButton");
        game.killText = Label("KillText");
        // With the text disabled, Show lists KillText without its words.
        game.killText.enabled = false;
        game.tothemainMenu = Panel("ToTheMainMenu");
        game.levaeScreen = Panel("LeaveScreen");
        // The boy inventory and map icons start shown, and the girl ones hidden.
        game.icons = new[] { Obj("BoyIcon"), Panel("GirlIcon"), Obj("BoyMapIcon"), Panel("GirlMapIcon") };

        MainCanvas main = Add<MainCanvas>("MainCanvas");
        main.gameObject.AddComponent<Canvas>();
        main.inventory = inventory;
        main.inventoryCanvas = inventoryCanvas;
        main.bar = Add<HotBar>("HotBar");
        main.bar.hotPanel = Obj("QuickSlots", main.bar.transform);
        main.stick = Add<Joystick>("Joystick");
        main.giftButton = Panel("Gift");
        main.giftLayer = Panel("GiftLayer");
        // Tabs and layers pair by index: ItemsTab with Items, shown, and CraftTab with Craft,
        // hidden.
        main.inventoryButtons = new[] { Add<Image>("ItemsTab", inventoryCanvas.transform).gameObject, Add<Image>("CraftTab", inventoryCanvas.transform).gameObject };
        main.inventoryLayers = new[] { Obj("Items", inventoryCanvas.transform), Panel("Craft", inventoryCanvas.transform) };

        // Only this world gets a SpawnController, so NetworkPlayer's lookup of it finds none in
        // the arena and no beasts spawn there.
        if (!arena)
        {
            Add<SpawnController>("Spawner");
            Obj("Boat");
            // A campfire already placed, whose type 0 is the Campfire entry of the buildings
            // array.
            Add<BuildingId>("PlacedCampfire").type = 0;
            return;
        }

        ArenaStatList stats = Add<ArenaStatList>("StatList");
        stats.statList = Panel("Stats");
        // Eight rows, Player1 to Player8, each getting its own Score and Kills labels below.
        stats.playerNames = Enumerable.Range(1, 8).Select(i => Label("Player" + i, "", stats.statList.transform).gameObject).ToArray();
        foreach (GameObject row in stats.playerNames)
        {
            Label("Score", "", row.transform);
            Label("Kills", "", row.transform);
        }

        LocalInArenaTimer timer = Add<LocalInArenaTimer>("ArenaTimer");
        timer.list = stats;
        // The timer and Game hold the same LeaveScreen object.
        timer.levaeScreen = game.levaeScreen;
        timer.anim = Add<Animator>("RankUp");
        timer.timerText = Label("Timer");
        timer.scoreText = Label("Score");
        timer.looseLayer = Panel("Lose");
        // Both X2 buttons are wired to one method. Click uses the first one active in hierarchy,
        // so ShowAd can be clicked only once Lose or Win is shown.
        timer.x2Button = Add<Button>("X2", timer.looseLayer.transform);
        timer.x2Button.onClick = "LocalInArenaTimer.ShowAd";
        timer.pointsText = Label("Points", "", timer.looseLayer.transform);
        timer.rankText = Label("Rank", "", timer.looseLayer.transform);
        timer.winLayer = Panel("Win");
        timer.x2ButtonWin = Add<Button>("X2Win", timer.winLayer.transform);
        timer.x2ButtonWin.onClick = "LocalInArenaTimer.ShowAd";
        timer.pointsTextWin = Label("PointsWin", "", timer.winLayer.transform);
        timer.rankTextWin = Label("RankWin", "", timer.winLayer.transform);
        timer.LevelSteps = new[] { 100, 300, 700, 1500, 3000, 6000, 10000, 20000, 40000, 80000 };
    }
}
