/*
 * Runs a one-time guided stock trade. It starts once the tutorial flag is unset and the player's
 * money passes a threshold. It pauses the game, darkens the screen with a shadow overlay, and
 * moves a pointing hand from a stock entry to the buy button and then to the sell button. Other
 * code moves it on by calling OnBuyVeryStockSuccess and OnSellStockSuccess, and checks
 * isTutorialling in the meantime. Only one hand and one price marker exist at a time, held in
 * CurHand and CurPush.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NewStockTutorial : Singleton<NewStockTutorial>
{
    
    [SerializeField]
    private Transform SelectStock;

    [SerializeField]
    private GameObject ImageShadow;

    [SerializeField]
    private Transform btnSell;

    [SerializeField]
    private Transform btnBuy;

    [SerializeField]
    private GameObject HandProty;

    [SerializeField]
    private GameObject PushProty;

    [SerializeField]
    private GameObject StockGraphics;
    GameObject CurHand;

    GameObject CurPush;

    GameObject TutorialStock;

    public bool isTutorialling { get; private set; }

    bool isRedTime = false;

    // Use this for initialization
    void Start()
    {
        ImageShadow.SetActive(false);
        isTutorialling = false;
        var playerData = PlayerData.GetInstance();
        if (playerData._stockTutorialArcheved == 0&&playerData._curMoney>CommonData.EDGE_TRIGGER_STOCK_TUTORIAL)
        {
            StartCoroutine(WaitForShowTutorial());
        }
    }

    IEnumerator WaitForShowTutorial()
    {
        // Holds the tutorial back for as long as IsPurchased returns true, checking once per
        // frame, then waits one more frame before showing anything.
        while (StockSaves.GetInstance().IsPurchased())
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
        isTutorialling = true;
        PlayerData.GetInstance().PauseGame();
        ImageShadow.SetActive(true);
        // The copy is parented to the shadow so it draws above it. The original's position and
        // size are copied so the copy sits exactly over the real entry.
        TutorialStock = Instantiate(SelectStock.gameObject, ImageShadow.transform);
        TutorialStock.transform.position = SelectStock.position;
        TutorialStock.GetComponent<RectTransform>().sizeDelta = SelectStock.GetComponent<RectTransform>().rect.size;
		TutorialStock.gameObject.SetActive(true);
        TutorialStock.GetComponent<Button>().onClick.AddListener(OnClickTutorialStock);
        AddHand(TutorialStock);
    }

    void OnClickTutorialStock()
    {
        // The hand was a child of this copy and is destroyed with it.
        Destroy(TutorialStock);
        CurHand = null;
        btnBuy.SetAsLastSibling();
        AddHand(btnBuy.gameObject);
    }

    public void OnBuyVeryStockSuccess()
    {
        Destroy(CurHand);
        CurHand = null;
        // The shadow is moved to the end first and the sell button after it, so the sell button
        // ends up drawn above the shadow.
        ImageShadow.transform.SetAsLastSibling();
        PlayerData.GetInstance().AddADay();
        btnSell.SetAsLastSibling();
        AddHand(btnSell.gameObject);
    }

    public void OnSellStockSuccess()
    {
		ImageShadow.SetActive(false);
        if (CurHand)
        {
            Destroy(CurHand);
            CurHand = null;
        }

        if (CurPush)
        {
            Destroy(CurPush);
            CurPush = null;
        }
        isTutorialling = false;

        var data = PlayerData.GetInstance();
        data._stockTutorialArcheved = 1;
        data.SaveGameData();
        data.ResumeGame();
    }

    /// <summary>
    /// Keeps only one hand at a time, and parenting it to the target makes it follow that object.
    /// </summary>
    void AddHand(GameObject entity)
    {
        if (CurHand)
        {
            Destroy(CurHand);
        }
        CurHand = Instantiate(HandProty, entity.transform);
    }

    public void AddPush(float percent, float money)
    {
        if (CurPush != null)
        {
            Destroy(CurPush);
        }
        Debug.Log(string.Format("[NewStockTutorial] AddPush Percent:{0} money:{1:F1}",percent,money));
        CurPush = Instantiate(PushProty, StockGraphics.transform);
        // The marker is raised above the prefab's position by a fraction of the graph's height:
        // percent 0.25 on a 400-unit-tall graph moves it up 100.
        float syPos = StockGraphics.GetComponent<RectTransform>().rect.height * percent;
        CurPush.transform.localPosition += new Vector3(0, syPos);
        string strFormat = isRedTime ?"<color=#FF0000>{0:F1}</color>" : "<color=#176a00>{0:F1}</color>";
        CurPush.GetComponentInChildren<Text>().text = string.Format(strFormat, money);
        // Only the first marker uses the #176a00 format, and every later one uses #FF0000.
        isRedTime = true;
    }
}
