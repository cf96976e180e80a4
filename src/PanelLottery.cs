/*
 * Shows a prize wheel that the player spins by paying coins or by watching a rewarded video, with
 * both kinds of try counted in PlayerData. A repeating CheckStats keeps the counters and button
 * states current. StartRound picks the prize by weighted chance and spins the wheel fast for two
 * seconds. It then slows the wheel onto the prize's angle range and hands the prize to a separate
 * manager object. The game stays paused from Start until the panel is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelLottery : MonoBehaviour
{
    [SerializeField]
    private Text txtLottery;
    [SerializeField]
    private Text[] txtItems;

    [SerializeField]
    private Transform imgLottery;

    [SerializeField]
    private btnGray btnCoin;

    [SerializeField]
    private btnGray btnVideo;

    [SerializeField]
    private Text txtCoin;

    [SerializeField]
    private Text txtVideo;

    [SerializeField]
    private GameObject ManagerProty;

    readonly string ManagerName = "LotteryManager";

    /// <summary>
    /// Tags this panel's ad request, and HandlerVideoAward ignores finished videos that carry any
    /// other value.
    /// </summary>
    readonly int VideoParam = 9527;

    bool isStartRunning = false;

    bool isVideoAwardReady = false;

    /// <summary>
    /// False while a round is running, which blocks new spins and lets CheckStats disable both
    /// buttons.
    /// </summary>
    bool isLotteryReady = true;

    ItemInfo _selectItem = null;

    /// <summary>
    /// StartEdge and EndEdge bound the wheel angle for each prize. percentStage is a running
    /// threshold out of 100, so the first prize wins 30 rolls, the second 11, the third 20, and so
    /// on up to 100.
    /// </summary>
    readonly ItemInfo[] ItemList = new ItemInfo[] {
        new ItemInfo(){ StartEdge = -15f,EndEdge = 15f,percentStage = 30,itemID = 0, amount = 1000,path = "shop/gold1",nameCN = "金币1000",nameEN = "1000 coin"},
        new ItemInfo(){ StartEdge = 325f,EndEdge = 295f,percentStage = 41,itemID = 2003, amount = 10,path = "mainScene/relate",nameCN = "甜蜜恢复10点",nameEN = "Restore 10 \nsweet value"},
        new ItemInfo(){ StartEdge = 275f,EndEdge = 245f,percentStage = 61,itemID = 0, amount = 3000,path = "shop/gold2",nameCN = "金币3000",nameEN = "3000 coin"},
        new ItemInfo(){ StartEdge = 225f,EndEdge = 195f,percentStage = 66,itemID = 3001, amount = 2,path = "shop/card1",nameCN = "工资卡双倍卡2个月",nameEN = "Double salary card \nfor 2 months"},
        new ItemInfo(){ StartEdge = 170f,EndEdge = 140f,percentStage = 77,itemID = 2002, amount = 10,path = "mainScene/happiness",nameCN = "心情恢复10点",nameEN = "Restore 10 mood"},
        new ItemInfo(){ StartEdge = 120f,EndEdge = 90f,percentStage = 87,itemID = 3002, amount = 2,path = "shop/boostCard",nameCN = "学习加速卡2个月",nameEN = "Learn speed card \nfor 2 months"},
        new ItemInfo(){ StartEdge = 70f,EndEdge = 40f,percentStage = 100,itemID = 2001, amount = 10,path = "mainScene/health",nameCN = "健康恢复10点",nameEN = "Restore 10 health"},
    };



    void Start()
    {
        UpdateLang();
        CreateManager();
        AdsManager.Instance.eventVideoAdsWatchedWithParam.AddListener(HandlerVideoAward);
        PlayerData.GetInstance().PauseGame();
        // Counters and buttons refresh at once and then every half second.
        InvokeRepeating("CheckStats",0,0.5f);
    }

    private void Update()
    {
        if (isStartRunning)
        {
            // Spins clockwise at 1080 degrees per second during the fast first phase of a round.
            imgLottery.Rotate(new Vector3(0, 0, -360 * 3 * Time.deltaTime));
        }
    }

    private void CreateManager()
    {
        // The manager lives on its own root object found by name. It is not a child of this panel,
        // so it outlives it, and only one is ever created.
        var manager = GameObject.Find(ManagerName);
        if (!manager)
        {
            var go = Instantiate(ManagerProty);
            go.name = ManagerName;
        }
    }

    private void UpdateLang()
    {
        bool bChinese = GameSaveTool.GetInstance()._isChinese;
        txtLottery.text = bChinese ? "抽奖" : "GO";
        for (int i = 0; i < ItemList.Length; i++)
        {
            var item = ItemList[i];
            txtItems[i].text = bChinese ? item.nameCN : item.nameEN;
        }
    }

    void CheckStats()
    {
        isVideoAwardReady = AdsManager.Instance.isVideoAdsReady;
        var player = PlayerData.GetInstance();
        string str1 = CommonData.COIN_BUFF_COST + @"  <color=#393947>(</color>{0}<color=#393947>/{1}</color>)";
        string str2 = "Free" + @"  <color=#393947>(</color>{0}<color=#393947>/{1}</color>)";
        txtCoin.text = string.Format(str1, player.mLotteryCoinTime, CommonData.MAX_COIN_TIME);
        txtVideo.text = string.Format(str2, player.mLotteryVideoTime, CommonData.MAX_VIDEO_TIME);
        // A coin spin needs a try left, money at least the cost and no round running. A video spin
        // needs a try left, a loaded ad and no round running.
        if (player.mLotteryCoinTime <= 0 || player._curMoney < CommonData.COIN_BUFF_COST || !isLotteryReady)
        {
            btnCoin.Disable();
        }
        else
        {
            btnCoin.Enable();
        }
        if (player.mLotteryVideoTime <= 0 || !isVideoAwardReady || !isLotteryReady)
        {
            btnVideo.Disable();
        }
        else
        {
            btnVideo.Enable();
        }
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }

    public void OnClickCoin()
    {
        // A click before CheckStats has disabled the button starts no second spin.
        if (!isLotteryReady)
        {
            return;
        }
        PlayerData.GetInstance().LotteryWithCoin();
        StartCoroutine(StartRound());
    }

    public void OnClickVideo()
    {
        if (!isLotteryReady)
        {
            return;
        }
        AdsManager.Instance.ShowVideoAds(VideoParam);
    }

    void HandlerVideoAward(int param)
    {
        if (param == VideoParam)
        {
            PlayerData.GetInstance().LotteryWithVideo();
            StartCoroutine(StartRound());
        }
    }

    IEnumerator StartRound()
    {
        isStartRunning = true;
        isLotteryReady = false;
        // The first prize whose threshold exceeds the roll wins. A roll of 45 passes 30 and 41 and
        // stops at 61, which is the 3000-coin prize. Rolls run from 0 to 99 and the last threshold
        // is 100, so with this table a prize is always chosen.
        var randomIndex = Random.Range(0, 100);
        ItemInfo selectItem = null;
        for (int i = 0; i < ItemList.Length; i++)
        {
            var item = ItemList[i];
            if (randomIndex < item.percentStage)
            {
                selectItem = item;
                break;
            }
        }

        // Kept in a field so OnDestroy can still pay out if the panel closes mid-round.
        _selectItem = selectItem;

        yield return new WaitForSeconds(2.0f);
        isStartRunning = false;
        if (selectItem != null)
        {
            // Random.Range takes the edges in either order, so a prize stored as 325 to 295 can
            // land anywhere between them.
            float destiny = Random.Range(selectItem.StartEdge, selectItem.EndEdge);
            var targetAngles = Quaternion.Euler(0, 0, destiny);
            float speed = -360.0f / 2;
            float minSpeed = -45;
            float intervalSpeed = 1;


            //计算接近目标角度时的减速度
            float currentRotz = imgLottery.rotation.eulerAngles.z;
            float targetZ = targetAngles.eulerAngles.z;
            // The wheel turns clockwise, so the distance is measured down from the current angle,
            // wrapping through 360 when the target is higher. Current 100 and target 40 give 60
            // degrees; current 20 and target 40 give 340.
            float plus = currentRotz < targetZ ? 360 : 0;
            float distance = currentRotz - targetZ + plus;
            // Slowing evenly from 180 to 0 degrees per second covers the distance at an average of
            // 90 per second, so 60 degrees takes about 0.67 seconds. At 60 frames per second that
            // is about 41 frames, giving a per-frame slowdown near 4.4.
            float costTime = distance * 2 / Mathf.Abs(speed);
            int costFrame = (int)(costTime / Time.deltaTime) + 1;
            intervalSpeed = Mathf.Abs(speed) / costFrame;


            // Stops within 5 degrees of the target. The speed never drops below 45 degrees per
            // second, so the wheel still reaches the target if the frame estimate runs short.
            while (Quaternion.Angle(targetAngles, imgLottery.rotation) > 5)
            {
                yield return new WaitForEndOfFrame();
                imgLottery.Rotate(new Vector3(0, 0, speed * Time.deltaTime));

                speed += intervalSpeed;
                speed = speed > minSpeed ? minSpeed : speed;
            }
            yield return new WaitForSeconds(0.5f);
            GetManager().ShowGetLotteryItem(selectItem);
        }
        _selectItem = null;
        isLotteryReady = true;
    }

    private void OnDestroy()
    {
        PlayerData.GetInstance().ResumeGame();
        AdsManager.Instance.eventVideoAdsWatchedWithParam.RemoveListener(HandlerVideoAward);
        // A round still running with a prize picked is handed to the manager with a 1.5 second
        // delay, so closing the panel mid-spin still delivers it.
        if (!isLotteryReady && _selectItem != null)
        {
            GetManager().ShowGetLotteryItem(_selectItem, 1.5f);
        }
    }

    LotteryManager GetManager()
    {
        return GameObject.Find(ManagerName).GetComponent<LotteryManager>();
    }
    public class ItemInfo
    {
        public float StartEdge;
        public float EndEdge;
        public int percentStage;
        public int itemID;
        public int amount;
        public string path;
        public string nameCN;
        public string nameEN;
    }

}
