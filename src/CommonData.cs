using System.Collections.Generic;
using UnityEngine;
using System;
using System.Security.Cryptography;

public class CommonData
{
    /// <summary>
    /// 静态对象的初始化
    /// </summary>
    private static CommonData _instance;

    /// <summary>
    /// Player prfs 常量初始化
    /// </summary>
    public const string SAVED_DATE = "SAVED_DATE";				// 天
    /// <summary>
    /// These strings are the storage keys, not labels. Changing a value makes the game stop finding
    /// data already saved under the old string, so values must stay as they are even where they
    /// differ from the constant's name.
    /// </summary>
    public const string SAVED_HOME = "SAVED_HOME";				// 住宅
    public const string SAVED_MONEY = "SAVED_MONEY";			// 钱
    public const string SAVED_MONTH = "SAVED_MONTH";			// 月
    public const string SAVED_AGE = "SAVE_AGE";			// 年龄
    public const string SAVED_WORK = "SAVED_WORK";			// 工作ID
    public const string SAVED_DIET = "SAVED_DIET";			// 食事ID
    public const string SAVED_RELATE = "SAVED_RELATE";		// 交际ID
    public const string SAVED_VEHICLE = "SAVED_VEHICLE";	// 交通ID
    public const string SAVED_LESSON = "SAVED_LESSON";		// 学习ID

    public const string SAVED_LESSON_LEARNED = "SAVED_LESSON_LEARNED";	// 获得的学习

    public const string SAVED_WORK_MONTH = "SAVED_WORK_MONTH";	// 工作了的月份
    public const string SAVED_LESSON_MONTH = "SAVED_LESSON_MONTH";	// 学习了的月份

    public const string SAVED_HEALTH = "SAVED_HEALTH";		// 健康值
    public const string SAVED_HAPPINESS = "SAVED_HAPPINESS";	// 幸福值
    public const string SAVED_RELATE_ID = "SAVED_RELATE_ID"; //关系类型ID

    /// <summary>
    /// 游戏开始 的初期化设定
    /// </summary>
    public const int DEFAULT_HOME_ID = 1;
    /// <summary>
    /// Starting values for a new game, used before any saved value exists.
    /// </summary>
    public const int DEFAULT_MONEY = 10000;
    public const int DEFAULT_AGE = 18;
    public const int DEFAULT_DIE_AGE = 100;
    public const int DEFAULT_WORK = 1;
    public const int DEFAULT_DIET = 1;
    public const int DEFAULT_VEHICLE = 0;
    public const int DEFAULT_LESSON = 0; //未上过课

    public const string DEFAULT_PLAYER_NAME = "Player";

    public const float DEFAULT_HEALTH = 100f;
    public const float DEFAULT_HAPPINESS = 100f;
    public const float DEFAULT_RELATE = 0f;
    public const float DEFAULT_START_RELATE = 99f;

    /// <summary>
    /// Upper limits for the three point values. The defaults above start health and happiness
    /// already at the cap.
    /// </summary>
    public const float MAX_HEALTH = 100f;
    public const float MAX_HAPPINESS = 100f;
    public const float MAX_RELATE = 100f;

    public const int DEFAULT_RELATE_ID = 0;

    /// <summary>
    /// One real second advances one in-game day. A value of 0.5 would make each day take half a
    /// second.
    /// </summary>
    public const float REAL_SEC_TO_VIRTUAL_DAY = 1f;
    public const float INTERVAL_TIME_ADD_ITEM = 0.02f;

    public const float AMOUNT_FLAP_NUMBER = 70.0f;
    public const float AMOUNT_NEARLY_NUMBER = 50.0f;
    public const float AMOUNT_GOING_TO_NUMBER = 30.0f;

    public const float CALCULATE_AMOUNT = 16.0f;

    /// <summary>
    /// 各Observer 的Message定义
    /// </summary>
    public const int EVENT_UPDATE_DATE = 1;				// 更新日期
    public const int EVENT_UPDATE_HOME = 2;				// 更新住宅状况
    public const int EVENT_UPDATE_WORK = 3;				// 更新职业状况
    public const int EVENT_UPDATE_MONEY = 4;			// 更新钱
    public const int EVENT_UPDATE_MONTH = 5;			// 更新月份
    public const int EVENT_UPDATE_AGE = 6;				// 更新年龄

