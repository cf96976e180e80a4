/*
 * Drives the futures screen end to end on save slot 1. Each test opens a slot, loads the stock
 * scene, steps frames through Host, and then reads UI texts, chart points and StockSaves entries
 * to check buying, selling, daily price moves and both tutorials. A Host frame of 1 s passes a
 * game day, while the short step F only lets the screen refresh. Prices are set directly on the
 * StockFile objects that StockSaves returns, so the next frame picks them up. The last test feeds
 * hand-made StockFile lists to check the daily price rules without the screen.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The futures screen (jobs 9 to 18) through example/GameScenes.cs, and its price rules.
public class StockScreenTests : GameTest
{
    /// <summary>
    /// This frame step is short enough that no game day passes; tests use it after clicks so rows
    /// and buttons update.
    /// </summary>
    const float F = 0.02f;

    // A fresh slot opened as example/Program.cs does, in the given language.
    static PlayerData OpenSlot(bool chinese = false)
    {
        GameScenes.OpenSlot(1);
        // The language is chosen before the scene is built, so titles come out in English or
        // Chinese.
        GameSaveTool.GetInstance().ResetLang(chinese, false);
        GameScenes.BuildStockSceneOnLoad();
        return PlayerData.GetInstance();
    }

    // tutorialDone 1: a saved game past the futures tutorial.
    static StockManager OpenScreen(int tutorialDone = 1)
    {
        // This is set before loading because the scene reads it at start; 0 makes it open the
        // first-time futures tutorial.
        PlayerData.GetInstance()._stockTutorialArcheved = tutorialDone;
        SceneManager.LoadScene(CommonData.SCENE_STOCK);
        // Three short frames let the scene's start-up run before the test reads
        // GameScenes.Manager.
        Host.Frames(3, F);
        return GameScenes.Manager;
    }

    static PanelPurchaseStock Panel() => Object.FindObjectOfType<PanelPurchaseStock>();
    static string Txt(string path) => GameObject.Find("Canvas/" + path).GetComponent<Text>().text;
    /// <summary>
    /// These paths go through the panel clone under Canvas, so they only resolve while the buy or
    /// sell panel is open.
    /// </summary>
    static string PanelTxt(string name) => Txt("PanelPurchaseStock(Clone)/" + name);
    static StockFile Stock(int id) => StockSaves.GetInstance().GetVeryStockInfo(id);
    static void Click(GameObject go) => go.GetComponent<Button>().onClick.Invoke();
    static bool On(Component c) => c.gameObject.activeSelf;
    static bool Can(btnGray b) => b.GetComponent<Button>().interactable;
    /// <summary>
    /// Job17 presses this same button for each tutorial step: plus then confirm when buying, max
    /// then confirm when selling.
    /// </summary>
    static GameObject TutorialButton() => GameObject.Find("Canvas/PanelPurchaseStock(Clone)/ImgTutorial").transform.GetChild(0).gameObject;

    // Opens the buy or sell panel, presses plus `plus` times (or max), confirms.
    static void Deal(StockManager m, bool buy, int plus = 0, bool max = false)
    {
        if (buy) m.OnClickBuyStock(); else m.OnClickSellStock();
        // With no plus presses and no max, the panel confirms its starting amount of 1.
        for (int i = 0; i < plus; i++) Panel().OnClickPlus();
        if (max) Panel().OnClickMax();
        Panel().OnClickConfirm();
        // One short frame lets the row texts and button states refresh after the trade.
        Host.Frame(F);
    }

    static Transform EventPanel() => GameObject.Find("Canvas/imgBack/PanelEvent").transform;

    static List<string> Events()
    {
        Transform t = EventPanel();
        // Each entry reads "title amount WxH"; the trend sprite size tells a gain (40x30) from a
        // loss (40x32) in the assertions.
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<StockEvent>()).Select(e => e.txtTitle.text + " " + e.txtAmount.text + " " + e.imgTrend.sprite.rect.width + "x" + e.imgTrend.sprite.rect.height).ToList();
    }

    [Fact]
    public void Job09_OpeningShowsTheMarketOnATallScreen()
    {
        OpenSlot();
        Host.Frames(2, 1f); // two days in the main scene
        Host.SetScreen(1080, 2160, new Rect(0, 0, 1080, 2160));
        StockManager m = OpenScreen();
        // Two days from the start give the date 1/3, and money is still the starting 10,000.
        Assert.Equal(new[] { "1/3", "10,000" }, new[] { Txt("hudPanel(Clone)/txtDate"), Txt("hudPanel(Clone)/txtMoney") });
        Assert.Equal(new[] { "Future market", "Purchase", "Selling" }, new[] { m.txtTitle.text, m.txtBuy.text, m.txtSell.text });
        for (int id = 1; id <= 4; id++)
        {
            StockItem row = m.stockItems[id];
            StockCell cell = GameSaveTool.GetInstance().GetStockInfo(id);
            Assert.Equal(cell.stockNameEn, row.txtName.text);
            Assert.Equal("Original price:" + cell.originMoney, row.txtOrigin.text);
            Assert.Equal("Current price:" + string.Format("{0:F1}", Stock(id).currentPrice), row.txtCurrent.text);
            Assert.Equal(id == 1, On(row.ImgSelct)); // work 1 is of type 1
        }
        // Chart points are the history followed by today's price, each divided by 600, the top of
        // stock 1's scale; a price of 300 would plot at 0.5.
        List<float> prices = Stock(1).historyPrice.Append(Stock(1).currentPrice).ToList();
        Assert.Equal(prices.Select(v => v / 600f), m.LineChart.Lines.Single().Select(p => p.y));
        // Twelve date labels end on today, running from 12/22 to 1/3.
        Assert.Equal(12, m.LineChart.DateTexts.Count);
        Assert.Equal(new[] { "12/22", "1/3" }, new[] { m.LineChart.DateTexts[0], m.LineChart.DateTexts[11] });
        Assert.Equal(new[] { "0", "100", "200", "300", "400", "500", "600" }, m.LineChart.UnitTexts);
        // On opening, help is closed and no banner is shown.
        Assert.False(m.GOHelp.activeSelf);
        Assert.False(AdsManager.Instance.isBannerShown);
        // On the full 1080x2160 screen the back image is 1840 high and the event panel sits at
        // 548.
        Assert.Equal(1840, m.ImageBack.sizeDelta.y);
        Assert.Equal(548, EventPanel().localPosition.y);
        Assert.Equal(107, GameObject.Find("Canvas/imgBack/PanelStock").transform.localPosition.y);

        // Sell once, leave, come back on a notched tall screen: the sale is shown, panels stay.
        Deal(m, true);
        Deal(m, false);
        m.OnClickBack();
        // The safe area is now 2000 high, so the event panel moves up to 600 while the back image
        // keeps 1840.
        Host.SetScreen(1080, 2160, new Rect(0, 0, 1080, 2000));
        m = OpenScreen();
        // Buying one unit and selling it at the same price gives a +0 entry with the gain sprite.
        Assert.Equal(new[] { "Sunshine Garden +0 40x30" }, Events());
        Assert.Equal(1840, m.ImageBack.sizeDelta.y);
        Assert.Equal(600, EventPanel().localPosition.y);
    }

    [Fact]
    public void Job10_SwitchingStockMovesTheMarkerAndRedrawsTheChart()
    {
        OpenSlot();
        StockManager m = OpenScreen();
        Host.Frame(1f); // a day: one history price
        // The dates are kept to check that switching stock leaves the date axis unchanged.
        List<string> dates = m.LineChart.DateTexts.ToList();
        m.OnClickStock(3);
        Assert.Equal(new[] { false, false, true, false }, m.stockItems.Skip(1).Select(r => On(r.ImgSelct)));
        // Settings is zero based, so stock 3 uses Settings[2], whose scale tops out at 1800.
        Assert.Same(m.Settings[2], m.LineChart.LineChartBasis);
        Assert.Equal(new[] { Stock(3).historyPrice[0] / 1800f, Stock(3).currentPrice / 1800f }, m.LineChart.Lines.Single().Select(p => p.y));
        Assert.Equal("1800", m.LineChart.UnitTexts[6]);
        Assert.Equal(dates, m.LineChart.DateTexts);
    }

    [Fact]
    public void Job11_BuyingCapsTheAmountPaysAndHolds()
    {
        PlayerData p = OpenSlot();
        StockManager m = OpenScreen();
        StockFile f = Stock(1);
        f.currentPrice = 200;
        Host.Frame(F);
        // At price 200, 10,000 coins allow a buy; dropping money to 150, below one unit, disables
        // the button.
        Assert.True(Can(m.btnBuy));
        p._curMoney = 150;
        Host.Frame(F);
        Assert.False(Can(m.btnBuy)); // too poor

        // Max is capped by the salary (work 1: 3000), the money, then 10000.
        foreach (var (price, money, max) in new[] { (200f, 10000L, "15"), (200f, 1000L, "5"), (0.25f, 1000000L, "10,000") })
        {
            f.currentPrice = price;
            p._curMoney = money;
            m.OnClickBuyStock();
            Panel().OnClickMax();
            Panel().OnClickPlus();
            Assert.Equal(max, PanelTxt("txtAmount"));
            Panel().OnClickClose();
        }
        f.currentPrice = 200;
        p._curMoney = 10000;
        m.OnClickBuyStock();
        Host.Frame(F);
        // A fresh buy panel starts at amount 1, so the cost is 1 x 200.
        Assert.Equal(new[] { "Purchase", "Sunshine Garden", "200.0", "1", "200", "Name", "Price", "Coin", "Confirm" },
            new[] { "txtTitle", "txtName", "txtPrice", "txtAmount", "txtCost", "txtDescName", "txtDescPrice", "txtDescCost", "txtConfirm" }.Select(PanelTxt));
        Panel().OnClickMinus();
        Panel().OnClickMinus();
        Assert.Equal("0", PanelTxt("txtAmount"));
        Panel().OnClickConfirm(); // amount 0: nothing bought
        Assert.Equal(0, f.purchaseAmount);
        Panel().OnClickClose();

        // One unit plus two presses gives 3 units at 200: 600 is paid, leaving 9400, and the
        // profit shows +0.0 at the purchase price.
        Deal(m, true, plus: 2);
        Assert.Equal(9400, p._curMoney);
        Assert.Equal(3, f.purchaseAmount);
        Assert.Equal("Purchase price:200.0", m.stockItems[1].txtPurchase.text);
        Assert.Equal("Profit and loss:<color=#FF0000>+0.0</color>", m.stockItems[1].txtProfit.text);
        Assert.False(Can(m.btnBuy)); // holding
        Assert.True(Can(m.btnSell));
    }

    [Fact]
    public void Job12_SellingPaysBackAndShowsTheLastThreeResults()
    {
        PlayerData p = OpenSlot();
        StockManager m = OpenScreen();
        StockFile f = Stock(1);
        f.currentPrice = 200;
        Deal(m, true, plus: 2);
        f.currentPrice = 250;
        m.OnClickSellStock();
        // Max followed by plus stays at the 3 units held, and 3 x 250 = 750.
        Panel().OnClickMax();
        Panel().OnClickPlus();
        Assert.Equal(new[] { "Sell Out", "3", "750" }, new[] { "txtTitle", "txtAmount", "txtCost" }.Select(PanelTxt));
        Panel().OnClickConfirm();
        Host.Frame(F);
        // 9400 + 750 = 10150, a gain of 150 over the 600 paid, and the holding and purchase price
        // are cleared.
        Assert.Equal(10150, p._curMoney);
        Assert.Equal(0, f.purchaseAmount);
        Assert.Equal(0, f.purchasePrice);
        Assert.False(Can(m.btnSell));
        Assert.Equal(new[] { "Sunshine Garden +150 40x30" }, Events());

        // Three more one-unit trades, each bought at 200 and sold lower, lose 50, 40 and 30.
        foreach (float price in new[] { 150f, 160f, 170f })
        {
            f.currentPrice = 200;
            Deal(m, true);
            f.currentPrice = price;
            Deal(m, false, max: true);
        }
        // The list is newest first and keeps only the last three, so the +150 entry drops off;
        // losses use the 40x32 sprite.
        Assert.Equal(new[] { "Sunshine Garden -30 40x32", "Sunshine Garden -40 40x32", "Sunshine Garden -50 40x32" }, Events());
        Image trend = EventPanel().GetChild(0).GetComponent<StockEvent>().imgTrend;
        // The trend image's RectTransform is resized to match the loss sprite.
        Assert.Equal(new Vector2(40, 32), ((RectTransform)trend.transform).sizeDelta);
    }

    [Fact]
    public void Job13_ADayMovesPricesSellsAHeldDoubleAndUpdatesTheScreen()
    {
        PlayerData p = OpenSlot();
        StockManager m = OpenScreen();
        Stock(1).currentPrice = 100;
        // Buying one unit at 100 leaves 9900.
        Deal(m, true);
        Stock(1).currentPrice = 300; // three times the purchase price
        List<float> before = Enumerable.Range(1, 4).Select(id => Stock(id).currentPrice).ToList();
        // The seed is fixed so the day's price steps repeat from run to run.
        Random.InitState(1);
        Host.Frame(1f);
        Assert.Equal(1, p._curTime);
        Assert.All(Enumerable.Range(1, 4), id => Assert.NotEqual(before[id - 1], Stock(id).currentPrice));
        // Yesterday's 300 moves into history.
        Assert.Equal(new List<float> { 300 }, Stock(1).historyPrice);
        Assert.Equal(0, Stock(1).purchaseAmount); // sold itself above 2x
        // The automatic sale pays the new price for the single unit.
        Assert.Equal(9900 + (int)Stock(1).currentPrice, p._curMoney);
        Assert.Equal(new[] { "Sunshine Garden +" + (int)(Stock(1).currentPrice - 100) + " 40x30" }, Events());
        // The first point is 300 / 600 = 0.5, and the second is the new price on the same scale.
        Assert.Equal(new[] { 0.5f, Stock(1).currentPrice / 600f }, m.LineChart.Lines[0].Select(v => v.y));
        Assert.Equal("1/2", m.LineChart.DateTexts[11]);
        Assert.Equal(new[] { "1/2", Tools.formatMoneyWithComma(p._curMoney, 3) }, new[] { Txt("hudPanel(Clone)/txtDate"), Txt("hudPanel(Clone)/txtMoney") });

        // While the game is paused, three 1 s frames pass no day.
        p.PauseGame();
        Host.Frames(3, 1f);
        Assert.Equal(1, p._curTime);
    }

    [Fact]
    public void Job14_AutoSellToggleShowsWithTheSkillAndDecidesTheSale()
    {
        PlayerData p = OpenSlot();
        StockManager m = OpenScreen();
        StockSellButton sell = m.btnSell.GetComponent<StockSellButton>();
        // Without the skill, only the plain sell label shows.
        Assert.Equal(new[] { true, false, false }, new[] { On(sell.txtSell), On(sell.txtAuto), sell.imgAuto.activeSelf });
        p._isLearnStockSkill = true;
        Host.Frame(F);
        // With the skill, the auto label, toggle and tick all show, and auto sell starts switched
        // on.
        Assert.Equal(new[] { false, true, true, true }, new[] { On(sell.txtSell), On(sell.txtAuto), sell.imgAuto.activeSelf, sell.imgApply.activeSelf });
        Assert.Equal("Sell\nautomatically", sell.txtAuto.text);
        m.OnClickAutoSell();
        Host.Frame(F);
        // One click switches auto sell off and hides the tick.
        Assert.False(StockSaves.GetInstance().IsAutoSellOut());
        Assert.False(sell.imgApply.activeSelf);
        Stock(1).currentPrice = 100;
        Deal(m, true);
        Stock(1).currentPrice = 500; // a day's step keeps it past 4 times
        Host.Frame(1f);
        Assert.Equal(1, Stock(1).purchaseAmount); // switched off: kept
        m.OnClickAutoSell();
        Assert.True(StockSaves.GetInstance().IsAutoSellOut());
        // The price is reset to 500 because the previous day moved it.
        Stock(1).currentPrice = 500;
        Host.Frame(1f);
        // With auto sell back on, the same held unit is sold during the day.
        Assert.Equal(0, Stock(1).purchaseAmount);
        p._isStockTutorial = true;
        Host.Frame(F);
        // During the guided tutorial the plain sell label returns and the toggle hides.
        Assert.Equal(new[] { true, false }, new[] { On(sell.txtSell), sell.imgAuto.activeSelf });
    }

    [Fact]
    public void Job15_HelpOpensOnTopAndCloses()
    {
        OpenSlot(chinese: true);
        StockManager m = OpenScreen();
        // On a Chinese slot, the title and help texts come from the Chinese strings.
        Assert.Equal("期货市场", m.txtTitle.text);
        m.OnClickHelp();
        Assert.True(m.GOHelp.activeSelf);
        Assert.Equal("Start", m.AniHelp.lastTrigger);
        // Help is moved to the last sibling of the canvas so it draws above everything else.
        Assert.Equal(m.Canvas.childCount - 1, m.RectHelp.GetSiblingIndex());
        Assert.Equal("帮助", m.txtHelpTitle.text);
        Assert.StartsWith("玩家可以", m.txtHelpContent1.text);
        Assert.StartsWith("当玩家买入", m.txtHelpContent2.text);
        m.OnClickCloseHelp();
        Assert.False(m.GOHelp.activeSelf);
    }

    [Fact]
    public void Job16_LeavingDestroysTheClockUnlessKeptOnce()
    {
        PlayerData p = OpenSlot();
        // The keep flag works once: the first back keeps GameSystem and clears the flag, and the
        // second back destroys it.
        p.isKeepGameSystem = true;
        OpenScreen().OnClickBack();
        Assert.Equal("Scenes/MainScene", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("GameSystem"));
        Assert.False(p.isKeepGameSystem);
        OpenScreen().OnClickBack();
        Assert.Equal("Scenes/MainScene", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("GameSystem"));
    }

    [Fact]
    public void Job17_FuturesTutorialBuysTenSeesARiseAndSells()
    {
        PlayerData p = OpenSlot();
        // A value of 0 starts the first-time futures tutorial, which pauses the game.
        StockManager m = OpenScreen(tutorialDone: 0);
        Assert.True(NewStockTutorial.Instance.isTutorialling);
        Assert.True(p._isGamePause);
        // The tutorial lays a copy of stock row 1 on the shadow at the same position, with the
        // hand as its last child.
        Transform copy = GameObject.Find("Canvas/ImageShadow").transform.GetChild(0);
        Assert.Equal(m.stockItems[1].transform.position, copy.position);
        Assert.Equal("Hand(Clone)", copy.GetChild(copy.childCount - 1).name);

        // Clicking the copy moves the hand to the buy button.
        Click(copy.gameObject);
        Assert.NotNull(m.btnBuy.transform.Find("Hand(Clone)"));
        float price = Stock(1).currentPrice;
        List<float> before = Enumerable.Range(1, 4).Select(id => Stock(id).currentPrice).ToList();
        Click(m.btnBuy.gameObject);
        // Thirty short frames (0.6 s) give the buy panel time to open before its tutorial button
        // is pressed.
        Host.Frames(30, F);
        Click(TutorialButton()); // plus: 10
        Random.InitState(4); // stocks 1 and 2 would fall
        Click(TutorialButton()); // confirm
        Assert.Equal(10, Stock(1).purchaseAmount);
        // Ten units are paid at the price read before buying, and confirming also passes a day.
        Assert.Equal(10000 - (int)(10 * price), p._curMoney);
        Assert.Equal(1, p._curTime);
        Assert.All(Enumerable.Range(1, 4), id => Assert.True(Stock(id).currentPrice > before[id - 1])); // paused in the tutorial: all rise
        Assert.True(p._isGamePause);
        Transform push = GameObject.Find("Canvas/imgBack/StockGraphics/Push(Clone)").transform;
        Assert.Equal(Stock(1).currentPrice, push.localPosition.y, 3); // chart height 600 x price / 600
        // The marker shows the new price in green with one decimal.
        Assert.Equal(string.Format("<color=#176a00>{0:F1}</color>", Stock(1).currentPrice), push.GetComponentInChildren<Text>().text);
        Assert.NotNull(m.btnSell.transform.Find("Hand(Clone)"));

        Click(m.btnSell.gameObject);
        Host.Frames(30, F);
        Click(TutorialButton()); // max
        Click(TutorialButton()); // confirm
        // Selling everything ends the tutorial, unpauses the game, removes the shadow and the
        // marker, and writes the flag to slot 1's JSON file.
        Assert.Equal(0, Stock(1).purchaseAmount);
        Assert.False(NewStockTutorial.Instance.isTutorialling);
        Assert.False(p._isGamePause);
        Assert.Null(GameObject.Find("Canvas/ImageShadow"));
        Assert.Null(GameObject.Find("Canvas/imgBack/StockGraphics/Push(Clone)"));
        Assert.Contains("\"stockTutorialArcheved\": 1", File.ReadAllText(DataFile("JSON_SAVE_FILE1.json")));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Job18_GuidedTutorialWalksBuyDaySellAndSaves()
    {
        PlayerData p = OpenSlot();
        StockManager m = OpenScreen();
        StockTutorial guide = GameObject.Find("StockTutorial").GetComponent<StockTutorial>();
        // ShowTutorial starts the guided tutorial on a save that has already finished the first
        // one, and it pauses the game.
        m.ShowTutorial();
        Assert.True(p._isStockTutorial);
        Assert.True(p._isGamePause);
        Assert.True(guide.ImageShadow.activeSelf);
        // The tutorial stock copy sits over the real stock row.
        Assert.Equal(guide.StockItem.position, guide.TutorialStock.transform.position);
        Assert.NotNull(guide.TutorialStock.transform.Find("Hand(Clone)"));
        Click(guide.TutorialStock);
        Assert.False(guide.TutorialStock.activeSelf);
        Assert.NotNull(m.btnBuy.transform.Find("Hand(Clone)"));

        // Opening the buy panel here passes a day and hides the shadow.
        m.OnClickBuyStock();
        Assert.Equal(1, p._curTime);
        Assert.False(guide.ImageShadow.activeSelf);
        Panel().OnClickConfirm();
        Assert.Equal(1, Stock(1).purchaseAmount);
        // After 45 short frames (0.9 s) the shadow is still off; ten more bring the time past 1 s
        // and the sell hint appears.
        Host.Frames(45, F);
        Assert.False(guide.ImageShadow.activeSelf);
        Host.Frames(10, F); // 1 s after the buy: the sell hint
        Assert.True(guide.ImageShadow.activeSelf);
        Assert.NotNull(m.btnSell.transform.Find("Hand(Clone)"));

        m.OnClickSellStock();
        Panel().OnClickConfirm();
        Assert.Equal(0, Stock(1).purchaseAmount);
        // Selling ends the guided tutorial, unpauses the game and saves the tutorial flag.
        Assert.False(p._isStockTutorial);
        Assert.False(p._isGamePause);
        Assert.False(guide.ImageShadow.activeSelf);
        Assert.Contains("\"stockTutorialArcheved\": 1", File.ReadAllText(DataFile("JSON_SAVE_FILE1.json")));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// The history arguments become a list, and futurePrice starts empty.
    /// </summary>
    static StockFile Saved(int id, float price, float bought = 0, int amount = 0, params float[] history) => new StockFile
    { stockID = id, currentPrice = price, purchasePrice = bought, purchaseAmount = amount, historyPrice = history.ToList(), futurePrice = new List<float>() };

    [Fact]
    public void PriceRulesBoundRestartKeepTenAndSellNearZero()
    {
        PlayerData p = OpenSlot();
        List<StockFile> s = new List<StockFile>
        {
            Saved(1, 700),                   // above 6x: clamped to 600, then stepped down
            Saved(2, 0),                     // 0: restarts at the original price
            Saved(3, 300, 100, 2, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10), // 3x held with the skill: kept
            Saved(4, 40, 100, 3),            // falls to 0: sold at once
        };
        // These entries replace the four saved stocks before the day step.
        StockSaves.GetInstance().SetStockSaves(s);
        p._isLearnStockSkill = true;
        p.PauseGame(); // paused outside the tutorial: prices still fall
        // The seed is fixed so stock 1's step lands between 540 and 590.
        Random.InitState(5);
        p.AddADay();
        Assert.InRange(s[0].currentPrice, 540, 590);
        // History keeps the clamped 600, not the saved 700.
        Assert.Equal(new List<float> { 600 }, s[0].historyPrice);
        Assert.Equal(200, s[1].currentPrice);
        // History keeps at most ten prices: 1 drops off and today's 300 is added, giving 2 to 10
        // and then 300.
        Assert.Equal(Enumerable.Range(2, 9).Select(v => (float)v).Append(300), s[2].historyPrice);
        // The stock is kept with both units, and purchasedDay now reads 1.
        Assert.Equal(new[] { 2, 1 }, new[] { s[2].purchaseAmount, s[2].purchasedDay });
        Assert.Equal(0, s[3].currentPrice);
        Assert.Equal(new[] { 0f, 0f }, new[] { s[3].purchaseAmount, s[3].purchasePrice });
        // Money is unchanged because stock 4 was sold at 0 and paid nothing.
        Assert.Equal(10000, p._curMoney);
    }
}
