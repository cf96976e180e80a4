using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main tutorial's panel: one text per step from the tutorial table.
/// </summary>
public class Tutorial : MonoBehaviour
{
    public Text txtTutorial;

    public int GetAllTutorialCount()
    {
        return GameSaveTool.GetInstance()._tutorialDict.Count;
    }

    public void NextTutorial(int step)
    {
        txtTutorial.text = GameSaveTool.GetInstance().GetTutorialString(step);
    }
}