    public const int EVENT_UPDATE_DIET = 7;				// 更新食事函数
    public const int EVENT_UPDATE_RELATE = 8;			// 更新交际状况
    public const int EVENT_UPDATE_VEHICLE = 9;			// 更新交通方式
    public const int EVENT_UPDATE_LESSON = 10;			// 更新学习状况
    public const int EVENT_UPDATE_HEALTH = 11;			// 更新健康值
    public const int EVENT_UPDATE_HAPPINESS = 12;		// 更新幸福值

    public const int EVENT_UPDATE_SELECT = 13; //select item 
    public const int EVENT_PASUE_GAME = 14; //游戏暂停 
    public const int EVENT_RESUME_GAME = 15; //游戏继续 

    public const int EVENT_ADD_EVENTS = 16; //添加事件

    public const int EVENT_UPDATE_RELATEID = 17;	   //更新关系ID
    public const int EVENT_UPDATE_NAME = 18;       //更新名字

    public const int EVENT_NOTICE_EVENT = 19;		//显示消息
    public const int EVENT_OPEN_SHOP = 20;			//打开商店界面

    public const int EVENT_MONTHLY_MONEY = 21;			//monthly money
    public const int EVENT_MONTH_AGO = 22;				//new month
    public const int EVENT_DAYLY_AGO = 23;				//一天过去了 

    public const int EVENT_SHUT_DOWN_SELECT = 24;       // 关闭所有的倒计时

    public const int EVENT_SHOW_SIGNIN = 25;             //弹出签到界面

    /// <summary>
    /// string case定义
    /// </summary>
    public const int STRING_RENT_DESC = 1;				// 住宅的描述定义
    public const int STRING_CAR_DESC = 2;				// 交通的描述定义
    public const int STRING_LESSON_DESC = 3;			// 学习的描述定义
    public const int STRING_WORK_DESC = 4;				// 职业的描述定义

    public const int STRING_CONDTION_NEED = 5;      //需求
    public const int STRING_CONDTION_SAVING = 6;    //存款
    public const int STRING_CONDTION_HEALTH = 7;    //健康状态
    public const int STRING_CONDTION_WORKM = 8;     //工作期间

    public const int STRING_EVENT_INCOME = 9;
    public const int STRING_EVENT_OUTCOME = 10;
    public const int STRING_EVENT_LESSONLEARENED = 11;  //学历

    public const int STRING_EVENT_CHANGE_WORK = 12;  //转职
    public const int STRING_EVENT_STOP_LESSON = 13; //学习中

    public const int STRING_EVENT_DIET_CHANGE = 14; //食材改变
    public const int STRING_EVENT_HOME_CHANGE = 15; //住房改变
    public const int STRING_EVENT_VEHICLE_CHANGE = 16; //交通工具改变
    public const int STRING_EVENT_RELATE_CHANGE = 17; //人际关系改变
    public const int STRING_EVENT_START_LEARNING = 18; //开始学习

    public const int STRING_EVENT_UP_HEALTH = 19; //健康 increase

    public const int STRING_EVENT_UP_HAPPINESS = 20; //幸福 increase

    public const int STRING_EVENT_UP_RELATE = 21; //关系 increase

    /// <summary>
    /// json path 定义
    /// </summary>
    public const string JSON_HOME_PATH = "home";
    public const string JSON_DIET_PATH = "diet";
    public const string JSON_RELATE_PATH = "relate";
    public const string JSON_LESSON_PATH = "lesson";
    public const string JSON_VEHICLE_PATH = "vehicle";
    public const string JSON_WORK_PATH = "work";

    public const string JSON_SPORTS_PATH = "sports";
    public const string JSON_ENTERT_PATH = "entertaiment";
    public const string JSON_SOCIAL_PATH = "social";

