/*
 * Holds each stock's saved state as a lazily created singleton, along with the auto-sell flag and
 * the last sale result. UpdateStockMoney advances every stock by one day: it computes the next
 * price with GetNewNextPrice, pushes the old price into a capped history, sells holdings that
 * crash or pass the ratio threshold, and finally notifies StockManager through PushUpdate.
 * PurchaseStock and SellOutStock move money through PlayerData and rewrite the matching entry, and
 * a sale also records its profit for ShowSavedStockEvent. The Is… queries drive StockManager's
 * button states.
 */
using System.Collections.Generic;
using UnityEngine;

public class StockSaves
{
    private static StockSaves _instance;
    private StockSaves()
    {
        _stockSaves = new List<StockFile>();
        ResetLatestStock();
    }
    List<StockFile> _stockSaves;
    /// <summary>
    /// A _latestStockID of 0 means no sale has been recorded, and ShowSavedStockEvent skips it.
    /// </summary>
    private int _latestStockID = 0;
    private int _latestStockResult = 0;
    private int _selectedDay = 0;
    public static StockSaves GetInstance()
    {
        if (_instance == null)
        {
            _instance = new StockSaves();
        }

        return _instance;
    }

    public void SetStockSaves(List<StockFile> stockCells)
    {
        // Replaces the list by reference; later price steps modify the caller's list.
        _stockSaves = stockCells;
    }

    public void ResetLatestStock()
    {
        _latestStockID = 0;
        _latestStockResult = 0;
    }

    public List<StockFile> GetCurrentStockSaves()
    {

        // The generated defaults are returned without being stored, so _stockSaves stays empty
        // until SetStockSaves is called.
        if (_stockSaves.Count == 0)
        {
            return GetDefaultStockSaves();
        }
        return _stockSaves;

    }

    public List<StockFile> GetDefaultStockSaves()
    {

        var mDefaultStockSaves = new List<StockFile>();

        var mStockCells = GameSaveTool.GetInstance()._stockDict;

        foreach (var item in mStockCells)
        {
            StockFile stockFile = new StockFile
            {
                stockID = item.Value.stockID,
                currentPrice = (int)(item.Value.originMoney * Random.Range(1, 2f)),
                purchasePrice = 0,
                purchasedDay = 0,
                historyPrice = new List<float>(),
                futurePrice = new List<float>(),
                selectedDay=0
            };
            mDefaultStockSaves.Add(stockFile);
        }

        return mDefaultStockSaves;
    }

