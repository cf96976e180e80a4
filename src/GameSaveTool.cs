/*
 * Loads the game's JSON configuration tables into dictionaries keyed by id and answers lookups
 * from them through one shared instance obtained with GetInstance. ReadConfig fills every
 * dictionary and picks language-specific files from _isChinese. ResetLang flips that flag, stores
 * it through SaveFileIndex, reloads the tables and can reload the active scene. The promotion list
 * lives in its own JSON file under Application.persistentDataPath and is merged with shop goods
 * flagged as promotions. ReadConfig must run before any getter, because every dictionary starts
 * out null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameSaveTool {
	/// <summary>
	/// Created lazily by GetInstance; the private constructor leaves that as the only way to get an
	/// instance.
	/// </summary>
	private static GameSaveTool _instance;

	/// <summary>
	/// Passed to Tools.getJsonConfigPath to pick each file's language; the stock and sign-in
	/// loaders pass true instead of this flag.
	/// </summary>
	public bool _isChinese = false;
	public bool _isCommented = false;
	public Dictionary<int,HomeCell> _homeDict;
	public Dictionary<int,DietCell> _dietDict;
	public Dictionary<int,RelateCell> _relateDict;
	public Dictionary<int,LessonCell> _lessonDict;
	public Dictionary<int,VehicleCell> _vehicleDict;
	public Dictionary<int,WorkCell> _workDict;
	public Dictionary<int,ActiveCell> _sportsDict;
	public Dictionary<int,ActiveCell> _enterDict;
	public Dictionary<int,ActiveCell> _socialDict;
	public Dictionary<int,string> _langDict;
	public Dictionary<int,ShopGoodsCell> _shopGoodsDict;
	public Dictionary<int,ParkEventCell> _parkEventDict;
	/// <summary>
	/// Maps a park event groupIndex to the groupChance of the first event read in that group.
	/// </summary>
	public Dictionary<int,int> _parkEventChanceDict;
	public Dictionary<int,string> _tutorialDict;
	public Dictionary<int,StockCell> _stockDict;
	public Dictionary<int,SignInCell> _signIdDict;
	public Dictionary<int,PromotionCell> _promotionDict;

	// fileID for game save
	public int _curFileID = 0;

	private GameSaveTool()
	{

	}
	// 实现单例模式
	public static GameSaveTool GetInstance()
	{
		if ( _instance == null )
		{
			_instance = new GameSaveTool();
		}
		return _instance;
	}

	public void ReadFileIndex()
	{
		SaveFileIndex.GetInstance().ReadFileIndex();
	}

	public bool IsTodayCommented()
	{
		// Returns true when the prompt should be suppressed, either because a comment was already
		// recorded or because the stored refusal date matches the current one.
		Debug.Log("IsTodayCommented");

		if (_isCommented)
		{
			Debug.Log("已经评论过，不再弹出");
			return true;
		}

		// Both sides come from the same Tools conversion of the current time, so the check
		// succeeds once SetRefuseCommented has stored that value and stops succeeding when the
		// conversion yields a different one.
		if (SaveFileIndex.GetInstance()._checkDate == Tools.timeStructToInt(Tools.timeStampToTime()))
		{
			Debug.Log("今天已拒绝过，不再弹出");
			return true;
		}

		Debug.Log("可以弹出");

		return false;
	}

	public void SetRefuseCommented()
	{
		// Records the current converted time as the refusal date and persists it at once, so
		// IsTodayCommented sees it even after a restart.
		SaveFileIndex.GetInstance()._checkDate = Tools.timeStructToInt(Tools.timeStampToTime());
		SaveFileIndex.GetInstance().SaveFileData();
	}
	
	public void SetCommented()
	{
		_isCommented = true;
		// SaveFileIndex keeps the flag as an int, 1 for true and 0 for false.
		SaveFileIndex.GetInstance()._isCommented = _isCommented? 1:0;
		SaveFileIndex.GetInstance().SaveFileData();
	}

	public void ResetLang(bool isChinese,bool withOutRefresh=true)
	{
		// With withOutRefresh true the game is paused around the reload and the active scene is
		// reloaded at the end; with false only the flag and the tables change.
		if ( withOutRefresh)
		{
			PlayerData.GetInstance().PauseGame();
		}
		_isChinese= isChinese;
		// The language choice is persisted as 1 or 0 before the tables are reloaded.
		SaveFileIndex.GetInstance()._isChinese = isChinese? 1:0;
		SaveFileIndex.GetInstance().SaveFileData();

		// ReadConfig assigns new dictionaries anyway; clearing empties the old instances, so code
		// still holding a reference to one sees it empty rather than in the previous language.
		_homeDict.Clear();
		_dietDict.Clear();
		_relateDict.Clear();
		_lessonDict.Clear();
		_vehicleDict.Clear();
		_workDict.Clear();
		_sportsDict.Clear();
		_enterDict.Clear();
		_socialDict.Clear();
		_langDict.Clear();
		_shopGoodsDict.Clear();
		_parkEventDict.Clear();
		_parkEventChanceDict.Clear();
		ReadConfig();
		if ( withOutRefresh)
		{
			PlayerData.GetInstance().ResumeGame();
			Scene currentScene = SceneManager.GetActiveScene();
			// If the object named by CommonData.SPECIALOBJECT exists in the scene,
			// isKeepGameSystem is set before the reload.
			if ( GameObject.Find(CommonData.SPECIALOBJECT)){
				PlayerData.GetInstance().isKeepGameSystem = true;
			}

			// Reloads the scene that was active when the reload began, by name.
			SceneManager.LoadScene(currentScene.name);
		}
		
	}

	public void ReadConfig()
	{
		// Order matters: ReadShopGoodsConfig must run before ReadPromotionConfig, which walks
		// _shopGoodsDict to seed and extend the promotion list.
		ReadHomeConfig();
		ReadDietConfig();
		ReadRelateConfig();
		ReadVehicleConfig();
		ReadLessonConfig();
		ReadWorkConfig();
		ReadActiveConfig();
		ReadLangConfig();
		ReadShopGoodsConfig();
		ReadParkEventConfig();
		ReadTutorialConfig();
		ReadStockConfig();
		ReadSignInConfig();
		ReadPromotionConfig();
	}
	public void ReadFileWithID(int fileID,string playerName=CommonData.DEFAULT_PLAYER_NAME,LoginType loginType=LoginType.Local)
	{
		// File id, player name and login type are all assigned before ReadSavedData runs.
		_curFileID = fileID;
		PlayerData.GetInstance()._name = playerName;
		PlayerData.GetInstance()._loginType = (int)loginType;
		bool hasSaved = PlayerData.GetInstance().ReadSavedData();
		// A successful read switches to the main scene; otherwise the FileSceneManager object, if
		// present, is sent ShowFileModified, and if it is absent nothing happens.
		if ( hasSaved ) {
			SceneManager.LoadScene(CommonData.SCENE_MAIN);
		} else {
			GameObject objFileSceneManager = GameObject.Find("FileSceneManager");
			if ( objFileSceneManager){
				objFileSceneManager.SendMessage("ShowFileModified");
			}
		}
		
	}

	public void ReadHomeConfig()
	{
		_homeDict = new Dictionary<int, HomeCell>();
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_HOME_PATH , _isChinese);
		string dataString = Tools.ReadFile(jsonPath,false);
		// JsonUtility cannot parse a top-level array, so each file is read into a wrapper type
		// whose data list holds the rows.
		HomeData jsonData = JsonUtility.FromJson<HomeData>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		CheckFileMD(CommonData.MD_HOME_CONFIG,strMD);
        foreach (HomeCell cell in jsonData.data)
        {
            // Dictionary.Add throws ArgumentException on a repeated id, which stops the load and
            // leaves the remaining rows out.
            _homeDict.Add(cell.id , cell);
        }

	}

	public void ReadDietConfig()
	{
		_dietDict = new Dictionary<int,DietCell>();
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_DIET_PATH , _isChinese);
		string dataString = Tools.ReadFile(jsonPath,false);
		DietData jsonData = JsonUtility.FromJson<DietData>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		CheckFileMD(CommonData.MD_DIET_CONFIG,strMD);
        foreach (DietCell cell in jsonData.data)
        {
            _dietDict.Add(cell.id , cell);
        }
	}

	public void ReadRelateConfig()
	{
		_relateDict = new Dictionary<int,RelateCell>();
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_RELATE_PATH , _isChinese);
		string dataString = Tools.ReadFile(jsonPath,false);
		RelateData jsonData = JsonUtility.FromJson<RelateData>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		
		CheckFileMD(CommonData.MD_RELATE_CONFIG,strMD);
        foreach (RelateCell cell in jsonData.data)
        {
            _relateDict.Add(cell.id , cell);
        }
	}

	public void ReadLessonConfig()
	{
		_lessonDict = new Dictionary<int, LessonCell>();
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_LESSON_PATH , _isChinese);
		string dataString = Tools.ReadFile(jsonPath,false);
		

		LessonData jsonData = JsonUtility.FromJson<LessonData>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		
		CheckFileMD(CommonData.MD_LESSON_CONFIG,strMD);
        foreach (LessonCell cell in jsonData.data)
        {
            _lessonDict.Add(cell.id , cell);
        }
	}

	public void ReadVehicleConfig()
	{
		_vehicleDict = new Dictionary<int, VehicleCell>();
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_VEHICLE_PATH , _isChinese);
		string dataString = Tools.ReadFile(jsonPath,false);
		VehicleData jsonData = JsonUtility.FromJson<VehicleData>(dataString);

		Debug.Log(jsonData);
		string strMD = Tools.GetStringMD(dataString);
		
		CheckFileMD(CommonData.MD_VEHICLE_CONFIG,strMD);
        foreach (VehicleCell cell in jsonData.data)
        {
            _vehicleDict.Add(cell.id , cell);
        }
	}

	public void ReadWorkConfig()
	{
		_workDict = new Dictionary<int, WorkCell>();
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_WORK_PATH , _isChinese);
		string dataString = Tools.ReadFile(jsonPath,false);
		WorkData jsonData = JsonUtility.FromJson<WorkData>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		
		CheckFileMD(CommonData.MD_WORKDATA_CONFIG,strMD);
        foreach (WorkCell cell in jsonData.data)
        {
            _workDict.Add(cell.id , cell);
        }
	}

	public void ReadActiveConfig()
	{
		// Fills three tables, sports, entertainment and social, from three separate files with the
		// same ActiveData layout; each block repeats the read, parse and index steps for one file.
		_sportsDict = new Dictionary<int, ActiveCell>();

		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_SPORTS_PATH , _isChinese);
		string dataString = Tools.ReadFile(jsonPath,false);
		ActiveData jsonData = JsonUtility.FromJson<ActiveData>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		
		CheckFileMD(CommonData.MD_SPORTDATA_CONFIG,strMD);
        foreach (ActiveCell cell in jsonData.data)
        {
            _sportsDict.Add(cell.id , cell);
        }


		_enterDict = new Dictionary<int, ActiveCell>();

		string jsonPathEnter = Tools.getJsonConfigPath(CommonData.JSON_ENTERT_PATH , _isChinese);
		string dataStringEnter = Tools.ReadFile(jsonPathEnter,false);
		ActiveData jsonDataEnter = JsonUtility.FromJson<ActiveData>(dataStringEnter);
		string strMDEnter = Tools.GetStringMD(dataStringEnter);
		
		CheckFileMD(CommonData.MD_ENTERDATA_CONFIG,strMDEnter);
        foreach (ActiveCell cell in jsonDataEnter.data)
        {
            _enterDict.Add(cell.id , cell);
        }

		_socialDict = new Dictionary<int, ActiveCell>();

		string jsonPathSocial = Tools.getJsonConfigPath(CommonData.JSON_SOCIAL_PATH , _isChinese);
		string dataStringSocial = Tools.ReadFile(jsonPathSocial,false);
		ActiveData jsonDataSocial = JsonUtility.FromJson<ActiveData>(dataStringSocial);
		string strMDSocial = Tools.GetStringMD(dataStringSocial);
		
		CheckFileMD(CommonData.MD_SOCIALDATA_CONFIG,strMDSocial);
        foreach (ActiveCell cell in jsonDataSocial.data)
        {
            _socialDict.Add(cell.id , cell);
        }
	}

	public void ReadLangConfig()
	{
		_langDict = new Dictionary<int, string>();
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_LANG_PATH , _isChinese);
		string dataString = Tools.ReadFile(jsonPath,false);
		LangData jsonData = JsonUtility.FromJson<LangData>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		
		CheckFileMD(CommonData.MD_LANGDATA_CONFIG,strMD);
		foreach (LangCell cell in jsonData.data)
		{
			// Only the content string is kept, so GetLang returns text directly by id.
			_langDict.Add(cell.id , cell.content);
		}
	}

	public void ReadShopGoodsConfig()
	{
		_shopGoodsDict = new Dictionary<int, ShopGoodsCell>();
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_SHOP_PATH , _isChinese);
		string dataString = Tools.ReadFile(jsonPath ,false);
		ShopData jsonData = JsonUtility.FromJson<ShopData>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		
		CheckFileMD(CommonData.MD_GOODSDATA_CONFIG,strMD);
		foreach (ShopGoodsCell cell in jsonData.data)
		{
			_shopGoodsDict.Add(cell.id , cell);
		}
	}

	public void ReadTutorialConfig()
	{
		_tutorialDict = new Dictionary<int, string>();
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_TUTORIAL_PATH , _isChinese);
		string dataString = Tools.ReadFile(jsonPath,false);
		TutorialText jsonData = JsonUtility.FromJson<TutorialText>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		Debug.LogFormat("Tutorial config md5:{0}", strMD);
		
		CheckFileMD(CommonData.MD_TUTORIAL_CONFIG,strMD);
		foreach (TutorialTextCell cell in jsonData.data)
		{
			// Like the language table, only the content text is stored per id.
			_tutorialDict.Add(cell.id , cell.content);
		}
	}

	public void ReadStockConfig()
	{
		_stockDict = new Dictionary<int, StockCell>();
		// The path is built with true rather than _isChinese, so the same stock file is read in
		// either language.
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_STOCK_PATH , true);
		string dataString = Tools.ReadFile(jsonPath,false);
		StockData jsonData = JsonUtility.FromJson<StockData>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		Debug.LogFormat("Stock config md5:{0}", strMD);
		
		foreach (StockCell cell in jsonData.data)
		{
			// Keyed by stockID rather than id, so GetStockInfo expects a stock id.
			_stockDict.Add(cell.stockID , cell);
		}
	}

	public void ReadSignInConfig()
	{
		_signIdDict = new Dictionary<int,SignInCell>();
		// Also built with true, so the sign-in file does not follow the language setting.
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_SIGNIN_PATH , true);
		string dataString = Tools.ReadFile(jsonPath,false);
		SignData jsonData = JsonUtility.FromJson<SignData>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		Debug.LogFormat("SignIn Config md5:{0}", strMD);

        foreach (SignInCell cell in jsonData.data)
        {
            // Keyed by day, so GetSignInfo takes a day number.
            _signIdDict.Add(cell.day , cell);
        }
	}

	public void ReadParkEventConfig()
	{
		_parkEventDict = new Dictionary<int, ParkEventCell>();
		_parkEventChanceDict = new Dictionary<int, int>();
		string jsonPath = Tools.getJsonConfigPath(CommonData.JSON_PARK_PATH , _isChinese);
		string dataString = Tools.ReadFile(jsonPath,false);
		ParkEventData jsonData = JsonUtility.FromJson<ParkEventData>(dataString);
		string strMD = Tools.GetStringMD(dataString);
		CheckFileMD(CommonData.MD_EVENTDATA_CONFIG,strMD);
		foreach (ParkEventCell cell in jsonData.data)
		{
			_parkEventDict.Add(cell.id , cell);
			// Only the first event of a group sets its chance; for rows (group 2, chance 30) then
			// (group 2, chance 50), the dictionary keeps 2 → 30.
			if ( !_parkEventChanceDict.ContainsKey(cell.groupIndex) ) {
				_parkEventChanceDict.Add(cell.groupIndex , cell.groupChance);
			}
			
		}
	}

	public void ReadPromotionConfig() {
		_promotionDict = new Dictionary<int, PromotionCell>();
		// Read from the same path that SavePromotionConfig writes to.
		string jsonPath = Application.persistentDataPath  + "/" + CommonData.JSON_SAVE_PROMOTION_DATA + ".json";
		bool hasCreate = System.IO.File.Exists(jsonPath);
		if ( hasCreate ) {
			string dataString = Tools.ReadFile(jsonPath,true);
			PromotionData jsonData = JsonUtility.FromJson<PromotionData>(dataString);
			foreach (PromotionCell cell in jsonData.data)
			{
				// Entries come back with their saved LastBuyDate, which GetPromotionSells compares
				// against the current date value.
				_promotionDict.Add(cell.PromotionID , cell);
			}
			// Adds shop goods newly flagged as promotions; entries whose goods no longer exist in
			// the shop stay in the list.
			CheckAndAddNewPromotion();
		} 
		else
		{
			// With no saved file, every shop item with isPromotion == 1 starts with LastBuyDate 0,
			// so it counts as not yet bought.
			foreach (KeyValuePair<int,ShopGoodsCell> pair in _shopGoodsDict)
			{
				if ( pair.Value.isPromotion == 1 ) {
					PromotionCell cell = new PromotionCell{PromotionID=pair.Value.id,LastBuyDate=0};
					_promotionDict.Add(cell.PromotionID ,cell);
				}
			}
		}
		// Saved on both paths, so the file exists after the first call and holds any additions
		// from CheckAndAddNewPromotion.
		SavePromotionConfig();
	}

	private void CheckAndAddNewPromotion()
	{
		foreach (KeyValuePair<int,ShopGoodsCell> pair in _shopGoodsDict)
		{
			ShopGoodsCell shopGoodsCell = pair.Value;
			// Existing entries are left alone, so their LastBuyDate survives a reload.
			if ( shopGoodsCell.isPromotion == 1 && !_promotionDict.ContainsKey(shopGoodsCell.id) ) {
				PromotionCell cell = new PromotionCell{PromotionID=shopGoodsCell.id,LastBuyDate=0};
				_promotionDict.Add(cell.PromotionID ,cell);
			}
		}
	}

	public void BuyPromotionSells(int id) {
		// Requires the id in both the promotion and shop tables; otherwise nothing happens. It
		// does not change LastBuyDate, which UpdatePromotionSells sets.
		if ( _promotionDict.ContainsKey(id) && _shopGoodsDict.ContainsKey(id)) {
			ShopGoodsCell shopCell = _shopGoodsDict[id];
			PlayerData.GetInstance().BuyShopItem(shopCell,false);
		}
	}

	public int GetPromotionSells(int id = 0){
		// Id 0 means no preference. A preferred id is returned only if its LastBuyDate differs
		// from the current date value.
		if ( id != 0 && _promotionDict.ContainsKey(id)){
			PromotionCell promotionCell = _promotionDict[id];
			if( promotionCell.LastBuyDate != Tools.timeStructToInt(Tools.timeStampToTime()) ) {
				return id;
			}
		}
		// Falls back to the first entry the dictionary enumeration yields that was not bought
		// today; e.g. with 5 bought today and 7 at LastBuyDate 0, GetPromotionSells(5) skips 5 and
		// returns 7. Returns 0 when all were bought.
		foreach (KeyValuePair<int,PromotionCell> pair in _promotionDict)
		{
			PromotionCell promotionCell = pair.Value;
			if( promotionCell.LastBuyDate != Tools.timeStructToInt(Tools.timeStampToTime()) ) {
				return promotionCell.PromotionID ;
			}
			
		}
		return 0;
	}

	public void UpdatePromotionSells(int id) {
		if ( _promotionDict.ContainsKey(id) ) {
			// Stamps the current date value and writes the file at once; an unknown id is ignored
			// and nothing is written.
			_promotionDict[id].LastBuyDate = Tools.timeStructToInt(Tools.timeStampToTime());
			SavePromotionConfig();
		}
	}

	public void SavePromotionConfig() {
		string jsonPath = Application.persistentDataPath + "/" + CommonData.JSON_SAVE_PROMOTION_DATA + ".json";
		PromotionData jsonData = new PromotionData();
		jsonData.data = new List<PromotionCell>();
		foreach (KeyValuePair<int,PromotionCell> pair in _promotionDict)
		{
			jsonData.data.Add(pair.Value);
		}
		// The second argument asks JsonUtility for indented output; WriteAllText replaces the
		// whole file each time.
		string jsonString = JsonUtility.ToJson(jsonData ,true);
   		System.IO.File.WriteAllText(jsonPath,jsonString);
	}

	public HomeCell GetHomeInfo(int homeID)
	{
		// This getter and the ones below index the dictionary directly, so an unknown id throws
		// KeyNotFoundException.
		return _homeDict[homeID];
	}

	public WorkCell GetWorkInfo(int workID)
	{
		return _workDict[workID];
	}
	public DietCell GetDietInfo(int dietID)
	{
		return _dietDict[dietID];
	}

	public RelateCell GetRelateInfo(int relateID)
	{
		return _relateDict[relateID];
	}
	public VehicleCell GetVehicleInfo(int vehicleID)
	{
		return _vehicleDict[vehicleID];
	}

	public LessonCell GetLessonInfo(int lessonID)
	{
		return _lessonDict[lessonID];
	}

	public ActiveCell GetActiveInfo(ActiveType type,int id ) 
	{
		// For an ActiveType not listed in the switch, dict stays this empty dictionary and the
		// lookup below throws KeyNotFoundException.
		Dictionary<int,ActiveCell> dict = new Dictionary<int, ActiveCell>();
		switch (type)
		{
			case ActiveType.EnterAc:
				dict = _enterDict;
				break;
			case ActiveType.SportsAc:
				dict = _sportsDict;
				break;
			case ActiveType.SocialAc:
				dict = _socialDict;
				break;
		}
		return dict[id];
	}

	public WorkCell GetNextWorkInfo(int workID)
	{
		// Assumes the next job has the next id: workID 3 looks up 4, and returns null when no such
		// entry exists.
		int nextworkID = workID + 1;
		if ( _workDict.ContainsKey(nextworkID) )
		{
			return _workDict[nextworkID];
		}
		return null;
	}

	public ShopGoodsCell GetShopGoodsInfo(int goodsID){
		return _shopGoodsDict[goodsID];
	}
	public ParkEventCell GetParkEventInfo(int parkID){
		return _parkEventDict[parkID];
	}

	public string GetTutorialString(int id){
		return _tutorialDict[id];
	}

	public StockCell GetStockInfo(int id){
		return _stockDict[id];
	}

	public SignInCell GetSignInfo(int id)
	{
		return _signIdDict[id];
	}

	private void CheckFileMD(string saved,string calced)
	{
		if ( saved != calced )
		{
		}
	}

	public string GetLang(int code)
	{
		return _langDict[code];
	}
}

/// <summary>
/// Named integer constants numbered 1 to 67, with 11 not used. C# const values are compiled into
/// the code that uses them, so changing one means rebuilding that code.
/// </summary>
public class LangCode 
{
	public const int WORK_NAME=1;
	public const int DIET_NAME=2;
	public const int LERN_NAME=3;
	public const int HOME_NAME=4;
	public const int RELA_NAME=5;
	public const int CARS_NAME=6;
	public const int PROTY_AGE=7;
	public const int PROTY_LIFE=8;
	public const int PROTY_MONTH_INCOME=9;
	public const int PROTY_MONTH_OUTCOME=10;
	public const int PROTY_HOUSE_RENT=12;
	public const int PROTY_DIET_RENT=13;
	public const int PROTY_RELATE_RENT=14;
	public const int PROTY_VEHICLE_RENT=15;
	public const int PROTY_LESSON_RENT=16;
	public const int PROTY_MONTH_WORKED=17;
	public const int PROTY_MONTH_LERNED=18;
	public const int SHOP_ITEM_COIN=19;
	public const int SHOP_ITEM_CARD=20;
	public const int PROTY_SHOP_PRICE=21;
	public const int PROTY_SHOP_CARD_EXIST=22;
	public const int PROTY_BUY_COIN_SUCCESS=23;
	public const int PROTY_BUY_CARD_SUCCESS=24;
	public const int PROTY_PRICE_MONTHLY=25;
	public const int VAR_HEALTH=26;
	public const int VAR_HAPPINESS=27;
	public const int VAR_RELATE=28;
	public const int PROTY_VAR_UP=29;
	public const int PROTY_TIPS_CARD_TIME=30;
	public const int PROTY_TIPS_CARD_OVER=31;
	public const int PROTY_TIPS_LESSON_STOP=32;
	public const int PROTY_HOME_CHANGE=33;
	public const int PROTY_WORK_CHANGE=34;
	public const int PROTY_DIET_CHANGE=35;
	public const int PROTY_RELATE_CHANGE=36;
	public const int PROTY_RELATE_BREAK=37;
	public const int PROTY_VEHICLE_CHANGE=38;
	public const int PROTY_LESSON_START=39;
	public const int PROTY_LESSON_FINISH=40;
	public const int TIPS_GOING_BREAK=41;
	public const int TIPS_NEARLY_BREAK=42;
	public const int TIPS_GOING_DIE=43;
	public const int TIPS_NEARLY_DIE=44;
	public const int TIPS_WORK_BORIED=45;
	public const int TIPS_WORK_TIRED=46;
	public const int TIPS_RELATE_GOING_BREAK=47;
	public const int TIPS_RELATE_NEARLY_BREAK=48;
	public const int TIPS_HOME_BORIED=49;
	public const int TIPS_HOME_TIRED=50;
	public const int TIPS_NEED_RELATE=51;
	public const int TIPS_NEED_LESSON=52;
	public const int TIPS_NEED_VEHICLE=53;
	public const int TIPS_NEED_VERY_VEHICLE=54;
	public const int TIPS_BREAK_OUT=55;
	public const int START_GAME=56;
	public const int CONINUE_GAME=57;
	public const int LOADING_GAME=58;
	public const int SKIP_GAME=59;
	public const int GAME_OVER_HANG=60;
	public const int GAME_OVER_DIE=61;
	public const int PROTY_LESSON_TIME=62;
	public const int PROTY_VEHICLE_PRICE=63;
	public const int PROTY_REQUIRE_WORK_TIME = 64;
	public const int PROTY_REQUIRE_WORDS = 65;
	public const int PROTY_REQUIRE_SAVING = 66;
	public const int PROTY_REQUIRE_HEALTH = 67;





}