    public const string JSON_LANG_PATH = "lang";	 //语言包JSON
    public const string JSON_SHOP_PATH = "shopGoods";	 //商品
    public const string JSON_PARK_PATH = "parkEvent";	 //公园的EVENT
    public const string JSON_CASINO_PATH = "casino";     //赌场
    public const string JSON_TUTORIAL_PATH = "tutorial"; //新手教程
    public const string JSON_STOCK_PATH = "stock"; //股票
    public const string JSON_SIGNIN_PATH = "SignIn"; //SignIn

    public const string JSON_SAVE_FILE = "JSON_SAVE_FILE";
    public const string JSON_SAVE_FILE_INDEX = "JSON_SAVE_FILE_INDEX";
    public const string JSON_SAVE_ADMOB_DATA = "JSON_SAVE_ADMOB_DATA"; //admob 计数
    public const string JSON_SAVE_PROMOTION_DATA = "JSON_SAVE_PROMOTION_DATA"; //promotion计数

    /// <summary>
    /// The event list holds at most 20 entries.
    /// </summary>
    public const int MAX_EVENT_LIST = 20; //event 列表的最大事件数

    /// <summary>
    /// 选择框 种类
    /// </summary>
    public const string STRING_CAREER_SELECT_PANEL = "STRING_CAREER_SELECT_PANEL";
    public const string STRING_ACTIVE_SELECT_PANEL = "STRING_ACTIVE_SELECT_PANEL";

    /// <summary>
    /// Scene名称定义
    /// </summary>
    public const string SCENE_MAIN = "Scenes/MainScene"; // 首页场景名
    public const string SCENE_FILE = "Scenes/FileSelectScene"; // 读档场景名
    public const string SCENE_START = "Scenes/StartScene";   // start场景名
    public const string SCENE_CASINO = "Scenes/CasinoScene"; // 赌场场景名
    public const string SCENE_GAMEOVER = "Scenes/GameOver";   // GAMEOVER场景名
    public const string SCENE_STOCK = "Scenes/StockScene";    // STOCK场景名
    public const string SCENE_BLACK = "Scenes/BlackScene";    // BLACK场景名

    /// <summary>
    /// Notice Panel
    /// </summary>
    public const string NOTICE_PANEL = "NOTICE_PANEL";
    public const string TUTORIAL_PANEL = "TUTORIAL_PANEL";
    public const string HUD_PANEL_NAME = "HUD_PANEL_NAME";

    //master文件MD5FILE
    public const string MD_HOME_CONFIG = "27f5fa1a687259e0e1a45ffab288dd16";
    public const string MD_DIET_CONFIG = "4d29fccdc017fc2f39a99b63c82cd1fe";
    public const string MD_RELATE_CONFIG = "50f85a9e1d57ea4c20820370fa469143";
    public const string MD_VEHICLE_CONFIG = "4d9c616aeaccdeb3f22b822e61db3e2c";
    public const string MD_LESSON_CONFIG = "aa05768e241ab5479379de8a861de5f6";
    public const string MD_WORKDATA_CONFIG = "da0e870af1efd230598d291ca1a02d11";
    public const string MD_SPORTDATA_CONFIG = "3f6ab7ad8087c346af1ab0eac5a98e10";
    public const string MD_ENTERDATA_CONFIG = "36f06672297215e2d2758f478b6c775e";
    public const string MD_SOCIALDATA_CONFIG = "243e80989b0236625fa9ce63104edecc";
    public const string MD_LANGDATA_CONFIG = "a53eaa7594585039868816a543eb93a0";
    public const string MD_GOODSDATA_CONFIG = "6d8f182d89ac367fe00919c671ced78c";
    public const string MD_EVENTDATA_CONFIG = "0dfcd44cbae9c9f593211fbd04d8ed6c";
    public const string MD_TUTORIAL_CONFIG = "";

    //动画效果
    public const float ANIM_SHOW_RESULT_INT = 2.0f;

    //下一个动作间隔时间
    public const float NEXT_ROUND_INTERVAL = 3.0f;

    //adjust event token
    public const string ADJUST_EVENT_USERPLAY = "YOUR_ADJUST_USERPLAY_TOKEN";	  //adjust event token
    public const string ADJUST_EVENT_PURCHASE = "YOUR_ADJUST_PURCHASE_TOKEN";	  //adjust event token


