/*
 * Shows a short feed of stock events, newest at the top, keeping at most three rows.
 */
using UnityEngine;
using System.Collections.Generic;
public class StockEventManager : MonoBehaviour
{
    public Transform EventParent;
    public GameObject EventProty;
    Dictionary<int, StockEvent> EventDict = new Dictionary<int, StockEvent>();

    List<GameObject> EventList = new List<GameObject>();
    // Use this for initialization
    void Start()
    {

    }

    public void AddStockEvent(int id,int amount)
    {
        var go = Instantiate(EventProty, EventParent);
        var stockEvent = go.GetComponent<StockEvent>();
        stockEvent.UpdateEvent(id, amount);
        // First sibling puts the newest row on top, while EventList keeps the oldest row first.
        go.GetComponent<RectTransform>().SetAsFirstSibling();
        EventList.Add(go);
        RemoveUselessEvent();
    }

    void RemoveUselessEvent()
    {
        // Removes from the front, so adding a fourth row destroys the oldest one.
        while (EventList.Count > 3)
        {
            Destroy(EventList[0].gameObject);
            EventList.RemoveAt(0);
        }
    }
}
