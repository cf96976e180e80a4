/*
 * Applies a prize after the delay and then shows it. By itemID, 0 adds money, 2001 to 2003 add
 * health, happiness or relate points, and 3001 and 3002 add double card or learn boost time. An
 * itemID with no case changes nothing but is still shown. The coroutine runs on this component, so
 * deactivating or destroying its object before the delay ends gives no prize.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gives a lottery prize and shows it. It lives outside the lottery panel, so a prize drawn before
/// the panel closes is still given.
/// </summary>
public class LotteryManager : MonoBehaviour
{
    public GameObject PanelItem;
    public Image imgItem;
    public Text txtItem;

    public void ShowGetLotteryItem(PanelLottery.ItemInfo item, float delay = 0)
    {
        StartCoroutine(GetLotteryItem(item, delay));
    }

    IEnumerator GetLotteryItem(PanelLottery.ItemInfo item, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        var player = PlayerData.GetInstance();
        switch (item.itemID)
        {
            case 0:
                player.AddMoney(item.amount, false);
                break;
            case 2001:
                player.AddPoints(item.amount, 0, 0);
                break;
            case 2002:
                player.AddPoints(0, item.amount, 0);
                break;
            case 2003:
                player.AddPoints(0, 0, item.amount);
                break;
            case 3001:
                player._doubleCardRemainTime += item.amount;
                break;
            case 3002:
                player._learnBoostRemainTime += item.amount;
                break;
        }
        PanelItem.SetActive(true);
        imgItem.sprite = Resources.Load<Sprite>(item.path);
        txtItem.text = GameSaveTool.GetInstance()._isChinese ? item.nameCN : item.nameEN;
    }
}