    // 强制好评成功后 给予500原币
    public const int COMMENT_SUCCESS_MONEY = 500;

    // 7分钟后弹出好评提示
    public const int TIME_SHOW_COMMENT = 420;


    /// <summary>
    ///  异形屏 专用
    /// </summary>
    public const float GOD_DAMN_NOTCH_AREA_SIZE = 44.0f;

    /// <summary>
    ///  强制新手教程发送情侣的日期
    /// </summary>
    public const int TUTORIAL_GIRLFRIEND_INDEX = 6;

    /// <summary>
    /// 字符串转换
    /// </summary>
    public const string PATTERN_BLUE_NAME = "<color=#fae13c>{0}</color>";

    //启动的冷却时间
    public const int ACTIVE_COOL_DOWN = 3;

    //admob id
    public const string ADMOB_IOS_APP_ID = "YOUR_ADMOB_IOS_APP_ID";
    public const string ADMOB_IOS_AD_ID = "YOUR_ADMOB_IOS_AD_UNIT_ID";
    public const string UNITY_ADS_GAME_ID = "YOUR_UNITY_ADS_GAME_ID";

    //股市
    public const int MAX_STOCK_HOLD_DAY = 7;	//持股天数
    /// <summary>
    /// The number of past prices kept for display.
    /// </summary>
    public const int MAX_STOCK_HISTORY_PRICE = 10;	//历史股价显示天数
    public const int MAX_STOCK_SHOW_DATE = 12; //股票排序显示
    public const float VIDEO_BUTTON_FLAP_INTERVAL = 10.0f; //video更新按钮 闪动间隔
    public const int EDGE_TRIGGER_STOCK_TUTORIAL = 250; //触发股市的教程最少资金
    /// <summary>
    /// These IDs must match the id values in the shop goods config. Renumbering the config without
    /// updating them points to other items.
    /// </summary>
    public const int ITEM_BOOST_CARD_ID = 12; //加速卡 ID
    public const int ITEM_STOCK_SKILL_ID = 15; //股市技 ID
    /// <summary>
    /// {0} is the months accelerated and {1} is the months remaining. With 2 and 1 the English text
    /// reads "accelerated for 2 months.1 months left." Both language versions must keep the same
    /// placeholder numbers.
    /// </summary>
    public const string STRING_BOOST_LEARN = "使用学习加速卡学习，加速进度{0}个月，剩余加速时间:{1}个月。";
    public const string STRING_BOOST_LEARN_EN = "Learning acceleration cards accelerated for {0} months.{1} months left.";

    /// <summary>
    ///     购买道具的位置索引 在EVENT FILE里
    /// </summary>
    public const int PURCHASE_ITEM_INDEX = 3;

    /// <summary>
    ///  异形屏 ScrollerArea 专用
    /// </summary>
    public const float IPX_NOTCH_ADJUST_SIZE_FOR_SCROLL = 0.0f;

    /// <summary>
    ///  异形屏 ScrollerArea 专用 需要额外增加的size
    /// </summary>
    public const float IPX_NOTCH_ADJUST_SIZE_FOR_SPECIAL_SCROLL = 30.0f;

    /// <summary>
    ///  股市预测天数
    /// </summary>
    public const int FUTURE_STOCK_PREDICT_NUM = 7;

    /// <summary>
    ///  BUFF计数
    /// </summary>
    public const int MAX_COIN_TIME = 10;
    public const int MAX_VIDEO_TIME = 3;
    public const int MAX_STOCK_PLUS_TIME = 5;
    public const int MAX_LESSON_BOOST_TIME = 3;
    public const int LESSON_BOOST_EFFECT = 2;

    /// <summary>
    ///  消费类型
    /// </summary>
    public const int COIN_BUFF_COST = 2000;

    /// <summary>
    ///  好感度增加
    /// </summary>
    public const float BUFF_EFFECT_PER_TIME = 0.005f;
    //好感度增加 上限
    public const int BUFF_EFFECT_MAX_TIME = 40;

