/*
 * Runs the buy-or-sell dialog for one stock. The caller passes the stock ID and direction to
 * InitWithStockID, which pauses the game, shows price and holdings, and works out the largest
 * allowed amount. The buttons then adjust the amount, and Confirm hands it to StockSaves. While
 * NewStockTutorial is running, the dialog overlays copies of the plus or max button and then the
 * confirm button, each with a pointing hand, and leaves resuming the game to the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelPurchaseStock : MonoBehaviour
{
    [SerializeField]
    private Animator ImageAc;
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtDescName;
    [SerializeField]
    private Text txtName;
    [SerializeField]
    private Text txtDescPrice;
    [SerializeField]
    private Text txtPrice;
    [SerializeField]
    private Text txtDescCost;
    [SerializeField]
    private Text txtCost;
    [SerializeField]
    private Text txtAmount;
    [SerializeField]
    private Text txtCancel;
    [SerializeField]
    private Text txtConfirm;

    [SerializeField]
    private Button btnPlus;
    [SerializeField]
    private Button btnMax;
    [SerializeField]
    private Button btnComfirm;

    [SerializeField]
    private GameObject ImgTutorial;
    [SerializeField]
    private GameObject HandProty;

    int _stockID;
    float _stockCurrentPrice;
    int _stockHoldAmount;
    int _stockAmount;

    int _maxAmount = 1;

    GameObject CurrentButton;

    bool _bPurchase = true;

    // Use this for initialization
    void Start()
    {
        ImageAc.SetTrigger("Start");
        UpdateLang();
    }

    void UpdateLang()
    {
        var bChinese = GameSaveTool.GetInstance()._isChinese;
        txtDescName.text = bChinese ? "名称" : "Name";
        txtDescPrice.text = bChinese ? "价格" : "Price";
        txtDescCost.text = bChinese ? "金币" : "Coin";
        txtCancel.text = bChinese ? "取消" : "Cancel";
        txtConfirm.text = bChinese ? "确定" : "Confirm";
    }

    public void InitWithStockID(int stockID, bool bPurchase)
    {
        PlayerData.GetInstance().PauseGame();
        _bPurchase = bPurchase;
        var bChinese = GameSaveTool.GetInstance()._isChinese;
        _stockID = stockID;
        var info = GameSaveTool.GetInstance().GetStockInfo(stockID);
        var stockInfo = StockSaves.GetInstance().GetVeryStockInfo(stockID);
        _stockCurrentPrice = stockInfo.currentPrice;
        _stockHoldAmount = stockInfo.purchaseAmount;
        _stockAmount = 1;
        txtName.text = bChinese ? info.stockName : info.stockNameEn;
        txtPrice.text = string.Format("{0:F1}", _stockCurrentPrice);
        UpdateAmount();
        if (bPurchase)
        {
            txtTitle.text = bChinese ? "购买" : "Purchase";
            // Buying has three limits and the smallest wins: shares the current job's price can
            // buy, shares the player's money can buy, and the room left under 10000 held. At price
            // 12.5 with job price 1000, money 500 and 9990 held, these are 80, 40 and 10, so the
            // cap is 10.
            int moneyMax = (int)(GameSaveTool.GetInstance().GetWorkInfo(PlayerData.GetInstance()._curWorkID).price / _stockCurrentPrice);
            int stockMax = (int)(PlayerData.GetInstance()._curMoney / _stockCurrentPrice);
            int remainMax = 10000 - _stockHoldAmount;
            _maxAmount = moneyMax < stockMax ? moneyMax : stockMax;
            _maxAmount = _maxAmount < remainMax ? _maxAmount : remainMax;
        }
        else
        {
            txtTitle.text = bChinese ? "卖出" : "Sell Out";
            // Selling is capped at everything currently held.
            _maxAmount = stockInfo.purchaseAmount;
        }

        if (NewStockTutorial.Instance.isTutorialling)
        {
            if (bPurchase)
            {
                Invoke("ShowBuyTutorial", 0.5f);
            }
            else
            {
                Invoke("ShowSellTutorial", 0.5f);
            }
        }

    }

    void UpdateAmount()
    {   
        txtAmount.text = Tools.formatMoneyWithComma(_stockAmount, 3);
        // The cost is truncated to a whole number before formatting, so 3 shares at 12.5 show 37.
        txtCost.text = Tools.formatMoneyWithComma(Mathf.Abs((int)(_stockAmount * _stockCurrentPrice)), 3);
    }

    void OnDestroy()
    {
        // During the tutorial the game stays paused after this dialog closes; NewStockTutorial
        // resumes it when the tutorial ends.
        if (!NewStockTutorial.Instance.isTutorialling)
        {
            PlayerData.GetInstance().ResumeGame();
        }
    }

    #region 按钮响应
    public void OnClickPlus()
    {
        if (NewStockTutorial.Instance.isTutorialling)
        {
            // In the tutorial each press sets exactly 10, ignoring the computed cap.
            _stockAmount = 10;
        }
        else
        {
            _stockAmount++;
            if (_stockAmount > _maxAmount)
            {
                _stockAmount = _maxAmount;
            }
        }
        UpdateAmount();
    }

    public void OnClickMinus()
    {
        _stockAmount--;
        if (_stockAmount < 0)
        {
            _stockAmount = 0;
        }

        UpdateAmount();
    }

    public void OnClickMax()
    {
        _stockAmount = _maxAmount;
        UpdateAmount();
    }

    public void OnClickClose()
    {
        Destroy(this.gameObject);
    }

    public void OnClickConfirm()
    {
        // Orders worth less than 1 coin, such as an amount of 0, do nothing, and the dialog stays
        // open.
        if (_stockAmount*_stockCurrentPrice<1)
        {
            return;
        }
        if (_bPurchase)
        {
            StockSaves.GetInstance().PurchaseStock(_stockID, _stockAmount);
        }
        else
        {
            StockSaves.GetInstance().SellOutStock(_stockID, _stockAmount);
        }
        Destroy(this.gameObject);
    }
    #endregion

    void ShowBuyTutorial()
    {
        ImgTutorial.SetActive(true);
        // Each tutorial step clones a real button onto the ImgTutorial overlay at the same screen
        // position. The next step destroys the previous clone before adding its own.
        var obj = Instantiate(btnPlus, ImgTutorial.transform);
        obj.transform.position = btnPlus.transform.position;
        obj.onClick.AddListener(OnClickPlusTutorial);
        AddHand(obj.gameObject);
        CurrentButton = obj.gameObject;
    }

    void OnClickPlusTutorial()
    {
        Destroy(CurrentButton);
        var obj = Instantiate(btnComfirm, ImgTutorial.transform);
        obj.transform.position = btnComfirm.transform.position;
        obj.onClick.AddListener(OnClickPurchaseTutorial);
        AddHand(obj.gameObject);
        CurrentButton = obj.gameObject;
    }

    void OnClickPurchaseTutorial()
    {
        // Only the clone is removed, and ImgTutorial stays active.
        Destroy(CurrentButton);
    }

    void ShowSellTutorial()
    {
        ImgTutorial.SetActive(true);
        // The sell path points at the max button instead of plus, then reuses the same confirm
        // step.
        var obj = Instantiate(btnMax, ImgTutorial.transform);
        obj.transform.position = btnMax.transform.position;
        obj.onClick.AddListener(OnClickMaxTutorial);
        AddHand(obj.gameObject);
        CurrentButton = obj.gameObject;
    }

    void OnClickMaxTutorial()
    {
        Destroy(CurrentButton);
        var obj = Instantiate(btnComfirm, ImgTutorial.transform);
        obj.transform.position = btnComfirm.transform.position;
        obj.onClick.AddListener(OnClickPurchaseTutorial);
        AddHand(obj.gameObject);
        CurrentButton = obj.gameObject;
    }

    void AddHand(GameObject entity)
    {
        // The hand is not tracked; it is a child of the clone and is destroyed with it. It sits at
        // offset (45, -60) from the clone's pivot.
        var go = Instantiate(HandProty, entity.transform);
        go.transform.localPosition = new Vector3(45, -60);
    }
}
