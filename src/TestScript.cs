/*
 * Debug helper: it logs the persistent data path and Tools.Reverse(123) on start, saves a
 * screenshot when Q is released, and OnAddCD appends a text item to a vertical list and grows the
 * list to fit it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestScript : MonoBehaviour
{
    public Transform CDScroll;
    public GameObject CDProty;
    void Start()
    {

        Debug.Log("Path:" + Application.persistentDataPath);
        Debug.Log("Reverse 123:" + Tools.Reverse(123));
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Q))
        {
            Debug.Log("Start Capture");
            // The file name is fixed, so each capture overwrites the previous one.
            ScreenCapture.CaptureScreenshot(Application.persistentDataPath+"/ScreenShot.png");
        }
    }

    public void OnAddCD()
    {
        float v = 0;
        GameObject item = Instantiate(CDProty, CDScroll);
        item.GetComponent<Text>().text = "What the park?";
        // The scroll grows by the new item's height and the spacing around it.
        v += item.GetComponent<RectTransform>().rect.height + CDScroll.GetComponent<VerticalLayoutGroup>().spacing * 2f;
        // E.g. an item height of 40 with spacing 10 adds 60.
        CDScroll.GetComponent<RectTransform>().sizeDelta += new Vector2(0, v);
    }

}
