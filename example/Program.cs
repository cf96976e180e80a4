/*
 * Drives the game from Main with no player: it opens slot 1, registers the stock scene builder and
 * loads that scene, then clicks buttons and calls panel handlers in the order a player would. Time
 * is handed to Host.Frames and Host.Frame as FRAME seconds per frame, so day counts are turned
 * into frame counts. Step prints the screen's texts after each stage. The exit code is 2 for bad
 * usage, 1 if Host recorded script errors, and 0 otherwise.
 */
using System;
using System.IO;
using System.Linq;
using SpringGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for the futures screen on the stand-in engine. It opens
/// slot 1 in the given data folder, opens the futures screen, plays it through the tutorial and
/// one trade, and prints what the screen shows at each step.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per frame; days become frames as days * REAL_SEC_TO_VIRTUAL_DAY / FRAME, truncated,
    /// so if a day were 10 seconds, three days would be 1500 frames.
    /// </summary>
    const float FRAME = 0.02f;

    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: dotnet run --project example -- <data folder>");
            return 2;
        }
        Directory.CreateDirectory(args[0]);
        Host.PersistentDataPath = Path.GetFullPath(args[0]);

        // The slot is opened before the scene loads, since BuildStockScene reads the config tables
        // and the player's work.
        GameScenes.OpenSlot(1);
        Step("slot 1 opened");

        // Registered before LoadScene so that the handler sees this load.
        GameScenes.BuildStockSceneOnLoad();
        SceneManager.LoadScene(CommonData.SCENE_STOCK);
        Host.Frames(3, FRAME);
        Step("futures screen opened");
        StockManager manager = GameScenes.Manager;

        if (NewStockTutorial.Instance.isTutorialling)
        {
            Click(GameObject.Find("Canvas/ImageShadow").transform.GetChild(0).gameObject);
            Click(manager.btnBuy.gameObject);
            Host.Frames(30, FRAME);
            ClickTutorialButton();
            ClickTutorialButton();
            Step("tutorial: bought 10, a day passed");
            Click(manager.btnSell.gameObject);
            Host.Frames(30, FRAME);
            ClickTutorialButton();
            ClickTutorialButton();
            Step("tutorial: sold, tutorial done");
        }

        Host.Frames((int)(3 * CommonData.REAL_SEC_TO_VIRTUAL_DAY / FRAME), FRAME);
        Step("three days passed");

        Click(manager.btnBuy.gameObject);
        // Looked up after the buy click; the step title counts on the panel starting at 1, so four
        // presses of plus give 5.
        PanelPurchaseStock panel = UnityEngine.Object.FindObjectOfType<PanelPurchaseStock>();
        for (int i = 0; i < 4; i++)
        {
            panel.OnClickPlus();
        }
        Console.WriteLine("purchase panel: amount " + Find("Canvas/PanelPurchaseStock(Clone)/txtAmount") + ", cost " + Find("Canvas/PanelPurchaseStock(Clone)/txtCost"));
        panel.OnClickConfirm();
        Host.Frame(FRAME);
        Step("bought 5");

        Host.Frames((int)(4 * CommonData.REAL_SEC_TO_VIRTUAL_DAY / FRAME), FRAME);
        Step("four days passed");

        // The sale is skipped when the sell button is not interactable.
        if (manager.btnSell.GetComponent<Button>().interactable)
        {
            Click(manager.btnSell.gameObject);
            panel = UnityEngine.Object.FindObjectOfType<PanelPurchaseStock>();
            panel.OnClickMax();
            Console.WriteLine("sell panel: amount " + Find("Canvas/PanelPurchaseStock(Clone)/txtAmount") + ", gain " + Find("Canvas/PanelPurchaseStock(Clone)/txtCost"));
            panel.OnClickConfirm();
            Host.Frame(FRAME);
            Step("sold all");
        }

        manager.OnClickBack();
        Step("back");
        Console.WriteLine(Host.Errors.Count == 0 ? "no script error" : Host.Errors.Count + " script errors");
        return Host.Errors.Count == 0 ? 0 : 1;
    }

    static void Click(GameObject button)
    {
        button.GetComponent<Button>().onClick.Invoke();
    }

    // The hand of the purchase panel's tutorial points at a copy of the button to press.
    static void ClickTutorialButton()
    {
        Click(GameObject.Find("Canvas/PanelPurchaseStock(Clone)/ImgTutorial").transform.GetChild(0).gameObject);
    }

    static string Find(string path)
    {
        GameObject go = GameObject.Find(path);
        // GameObject.Find only finds active objects, so an inactive or missing text shows as -.
        return go ? go.GetComponent<Text>().text : "-";
    }

    /// <summary>
    /// Advances one frame before reading. It then prints either the stock screen or, when no
    /// StockManager exists, as after going back, the player's money and day.
    /// </summary>
    static void Step(string title)
    {
        Host.Frame(FRAME);
        PlayerData player = PlayerData.GetInstance();
        Console.WriteLine("== " + title + " (scene " + SceneManager.GetActiveScene().name + ", paused " + player._isGamePause + ")");
        if (!GameObject.Find("StockManager"))
        {
            Console.WriteLine("money " + player._curMoney + ", day " + Tools.FormateDateWithOutYear(player._curTime));
            return;
        }
        Console.WriteLine("HUD: money " + Find("Canvas/hudPanel(Clone)/txtMoney") + ", date " + Find("Canvas/hudPanel(Clone)/txtDate"));
        StockManager manager = GameScenes.Manager;
        for (int id = 1; id <= 4; id++)
        {
            StockItem row = manager.stockItems[id];
            // Purchase and profit columns appear only while the row's txtPurchase is active; *
            // marks the row whose ImgSelct is active.
            string held = row.txtPurchase.gameObject.activeSelf ? " | " + row.txtPurchase.text + " | " + row.txtProfit.text : "";
            string selected = row.ImgSelct.gameObject.activeSelf ? " *" : "";
            Console.WriteLine("  " + row.txtName.text + selected + " | " + row.txtOrigin.text + " | " + row.txtCurrent.text + held);
        }
        LineChart chart = manager.LineChart;
        // Prints the last three y values of the first line; Skip with a negative count returns all
        // points when there are fewer than three. Dates skip the first nine labels.
        Console.WriteLine("  chart: " + string.Join(" ", chart.Lines[0].Skip(chart.Lines[0].Count - 3).Select(p => p.y.ToString("F3")))
            + " | dates " + string.Join(" ", chart.DateTexts.Skip(9)) + " | units " + string.Join(" ", chart.UnitTexts));
        Transform events = GameObject.Find("Canvas/imgBack/PanelEvent").transform;
        for (int i = 0; i < events.childCount; i++)
        {
            StockEvent stockEvent = events.GetChild(i).GetComponent<StockEvent>();
            Console.WriteLine("  event: " + stockEvent.txtTitle.text + " " + stockEvent.txtAmount.text + " (" + stockEvent.imgTrend.sprite.rect.height + "px)");
        }
    }
}
