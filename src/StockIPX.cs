/*
 * Tightens the stock screen's layout once at start on tall screens without a notch.
 */
using UnityEngine;
using UnityEngine.UI;

public class StockIPX : MonoBehaviour
{
    public RectTransform[] NeedsUps;

    public RectTransform EventPanel;

    public RectTransform StockPanel;

    public GridLayoutGroup Grid;

    // Use this for initialization
    void Start()
    {
        // A 2160 by 1080 portrait screen gives 2.0 and is adjusted; 1920 by 1080 gives about 1.78
        // and is left alone.
        if (((float)Screen.height / Screen.width) > 1.9f)
        {
            Adjust();
        }
    }

    void Adjust()
    {
        if (Singleton<CheckNotch>.Instance&&Singleton<CheckNotch>.Instance.IsNotch)
        {

        }
        else
        {
            foreach(var rect in NeedsUps)
            {
            }
            // Start runs once, so these shifts are applied only once per object.
            Grid.spacing = new Vector2(Grid.spacing.x, 40);
            EventPanel.localPosition = EventPanel.localPosition - new Vector3(0, 52);
            StockPanel.localPosition = StockPanel.localPosition - new Vector3(0, 93);
        }
    }
}
