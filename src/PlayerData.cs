/*
 * One lazily made instance holds the game in play. ReadSavedData fills it from the current slot's
 * JSON file or with new-game defaults, and SaveGameData writes it back and refreshes that slot's
 * entry in SaveFileIndex. Both take the slot from GameSaveTool._curFileID, so the slot must be
 * chosen first. Stock prices and selection cooldowns live in StockSaves and SelectCDManager, which
 * load and save with it and advance in AddADay. Shop purchases either pay coins at once or wait in
 * _pendingShopItem until GetShopItemSuccess or GetItemFailed.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Singleton with the state of the game in play: money, career, day, tutorial steps, lottery tries
/// and shop items. It reads and writes the slot file JSON_SAVE_FILE{id}.json.
/// </summary>
public class PlayerData
{
    static PlayerData _instance;

    public string _name = CommonData.DEFAULT_PLAYER_NAME;
    public int _loginType;
    public long _curMoney;
    public int _curWorkID;
    public int _curHomeID;
    public int _curRelateID;
    public int _curTime; // 游戏已用过时间 (天)

    public float _healthPoint;
    public float _happinessPoint;
    public float _relatePoint;
    public int _doubleCardRemainTime;
    public int _learnBoostRemainTime;

    /// <summary>
    /// _isGamePause, _isTutorialing, _isStockTutorial and isKeepGameSystem are not part of
    /// SaveCell, so they are neither saved nor restored.
    /// </summary>
    public bool _isGamePause;
    public bool _isTutorialing;
    public int _tutorialArcheved;
    public bool _isStockTutorial;
    public int _stockTutorialArcheved;
    public bool _isLearnStockSkill;
    public bool _isPersidentArchive;
    public int mCurrentStockPlus;
    public int mLotteryCoinTime;
    public int mLotteryVideoTime;
    public bool isKeepGameSystem;

    ShopGoodsCell _pendingShopItem; // waiting for the store's answer

    /// <summary>
    /// Private, so GetInstance is the only way to get an instance.
    /// </summary>
    PlayerData()
    {
    }

    public static PlayerData GetInstance()
    {
        if (_instance == null)
        {
            _instance = new PlayerData();
        }
        return _instance;
    }

    /// <summary>
    /// For slot 1 this is persistentDataPath, a slash, JSON_SAVE_FILE and then 1.json.
    /// </summary>
    string GetSavePath()
    {
        return Application.persistentDataPath + "/" + CommonData.JSON_SAVE_FILE + GameSaveTool.GetInstance()._curFileID + ".json";
    }

    /// <summary>
    /// Loads the current slot. Returns false, with a new game set up, when the slot has no file.
    /// </summary>
    public bool ReadSavedData()
    {
        string path = GetSavePath();
        // With no file, the fields and the stock and cooldown managers get new-game defaults,
        // while _name and _loginType keep whatever they held.
        if (!File.Exists(path))
        {
            _curMoney = CommonData.DEFAULT_MONEY;
            _curWorkID = CommonData.DEFAULT_WORK;
            _curHomeID = CommonData.DEFAULT_HOME_ID;
            _curRelateID = CommonData.DEFAULT_RELATE_ID;
            _curTime = 0;
            _healthPoint = CommonData.DEFAULT_HEALTH;
            _happinessPoint = CommonData.DEFAULT_HAPPINESS;
            _relatePoint = CommonData.DEFAULT_RELATE;
            _doubleCardRemainTime = 0;
            _learnBoostRemainTime = 0;
            _tutorialArcheved = 0;
            _stockTutorialArcheved = 0;
            _isLearnStockSkill = false;
            _isPersidentArchive = false;
            mCurrentStockPlus = 0;
            mLotteryCoinTime = CommonData.MAX_COIN_TIME;
            mLotteryVideoTime = CommonData.MAX_VIDEO_TIME;
            StockSaves.GetInstance().SetStockSaves(StockSaves.GetInstance().GetDefaultStockSaves());
            SelectCDManager.GetInstance().ResetCoolDown();
            return false;
        }

        SaveCell cell = JsonUtility.FromJson<SaveCell>(Tools.ReadFile(path, true));
        _name = cell.name;
        _curMoney = cell.money;
        _curWorkID = cell.workID;
        _curHomeID = cell.homeID;
        _curRelateID = cell.relateID;
        _curTime = cell.currentDay;
        _healthPoint = cell.healthPoint;
        _happinessPoint = cell.happinessPoint;
        _relatePoint = cell.relatePoint;
        _doubleCardRemainTime = cell.DoubleCardRemainTime;
        _learnBoostRemainTime = cell.learnBoostRemainTime;
        _tutorialArcheved = cell.tutorialArcheved;
        _stockTutorialArcheved = cell.stockTutorialArcheved;
        // Stored as an int, so only 1 reads as true.
        _isLearnStockSkill = cell.isLearnStockSkill == 1;
        // The president flag is kept in the slot's index entry.
        SaveFileIndex.GetInstance()._fileIndex.TryGetValue(GameSaveTool.GetInstance()._curFileID, out FileCell entry);
        // A slot missing from the index leaves entry null, which reads as not president.
        _isPersidentArchive = entry != null && entry.isPersident == 1;
        mCurrentStockPlus = cell.currentStockPlus;
        mLotteryCoinTime = cell.lotteryCoinTime;
        mLotteryVideoTime = cell.lotteryVideoTime;
        StockSaves.GetInstance().SetStockSaves(cell.stockFile);
        SelectCDManager.GetInstance().StartWithSaveFile(cell.selectCoolDown);
        return true;
    }

    public void SaveGameData()
    {
        SaveCell cell = new SaveCell
        {
            name = _name,
            money = _curMoney,
            workID = _curWorkID,
            homeID = _curHomeID,
            relateID = _curRelateID,
            currentDay = _curTime,
            healthPoint = _healthPoint,
            happinessPoint = _happinessPoint,
            relatePoint = _relatePoint,
            DoubleCardRemainTime = _doubleCardRemainTime,
            learnBoostRemainTime = _learnBoostRemainTime,
            tutorialArcheved = _tutorialArcheved,
            stockTutorialArcheved = _stockTutorialArcheved,
            isLearnStockSkill = _isLearnStockSkill ? 1 : 0,
            currentStockPlus = mCurrentStockPlus,
            lotteryCoinTime = mLotteryCoinTime,
            lotteryVideoTime = mLotteryVideoTime,
            stockFile = StockSaves.GetInstance().GetCurrentStockSaves(),
            selectCoolDown = SelectCDManager.GetInstance().GetSaveFile(),
        };
        // The same json string is written and hashed, so the index's md matches the file's text.
        string json = JsonUtility.ToJson(cell, true);
        File.WriteAllText(GetSavePath(), json);

        SaveFileIndex.GetInstance().UpdateFileIndex(new FileCell
        {
            name = _name,
            money = _curMoney,
            fileID = GameSaveTool.GetInstance()._curFileID,
            md = Tools.GetStringMD(json),
            loginType = _loginType,
            isPersident = _isPersidentArchive ? 1 : 0,
            lastPlayTime = Tools.timeStructToInt(Tools.timeStampToTime()),
        });
    }

    public void PauseGame()
    {
        _isGamePause = true;
    }

    public void ResumeGame()
    {
        _isGamePause = false;
    }

    /// <summary>
    /// Counts the day before moving stock money and cooldowns one step.
    /// </summary>
    public void AddADay()
    {
        _curTime++;
        StockSaves.GetInstance().UpdateStockMoney();
        SelectCDManager.GetInstance().CoolDown();
    }

    /// <summary>
    /// No floor: money can go below zero here.
    /// </summary>
    public void MinusMoney(int money)
    {
        _curMoney -= money;
    }

    public void AddMoney(int money, bool isSalary)
    {
        _curMoney += money;
    }

    public void UpdateMoney(long money)
    {
        _curMoney = money;
    }

    // Health, happiness and relate points, each kept under its MAX_*.
    public void AddPoints(float health, float happiness, float relate)
    {
        // Capped only from above: with MAX_HEALTH 100, 95 plus 10 gives 100, while negative
        // amounts lower a value with no floor.
        _healthPoint = Mathf.Min(_healthPoint + health, CommonData.MAX_HEALTH);
        _happinessPoint = Mathf.Min(_happinessPoint + happiness, CommonData.MAX_HAPPINESS);
        _relatePoint = Mathf.Min(_relatePoint + relate, CommonData.MAX_RELATE);
    }

    /// <summary>
    /// Resumes and saves, so the state at the tutorial's end is on disk at once.
    /// </summary>
    public void FinishedTutorial()
    {
        _isTutorialing = false;
        ResumeGame();
        SaveGameData();
    }

    public void LotteryWithCoin()
    {
        // Checks neither money nor tries left; callers must do so, or money and mLotteryCoinTime
        // can fall below zero.
        MinusMoney(CommonData.COIN_BUFF_COST);
        mLotteryCoinTime--;
    }

    public void LotteryWithVideo()
    {
        mLotteryVideoTime--;
    }

    /// <summary>
    /// isStore false pays the coin price at once; true waits for the store's answer.
    /// </summary>
    public void BuyShopItem(ShopGoodsCell cell, bool isStore)
    {
        // The coin path returns without effect when money is short of the price. The store path
        // needs an object named PlatformShop, since Find returns null otherwise and GetComponent
        // then throws.
        if (isStore)
        {
            _pendingShopItem = cell;
            GameObject.Find("PlatformShop").GetComponent<PlatformShop>().Buy(cell.id.ToString());
            return;
        }
        if (_curMoney < cell.price)
        {
            return;
        }
        MinusMoney(cell.price);
        GiveShopItem(cell);
    }

    public void GetShopItemSuccess(string stuffID)
    {
        // A numeric stuffID is looked up as a goods id and takes precedence over the pending item;
        // a non-numeric one falls back to the pending item. Either way the pending item is
        // cleared, and a null cell gives nothing.
        ShopGoodsCell cell = _pendingShopItem;
        int goodsID;
        if (int.TryParse(stuffID, out goodsID))
        {
            cell = GameSaveTool.GetInstance().GetShopGoodsInfo(goodsID);
        }
        _pendingShopItem = null;
        if (cell != null)
        {
            GiveShopItem(cell);
        }
    }

    public void GetItemFailed()
    {
        _pendingShopItem = null;
    }

    void GiveShopItem(ShopGoodsCell cell)
    {
        // Every effect is applied, zero or not: effectNum as money, then the three points through
        // AddPoints' caps. Next comes the skill flag, or MAX_LESSON_BOOST_TIME added again for
        // each boost card bought.
        _curMoney += cell.effectNum;
        AddPoints(cell.healthValue, cell.happinessValue, cell.relateValue);
        if (cell.id == CommonData.ITEM_STOCK_SKILL_ID)
        {
            _isLearnStockSkill = true;
        }
        if (cell.id == CommonData.ITEM_BOOST_CARD_ID)
        {
            _learnBoostRemainTime += CommonData.MAX_LESSON_BOOST_TIME;
        }
        GameSaveTool.GetInstance().UpdatePromotionSells(cell.id);
    }
}
