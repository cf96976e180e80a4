/*
 * Switches the sell button every frame between a plain label and an auto-sell toggle. With the
 * stock skill learned and no tutorial running, it shows the auto label, the toggle image and a
 * check mark that follows StockSaves.IsAutoSellOut; otherwise only the plain label is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockSellButton : MonoBehaviour
{
    public Text txtSell, txtAuto;
    public GameObject imgAuto, imgApply;
    void Start()
    {
        UpdateLang();
    }

    void Update()
    {

        if (PlayerData.GetInstance()._isLearnStockSkill && !PlayerData.GetInstance()._isStockTutorial)
        {
            imgApply.SetActive(StockSaves.GetInstance().IsAutoSellOut());
            txtSell.gameObject.SetActive(false);
            txtAuto.gameObject.SetActive(true);
            imgAuto.SetActive(true);
        }
        else
        {
            txtSell.gameObject.SetActive(true);
            txtAuto.gameObject.SetActive(false);
            imgAuto.SetActive(false);
        }

    }

    void UpdateLang()
    {
        bool isChinese = GameSaveTool.GetInstance()._isChinese;

        // Only the auto label is localized here; the plain sell label's text is set elsewhere.
        txtAuto.text = isChinese ? "自动卖出" : "Sell\nautomatically";
        txtAuto.fontSize = isChinese ? 48 : 32;
    }
}
