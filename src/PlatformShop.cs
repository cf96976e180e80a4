/*
 * Connects the game to the running Android activity. Purchases and notification requests become
 * Java method calls on that activity. Result methods such as AndroidBuyStuffSuccess, CommentOver,
 * IAPSuccess and IAPFailed pass outcomes on to PlayerData and GameSaveTool.
 */
using UnityEngine;

public class PlatformShop : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    #region 支付相关

    public void Buy(string stuffID)
    {
        AndroidBuyStuff(stuffID);
    }

    #endregion

    #region 应用相关
    // 上报数据
    public void Report(long money)
    {

    }

    /// <summary>
    /// Finds the running activity through Unity's UnityPlayer class. The class handle is disposed
    /// on return, while the returned activity must be disposed by the caller.
    /// </summary>
    AndroidJavaObject GetJo()
    {
        using AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //获得当前安卓运行环境
        return player.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // 安卓购买物品
    public void AndroidBuyStuff(string stuffID)
    {
        // The activity reference is released as soon as the call returns.
        using var jo = GetJo();
        jo.Call("AndroidPurchase", stuffID);
    }
    // 安卓购买物品成功
    public void AndroidBuyStuffSuccess(string stuffID)
    {
        PlayerData.GetInstance().GetShopItemSuccess(stuffID);
    }

    //上报化成年数据
    public void ReportWhenPrSuc(int age)
    {

    }

    // 游戏评论
    public void ShowComment()
    {
        var bChinese = GameSaveTool.GetInstance()._isChinese;
        var strTips = bChinese ? "如果您喜欢这个游戏，请留下你们的意见。" : "If you like our game,please leave us a review and you will get 500 coins.";
        var strConfirm = bChinese ? "现在去评论（500金币）" : "Write Now (500 coins)";
        var strCancel = bChinese ? "残忍地拒绝" : "Remind me tomorrow";
        // Only writes the prompt texts to the log.
        Debug.Log("ShowComment:" + strTips + "\t" + strConfirm + "\t" + strCancel);
    }

    // 游戏评论完成
    public void CommentOver(string code)
    {
        Debug.Log("CommentOver code:" + code);
        // The game resumes whatever the result.
        PlayerData.GetInstance().ResumeGame();
        // Any code other than exactly Comment, including null, is recorded as a refusal. A comment
        // adds COMMENT_SUCCESS_MONEY on top of the current money.
        if (code == "Comment")
        {
            GameSaveTool.GetInstance().SetCommented();
            PlayerData.GetInstance().UpdateMoney(PlayerData.GetInstance()._curMoney + CommonData.COMMENT_SUCCESS_MONEY);
        }
        else
        {
            GameSaveTool.GetInstance().SetRefuseCommented();
        }
    }

    //商品（收藏书）购买成功
    public void IAPSuccess(string bookID)
    {
        PlayerData.GetInstance().GetShopItemSuccess(string.Empty);
    }


    public void IAPFailed(string errorMsg)
    {
        PlayerData.GetInstance().GetItemFailed();
    }
    
    public void AddLocalNotification()
    {
        var bChinese = GameSaveTool.GetInstance()._isChinese;
        string tips1, tips2;
        // The first message uses a fixed text when the relate ID is 0 and the president flag is
        // unset. Otherwise it fills in the names looked up for the current relate and home IDs.
        if (PlayerData.GetInstance()._curRelateID == 0&&!PlayerData.GetInstance()._isPersidentArchive)
        {
            tips1 = bChinese ? "未来的总统阁下，你的幕僚长正在等候着你的全程安排。" : "The future President, your chief of staff is waiting for your entire arrangement.";
        }
        else
        {
            var str1 = bChinese ? "{0}正在{1}焦急地等待着你，请你在半小时内赶到。" : "The {0} is waiting for you anxiously in your {1}. Please arrive in half an hour.";
            tips1 = string.Format(str1,
                GameSaveTool.GetInstance().GetRelateInfo(PlayerData.GetInstance()._curRelateID).name,
                GameSaveTool.GetInstance().GetHomeInfo(PlayerData.GetInstance()._curHomeID).name);
        }

        // The second message depends only on the president flag.
        if (PlayerData.GetInstance()._isPersidentArchive)
        {
            tips2 = bChinese ? "总统阁下，议会又在弹骇你不作为了，快看看去。" : "Lord of the President, the parliament is impeaching you and please go to deal with it.";
        }
        else
        {
            tips2 = bChinese ? "未来的总统阁下，选举资金很是吃紧，快点去筹备点资金吧。" : "The future president, your campaign funds are not enough and please go to raise funds.";
        }
        AndroidPushNotices(tips1,tips2);
    }

    void AndroidPushNotices(string tips1,string tips2)
    {
        // Both messages travel as one string joined by a single '|'.
        string param = tips1 + "|" + tips2;
        using var jo = GetJo();
        jo.Call("PushNotices",param);
    }

    #endregion
}
