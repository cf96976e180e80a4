/*
 * Shows one stock as a row of UI text: its name, original price, current price and, while held,
 * its purchase price and profit, in Chinese or English. Awake reads the stock's fixed definition
 * from GameSaveTool by STOCK_ID. UpdateInfo then reads the live StockFile from StockSaves and
 * caches the current price, held flag and price history. StockManager reads these cached fields to
 * draw its chart and calls UpdateInfo again whenever money or prices change. Select and UnSelect
 * only toggle the highlight image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StockItem : MonoBehaviour
{
    public Text txtName, txtOrigin, txtPurchase, txtCurrent, txtProfit;
    public Image ImgSelct;
    public int STOCK_ID;
    /// <summary>
    /// Font sizes for the detail labels: CNSize when the language is Chinese, ENSize otherwise.
    /// </summary>
    private readonly int CNSize = 32;
    private readonly int ENSize = 26;
    [HideInInspector]
    public float _currentPrice;
    [HideInInspector]
    public int _originPrice;
    [HideInInspector]
    public bool _isPurchased;

    [HideInInspector]
    public List<float> _history;

    [HideInInspector]
    public int _maxPrice;// 期货的最高价格；
    void Awake()
    {
        // Awake runs before any Start in the scene, so StockManager.Start finds _history and
        // _currentPrice already filled for active items.
        InitWithInfo();
    }

    void InitWithInfo()
    {
        bool isChinese = GameSaveTool.GetInstance()._isChinese;
        StockCell mCell = GameSaveTool.GetInstance().GetStockInfo(STOCK_ID);
        txtName.text = isChinese ? mCell.stockName : mCell.stockNameEn;
        txtName.fontSize = isChinese ? 48 : 40;
        txtOrigin.text = (isChinese ? "原始价格:" : "Original price:") + mCell.originMoney;
        txtOrigin.fontSize = isChinese ? CNSize : ENSize;
        _originPrice = mCell.originMoney;
        //未购买时F2、F3隐藏
        txtPurchase.gameObject.SetActive(false);
        txtProfit.gameObject.SetActive(false);

        _maxPrice = mCell.originMoney * 6;
        UnSelect();
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        bool isChinese = GameSaveTool.GetInstance()._isChinese;
        // GetVeryStockInfo returns null when no saved entry has this id, and the lines below
        // dereference mFile, so the save list must contain STOCK_ID.
        StockFile mFile = StockSaves.GetInstance().GetVeryStockInfo(STOCK_ID);

        // F1 rounds to one decimal, e.g. 123.46 shows as 123.5.
        txtCurrent.text = (isChinese ? "当前价格:" : "Current price:") + string.Format("{0:F1}", mFile.currentPrice);
        txtCurrent.fontSize = isChinese ? CNSize : ENSize;

        //未购买时F2、F3隐藏
        txtPurchase.gameObject.SetActive(mFile.purchaseAmount > 0);
        txtProfit.gameObject.SetActive(mFile.purchaseAmount > 0);

        txtPurchase.text = (isChinese ? "购买价格:" : "Purchase price:") + string.Format("{0:F1}", mFile.purchasePrice);
        txtPurchase.fontSize = isChinese ? CNSize : ENSize;

        // Profit is per unit, not multiplied by the amount held; e.g. current 150 and purchase 120
        // give "+30.0" in red, and a loss keeps its own minus sign in the other color.
        float mProfit = mFile.currentPrice - mFile.purchasePrice;
        string strFormate = (mProfit >= 0) ? "<color=#FF0000>+{0:F1}</color>" : "<color=#176a00>{0:F1}</color>";
        txtProfit.text = (isChinese ? "盈亏:" : "Profit and loss:") + string.Format(strFormate, mProfit);
        txtProfit.fontSize = isChinese ? CNSize : ENSize;

        _isPurchased = mFile.purchaseAmount > 0;
        _currentPrice = mFile.currentPrice;
        // The list is stored by reference, so later additions to the saved history appear here
        // too.
        _history = mFile.historyPrice;
    }

    public void BuyStock()
    {
        
    }

    public void SellStock()
    {
        
    }

    public void Select()
    {
        // Only shows the highlight image; StockManager tracks which item is selected.
        ImgSelct.gameObject.SetActive(true);
    }
    public void UnSelect()
    {
        ImgSelct.gameObject.SetActive(false);
    }
}
