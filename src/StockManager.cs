/*
 * Runs the futures-market scene. Start creates the HUD, sets the labels, selects a stock from the
 * current work's type, builds the line chart from that item's history plus its current price,
 * fills the help text and replays the last recorded sale. The order matters: FindSuitableStock
 * must set SelectedStock before InitChart uses it. Prices are drawn as fractions of 600 × YUnit
 * from each stock's chart settings. Update sets the buy and sell buttons every frame from
 * StockSaves. StockSaves calls UpdateMoney after each change so the rows and the chart stay
 * current, and the tutorial hooks run while NewStockTutorial or PlayerData._isStockTutorial is
 * active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SpringGUI;

public class StockManager : MonoBehaviour
{
    [SerializeField]
    private GameObject PurchaseProty;
    public Transform Canvas;
    public GameObject hudPanel;
    /// <summary>
    /// Passed to GameSystem.SetHudPanel together with the new HUD.
    /// </summary>
    public RectTransform DamnLine;
    /// <summary>
    /// One chart point: x advances 0.1 per day slot, y is the price as a fraction of the chart's
    /// top value.
    /// </summary>
    public class TestData//测试用的折线图数据
    {
        public float xValue { get; set; }
        public float yValue { get; set; }
        public TestData(float x,float y)
        {
            this.xValue =x;
            this.yValue = y;
        }
    }

    /// <summary>
    /// OnClickStock uses its argument as an index into this array, while the chart settings and
    /// EDGE_MAX are indexed by the item's STOCK_ID minus one.
    /// </summary>
    public StockItem[] stockItems;
    StockItem SelectedStock;

    public RectTransform ImageBack;

    public btnGray btnBuy, btnSell;
    public Text txtBuy, txtSell;
    public Text txtTitle;
    public Text txtHelpTitle, txtHelpContent1, txtHelpContent2;

    public GameObject GOHelp;
    public RectTransform RectHelp;
    public Animator AniHelp;

    public LineChart LineChart;
    private  int _currentIndex = 0;
    public LineChartData[] Settings;
    /// <summary>
    /// For each chart setting, the price that maps to the top of the chart; built in InitChart.
    /// </summary>
    private List<float> EDGE_MAX;
    /// <summary>
    /// Stays false during the first OnClickStock, which tells that method to leave the data drawing
    /// to InitChart.
    /// </summary>
    bool _isInitialed = false;

    void Start()
    {
   
        InitHUD();
        UpdateLang();
        FindSuitableStock();
        InitChart();
        InitHelp();

        // Init Saved Event;
        StockSaves.GetInstance().ShowSavedStockEvent();
        AdsManager.Instance.HideBannerAds();
        // The float cast avoids integer division; e.g. 2436/1125 ≈ 2.17 triggers the adjustment,
        // while 1920/1080 ≈ 1.78 does not.
        if ((float)Screen.height / Screen.width > 1.9f)
        {
            AdJustForIPX();
        }
    }


    /// <summary>
    /// Checks once a second and only continues when no item is held, then starts the tutorial.
    /// </summary>
    IEnumerator ShowTutorialWhenReady()
    {
        while (true)
        {

            bool mReady = true;
            foreach (var item in stockItems)
            {
                if (item._isPurchased)
                {
                    mReady = false;
                    break;
                }
            }
            if (mReady)
            {
                break;
            }
            yield return new WaitForSeconds(1);
        }
        ShowTutorial();
    }

    public void AdJustForIPX()
    {
        // Moves the top edge of the background down by 80 units.
        ImageBack.offsetMax = ImageBack.offsetMax - new Vector2(0, 80);
    }


    void FindSuitableStock()
    {
        int mWorkId = PlayerData.GetInstance()._curWorkID;
        int mType = GameSaveTool.GetInstance().GetWorkInfo(mWorkId).type;
        // Caps the type at 4 (type 7 → 4, type 2 → 2); there is no lower bound.
        int mStockID = mType > 4 ? 4 : mType;

        OnClickStock(mStockID);


    }

    void InitChart()
    {
        _isInitialed = true;
        EDGE_MAX = new List<float>();

        foreach (var item in Settings)
        {
            // E.g. YUnit 5 gives 3000 as the top of that chart.
            EDGE_MAX.Add(600 * item.YUnit);
        }

        LineChart.LineChartBasis = Settings[SelectedStock.STOCK_ID - 1];
        LineChart.Refresh();

        List<TestData> dataList = new List<TestData>();

        int mSlotID = 0;
        // Each history price gets the next slot; with 3 history prices the points sit at x 0, 0.1
        // and 0.2, and the current price follows at 0.3.
        for (int i = 0; i < SelectedStock._history.Count; i++)
        {
            dataList.Add(new TestData(0.1f * mSlotID, MoneyToPercent(SelectedStock._history[i])));
            mSlotID += 1;
        }
        //加上当前价格作为 数据
        TestData ctd = new TestData(0.1f * mSlotID, MoneyToPercent(SelectedStock._currentPrice));
        dataList.Add(ctd);

        // UpdateStockChart later passes its list to Replace with index 0, so this first Inject has
        // to happen before any update.
        LineChart.Inject(dataList);

        // Init Date;
        LineChart.InitDates(Tools.GetLastTwlveDayStr());

        
        //显示Unit和DateText
        LineChart.ShowUnit();
        LineChart.ShowDateUnits();

        // Show Help;

        if (Singleton<NewStockTutorial>.Instance.isTutorialling)
        {
            // During the tutorial, the marker is placed at the current price's chart height and
            // labeled with its raw value.
            ShowStockPush(ctd.yValue, SelectedStock._currentPrice);
        }


    }

    /// <summary>
    /// OnClickStock passes false because switching stocks does not move to a new day; the daily
    /// update keeps the default and appends today's date.
    /// </summary>
    public void UpdateStockChart(bool bUpdateDate = true)
    {
        
        var dataList = new List<TestData>();

        int mSlotID = 0;
        for (int i = 0; i < SelectedStock._history.Count; i++)
        {
            dataList.Add(new TestData(0.1f * mSlotID, MoneyToPercent(SelectedStock._history[i])));
            mSlotID += 1;
        }
        //加上当前价格作为 数据
        TestData ctd = new TestData(0.1f * mSlotID, MoneyToPercent(SelectedStock._currentPrice));
        dataList.Add(ctd);

        LineChart.Replace(0, dataList);


        //替换日期
        if (bUpdateDate)
        {
            LineChart.AddDates(Tools.FormateDateWithOutYear(PlayerData.GetInstance()._curTime));
        }


        // Show Help;
        if (Singleton<NewStockTutorial>.Instance.isTutorialling)
        {
            ShowStockPush(ctd.yValue, SelectedStock._currentPrice);
        }
    }


    float MoneyToPercent(float money)
    {
        // E.g. a price of 1500 with an edge of 3000 gives 0.5. STOCK_ID must lie between 1 and the
        // number of Settings.
        return money / EDGE_MAX[SelectedStock.STOCK_ID - 1];
    }

    void UpdateLang()
    {
        bool isChinese = GameSaveTool.GetInstance()._isChinese;

        txtBuy.text= isChinese ? "买入" : "Purchase";
        txtSell.text= isChinese ? "卖出" : "Selling";
        txtTitle.text = isChinese ? "期货市场" : "Future market";
        txtTitle.fontSize = isChinese? 60:42;
    }

    void Update()
    {
        if (SelectedStock)
        {
            // Buying is blocked while any stock is held, because IsPurchased checks every entry,
            // so only one stock can be held at a time; it is also blocked when one unit costs more
            // than the player's money.
            if (StockSaves.GetInstance().IsPurchased() || !StockSaves.GetInstance().IsAbleToBuyVeryStock(SelectedStock.STOCK_ID))
            {
                btnBuy.Disable();
            }
            else
            {
                btnBuy.Enable();
            }

            // Selling needs a positive amount of this particular stock.
            if (StockSaves.GetInstance().IsHoldVeryStock(SelectedStock.STOCK_ID))
            {
                btnSell.Enable();
            }
            else
            {
                btnSell.Disable();
            }
        }
        else
        {
            btnBuy.Disable();
            btnSell.Disable();
        }
    }

    void InitHUD()
    {
        // The HUD is created under Canvas with its date display enabled, then given to a
        // GameSystem object if one exists.
        GameObject go = Instantiate(hudPanel, Canvas);
        go.GetComponent<hudPanel>().EnableDate();
        GameObject gameSystem = GameObject.Find("GameSystem");
        if (gameSystem)
        {
            gameSystem.GetComponent<GameSystem>().SetHudPanel(go.GetComponent<hudPanel>(), DamnLine);

        }
    }

  
    public void OnClickStock(int stockID)
    {
        var mNewStock = stockItems[stockID];

        // Selecting the stock that is already selected does nothing, except during the tutorial,
        // where the chart is redrawn anyway.
        if (SelectedStock && SelectedStock == mNewStock && !PlayerData.GetInstance()._isStockTutorial)
        {
            return;
        }

        if (SelectedStock)
        {
            SelectedStock.UnSelect();
        }

        mNewStock.Select();
        SelectedStock = mNewStock;

        // Redraw ChartLine-------------------;

        LineChart.LineChartBasis = Settings[SelectedStock.STOCK_ID - 1];
        LineChart.Refresh();
        LineChart.ShowUnit();

        // On the first call from FindSuitableStock, EDGE_MAX does not exist yet, so MoneyToPercent
        // cannot run; InitChart does the data drawing instead.
        if (_isInitialed)
        {

            UpdateStockChart(false);
            LineChart.ShowDateUnits();
        }
    }

    public void OnClickBuyStock()
    {
        Tools.GetAudioSystem().PlayMenuAudio();
        if (SelectedStock)
        {
            GameObject go = Instantiate(PurchaseProty, Canvas);
            go.GetComponent<PanelPurchaseStock>().InitWithStockID(SelectedStock.STOCK_ID, true);
        }


        // The tutorial moves on when the button is clicked, whether or not the purchase is then
        // completed in the panel.
        if (PlayerData.GetInstance()._isStockTutorial)
        {
            Debug.Log("OnClickBuyStock While Tutorial");
            GameObject stockTutorial = GameObject.Find("StockTutorial");
            if (stockTutorial)
            {
                stockTutorial.GetComponent<StockTutorial>().AfterBuyStock();
            }

        }
    }

    public void OnClickSellStock()
    {
        Tools.GetAudioSystem().PlayMenuAudio();
        if (SelectedStock)
        {
            GameObject go = Instantiate(PurchaseProty, Canvas);
            go.GetComponent<PanelPurchaseStock>().InitWithStockID(SelectedStock.STOCK_ID, false);

            

        }

        if (PlayerData.GetInstance()._isStockTutorial)
        {
            Debug.Log("OnClickSellStock While Tutorial");
            GameObject stockTutorial = GameObject.Find("StockTutorial");
            if (stockTutorial)
            {
                stockTutorial.GetComponent<StockTutorial>().AfterSellStock();
            }

        }
    }


    public void OnClickAutoSell()
    {
        Tools.GetAudioSystem().PlayMenuAudio();
        // Flips the auto-sell flag that UpdateStockMoney checks before selling above the 2× or 4×
        // ratio.
        StockSaves.GetInstance().SetAutoSellOut(!StockSaves.GetInstance().IsAutoSellOut());
    }

    public void OnClickBack()
    {
        Tools.GetAudioSystem().PlayMenuAudio();
        SceneManager.LoadScene(CommonData.SCENE_MAIN);
    }

    private void OnDestroy()
    {
        // isKeepGameSystem works once: when set, it is cleared and GameSystem survives this
        // scene's teardown; otherwise the GameSystem object is destroyed.
        if (PlayerData.GetInstance().isKeepGameSystem)
        {
            PlayerData.GetInstance().isKeepGameSystem = false;
        }
        else
        {
            GameObject gameSystem = GameObject.Find("GameSystem");
            if (gameSystem)
            {
                
                Destroy(gameSystem);
            }
        }
    }
    // If Stock Purchased Or Money Has any changes
    public void UpdateMoney(bool withOutChart = false)
    {
        // StockSaves passes true after a buy or sell, which refreshes the rows without redrawing
        // the chart; after the daily price step it passes false, which also appends a date.
        foreach (var item in stockItems)
        {
            item.UpdateInfo();
        }

        if (!withOutChart)
        {
            UpdateStockChart();
        }
    }

    #region Help and tutorial
    public void OnClickHelp()
    {
        ShowHelp();
    }

    void InitHelp()
    {
        bool isChinese = GameSaveTool.GetInstance()._isChinese;
        // The English text has no counterpart for the third piece and folds it into the fourth.
        string _htxt1 = (isChinese ? "玩家可以使用金币购买任意的4个地产项目，" : "You can buy any four property projects with your coins. ") +
        (isChinese ? "通过查看项目的走势在最低点买入" : "You could buy them at lower price") +
        (isChinese ? "最高点卖出" : "") +
         (isChinese ? "的方式来获得盈亏收益。" : " and sell them at higher price to gain profits and " + "Of course sometimes you have to sell your properties at much lower price.");
        // These 2× and 4× thresholds are the sell ratios used in StockSaves.UpdateStockMoney.
        string _htxt2 = (isChinese ? "当玩家买入期货项目涨幅超过2x则自动卖出;"
            : "When the futures assets you bought increase more than 200%, the system will sell them all automatically ")
        + (isChinese ? "如果购买了“期货交易技能”则不能超过4x。" : "and if you have bought \"Futures exchange skills\", the system will sell them all when they increase 400% automatically.");
        txtHelpTitle.text = isChinese ? "帮助" : "Help";
        txtHelpContent1.text = _htxt1;
        txtHelpContent2.text = _htxt2;

        GOHelp.SetActive(false);
    }

    private void ShowHelp()
    {
        GOHelp.SetActive(true);
        // Moving the panel to the last sibling draws it above the rest of the canvas.
        RectHelp.SetAsLastSibling();
        AniHelp.SetTrigger("Start");
    }

    public void OnClickCloseHelp()
    {
        GOHelp.SetActive(false);
    }

    public void ShowTutorial()
    {
        GameObject stockTutorial = GameObject.Find("StockTutorial");
        if (stockTutorial)
        {
            stockTutorial.GetComponent<StockTutorial>().StartTutorial();
        }

    }

    void ShowStockPush(float percent, float money)
    {
        Debug.Log("Percent:" + percent + ",Money:" + money);
        // The pair comes from UpdateStockChart or InitChart: a chart fraction for the height and
        // the raw price for the label.
        Singleton<NewStockTutorial>.Instance.AddPush(percent, money);
    }

    #endregion

}
