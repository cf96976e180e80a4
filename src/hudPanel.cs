using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The money and date bar at the top of a screen.
/// </summary>
public class hudPanel : MonoBehaviour
{
    public Text txtMoney;
    public Text txtDate;

    public void EnableDate()
    {
        txtDate.gameObject.SetActive(true);
    }

    public void UpdateHud()
    {
        txtMoney.text = Tools.formatMoneyWithComma(PlayerData.GetInstance()._curMoney, 3);
        txtDate.text = Tools.FormateDateWithOutYear(PlayerData.GetInstance()._curTime);
    }
}
