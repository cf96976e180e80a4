/*
 * Walks the player through buying and selling a stock. StartTutorial pauses the game, raises the
 * tutorial flag, dims the screen and places a pointing hand on a copy of the stock row.
 * OnClickVeryStock moves the hand to the buy button. StockManager calls AfterBuyStock, which
 * advances a day and points at the sell button after one second, then AfterSellStock, which clears
 * the markers, records completion, resumes and saves. CurHand and CurPush each hold at most one
 * instance, since the add methods destroy the previous one first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StockTutorial : MonoBehaviour
{

    public RectTransform StockItem, btnSell, btnBuy;


    public GameObject TutorialStock, ImageShadow,HandProty,PushProty,StockGrapics;


    GameObject CurHand, CurPush;
    void Awake()
    {
        Debug.Log("StockTutorial Awake");
        TutorialStock.SetActive(false);
        ImageShadow.SetActive(false);
    }

    public void StartTutorial()
    {
        Debug.Log("StockTutorial StartTutorial");
        //First Show stock
        PlayerData.GetInstance()._isStockTutorial = true;
        PlayerData.GetInstance().PauseGame();
        ImageShadow.SetActive(true);
        // The copy is placed at the real row's world position, so it covers the row above the
        // shadow.
        TutorialStock.GetComponent<RectTransform>().position = StockItem.position;
        TutorialStock.gameObject.SetActive(true);
        AddHand(TutorialStock);
    }

    //On Click VeryStock;
    public void OnClickVeryStock()
    {
        TutorialStock.gameObject.SetActive(false);
        // Moving the button to the last sibling draws it above the shadow so it can be clicked.
        btnBuy.SetAsLastSibling();
        AddHand(btnBuy.gameObject);
    }

    public void AfterBuyStock()
    {
        Destroy(CurHand);
        CurHand = null;
        ImageShadow.SetActive(false);
        // The shadow becomes the last sibling while hidden; ShowSellStock then raises the sell
        // button above it before showing it again.
        ImageShadow.GetComponent<RectTransform>().SetAsLastSibling();


        PlayerData.GetInstance().AddADay();
       
        StartCoroutine(ShowSellStock());
    }


    public IEnumerator ShowSellStock()
    {
        yield return new WaitForSeconds(1);
        ImageShadow.SetActive(true);
        btnSell.SetAsLastSibling();
        AddHand(btnSell.gameObject);
    }

    public void AfterSellStock()
    {
        Destroy(CurHand);
        CurHand = null;
        Destroy(CurPush);
        CurPush = null;

        ImageShadow.SetActive(false);
        ImageShadow.GetComponent<RectTransform>().SetAsLastSibling();

        PlayerData.GetInstance()._isStockTutorial = false;
        PlayerData.GetInstance()._stockTutorialArcheved = 1;
        PlayerData.GetInstance().ResumeGame();
        PlayerData.GetInstance().SaveGameData();
    }


    void AddHand(GameObject entity)
    {
        if (CurHand)
        {
            Destroy(CurHand);
        }
        CurHand = Instantiate(HandProty, entity.transform);
    }

    /// <summary>
    /// The first marker uses the green color, and every marker after it uses red, because the flag
    /// is never reset.
    /// </summary>
    bool isRedTime = false;
    public void ShowPush(float percent,int money)
    {
        AddPush(percent,money);
    }

    private void AddPush(float percent, int money)
    {
        if (CurPush)
        {
            Destroy(CurPush);
        }
        CurPush = Instantiate(PushProty, StockGrapics.transform);
        // The marker is raised by the chart's height times the fraction; e.g. a 400-unit chart and
        // 0.5 move it up 200.
        float hightFix = StockGrapics.GetComponent<RectTransform>().rect.height * percent;
        var ClonePushTrans = CurPush.GetComponent<RectTransform>();
        ClonePushTrans.localPosition = ClonePushTrans.localPosition + new Vector3(0, hightFix);
        string mStrFormat = isRedTime? "<color=#FF0000>{0}</color>": "<color=#176a00>{0}</color>";
        CurPush.GetComponentInChildren<UnityEngine.UI.Text>().text = string.Format(mStrFormat, money);
        isRedTime = true;
    }

    private void OnDestroy()
    {
        // Clears the flag even if the tutorial is left unfinished.
        PlayerData.GetInstance()._isStockTutorial = false;
    }
}
