/*
 * Fills one news row for a stock price change with the localized stock name, the signed amount and
 * an up or down arrow, then widens the row to fit its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockEvent : MonoBehaviour
{
    

    public Text txtTitle;
    public Text txtAmount;
    public Image imgTrend;
    public void UpdateEvent(int id,int amount)
    {
        var StockInfo = GameSaveTool.GetInstance().GetStockInfo(id);
        string title = GameSaveTool.GetInstance()._isChinese ? StockInfo.stockName : StockInfo.stockNameEn;
        txtTitle.text = title;
        string str = string.Empty;
        string path = string.Empty;
        // Zero counts as a rise and shows as +0, while negative amounts already carry their minus
        // sign.
        if (amount >= 0)
        {
            str = "+" + amount;
            path = "Stock/imgUp";
        }
        else
        {
            str = string.Empty + amount;
            path = "Stock/imgDown";
        }
        txtAmount.text = str;
        var sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        imgTrend.sprite = sprite;
        imgTrend.GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        // Forces a layout pass so the text rects report their new widths before AdjustSize reads
        // them.
        Canvas.ForceUpdateCanvases();
        AdjustSize();
    }

    void AdjustSize()
    {
        float fixWidth = 113;
        var self_rect = GetComponent<RectTransform>();
        // The width is 113 plus both text widths, and the height is unchanged: a 120-wide title
        // and a 40-wide amount give 273.
        self_rect.sizeDelta = new Vector2(fixWidth + txtTitle.GetComponent<RectTransform>().rect.width + txtAmount.GetComponent<RectTransform>().rect.width, self_rect.rect.height);
        Debug.Log("Adjust Size Widith:" + GetContentWidth());
    }

    public float GetContentWidth()
    {
        return GetComponent<RectTransform>().rect.width;
    }
}