    //商店是否工作
    public const bool IS_PURCHARSE_SUPPORT = false;

    //ADS_INSTANCE
    public const string ADS_MANAGER = "ADS_MANAGER";

    // tips 管理
    public const string TIPS_MANAGER = "TIPS_MANAGER";

    // 发牌间隔时间
    public const float BLACK_TIME_HIT_POKER = 0.7f;

    /// <summary>
    /// Constants are copied into every place that reads them when compiling. Any code built
    /// separately against this class keeps the old value until it is rebuilt too.
    /// </summary>
    public const bool IS_IN_DEBUG_MODE = false;

    public const string SPECIALOBJECT = "SpecialObject";

    /// <summary>
    /// Private so the only way to get an instance is getInstance.
    /// </summary>
    private CommonData()
    {

    }

    /// <summary>
    /// 采用单例模式，获得CommonData的实例
    /// </summary>
    /// <returns>CommonData实例</returns>
    public static CommonData getInstance()
    {
        // Creates the single instance on first call; every later call returns that same object.
        // The check has no locking, so it assumes calls come from one thread.
        if (_instance == null)
        {
            _instance = new CommonData();
        }

        return _instance;
    }
}

/// <summary>
/// 住所数据
/// </summary>
[Serializable]
public class HomeCell
{
    /// <summary>
    /// JsonUtility only reads public fields of [Serializable] classes, and the field names must
    /// match the JSON keys exactly. Renaming a field silently leaves it at its default value.
    /// </summary>
    public int id;
    public string name;
    public int price;
}

[Serializable]
public class HomeData
{
    /// <summary>
    /// JsonUtility cannot parse a bare top-level JSON array. Each list is therefore wrapped in an
    /// object whose key must be "data".
    /// </summary>
    public List<HomeCell> data;
}
/// <summary>
/// 食材数据
/// </summary>
[Serializable]
public class DietCell
{
    public int id;
    public string name;
    public int price;
}

[Serializable]
public class DietData
{
    public List<DietCell> data;
}

/// <summary>
/// 交际数据
/// </summary>
[Serializable]
public class RelateCell
{
    public int id;
    public string name;
    public int price;
}

[Serializable]
public class RelateData
{
    public List<RelateCell> data;
}

/// <summary>
/// 学习数据
/// </summary>
[Serializable]
public class LessonCell
{
    public int id;
    public string name;
    public int price;
    public int costTime; //课程花费年月
}

[Serializable]
public class LessonData
{
    public List<LessonCell> data;
}

/// <summary>
/// 交通工具数据
/// </summary>
[Serializable]
public class VehicleCell
{
    public int id;
    public string name;
    public int price;
    public int monthlyPayment;
    public int value; //用作扩大比例的数据
    public int isShopGoods; //购买 DLC
}

[Serializable]
public class VehicleData
{
    public List<VehicleCell> data;
}

/// <summary>
/// 工作数据
/// </summary>
[Serializable]
public class WorkCell
{
    public int id;
    public string name;
    public int price;
    public int type;
    public int homeCD;     //房间等级
    public int dietCD;     //饮食需求
    public int relateCD;   //人际关系需求
    public int lessonCD;   //技能需求
    public int vehicleCD;  //机动车需求
    public int workMCD;    //工作月份需求
    public int savingCD;   //存款需求
    public int healthCD;   //健康值需求
}

[Serializable]
public class WorkData
{
    public List<WorkCell> data;
}

/// <summary>
/// Active数据
/// </summary>
[Serializable]
public class ActiveCell
{
    public int id;
    public string name;
    public int price;
    public int plus;

}
[Serializable]
public class ActiveData
{
    public List<ActiveCell> data;
}

[Serializable]
public class LangCell
{
    public int id;
    public string content;

}
[Serializable]
public class LangData
{
    public List<LangCell> data;

}

/// <summary>
/// event消息定义
/// </summary>
public class EventMessage
{
    public int eventID; //event id
    public string eventStr; //event文本
    public NoticeType eventType; //event 类型 （为后续增加按钮预留）
}

