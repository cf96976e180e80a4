/*
 * Drives the lottery panel, the store purchase path, local notices and the tutorial through the
 * game's own objects, with Host stepping frames at Dt and recording Android calls and errors.
 * NewGame must come first: it creates the index, opens slot 1 and sets the language, which gives
 * every test its starting values (10000 money, 10 coin tries, 3 video tries). OpenLottery wires
 * the panel's private fields by reflection, instantiates it and runs one frame so Start sees them.
 * The lottery tests then click buttons and advance frames until the wheel stops and the prize is
 * paid.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LotteryShopTutorialTests : GameTest
{
    /// <summary>
    /// One 60 Hz frame, so 30 frames is half a second and 600 frames is ten seconds, which is long
    /// enough for every spin here to stop and pay.
    /// </summary>
    const float Dt = 1 / 60f;

    static PlayerData Player => PlayerData.GetInstance();

    /// <summary>
    /// Searches the whole scene by name, so every name used must be unique. GameObject.Find skips
    /// inactive objects, so txtItem is only found once the prize popup has been shown.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // An empty slot: a new game; then the language as the settings set it.
    static void NewGame(bool chinese)
    {
        // Creating the index first matches the game's start; the slot read and the language reset
        // rely on it.
        SaveFileIndex.GetInstance();
        GameSaveTool.GetInstance().ReadFileWithID(1);
        // The false argument leaves the scene and the pause as they are; with refresh, the active
        // scene would reload.
        GameSaveTool.GetInstance().ResetLang(chinese, false);
    }

    static T Add<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Sets a private instance field the way the editor's serialized reference would. GetField
    /// returns null for an unknown name, so a misspelt field throws here.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Gives the button a btnGray with both materials so the panel can grey it out. The Image added
    /// here is the one whose material name the button test reads as Gray.
    /// </summary>
    static btnGray Gray(Transform parent, string name, UnityEngine.Events.UnityAction click)
    {
        Button button = Add<Button>(parent, name);
        button.onClick.AddListener(click);
        btnGray gray = button.gameObject.AddComponent<btnGray>();
        gray.BtnImage = button.gameObject.AddComponent<Image>();
        gray.NormalMaterial = new Material("Normal");
        gray.GrayMaterial = new Material("Gray");
        return gray;
    }

    // The PanelLottery prefab as the editor holds it, opened as the main scene does; one frame runs Start.
    static PanelLottery OpenLottery()
    {
        // The manager holds the prize popup. PanelItem starts inactive and contains the image and
        // text that a finished spin fills in and shows.
        GameObject manager = Host.CreatePrefab("LotteryManager");
        LotteryManager lm = manager.AddComponent<LotteryManager>();
        lm.PanelItem = new GameObject("PanelItem");
        lm.PanelItem.transform.SetParent(manager.transform);
        lm.PanelItem.SetActive(false);
        lm.imgItem = Add<Image>(lm.PanelItem.transform, "imgItem");
        lm.txtItem = Add<Text>(lm.PanelItem.transform, "txtItem");

        GameObject prefab = Host.CreatePrefab("PanelLottery");
        Transform t = prefab.transform;
        PanelLottery panel = prefab.AddComponent<PanelLottery>();
        Text[] items = new Text[7];
        // Seven labels, one per prize entry; txtItems0 is the label of the first prize.
        for (int i = 0; i < 7; i++) items[i] = Add<Text>(t, "txtItems" + i);
        Set(panel, "txtItems", items);
        foreach (string text in new[] { "txtLottery", "txtCoin", "txtVideo" }) Set(panel, text, Add<Text>(t, text));
        Set(panel, "imgLottery", Add<Image>(t, "imgLottery").transform);
        Set(panel, "btnCoin", Gray(t, "btnCoin", panel.OnClickCoin));
        Set(panel, "btnVideo", Gray(t, "btnVideo", panel.OnClickVideo));
        Set(panel, "ManagerProty", manager);

        // Start runs on the copy, not the prefab. Instantiate remaps the wired references to the
        // copy's own children, so the copy must be fully wired before the frame runs.
        PanelLottery open = Object.Instantiate(prefab).GetComponent<PanelLottery>();
        Host.Frame(Dt);
        return open;
    }

    // The wheel rests within 5 degrees of the 30-degree slice centred on mid.
    static void AssertWheelOn(float mid)
    {
        float z = GameObject.Find("imgLottery").transform.rotation.eulerAngles.z;
        // Adding 540 keeps the left side positive for C#'s %, which turns the difference into a
        // signed angle in [-180, 180). The limit of 20 is half the slice plus the 5-degree slack.
        // For z = 350 and mid = 0: (350 + 540) % 360 = 170, and 170 - 180 = -10, which is inside.
        Assert.InRange((z - mid + 540) % 360 - 180, -20f, 20f);
    }

    [Fact]
    public void LotteryOpensAndACoinSpinGivesThePrize()
    {
        NewGame(true);
        PanelLottery panel = OpenLottery();
        // Opening the panel pauses the game, and closing it must undo the pause.
        Assert.True(Player._isGamePause);
        Assert.Equal("抽奖", Get<Text>("txtLottery").text);
        Assert.Equal("金币1000", Get<Text>("txtItems0").text);
        Assert.Equal("2000  <color=#393947>(</color>10<color=#393947>/10</color>)", Get<Text>("txtCoin").text);
        Assert.Equal("Free  <color=#393947>(</color>3<color=#393947>/3</color>)", Get<Text>("txtVideo").text);

        Random.InitState(3); // draws 29: the 1000-coin slice
        Get<Button>("btnCoin").onClick.Invoke();
        Get<Button>("btnCoin").onClick.Invoke(); // a second click before the state check: no second spin
        // The cost is taken on the click, not when the wheel stops: 10000 - 2000 = 8000 and one
        // try used, with the prize not yet paid.
        Assert.Equal((8000L, 9), (Player._curMoney, Player.mLotteryCoinTime));
        Host.Frames(30, Dt);
        // Half a second into the spin both buttons are off, even though money and tries would
        // allow another spin.
        Assert.False(Get<Button>("btnCoin").interactable || Get<Button>("btnVideo").interactable);
        Host.Frames(600, Dt);
        // After ten seconds the wheel rests on the slice at 0 and the 1000 coins are added (8000 +
        // 1000). The popup shows the prize label and sprite, and the coin button is enabled again.
        AssertWheelOn(0);
        Assert.Equal(9000L, Player._curMoney);
        Assert.Equal("金币1000", Get<Text>("txtItem").text);
        Assert.NotNull(Get<Image>("imgItem").sprite);
        Assert.True(Get<Button>("btnCoin").interactable);

        panel.OnClickClose();
        Assert.False(Player._isGamePause);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void VideoSpinClosedMidSpinGivesThePrizeAfterOneAndAHalfSeconds()
    {
        NewGame(false);
        PanelLottery panel = OpenLottery();
        Random.InitState(3);
        Get<Button>("btnVideo").onClick.Invoke();
        Get<Button>("btnVideo").onClick.Invoke(); // no second ad while the wheel spins
        // A video spin takes no money and no coin try; only the video count drops, from 3 to 2.
        Assert.Equal((10000L, 10, 2), (Player._curMoney, Player.mLotteryCoinTime, Player.mLotteryVideoTime));
        Host.Frames(60, Dt);
        // Closing after one second unpauses at once, but the payout of the running spin still goes
        // ahead.
        panel.OnClickClose();
        Assert.False(Player._isGamePause);
        // 84 frames is 1.4 s after the close, just short of 1.5 s, so nothing has been paid yet.
        Host.Frames(84, Dt);
        Assert.Equal(10000L, Player._curMoney);
        Host.Frames(600, Dt);
        Assert.Equal(11000L, Player._curMoney);
        // English label, because NewGame(false) chose English.
        Assert.Equal("1000 coin", Get<Text>("txtItem").text);
        AdsManager.Instance.ShowVideoAds(9527); // the closed panel no longer listens
        Assert.Equal(2, Player.mLotteryVideoTime);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheDrawFollowsPercentStageAndEachPrizeApplies()
    {
        NewGame(false);
        OpenLottery();
        // UpdateMoney sets the total rather than adding to it; the final sum starts from 100000,
        // which is enough for seven 2000-coin spins.
        Player.UpdateMoney(100000);
        // Starting at 50 leaves room for a 10-point gain to show.
        Player._healthPoint = Player._happinessPoint = 50;
        Player._relatePoint = 95;
        // seed (number drawn): prize, its slice's middle; relate last, as each point prize caps all three
        var draws = new (int, string, float)[] {
            (3, "1000 coin", 0), (9, "3000 coin", 260), (19, "Double salary card \nfor 2 months", 210), // 29, 42, 65
            (0, "Restore 10 mood", 155), (6, "Learn speed card \nfor 2 months", 105),                   // 72, 86
            (29, "Restore 10 health", 55), (26, "Restore 10 \nsweet value", 310) };                      // 87, 30
        foreach ((int seed, string prize, float mid) in draws)
        {
            // Each seed fixes the draw, so both the prize text and the wheel's resting angle can
            // be checked.
            Random.InitState(seed);
            Get<Button>("btnCoin").onClick.Invoke();
            Host.Frames(600, Dt);
            Assert.Equal(prize, Get<Text>("txtItem").text);
            AssertWheelOn(mid);
        }
        // Money is 100000 minus seven 2000 costs plus the 1000 and 3000 prizes. Health and mood go
        // 50 + 10 = 60, relate goes 95 + 10 capped at 100, and each card adds 2.
        Assert.Equal((100000L - 7 * 2000 + 4000, 60f, 60f, 100f, 2, 2), (Player._curMoney, Player._healthPoint,
            Player._happinessPoint, Player._relatePoint, Player._doubleCardRemainTime, Player._learnBoostRemainTime));
    }

    [Fact]
    public void LotteryButtonsFollowTriesMoneyAndTheAd()
    {
        NewGame(false);
        OpenLottery();
        Button coin = Get<Button>("btnCoin"), video = Get<Button>("btnVideo");
        Assert.True(coin.interactable && video.interactable);
        // One coin short of the 2000 cost and no video tries left, so both buttons are off once
        // the 30 frames run a refresh.
        Player.UpdateMoney(1999);
        Player.mLotteryVideoTime = 0;
        Host.Frames(30, Dt);
        Assert.False(coin.interactable || video.interactable);
        // The disabled coin button wears the Gray material.
        Assert.Equal("Gray", coin.GetComponent<Image>().material.name);
        Player.UpdateMoney(2000);
        // Money is enough but coin tries are zero, and a video try is left but no ad is ready, so
        // each button is off for its own reason.
        Player.mLotteryCoinTime = 0;
        Player.mLotteryVideoTime = 1;
        AdsManager.Instance.isVideoAdsReady = false;
        Host.Frames(30, Dt);
        Assert.False(coin.interactable || video.interactable);
        Player.mLotteryCoinTime = 1;
        AdsManager.Instance.isVideoAdsReady = true;
        Host.Frames(30, Dt);
        // With tries, money and a ready ad, both buttons come back.
        Assert.True(coin.interactable && video.interactable);
        AdsManager.Instance.ShowVideoAds(1); // another ad's reward: no spin
        // The video count stays at 1, so no lottery reward was taken.
        Assert.Equal(1, Player.mLotteryVideoTime);
    }

    static PlatformShop Shop()
    {
        // A bare PlatformShop; its store and Android calls are recorded by Host.
        return new GameObject("PlatformShop").AddComponent<PlatformShop>();
    }

    [Fact]
    public void ShopGivesTheItemOnlyWhenTheStorePays()
    {
        NewGame(false);
        PlatformShop shop = Shop();
        // The true flag takes the store path: the item is not paid in coins but sent to Android as
        // a purchase of item id 3.
        Player.BuyShopItem(GameSaveTool.GetInstance().GetShopGoodsInfo(3), true);
        Assert.Equal("AndroidPurchase(3)", Host.AndroidCalls[0]);
        shop.IAPSuccess("late"); // the failure dropped the pending item
        // The failed purchase gave nothing, so money stays at the new-game 10000.
        Assert.Equal(10000L, Player._curMoney);

        Host.StorePaid = true;
        Player.BuyShopItem(GameSaveTool.GetInstance().GetShopGoodsInfo(3), true);
        // Once the store pays, item 3's 6000 coins arrive at once.
        Assert.Equal(16000L, Player._curMoney);
    }

    [Fact]
    public void IAPSuccessGivesThePendingItem()
    {
        NewGame(false);
        PlatformShop shop = Shop();
        // A purchase still waiting for the store (the stand-in answers at once, so set as pending).
        typeof(PlayerData).GetField("_pendingShopItem", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(Player, GameSaveTool.GetInstance().GetShopGoodsInfo(15));
        // IAPSuccess grants whatever item is pending, here item 15, which turns on the
        // stock-learning skill.
        shop.IAPSuccess("book");
        Assert.True(Player._isLearnStockSkill);
    }

    [Fact]
    public void NoticesFollowPartnerAndPresident()
    {
        NewGame(false);
        PlatformShop shop = Shop();
        // With no partner and no presidency, the first notice set is the future-president one.
        shop.AddLocalNotification();
        Player._curRelateID = 2;
        Player._isPersidentArchive = true;
        // Partner 2 together with the presidency switches to the shared-room texts.
        shop.AddLocalNotification();
        // Each AddLocalNotification sends one PushNotices call, with its texts joined by |.
        Assert.Matches(@"^PushNotices\(The future President, your chief.*\|The future president, your campaign", Host.AndroidCalls[0]);
        Assert.Matches(@"^PushNotices\(The Partner is waiting .* in your Shared room\..*\|Lord of the President", Host.AndroidCalls[1]);
    }

    static Tutorial TutorialPanel()
    {
        GameObject go = new GameObject("Tutorial");
        // Components added to an inactive object only wake when it is activated, so txtTutorial is
        // set before Tutorial's Awake and OnEnable run.
        go.SetActive(false);
        Tutorial tutorial = go.AddComponent<Tutorial>();
        tutorial.txtTutorial = go.AddComponent<Text>();
        go.SetActive(true);
        return tutorial;
    }

    static SaveCell Saved()
    {
        // Reads slot 1's file from disk, so a value seen here really was saved.
        return JsonUtility.FromJson<SaveCell>(File.ReadAllText(DataFile(CommonData.JSON_SAVE_FILE + "1.json")));
    }

    [Fact]
    public void MainTutorialStepsThroughBothParts()
    {
        NewGame(false);
        Text text = TutorialPanel().txtTutorial;
        TutorialManager tm = TutorialManager.GetInstance();
        // A running tutorial with the game paused, as the game sets it up; ending a part must
        // clear both.
        Player._isTutorialing = true;
        Player.PauseGame();
        // Each call moves to the next step and shows its text; this first call shows step 1.
        tm.FinishCurTutorial();
        Assert.Equal("Welcome to your new life!", text.text);
        for (int i = 2; i <= 5; i++) tm.FinishCurTutorial();
        Assert.Equal("Keep health and happiness above zero.", text.text);
        Assert.True(Player._isGamePause);
        tm.FinishCurTutorial(); // step 6 ends part one
        Assert.False(Player._isTutorialing || Player._isGamePause);
        // The saved progress is step 6.
        Assert.Equal(6, Saved().tutorialArcheved);

        Player._isTutorialing = true;
        Player.PauseGame();
        // Part two starts at step 7.
        tm.FinishCurTutorial();
        Assert.Equal("Tap Lesson to take a course.", text.text);
        // Steps 8 to 10; finishing step 10 ends the tutorial and lifts the pause.
        for (int i = 8; i <= 10; i++) tm.FinishCurTutorial();
        Assert.False(Player._isTutorialing || Player._isGamePause);
    }

    [Fact]
    public void SkipTutorialEndsAndSavesIt()
    {
        NewGame(false);
        TutorialPanel();
        Player._isTutorialing = true;
        Player.PauseGame();
        // Skipping ends the tutorial, unpauses and saves the last step, 10.
        TutorialManager.GetInstance().SkipTutorial();
        Assert.False(Player._isTutorialing || Player._isGamePause);
        Assert.Equal(10, Saved().tutorialArcheved);
    }
}
