/*
 * Builds in code the objects the game's scenes hold and wires them as the scene files would.
 * OpenSlot creates the kept system objects and loads a slot through GameSaveTool.
 * BuildStockSceneOnLoad hooks scene loading so that BuildStockScene runs whenever the stock scene
 * opens. BuildStockScene creates every object under one Canvas through the helpers Node, Add and
 * GrayButton, and fills component fields directly, or through Set when they are not public. That
 * build reads the stock and work tables and the player's work, so a slot must be open before the
 * stock scene loads, and Manager only works once that scene exists.
 */
using System.Reflection;
using SpringGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the game's scenes hold, built in code because the stand-in has no scene files: the kept
/// objects of the first scene, and "Scenes/StockScene" with its prefabs, wired as in the editor.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// Makes the three system objects; of these, only BackGroundMusic is marked here to survive
    /// scene loads.
    /// </summary>
    public static void CreateKeptObjects()
    {
        new GameObject("GameSystem").AddComponent<GameSystem>();
        GameObject audio = new GameObject("AudioSystem");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioSystem>();
        GameObject music = new GameObject("BackGroundMusic");
        music.AddComponent<AudioSource>();
        Object.DontDestroyOnLoad(music);
    }

    // The first scene: its kept objects, the save index and the config tables; then the slot. An
    // empty slot is saved as a new game first, as the file screen does, and opened again.
    public static void OpenSlot(int fileID)
    {
        CreateKeptObjects();
        // Its result is unused; the call makes the save index singleton before the slot is read.
        SaveFileIndex.GetInstance();
        GameSaveTool.GetInstance().ReadFileWithID(fileID);
        // An active scene other than SCENE_MAIN after the read is how an empty slot is recognized
        // here; SaveGameData then writes the player's current values to that slot's file, so the
        // second read has a file to open.
        if (SceneManager.GetActiveScene().name != CommonData.SCENE_MAIN)
        {
            PlayerData.GetInstance().SaveGameData();
            GameSaveTool.GetInstance().ReadFileWithID(fileID);
        }
    }

    // The stock scene is built each time it is loaded.
    public static void BuildStockSceneOnLoad()
    {
        // Call this once: each call adds another handler that is never removed, and every handler
        // builds the scene again on each load.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == CommonData.SCENE_STOCK)
            {
                BuildStockScene();
            }
        };
    }

    public static StockManager Manager
    {
        // GameObject.Find returns null when no active object has this name, so reading Manager
        // before the stock scene is built, or after it is gone, throws a NullReferenceException.
        get { return GameObject.Find("StockManager").GetComponent<StockManager>(); }
    }

    /// <summary>
    /// Creates a named child placed by local position, so x and y are relative to the parent; width
    /// and height default to 0, giving a zero-sized node.
    /// </summary>
    static GameObject Node(string name, Transform parent, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
    {
        return Node(name, parent, x, y).AddComponent<T>();
    }

    // A private field that the editor would fill.
    static void Set(object target, string field, object value)
    {
        // Lookup is by name at run time: a name with no instance field on the target's own type
        // makes GetField return null and SetValue throw. A private field declared only in a base
        // class counts as missing.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>
    /// Returns the btnGray, not the Button, so callers reach the click event through
    /// GetComponent&lt;Button&gt;; the button is 200 by 100.
    /// </summary>
    static btnGray GrayButton(string name, Transform parent, float x, float y)
    {
        GameObject go = Node(name, parent, x, y, 200, 100);
        go.AddComponent<Button>();
        btnGray gray = go.AddComponent<btnGray>();
        gray.BtnImage = go.AddComponent<Image>();
        gray.NormalMaterial = new Material("Normal");
        gray.GrayMaterial = new Material("Gray");
        return gray;
    }

    static GameObject Hand()
    {
        return Host.CreatePrefab("Hand");
    }

    static GameObject Push()
    {
        GameObject push = Host.CreatePrefab("Push");
        Add<Text>("txtPush", push.transform);
        return push;
    }

    static GameObject HudPrefab()
    {
        GameObject hud = Host.CreatePrefab("hudPanel");
        hudPanel panel = hud.AddComponent<hudPanel>();
        panel.txtMoney = Add<Text>("txtMoney", hud.transform);
        panel.txtDate = Add<Text>("txtDate", hud.transform);
        // txtDate starts inactive; GameObject.Find skips inactive objects, so Program prints - for
        // the date until something activates it.
        panel.txtDate.gameObject.SetActive(false);
        return hud;
    }

    static GameObject EventPrefab()
    {
        GameObject item = Host.CreatePrefab("StockEvent");
        ((RectTransform)item.transform).sizeDelta = new Vector2(0, 60);
        StockEvent stockEvent = item.AddComponent<StockEvent>();
        stockEvent.txtTitle = Add<Text>("txtTitle", item.transform);
        stockEvent.txtAmount = Add<Text>("txtAmount", item.transform);
        stockEvent.imgTrend = Add<Image>("imgTrend", item.transform);
        return item;
    }

    static GameObject PurchasePrefab()
    {
        // The panel's fields are not public, so each is filled through Set, and every name must
        // match its field exactly, btnComfirm included.
        GameObject prefab = Host.CreatePrefab("PanelPurchaseStock");
        Transform t = prefab.transform;
        PanelPurchaseStock panel = prefab.AddComponent<PanelPurchaseStock>();
        Set(panel, "ImageAc", Add<Animator>("ImageAc", t));
        // Each name serves both as the child's name and as the field name; Program reads txtAmount
        // and txtCost by their paths, so the child names matter too.
        foreach (string text in new[] { "txtTitle", "txtDescName", "txtName", "txtDescPrice", "txtPrice", "txtDescCost", "txtCost", "txtAmount", "txtCancel", "txtConfirm" })
        {
            Set(panel, text, Add<Text>(text, t));
        }
        Button plus = Add<Button>("btnPlus", t, 200, -100);
        plus.onClick.AddListener(panel.OnClickPlus);
        // Minus and cancel are only wired to their handlers; unlike plus, max and confirm, they
        // are not stored on the panel.
        Add<Button>("btnMinus", t, -200, -100).onClick.AddListener(panel.OnClickMinus);
        Button max = Add<Button>("btnMax", t, 300, -100);
        max.onClick.AddListener(panel.OnClickMax);
        Button confirm = Add<Button>("btnComfirm", t, 150, -300);
        confirm.onClick.AddListener(panel.OnClickConfirm);
        Add<Button>("btnCancel", t, -150, -300).onClick.AddListener(panel.OnClickClose);
        Set(panel, "btnPlus", plus);
        Set(panel, "btnMax", max);
        Set(panel, "btnComfirm", confirm);
        // Starts inactive; Program's ClickTutorialButton presses this node's first child through
        // its full path.
        GameObject tutorial = Node("ImgTutorial", t);
        tutorial.SetActive(false);
        Set(panel, "ImgTutorial", tutorial);
        Set(panel, "HandProty", Hand());
        return prefab;
    }

    static StockItem StockRow(int stockID, Transform parent, StockManager manager)
    {
        // Rows are placed 150 apart by y = 300 - id * 150: id 1 at 150, 2 at 0, 3 at -150, 4 at
        // -300, each 900 by 140.
        GameObject row = Node("Stock" + stockID, parent, 0, 300 - stockID * 150, 900, 140);
        StockItem item = row.AddComponent<StockItem>();
        item.STOCK_ID = stockID;
        item.txtName = Add<Text>("txtName", row.transform);
        item.txtOrigin = Add<Text>("txtOrigin", row.transform);
        item.txtPurchase = Add<Text>("txtPurchase", row.transform);
        item.txtCurrent = Add<Text>("txtCurrent", row.transform);
        item.txtProfit = Add<Text>("txtProfit", row.transform);
        item.ImgSelct = Add<Image>("ImgSelct", row.transform);
        // The lambda captures the stockID parameter, so each row's click passes its own id to
        // OnClickStock.
        row.AddComponent<Button>().onClick.AddListener(() => manager.OnClickStock(stockID));
        return item;
    }

    public static void BuildStockScene()
    {
        GameObject canvas = new GameObject("Canvas");
        // The canvas stays inactive while it is filled, so no component's Awake or OnEnable runs
        // before its fields are wired; the final SetActive(true) starts them all with references
        // in place.
        canvas.SetActive(false);
        canvas.AddComponent<Canvas>();
        Transform root = canvas.transform;

        GameObject back = Node("imgBack", root, 0, 0, 1080, 1920);
        GameObject eventPanel = Node("PanelEvent", back.transform, 0, 600, 900, 200);
        StockEventManager events = eventPanel.AddComponent<StockEventManager>();
        events.EventParent = eventPanel.transform;
        events.EventProty = EventPrefab();

        StockManager manager = Add<StockManager>("StockManager", root);
        Set(manager, "PurchaseProty", PurchasePrefab());
        manager.Canvas = root;
        manager.hudPanel = HudPrefab();
        manager.DamnLine = (RectTransform)Node("DamnLine", root, 0, 860).transform;
        manager.ImageBack = (RectTransform)back.transform;

        GameObject stockPanel = Node("PanelStock", back.transform, 0, 200, 900, 600);
        GridLayoutGroup grid = stockPanel.AddComponent<GridLayoutGroup>();
        manager.stockItems = new StockItem[5];
        for (int id = 1; id <= 4; id++)
        {
            manager.stockItems[id] = StockRow(id, stockPanel.transform, manager);
        }
        // The list is indexed by stock id; its first slot repeats the first row.
        manager.stockItems[0] = manager.stockItems[1];

        manager.btnBuy = GrayButton("btnBuy", back.transform, -250, -700);
        manager.btnBuy.GetComponent<Button>().onClick.AddListener(manager.OnClickBuyStock);
        manager.txtBuy = Add<Text>("txtBuy", manager.btnBuy.transform);
        manager.btnSell = GrayButton("btnSell", back.transform, 250, -700);
        manager.btnSell.GetComponent<Button>().onClick.AddListener(manager.OnClickSellStock);
        manager.txtSell = Add<Text>("txtSell", manager.btnSell.transform);
        // StockSellButton shares the manager's txtSell Text and adds its own auto text and images
        // beneath the sell button; imgApply nests inside imgAuto.
        StockSellButton sell = manager.btnSell.gameObject.AddComponent<StockSellButton>();
        sell.txtSell = manager.txtSell;
        sell.txtAuto = Add<Text>("txtAuto", manager.btnSell.transform);
        sell.imgAuto = Node("imgAuto", manager.btnSell.transform);
        sell.imgApply = Node("imgApply", sell.imgAuto.transform);
        manager.txtTitle = Add<Text>("txtTitle", back.transform, 0, 800);

        GameObject help = Node("Help", root, 0, 0, 900, 1200);
        manager.GOHelp = help;
        manager.RectHelp = (RectTransform)help.transform;
        manager.AniHelp = help.AddComponent<Animator>();
        manager.txtHelpTitle = Add<Text>("txtHelpTitle", help.transform);
        manager.txtHelpContent1 = Add<Text>("txtHelpContent1", help.transform);
        manager.txtHelpContent2 = Add<Text>("txtHelpContent2", help.transform);

        GameObject graphics = Node("StockGraphics", back.transform, 0, -250, 900, 600);
        manager.LineChart = graphics.AddComponent<LineChart>();
        // Settings is indexed from 0, so stock id maps to id - 1, unlike stockItems. GetStockInfo
        // must return data for ids 1 to 4, so the config tables have to be loaded before this
        // runs.
        manager.Settings = new LineChartData[4];
        for (int id = 1; id <= 4; id++)
        {
            // The axis top, 600 units, is six times the stock's original price.
            manager.Settings[id - 1] = new LineChartData { YUnit = GameSaveTool.GetInstance().GetStockInfo(id).originMoney / 100f };
        }

        StockIPX ipx = Add<StockIPX>("StockIPX", root);
        ipx.NeedsUps = new RectTransform[0];
        ipx.EventPanel = (RectTransform)eventPanel.transform;
        ipx.StockPanel = (RectTransform)stockPanel.transform;
        ipx.Grid = grid;

        GameObject shadow = Node("ImageShadow", root, 0, 0, 1080, 1920);
        NewStockTutorial tutorial = Add<NewStockTutorial>("NewStockTutorial", root);
        // The tutorial row is the work's type capped at 4: type 7 picks row 4, and type 0 picks
        // slot 0, which holds row 1; a negative type would fall outside the array.
        int workStock = Mathf.Min(GameSaveTool.GetInstance().GetWorkInfo(PlayerData.GetInstance()._curWorkID).type, 4);
        Set(tutorial, "SelectStock", manager.stockItems[workStock].transform);
        Set(tutorial, "ImageShadow", shadow);
        Set(tutorial, "btnSell", manager.btnSell.transform);
        Set(tutorial, "btnBuy", manager.btnBuy.transform);
        Set(tutorial, "HandProty", Hand());
        Set(tutorial, "PushProty", Push());
        Set(tutorial, "StockGraphics", graphics);

        // Each tutorial gets its own Hand and Push; the two share only the graphics node and the
        // manager's rows and buttons.
        StockTutorial guided = Add<StockTutorial>("StockTutorial", root);
        guided.StockItem = (RectTransform)manager.stockItems[workStock].transform;
        guided.btnSell = (RectTransform)manager.btnSell.transform;
        guided.btnBuy = (RectTransform)manager.btnBuy.transform;
        guided.TutorialStock = Node("TutorialStock", root, 0, 0, 900, 140);
        // Pressing the tutorial's copy of the stock row calls OnClickVeryStock on the guided
        // tutorial.
        guided.TutorialStock.AddComponent<Button>().onClick.AddListener(guided.OnClickVeryStock);
        guided.ImageShadow = Node("GuideShadow", root, 0, 0, 1080, 1920);
        guided.HandProty = Hand();
        guided.PushProty = Push();
        guided.StockGrapics = graphics;

        canvas.SetActive(true);
    }
}