//历史记录
[Serializable]
public class History
{
    public int thatType;
    public int thatDay;
    public int thatWorkID;
    public int thatAge;
    public int thatMoney;
    public int thatHomeID;
    public int thatDietID;
    public int thatRelateID;
    public int thatVehicleID;
}
//股市
[Serializable]
public class StockFile
{
    public int stockID; //股票ID
    public float currentPrice; //现有股价
    public float purchasePrice; //买入股价
    public int purchasedDay; //买入日期
    /// <summary>
    /// Oldest-to-newest order matters to anything that charts or trims this list against
    /// MAX_STOCK_HISTORY_PRICE.
    /// </summary>
    public List<float> historyPrice; //历史股价
    public List<float> futurePrice; //未来预测股价
    public int selectedDay; //单只股票被选中天数
    public int purchaseAmount; //拥有股票数
}
//save文件
[Serializable]
public class SaveCell
{
    // 保存基本属性
    public string name;
    public float healthPoint; //健康值
    public float happinessPoint; //幸福值
    public float relatePoint; //人际关系点
    /// <summary>
    /// Money is a long here, while History.thatMoney is an int. Values above 2,147,483,647 do not
    /// fit the int copy.
    /// </summary>
    public long money; //有的钱

    public int homeID; //住所
    public int workID; //工作
    public int dietID; //食事
    public int relateID; //交际
    public int vehicleID; //交通工具
    public int lessonID; //学习
    public int workedMonth; //工作月份
    public int livedMonth; //住宅月份
    public int lessonedMonth; //学习月份
    public int lastMonthLiveID; //上月的住宿
    public int lastMonthWorkID; //上月的职业
    public int time; //游戏已用过时间
    // 年龄,为了after update增加的属性

    public int month;	//月份
    public int age;
    public int DoubleCardRemainTime; //双倍卡的剩余时间

    public List<int> lessonLearned; //已获得的学习列表
    public int tutorialArcheved; //新手教程档案
    public int persidentArcheveTime; //第几年是改档文件首次读取
    public int currentDay; //游戏已用过时间 (天)
    public List<History> history; //月历
    //股市
    public List<StockFile> stockFile; //股票

    //签到
    public int signInCount; //已签到天数
    public int lastSignInTime; //上次签到日时间

    public int stockTutorialArcheved; // 最后一个新手教程

    public int learnBoostRemainTime; //学习加速卡剩余时间
    public int isLearnStockSkill; //是否学习股市技能

    public List<int> PurchaseVehicles; //已购买的交通工具

    //按钮CoolDown
    public List<int> selectCoolDown; //冷却CD
    public int buffCoinWatchTime; //观看钱BUFF次数
    public int buffVideoWatchTime; //观看stock BUFF次数
    public int healthBuffStage; //健康BUFF小过几回
    public int happnessBuffStage; //幸福BUFF小过几回
    public int relateBuffStage; //关系BUFF小过几回

    public int lotteryCoinTime; //花钱抽奖次数
    public int lotteryVideoTime; //看视频抽奖次数

    public int blackJackTutorial; //开启blackjack 教程
    public int bStartStockPlus; //开始stockBUFF
    public int currentStockPlus; //当前stockBUFF
    public int stockRemainTime; //stockBUFF剩余时间
    public int remainBoostTime; //股市技能BUFF剩余时间

}

/// <summary>
/// 档案数据
/// </summary>
[Serializable]
public class FileCell
{
    /// <summary>
    /// One summary entry per save slot, kept separately from SaveCell.
    /// </summary>
    public string name;
    public int age;
    public long money;
    public int time; //秒表时间 （生涯国规时使用）
    public int fileID; //随机ID   
    public string md; //MD5名字
    public int loginType; //保存方式
    public int workType; //获得的成就
    public int isFinish; //通关或者失败
    public int isPersident; //生涯模式中
    public int lastPlayTime; //上次游戏的时间 （date time类型）
}

