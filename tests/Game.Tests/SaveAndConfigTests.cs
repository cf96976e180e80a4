/*
 * Checks the save index, the per-slot saves, the config tables in both languages and the Tools
 * helpers against the JSON files they write under DataFile. Start sets the UI culture before the
 * index's first GetInstance, because that first use picks the language; Dispose restores the
 * culture afterwards. Most tests act through the game's own calls and then re-read the file from
 * disk, so they check what was written, not just what is in memory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveAndConfigTests : GameTest, IDisposable
{
    /// <summary>
    /// Captured per test, since xUnit creates a new class instance for each test.
    /// </summary>
    readonly CultureInfo culture = CultureInfo.CurrentUICulture;

    public void Dispose()
    {
        CultureInfo.CurrentUICulture = culture;
    }

    // The game's first use of the index, on a device in that language.
    static SaveFileIndex Start(string lang = "en-US")
    {
        // Must run before GetInstance: creating the index reads the culture, so zh-CN gives
        // isChiniese 1.
        CultureInfo.CurrentUICulture = new CultureInfo(lang);
        return SaveFileIndex.GetInstance();
    }

    static FileData Index() => JsonUtility.FromJson<FileData>(File.ReadAllText(DataFile("JSON_SAVE_FILE_INDEX.json")));
    /// <summary>
    /// Today's date in the int form the index stores.
    /// </summary>
    static int Today => Tools.timeStructToInt(Tools.timeStampToTime());
    static GameSaveTool Tool => GameSaveTool.GetInstance();
    static PlayerData Player => PlayerData.GetInstance();

    class FileSceneManager : MonoBehaviour
    {
        /// <summary>
        /// Counts each ShowFileModified call made on the object named FileSceneManager.
        /// </summary>
        public int shown;
        void ShowFileModified() => shown++;
    }

    [Theory]
    [InlineData("zh-CN", "独栋别墅|便当|朋友|英语课|自行车|店员|职员|跑步|看电影|聚餐|工作|欢迎来到新生活！|1000金币|在公园散步，健康+5")]
    [InlineData("en-US", "House|Lunch box|Friend|English|Bicycle|Clerk|Office worker|Jogging|Movie|Dinner with friends|Work|Welcome to your new life!|1000 coins|A walk in the park. Health +5")]
    public void ConfigTablesAreReadInTheSystemLanguage(string lang, string names)
    {
        Start(lang);
        GameSaveTool t = Tool;
        // One entry from each table joined by |, so a missing row or a table loaded in the wrong
        // language shows up as a single mismatch.
        Assert.Equal(names, string.Join("|", t.GetHomeInfo(3).name, t.GetDietInfo(1).name, t.GetRelateInfo(1).name,
            t.GetLessonInfo(1).name, t.GetVehicleInfo(1).name, t.GetWorkInfo(1).name, t.GetNextWorkInfo(1).name,
            t.GetActiveInfo(ActiveType.SportsAc, 1).name, t.GetActiveInfo(ActiveType.EnterAc, 1).name,
            t.GetActiveInfo(ActiveType.SocialAc, 1).name, t.GetLang(LangCode.WORK_NAME), t.GetTutorialString(1),
            t.GetShopGoodsInfo(1).desc, t.GetParkEventInfo(1).desc));
        // Work 5 has no next job.
        Assert.Null(t.GetNextWorkInfo(5));
        Assert.Equal((3000, 5), (t.GetWorkInfo(1).price, t.GetWorkInfo(5).type));
        Assert.Equal(new[] { 100, 200, 300, 500 }, new[] { 1, 2, 3, 4 }.Select(id => t.GetStockInfo(id).originMoney));
        Assert.Equal(5000, t.GetSignInfo(7).priceCount);
        // Every LangCode constant must resolve; if GetLang throws for any of them, the test fails.
        Assert.All(typeof(LangCode).GetFields(), f => t.GetLang((int)f.GetValue(null)));
        Assert.Equal(10, t._tutorialDict.Count);
        // The park event chances add up to 100: 60, 30 and 10.
        Assert.Equal(new Dictionary<int, int> { { 1, 60 }, { 2, 30 }, { 3, 10 } }, t._parkEventChanceDict);
    }

    [Fact]
    public void LanguageSwitchSavesTheFlagAndReloadsTheSceneOnlyWithRefresh()
    {
        Start("zh-CN");
        // A scene other than the main one, so a reload can be told apart by name.
        SceneManager.LoadScene(CommonData.SCENE_STOCK);
        GameScenes.CreateKeptObjects();
        // An object that the refresh must destroy.
        GameObject special = new GameObject(CommonData.SPECIALOBJECT);
        int loads = 0;
        SceneManager.sceneLoaded += (s, m) => loads++;
        Player.PauseGame();

        // Without refresh, the flag is saved and the tables reload, but the scene, the pause and
        // the kept-system flag stay untouched.
        Tool.ResetLang(false, false);
        Assert.Equal(0, Index().isChiniese);
        Assert.Equal("Clerk", Tool.GetWorkInfo(1).name);
        Assert.True(Player._isGamePause);
        Assert.Equal(0, loads);
        Assert.False(Player.isKeepGameSystem);

        // Refresh is the default: the tables reload, the game unpauses, the stock scene loads once
        // more, the special object is removed, GameSystem survives and isKeepGameSystem is set.
        Tool.ResetLang(true);
        Assert.Equal(1, Index().isChiniese);
        Assert.Equal("店员", Tool.GetWorkInfo(1).name);
        Assert.False(Player._isGamePause);
        Assert.Equal((1, CommonData.SCENE_STOCK), (loads, SceneManager.GetActiveScene().name));
        // Unity's == reports a destroyed object as null.
        Assert.True(special == null);
        Assert.True(GameObject.Find("GameSystem") != null);
        Assert.True(Player.isKeepGameSystem);
    }

    [Fact]
    public void SlotIndexIsWrittenUpdatedDeletedAndReRead()
    {
        SaveFileIndex idx = Start("zh-CN");
        Assert.Equal(1, Index().isChiniese);
        idx.UpdateFileIndex(new FileCell { fileID = 1, name = "A" });
        // A cell with an existing fileID replaces the old one instead of adding a second.
        idx.UpdateFileIndex(new FileCell { fileID = 1, name = "B", lastPlayTime = 20260101 });
        idx.UpdateFileIndex(new FileCell { fileID = 2, md = "m2" });
        Assert.Equal(2, Index().fileIDCount);
        Assert.Equal("B", Index().data.Single(c => c.fileID == 1).name);
        Assert.Equal("m2", idx.GetSavedMD(2));
        // A slot that is not in the index reports 1.
        Assert.Equal((20260101, 1), (idx.GetLastPlayTime(1), idx.GetLastPlayTime(9)));

        File.WriteAllText(DataFile("JSON_SAVE_FILE1.json"), "{}");
        File.WriteAllText(DataFile("JSON_SAVE_FILE9.json"), "{}");
        // Deleting an indexed slot removes its save file and its cell; a slot that is not in the
        // index leaves its file in place.
        idx.DelFileIndex(1);
        idx.DelFileIndex(9);
        Assert.False(File.Exists(DataFile("JSON_SAVE_FILE1.json")));
        Assert.True(File.Exists(DataFile("JSON_SAVE_FILE9.json")));
        Assert.Equal(new[] { 2 }, Index().data.Select(c => c.fileID));
        // fileIDCount is not lowered by the deletion.
        Assert.Equal(2, Index().fileIDCount);

        idx._fileIndex[2].md = "unsaved";
        // ReadFileIndex rebuilds the index from disk, which drops the unsaved in-memory change.
        Tool.ReadFileIndex();
        Assert.Equal(new[] { 2 }, idx._fileIndex.Keys);
        Assert.Equal("m2", idx.GetSavedMD(2));
    }

    [Fact]
    public void OpeningASlotLoadsTheMainSceneOnlyWhenSaved()
    {
        Start();
        FileSceneManager files = new GameObject("FileSceneManager").AddComponent<FileSceneManager>();
        // Slot 2 has no save yet, so ShowFileModified is called once and no scene loads.
        Tool.ReadFileWithID(2, "Ann");
        Assert.Equal(1, files.shown);
        Assert.Equal("", SceneManager.GetActiveScene().name);

        Player._curMoney = 4321;
        Player.SaveGameData();
        Player._curMoney = 0;
        // After a save the same slot loads: money comes from the file, the name stays the saved
        // Ann rather than the new argument, ShowFileModified is not called again and the main
        // scene opens.
        Tool.ReadFileWithID(2, "Other");
        Assert.Equal((4321L, "Ann"), (Player._curMoney, Player._name));
        Assert.Equal(1, files.shown);
        Assert.Equal(CommonData.SCENE_MAIN, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SavedGameIsWrittenAndReadBack()
    {
        Start();
        Tool.ReadFileWithID(1, "Bo");
        PlayerData p = Player;
        (p._curMoney, p._curWorkID, p._tutorialArcheved, p._stockTutorialArcheved, p._isPersidentArchive) = (777, 3, 4, 1, true);
        StockFile stock = StockSaves.GetInstance().GetVeryStockInfo(2);
        stock.purchaseAmount = 5;
        SelectCDManager.GetInstance().SetSelectCoolDown(CareerType.WorkType);
        // One save writes both the slot file and its index cell.
        p.SaveGameData();

        FileCell cell = Index().data.Single();
        Assert.Equal((1, "Bo", 777L, Today), (cell.fileID, cell.name, cell.money, cell.lastPlayTime));
        // The cell's md is GetStringMD of the exact text written to the file.
        Assert.Equal(Tools.GetStringMD(File.ReadAllText(DataFile("JSON_SAVE_FILE1.json"))), cell.md);

        (p._curMoney, p._curWorkID, p._tutorialArcheved, p._stockTutorialArcheved, p._isPersidentArchive) = (0, 1, 0, 0, false);
        stock.purchaseAmount = 0;
        SelectCDManager.GetInstance().ResetCoolDown();
        // Returns true when a save exists. Every field that was reset, the stock holding and the
        // cooldown come back from it.
        Assert.True(p.ReadSavedData());
        Assert.Equal((777L, 3, 4, 1, true), (p._curMoney, p._curWorkID, p._tutorialArcheved, p._stockTutorialArcheved, p._isPersidentArchive));
        StockFile read = StockSaves.GetInstance().GetVeryStockInfo(2);
        Assert.Equal((5, stock.currentPrice), (read.purchaseAmount, read.currentPrice));
        // The work cooldown is saved as 90, in the first position.
        Assert.Equal(90, SelectCDManager.GetInstance().GetSaveFile()[0]);
    }

    [Fact]
    public void ReviewPromptRewardsACommentAndARefusalLastsOneDay()
    {
        Start();
        PlatformShop shop = new GameObject("PlatformShop").AddComponent<PlatformShop>();
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // ShowComment's dialog text is read from the console; the original output is restored even
        // if the call throws.
        try { shop.ShowComment(); } finally { Console.SetOut(console); }
        Assert.Contains("Write Now (500 coins)", log.ToString());
        Assert.False(Tool.IsTodayCommented());

        Player.PauseGame();
        // Cancel unpauses and marks today as asked, with no reward.
        shop.CommentOver("Cancel");
        Assert.False(Player._isGamePause);
        Assert.True(Tool.IsTodayCommented());
        Assert.Equal((Today, 0, 0L), (Index().CheckDate, Index().isCommented, Player._curMoney));
        // Moving the check date one day back makes today unasked again, so a refusal only holds
        // for its own day.
        SaveFileIndex.GetInstance()._checkDate = Today - 1;
        Assert.False(Tool.IsTodayCommented());

        // Comment pays 500 and sets isCommented, which keeps IsTodayCommented true after the index
        // is re-read from disk.
        shop.CommentOver("Comment");
        Assert.Equal((500L, 1), (Player._curMoney, Index().isCommented));
        Tool.ReadFileIndex();
        Assert.True(Tool.IsTodayCommented());
    }

    [Fact]
    public void PromotionsAreOfferedOncePerDayAndKeptInTheirFile()
    {
        Start();
        string path = DataFile("JSON_SAVE_PROMOTION_DATA.json");
        // Creating the index writes the promotion file with IDs 1 and 2.
        Assert.Equal(new[] { 1, 2 }, JsonUtility.FromJson<PromotionData>(File.ReadAllText(path)).data.Select(c => c.PromotionID));
        // With no argument, returns the first promotion on offer.
        Assert.Equal(1, Tool.GetPromotionSells());
        Player._curMoney = 1300;
        // Buying promotion 1 takes the money from 1300 to 1500.
        Tool.BuyPromotionSells(1);
        Assert.Equal(1500, Player._curMoney);
        // Passing the id just bought returns the next promotion on offer.
        Assert.Equal(2, Tool.GetPromotionSells(1));
        Tool.BuyPromotionSells(2);
        Assert.Equal((1000L, 20f, 20f), (Player._curMoney, Player._healthPoint, Player._happinessPoint));
        // 0 means no promotion is left to offer today.
        Assert.Equal(0, Tool.GetPromotionSells());

        PromotionCell bought = new PromotionCell { PromotionID = 1, LastBuyDate = Today };
        File.WriteAllText(path, JsonUtility.ToJson(new PromotionData { data = new List<PromotionCell> { bought } }));
        // A file holding only promotion 1, bought today: reading it still offers 2 after 1 and
        // writes the missing entry back to the file.
        Tool.ReadPromotionConfig();
        Assert.Equal(2, Tool.GetPromotionSells(1));
        Assert.Equal(2, JsonUtility.FromJson<PromotionData>(File.ReadAllText(path)).data.Count);
    }

    [Fact]
    public void MusicAndSoundSwitchesMuteTheirSourcesAndAreSaved()
    {
        SaveFileIndex idx = Start();
        GameScenes.CreateKeptObjects();
        idx.SetMusicAble(false);
        idx.SetAudioAble(false);
        Assert.True(GameObject.Find("BackGroundMusic").GetComponent<AudioSource>().mute);
        Assert.True(GameObject.Find("AudioSystem").GetComponent<AudioSource>().mute);
        // Both switches are saved to the index as 0.
        Assert.Equal((0, 0), (Index().isMusicOn, Index().isAudioOn));
        Host.Reset(); // the next start: the index read again, the kept objects made again
        Tool.ReadFileIndex();
        GameScenes.CreateKeptObjects();
        // One frame lets the newly made objects apply the saved switches.
        Host.Frame(0.02f);
        Assert.True(GameObject.Find("BackGroundMusic").GetComponent<AudioSource>().mute);
        Assert.True(GameObject.Find("AudioSystem").GetComponent<AudioSource>().mute);
        // Turning music back on leaves sound muted, and the index saves 1 and 0.
        idx.SetMusicAble(true);
        Assert.False(GameObject.Find("BackGroundMusic").GetComponent<AudioSource>().mute);
        Assert.Equal((1, 0), (Index().isMusicOn, Index().isAudioOn));
    }

    [Fact]
    public void ToolsFormatMoneyDatesHashesAndPaths()
    {
        // A comma every 3 digits, with the minus sign kept.
        Assert.Equal(new[] { "1,234,567", "-1,000", "999" }, new long[] { 1234567, -1000, 999 }.Select(n => Tools.formatMoneyWithComma(n, 3)));
        // Day numbers use 30-day months in a 360-day year: 29 is 1/30, 30 is 2/1, 360 wraps to 1/1
        // and -1 gives 12/30.
        Assert.Equal(new[] { "1/1", "1/30", "2/1", "1/1", "12/30" }, new[] { 0, 29, 30, 360, -1 }.Select(Tools.FormateDateWithOutYear));
        Assert.Equal(20261214, Tools.timeStructToInt(new Date(2026, 12, 14)));
        // Digits reversed; the trailing zero of 120 is lost.
        Assert.Equal((321, 21), (Tools.Reverse(123), Tools.Reverse(120)));
        // The Chinese path has no suffix and the English one adds _en.
        Assert.Equal(("Json/work", "Json/work_en"), (Tools.getJsonConfigPath("work", true), Tools.getJsonConfigPath("work", false)));
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", Tools.GetStringMD(""));
    }

    [Fact]
    public void NewGameOverwritesTheLastGameWithTheDefaults()
    {
        Start();
        PlayerData p = Player;
        p._curTime = 5;
        p._curMoney = 1;
        SelectCDManager.GetInstance().SetSelectCoolDown(CareerType.HomeType);
        // With no saved file, ReadSavedData returns false and resets the player to new-game
        // values, overwriting the changes above.
        Assert.False(p.ReadSavedData());
        Assert.Equal((10000L, 1, 1, 0, 0), (p._curMoney, p._curWorkID, p._curHomeID, p._curRelateID, p._curTime));
        Assert.Equal((100f, 100f, 10, 3), (p._healthPoint, p._happinessPoint, p.mLotteryCoinTime, p.mLotteryVideoTime));
        List<StockFile> stocks = StockSaves.GetInstance().GetCurrentStockSaves();
        Assert.Equal(new[] { 1, 2, 3, 4 }, stocks.Select(s => s.stockID));
        // Each stock starts at between 1 and 2 times its origin price.
        Assert.All(stocks, s => Assert.InRange(s.currentPrice / Tool.GetStockInfo(s.stockID).originMoney, 1f, 2f));
        // Six cooldown slots, all cleared, including the one just set.
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, SelectCDManager.GetInstance().GetSaveFile());
    }

    [Fact]
    public void CoinPurchasesNeedTheMoneyAndApplyTheItemCapped()
    {
        Start();
        PlayerData p = Player;
        p._curMoney = 799;
        // 799 is below item 1's price, so no money is taken and promotion 1 is still on offer.
        p.BuyShopItem(Tool.GetShopGoodsInfo(1), false);
        Assert.Equal(799, p._curMoney);
        Assert.Equal(1, Tool.GetPromotionSells(1));

        (p._curMoney, p._healthPoint) = (5500, 90);
        // Promotion 3 is not in the promotion list, so nothing changes.
        Tool.BuyPromotionSells(3);
        Assert.Equal(5500, p._curMoney);
        // Items 15, 12 and 2 together cost exactly the 5500.
        foreach (int id in new[] { 15, 12, 2 })
        {
            p.BuyShopItem(Tool.GetShopGoodsInfo(id), false);
        }
        // Health 90 is capped at 100, item 15 sets the stock skill, and the learn boost reaches 3.
        Assert.Equal((0L, 100f, true, 3), (p._curMoney, p._healthPoint, p._isLearnStockSkill, p._learnBoostRemainTime));
    }
}