    public StockFile GetVeryStockInfo(int id)
    {

        // Returns the first entry with a matching id, or null if there is none.
        foreach (var item in _stockSaves)
        {
            if (item.stockID == id)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Starts as true and is kept only in memory by this class.
    /// </summary>
    bool _isAutoSellOut = true;

    public void SetAutoSellOut(bool isAuto)
    {
        _isAutoSellOut = isAuto;
    }

    public bool IsAutoSellOut()
    {
        return _isAutoSellOut;
    }

    #region 股票价格算法=但不是很优雅，我重写了一个=
    /// <summary>
    /// Moves the price by 0.1 or 0.2 of the original price (the int Random.Range excludes 3). The
    /// direction is forced up at minOdds or below and down at maxOdds or above, and the result is
    /// clamped to that range; e.g. origin 100, current 150 and an up step of 0.2 give 170.
    /// </summary>
    int GetNextPrice(StockFile stockInfo, StockCell stockData)
    {

        bool isUp = Random.Range(0, 100) < 50;

        float currentOdds = stockInfo.currentPrice / stockData.originMoney;


        //当关掉，准备进入新手剧情阶段1的机会时候
        if (PlayerData.GetInstance()._isGamePause && PlayerData.GetInstance()._isStockTutorial)
        {
            isUp = true;
        }

        if (currentOdds <= stockData.minOdds)
        {
            isUp = true;
        }
        else if (currentOdds >= stockData.maxOdds)
        {
            isUp = false;
        }

        int mRandPrice = Random.Range(1, 3);
        float rp = mRandPrice / 10f;

        float nextOdds = 0;

        if (isUp)
        {

            nextOdds = currentOdds + rp;

            if (nextOdds > stockData.maxOdds)
            {
                nextOdds = stockData.maxOdds;
            }
        }
        else
        {

            nextOdds = currentOdds - rp;

            if (nextOdds < stockData.minOdds)
            {
                nextOdds = stockData.minOdds;
            }
        }


        return (int)(stockData.originMoney * nextOdds);
    }

    float GetNewNextPrice(StockFile stockInfo, StockCell stockData, bool purchased = false)
    {

        // Clamps the stored price in place to six times the original before the step, so the
        // caller records the clamped value as history.
        if (stockInfo.currentPrice > stockData.originMoney * 6)
        {
            stockInfo.currentPrice = stockData.originMoney * 6;
        }

        // A price at zero or below returns straight to the original price.
        if (stockInfo.currentPrice <= 0)
        {

            return stockData.originMoney;
        }

        // Out of 1000 rolls, 500 means a 50% chance to rise. A held stock adds mCurrentStockPlus,
        // capped at 575, and the learned skill adds 100 more; e.g. a plus of 100 gives 600, capped
        // to 575, then 675 with the skill.
        int mSeedForUp = 500;

        if (purchased)
        {
            mSeedForUp += PlayerData.GetInstance().mCurrentStockPlus;
            mSeedForUp = mSeedForUp > 575 ? 575 : mSeedForUp;


            if (PlayerData.GetInstance()._isLearnStockSkill)
            {
                mSeedForUp = mSeedForUp + 100;
            }
        }

        bool isUp = Random.Range(0, 1000) < mSeedForUp;


        //本质上的随机数值--A
        float mRandPrice = Random.Range(0.1f, 0.3f);

        // The step is 10% to 30% of the original price.
        float rp = stockData.originMoney * mRandPrice;

        // A rise that would pass six times the original becomes a larger fall; e.g. origin 100,
        // current 590 and step 20 give 6.1, so the price drops by 30 to 60.
        if (isUp && ((stockInfo.currentPrice + rp) / stockData.originMoney) > 6)
        {
            isUp = false;
            mRandPrice = Random.Range(0.3f, 0.6f);
            rp = stockData.originMoney * mRandPrice;
        }

        //当关掉，准备进入新手剧情阶段1的机会时候
        if (PlayerData.GetInstance()._isGamePause && Singleton<NewStockTutorial>.Instance.isTutorialling)
        {
            // This override comes after the flip above, so during the paused tutorial the price
            // can pass 6×; the next call's clamp pulls it back.
            isUp = true;
        }

        float nextPrice = stockInfo.currentPrice;
        if (isUp)
        {
            nextPrice += rp;
        }
        else
        {
            nextPrice -= rp;
            // The price floors at 0, and the next step then restarts at the original price.
            if (nextPrice <= 0)
            {
                nextPrice = 0.0f;
            }

        }

        return nextPrice;
    }

    #endregion

    /// <summary>
    /// AM 0:00 Update
    /// </summary>
    public void UpdateStockMoney()
    {
        for (int i = 0; i < _stockSaves.Count; i++)
        {

            var mStock = _stockSaves[i];

            //获取一日后的所有股票价格;
            var mStockData = GameSaveTool.GetInstance().GetStockInfo(mStock.stockID);

            float mNextMoney = GetNewNextPrice(mStock, mStockData, mStock.purchaseAmount > 0);



            mStock.historyPrice.Add(mStock.currentPrice);
            // Removes the oldest prices until the count is at most MAX_STOCK_HISTORY_PRICE.
            while (mStock.historyPrice.Count > CommonData.MAX_STOCK_HISTORY_PRICE)
            {
                mStock.historyPrice.RemoveAt(0);
            }

            mStock.currentPrice = mNextMoney;

            if (mStock.purchaseAmount > 0)
            {
                mStock.purchasedDay++;
            }

            

            _stockSaves[i] = mStock;



            // 自动售出股票--期货超过两倍
            if (mStock.purchaseAmount > 0)
            {
                // A price below 0.1 sells the whole holding, even with auto-sell off.
                if (mStock.currentPrice < 0.1f)
                {
                    SellOutStock(mStock.stockID, mStock.purchaseAmount);
                }
                else
                {
                    float mRatio = mStock.currentPrice / mStock.purchasePrice;
                    // With auto-sell on, the sale fires above 2 times the purchase price, or above 4 times
                    // once the skill is learned. For example, bought at 100, it sells when the
                    // price goes past 200.
                    int mSellRatio = PlayerData.GetInstance()._isLearnStockSkill ? 4 : 2;
                    if (mRatio > mSellRatio && IsAutoSellOut())
                    {
                        SellOutStock(mStock.stockID, mStock.purchaseAmount);
                    }
                }
            }



        }

        // Passes false, so the chart is redrawn and today's date is appended.
        PushUpdate();
    }

    void PushUpdate(bool withOutChart = false)
    {
        // Found by object name; outside the market scene this does nothing.
        var mObj = GameObject.Find("StockManager");
        if (mObj)
        {
            mObj.GetComponent<StockManager>().UpdateMoney(withOutChart);
        }
    }

    public void ShowSavedStockEvent()
    {
        if (_latestStockID != 0)
        {
            GetEventManager().AddStockEvent(_latestStockID, _latestStockResult);
        }
    }

    StockEventManager GetEventManager()
    {
        // Found by hierarchy path; returns null when the panel is not in the scene.
        var mObj = GameObject.Find("Canvas/imgBack/PanelEvent");
        if (mObj)
        {
            return mObj.GetComponent<StockEventManager>();
        }

        return null;
    }

    public void PurchaseStock(int stockID, int amount)
    {
        for (int i = 0; i < _stockSaves.Count; i++)
        {
            var mStock = _stockSaves[i];
            if (mStock.stockID == stockID)
            {

                // An unaffordable purchase returns without any change. The cost is truncated when
                // deducted, e.g. 12.7 × 3 = 38.1 deducts 38.
                float mPrice = mStock.currentPrice * amount;

                if (mPrice > PlayerData.GetInstance()._curMoney)
                {
                    return;
                }

                //可以购买;
                PlayerData.GetInstance().MinusMoney((int)mPrice);
                // Adding to an existing holding replaces the purchase price with the current price
                // instead of averaging it, and restarts the day count.
                mStock.purchasePrice = mStock.currentPrice;
                mStock.purchasedDay = 0;
                mStock.purchaseAmount = mStock.purchaseAmount + amount;

                _stockSaves[i] = mStock;

                PushUpdate(true);
                if (Singleton<NewStockTutorial>.Instance.isTutorialling)
                {
                    Singleton<NewStockTutorial>.Instance.OnBuyVeryStockSuccess();
                }
                break;
            }
        }
    }

    public void SellOutStock(int stockID, int amount)
    {
        for (int i = 0; i < _stockSaves.Count; i++)
        {
            var mStock = _stockSaves[i];
            if (mStock.stockID == stockID)
            {
                float mPrice = mStock.currentPrice * amount;
                // The proceeds are truncated to int, e.g. 250.6 × 2 pays 501.
                PlayerData.GetInstance().AddMoney((int)mPrice, false);
                mStock.purchaseAmount = mStock.purchaseAmount - amount;

                // E.g. current 250, purchase 120 and amount 2 give a profit of 260.
                int mProfit = (int)((mStock.currentPrice - mStock.purchasePrice) * amount);

                // The purchase fields are cleared only when nothing is left, so a partial sale
                // keeps the old purchase price.
                if (mStock.purchaseAmount == 0)
                {
                    mStock.purchasePrice = 0;
                    mStock.purchasedDay = 0;
                    mStock.selectedDay = 0;
                }

                _stockSaves[i] = mStock;

                if (Singleton<NewStockTutorial>.Instance.isTutorialling)
                {
                    Singleton<NewStockTutorial>.Instance.OnSellStockSuccess();
                }

                PushUpdate(true);

                // The result is stored for ShowSavedStockEvent, and shown at once when the event
                // panel exists in this scene.
                _latestStockID = stockID;
                _latestStockResult = mProfit;
                if (GetEventManager())
                {
                    GetEventManager().AddStockEvent(stockID, mProfit);
                }
            }
        }
    }

    public bool IsPurchased()
    {
        bool mResult = false;
        foreach (var item in _stockSaves)
        {
            if (item.purchaseAmount > 0)
            {
                mResult = true;
                break;
            }
        }

        return mResult;
    }

    public bool IsAbleToBuyVeryStock(int stockID)
    {
        // Returns true when no entry has the id. It compares the price of one unit only, e.g. a
        // price of 300 with 250 in money gives false.
        bool mResult = true;
        foreach (var item in _stockSaves)
        {
            if (item.stockID == stockID && item.currentPrice > PlayerData.GetInstance()._curMoney)
            {
                mResult = false;
                break;
            }
        }

        return mResult;
    }

    public bool IsHoldVeryStock(int stockID)
    {
        bool mResult = false;
        foreach (var item in _stockSaves)
        {
            if (item.stockID == stockID)
            {
                if (item.purchaseAmount > 0)
                {
                    mResult = true;
                }
                // Stops at the first entry with this id, held or not.
                break;
            }
        }

        return mResult;
    }
}