[Serializable]
public class FileData
{
    public List<FileCell> data;
    /// <summary>
    /// Only used as a counter for making new fileID values. Resetting it can reissue an ID that is
    /// already in use.
    /// </summary>
    public int fileIDCount; //为了生成档案ID而存在的种子数，无他用
    public int isChiniese; //是否是中文模式
    public int isCommented; //是否已经好评过
    public int CheckDate; //保存当前日期，用于跨年切换计数
    public int isMusicOn; //是否开启背景音乐
    public int isAudioOn; //是否开启音效
}

[Serializable]
public class PromotionCell
{
    public int LastBuyDate; //上次购买日
    public int PromotionID; //促销的道具ID
}

[Serializable]
public class PromotionData
{
    public List<PromotionCell> data;

}

[Serializable]
public class AdmobData
{
    public int LastWatchDate; //上次观看日期
    public int WatchedTimes; //已观看次数
} 

/// <summary>
/// 商品shop定义
/// </summary>
[Serializable]
public class ShopGoodsCell
{
    public int id; //id
    public int price; //现金
    public float usdPrice; //美元价格
    public int isPromotion; //促销
    public int iosID; //ios id
    public string desc; //描述
    public int type; //现金or money
    public int effectNum; //增加量（ios不读，但提供给android读）
    public int healthValue; //健康值
    public int happinessValue; //幸福值
    public int relateValue; //好友值
    public string path; //商品图片路径
}

[Serializable]
public class ShopData
{
    public List<ShopGoodsCell> data;
}

[Serializable]
public class ParkEventCell
{
    public int id; //id
    public int groupIndex; //组index
    /// <summary>
    /// Two-level chance: a group is chosen by groupChance, then an entry within it by singleChance,
    /// with entries sharing a groupIndex forming a group.
    /// </summary>
    public int groupChance; //组几率
    public int singleChance; //个体几率
    public int effectType; //属性点
    public int effectAmount; //效果
    public string desc; //描述
}

[Serializable]
public class ParkEventData
{
    public List<ParkEventCell> data;
}

/// <summary>
/// 赌场游戏 Gambling
/// </summary>
[Serializable]
public class GambBetCell
{
    public int betID; //id
    public string name; //名字
    public int Odds; //赔率
    public string desc; //描述
}
[Serializable]
public class GambData
{
    public List<GambBetCell> data;
}
/// <summary>
/// casino bet Cell
/// </summary>
[Serializable]
public class CasinoBetCell
{
    public int id; //id
    public string name; //名字
    public int odds; //赔率
    /// <summary>
    /// The winning result is stored as text in atariNum, so it has to be parsed before any numeric
    /// comparison.
    /// </summary>
    public int atariDice;
    public string atariNum; //中奖数字
}

/// <summary>
/// casino文件
/// </summary>
[Serializable]
public class CasinoBetData
{
    public List<CasinoBetCell> data;
}


/**
 *  新手教程 文字配置化
 */
[Serializable]
public class TutorialTextCell
{
    public int id; // id
    public string content; // 文本
}

[Serializable]
public class TutorialText
{
    public List<TutorialTextCell> data; 
}

/// <summary>
/// stock Cell
/// </summary>
[Serializable]
public class StockCell
{
    public int stockID; //股票ID
    public int originMoney; //起始金额
    /// <summary>
    /// The lower and upper bounds of a price move. minOdds is expected not to exceed maxOdds.
    /// </summary>
    public float minOdds; //股票最小浮动
    public float maxOdds; //股票最大浮动
    public string stockName; //股票名字
    public string stockNameEn; //股票名字
}

/// <summary>
/// stock文件
/// </summary>
[Serializable]
public class StockData
{
    public List<StockCell> data;
} 
/// <summary>
/// SignIn   Cell
/// </summary>
[Serializable]
public class SignInCell
{
    public int day;
    public int priceType;
    public int priceCount; //抽卡次数
    public string iconPath;
}
[Serializable]
//签到文件
public class SignData
{
    public List<SignInCell> data;
}

/// <summary>
/// A plain holder with no checks. Month and day are not range-checked, so an invalid date like 2/30
/// is stored as given.
/// </summary>
public class Date
{
    public int year;
    public int month;
    public int day;

    public Date(int y, int m, int d)
    {
        this.year = y;
        this.month = m;
        this.day = d;
    }
}
