/*
 * Builds the two scenes as callbacks in Engine.Scenes: index 0 is the menu and index 1 is the
 * game. Each builder clears and refills Buttons, so Host only sees the loaded scene's buttons.
 * Objects come from Make, and components from Add, which writes serialized fields by reflection.
 * Templates are placed under an inactive Prefabs object so their scripts stay idle. The game
 * builder reads four level grids from a Levels folder beside the program, then wires the HUD,
 * player, level, managers, stats panel and end screen to each other, adding the Clock last with
 * references to most of them.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The editor's part: builds scene 0 (the main menu) and scene 1 (the game), wired as the editor
/// would. Prefabs sit under an inactive holder, out of play, as assets do.
/// </summary>
public static class Scenes
{
    // The buttons of the loaded scene: the object that shows each and the method its click calls
    public static Dictionary<string, (GameObject shows, System.Action click)> Buttons = new Dictionary<string, (GameObject, System.Action)>();

    /// <summary>
    /// Clearing first keeps a second call from adding the scenes twice. The order of the two Add
    /// calls sets each scene's build index.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes.Clear();
        Engine.Scenes.Add(BuildMenu);
        Engine.Scenes.Add(BuildGame);
    }

    /// <summary>
    /// A null parent gives a root object. The position is set after parenting, so it is relative to
    /// the parent.
    /// </summary>
    static GameObject Make(string _name, GameObject _parent = null, Vector3 _local = default)
    {
        var go = new GameObject(_name);
        go.transform.parent = _parent?.transform;
        go.transform.localPosition = _local;
        return go;
    }

    // Adds a component and sets its serialized fields, private ones too, as the inspector would
    static T Add<T>(GameObject _go, params (string field, object value)[] _fields) where T : Component
    {
        T c = _go.AddComponent<T>();
        foreach (var (field, value) in _fields)
        {
            FieldInfo f = null;
            // Walks from T up through its base classes because GetField does not return private
            // fields declared on a base class. A name that no class in the chain declares ends the
            // walk at a null type and throws, so a misspelled field fails while the scene is
            // built.
            for (System.Type t = typeof(T); f == null; t = t.BaseType)
            {
                f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            f.SetValue(c, value);
        }
        return c;
    }

    static TextMeshProUGUI Text(string _name, GameObject _parent)
    {
        // A text object with no field set, named so that Host prints this name before its text.
        return Add<TextMeshProUGUI>(Make(_name, _parent));
    }

    static GameObject Panel(string _name, GameObject _parent, bool _visible)
    {
        // The CanvasGroup is what Host.Shown reads. FadeActive gets m_startVisible, which sets
        // whether the panel begins visible.
        GameObject go = Make(_name, _parent);
        Add<CanvasGroup>(go);
        Add<FadeActive>(go, ("m_startVisible", _visible));
        return go;
    }

    static TextAsset Grid(string _file)
    {
        // The path is resolved against the program's own folder, not the working directory. A
        // missing file throws during scene build.
        return new TextAsset(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Levels", _file)));
    }

    static void BuildMenu()
    {
        // Cleared so that the game's buttons are gone once the menu is loaded again.
        Buttons.Clear();
        MenuHandler menu = Add<MenuHandler>(Make("Menu"));
        // Both buttons count as shown while the Menu object is active.
        Buttons["Start"] = (menu.gameObject, menu.StartGame);
        Buttons["Exit"] = (menu.gameObject, menu.ExitGame);
    }

    static void BuildGame()
    {
        Buttons.Clear();
        var lineMaterial = new Material(Shader.Find("Hidden/Internal-Colored"));
        var perks = new Dictionary<PerkType, PlayerPerk>();
        // Makes one perk asset for each PerkType and names it by dropping the "PerkType_" prefix:
        // PerkType_Teamwork gives "Teamwork". That name later picks the PlayerData text field, the
        // stats text, and the button name.
        foreach (PerkType type in System.Enum.GetValues(typeof(PerkType)))
        {
            perks[type] = ScriptableObject.CreateInstance<PlayerPerk>();
            perks[type].m_PerkType = type;
            perks[type].m_PerkName = type.ToString().Substring("PerkType_".Length);
        }

        GameObject prefabs = Make("Prefabs");
        // Everything under this holder is inactive in the hierarchy, so Engine.Frame skips it and
        // no Start or Update runs on the templates.
        prefabs.SetActive(false);
        GameObject stockEntry = Make("Stock", prefabs);
        // The template for one line of the side panel's holdings list: only a text.
        Add<TextMeshProUGUI>(stockEntry);

        GameObject pickup = Make("Pickup", prefabs);
        // The collider lets Physics.OverlapSphere find the pickup. The label sits 0.5 above the
        // pickup's origin.
        Add<URLPickUp>(pickup);
        Add<SphereCollider>(pickup);
        Add<Spin>(pickup, ("m_spinSpeed", 90f));
        Add<Renderer>(Make("Box", pickup));
        Add<Renderer>(Make("Stand", pickup));
        Add<Billboard>(Make("Label", pickup, new Vector3(0, 0.5f, 0)));

        GameObject workstation = Make("Workstation", prefabs);
        GameObject worker = Make("Worker", workstation);
        Add<NPC>(worker);
        // The arm objects are made as children of the worker and handed to SeatedNPC as its arm
        // fields.
        Add<SeatedNPC>(worker, ("m_LeftArm", Make("LeftArm", worker)), ("m_RightArm", Make("RightArm", worker)));

        GameObject phone = Make("Phone", prefabs);
        Add<SphereCollider>(phone);
        // The phone's AudioSource holds the "Ring" clip, while SellInteract gets a separate "Talk"
        // clip.
        Add<AudioSource>(phone).clip = new AudioClip { name = "Ring" };
        Add<SellInteract>(phone, ("m_talk", new AudioClip { name = "Talk" }));

        // The HUD: clock, wallet, market, side panel, dialogue, key entry, fade, stats and end screen
        GameObject hud = Make("HUD");
        // These object names are the labels Host prints, for example "Clock: ...".
        TextMeshProUGUI clockText = Text("Clock", hud);
        TextMeshProUGUI walletText = Text("Wallet", hud);
        TextMeshProUGUI marketTitle = Text("Market", hud);
        TextMeshProUGUI middleText = Text("Middle", hud);
        TextMeshProUGUI lowestText = Text("Lowest", hud);
        TextMeshProUGUI currentText = Text("Current", hud);
        // Only the side panel starts visible. Holdings below it is the parent that Stockpile fills
        // with stock entries.
        GameObject sidePanel = Panel("SidePanel", hud, true);
        GameObject holdings = Make("Holdings", sidePanel);
        GameObject dialogue = Panel("Dialogue", hud, false);
        // GetComponent finds a FadeActive here because Panel added one to the side panel.
        TextManager textManager = Add<TextManager>(dialogue, ("m_text", Text("Line", dialogue)), ("m_sidePanel", sidePanel.GetComponent<FadeActive>()));
        GameObject keyEntry = Panel("KeyEntry", hud, false);
        // Host's type command reaches this field only while KeyEntry is active and no CanvasGroup
        // above it has alpha 0.
        Add<TMP_InputField>(keyEntry);
        KeyMaster keyMaster = Add<KeyMaster>(keyEntry);
        GameObject fade = Panel("Fade", hud, false);
        Text("Days", fade);
        FadeScreen fadeScreen = Add<FadeScreen>(fade);
        // Stats and End stay active while their contents are built and are deactivated further
        // down.
        GameObject stats = Make("Stats", hud);
        GameObject end = Make("End", hud);

        // The player, its camera first among its children
        GameObject player = Make("Player");
        Add<Rigidbody>(player);
        PlayerMove move = Add<PlayerMove>(player, ("m_moveSpeed", 8f), ("m_maxSpeed", 16f));
        Stockpile stockpile = Add<Stockpile>(player, ("m_stockUIParent", holdings.transform), ("m_stockUIPrefab", stockEntry.transform));
        PlayerControl control = Add<PlayerControl>(player, ("m_stockPile", stockpile));
        // The camera sits 0.6 above the player's origin. MouseLook on it gets the player body's
        // transform.
        GameObject eye = Make("Camera", player, new Vector3(0, 0.6f, 0));
        Add<Camera>(eye);
        MouseLook look = Add<MouseLook>(eye, ("m_PlayerBody", player.transform));
        // StockMarket and TestLine sit on the camera's object, the only place Engine.Frame sends
        // OnPostRender. The offsets and scales are passed as floats.
        StockMarket market = Add<StockMarket>(eye, ("m_lineMaterial", lineMaterial), ("m_midText", middleText), ("m_lowText", lowestText),
            ("m_currentText", currentText), ("m_title", marketTitle), ("m_xOff", 0.7f), ("m_yOff", 0.7f), ("m_xScale", 0.25f), ("m_yScale", 0.25f));
        Add<TestLine>(eye);
        foreach (Vector3 start in new[] { new Vector3(6, 0, 3), new Vector3(12, 0, 7), new Vector3(8, 0, 1) })
        {
            // Each start point is a root object at a fixed spot, and all three go into
            // PlayerControl's list.
            control.m_PossiblePositions.Add(Make("StartPoint", null, start));
        }

        // The office
        Level level = Add<Level>(Make("Level"));
        level.m_LevelData = Grid("LevelData.txt");
        level.m_LevelDecorations = Grid("LevelDecorations.txt");
        level.m_LevelLights = Grid("LevelLights.txt");
        level.m_LevelSpawnerLocations = Grid("LevelSpawners.txt");
        // The width is the first row's length and the height is the number of rows split on '\n'.
        // For example, "###\n#.#\n###" gives 3 by 3. A trailing newline adds an empty last row,
        // and a '\r' before each newline adds one to the width.
        string[] rows = level.m_LevelData.text.Split('\n');
        level.m_LevelWidth = rows[0].Length;
        level.m_LevelHeight = rows.Length;
        // The wall, corner, floor and corridor pieces are empty templates under the inactive
        // holder.
        level.LeftWall = Make("LeftWall", prefabs);
        level.RightWall = Make("RightWall", prefabs);
        level.BottomWall = Make("BottomWall", prefabs);
        level.TopWall = Make("TopWall", prefabs);
        level.CornerBL = Make("CornerBL", prefabs);
        level.CornerBR = Make("CornerBR", prefabs);
        level.CornerTL = Make("CornerTL", prefabs);
        level.CornerTR = Make("CornerTR", prefabs);
        level.Floor = Make("Floor", prefabs);
        level.SingleHorizontalCorridor = Make("HorizontalCorridor", prefabs);
        level.SingleVerticalCorridor = Make("VerticalCorridor", prefabs);
        // The parents that Level fills are active root objects, unlike the templates.
        level.m_PropParent = Make("Props");
        level.m_WorkstationPrefab = workstation;
        level.m_PlantPrefab = Make("Plant", prefabs);
        level.m_LightPrefab = Make("Light", prefabs);
        level.m_StockSpawnerParent = Make("Spawners");
        level.m_StockSpawnerPrefab = Make("Spawner", prefabs);
        level.m_StockParent = Make("Stocks");
        level.m_PhoneParent = Make("Phones");
        level.m_PhonePrefab = phone;
        level.m_KeyMasterRef = keyMaster;
        level.m_StockMarketRef = market;
        // The spawner script sits on the Spawners parent with a material named "Scam". Its public
        // fields are assigned directly after Add.
        StockSpawner spawner = Add<StockSpawner>(level.m_StockSpawnerParent, ("m_scamMat", new Material(Shader.Find("Standard")) { name = "Scam" }));
        spawner.URLPrefab = pickup;
        spawner.m_LevelRef = level;

        // A test stand at (8, 0.75, 0) whose TestInteract uses the dialogue's TextManager.
        GameObject stand = Make("TestStand", null, new Vector3(8, 0.75f, 0));
        Add<SphereCollider>(stand);
        Add<TestInteract>(stand).m_tm = textManager;

        // The game's managers
        GameObject game = Make("Game");
        Add<FrameLock>(game);
        Add<TestScript>(game);
        PlayerData data = Add<PlayerData>(game);
        data.m_StatsCanvas = stats;
        data.m_PlayerMoveRef = move;
        data.m_PlayerControlRef = control;
        data.m_MouseLookRef = look;
        // m_text is set through Add by reflection, while the public references below are assigned
        // directly.
        Wallet wallet = Add<Wallet>(game, ("m_text", walletText));
        wallet.m_PlayerDataRef = data;
        wallet.m_DilligencePerk = perks[PerkType.PerkType_Dilligence];
        wallet.m_ObservationPerk = perks[PerkType.PerkType_Observation];
        wallet.m_TeamworkPerk = perks[PerkType.PerkType_Teamwork];
        wallet.m_CapitalisationPerk = perks[PerkType.PerkType_Capitalisation];
        wallet.m_OptioneeringPerk = perks[PerkType.PerkType_Optioneering];
        wallet.m_MindfulnessPerk = perks[PerkType.PerkType_Mindfulness];
        // The sell sound is a second AudioSource on the Game object, apart from the phone's.
        wallet.m_SellSound = Add<AudioSource>(game);
        // The market was made before the wallet, so its wallet link is filled in only now.
        market.m_WalletRef = wallet;
        Add<PlayerCanvasHandler>(game, ("m_PlayerControlRef", control), ("m_UICanvasRef", stats), ("m_MouseLookRef", look));

        // The stats panel: a stat text and a perk button for each branch
        foreach (PlayerPerk perk in perks.Values)
        {
            string branch = perk.m_PerkName;
            // GetField without flags finds only public fields, so PlayerData needs a public
            // "m_<name>Text" for each branch. "Teamwork" gives m_TeamworkText. A name without such
            // a field makes GetField return null, and SetValue then throws.
            typeof(PlayerData).GetField("m_" + branch + "Text").SetValue(data, Text(branch, stats));
            PerkHandler handler = Add<PerkHandler>(Make(branch + "Perk", stats));
            handler.m_PlayerRef = data;
            handler.m_ThisPerk = perk;
            // The button is named by its branch and belongs to the handler's object under Stats,
            // so it can be used only while Stats is active.
            Buttons[branch] = (handler.gameObject, handler.ActivatePerk);
        }
        // Deactivated only after the texts and handlers are made under it.
        stats.SetActive(false);

        EndSystem endSystem = Add<EndSystem>(end);
        endSystem.m_WalletRef = wallet;
        endSystem.m_PlayerInfo = control;
        endSystem.m_EndingText = Text("Ending", end);
        endSystem.m_RankText = Text("Rank", end);
        endSystem.m_EndingImage = Add<Image>(Make("Picture", end));
        // Four sprites, each named by a rank.
        endSystem.EndingImages = new[] { new Sprite { name = "Penny Pincher" }, new Sprite { name = "Sales Rep" }, new Sprite { name = "Partner" }, new Sprite { name = "CEO" } };
        // The Menu button is refused until the End object is active.
        Buttons["Menu"] = (end, endSystem.LoadMenu);
        end.SetActive(false);

        // The Clock is added last, once every object it refers to exists.
        Add<Clock>(game, ("m_text", clockText), ("m_stocks", market), ("m_Player", control), ("m_Level", level),
            ("m_fadeScreen", fadeScreen), ("m_endScreen", endSystem));
    }
}
