/*
 * Moves the tutorial forward using the step counter held in PlayerData. Each time it needs the
 * step total or the next step, it finds the scene's Tutorial component by the object name
 * "Tutorial".
 */
using UnityEngine;
public class TutorialManager
{
    private static TutorialManager instance;
    public TutorialManager() { }
    public static TutorialManager GetInstance()
    {
        if (instance == null)
        {
            instance = new TutorialManager();
        }
        return instance;
    }

    Tutorial GetTutorial()
    {
        // Find returns null when no active object has that name, and calling GetComponent on it
        // then throws.
        GameObject go = GameObject.Find("Tutorial");
        return go.GetComponent<Tutorial>();
    }

    public void SkipTutorial()//跳过教学
    {
        // Setting the counter to the total marks every step as done before finishing.
        PlayerData.GetInstance()._tutorialArcheved = GetTutorial().GetAllTutorialCount();
        PlayerData.GetInstance().FinishedTutorial();
    }

    public void FinishCurTutorial()
    {
        PlayerData.GetInstance()._tutorialArcheved++;
        // Step 6 ends through FinishedTutorial before the total is checked.
        if (PlayerData.GetInstance()._tutorialArcheved == 6)//完成随机以后触发玩家信息教学
        {
            PlayerData.GetInstance().FinishedTutorial();
            return;
        }
        // Reaching the total clears the tutorial flag and resumes play. Any other count shows that
        // step.
        if (PlayerData.GetInstance()._tutorialArcheved == GetTutorial().GetAllTutorialCount())
        {
            PlayerData.GetInstance()._isTutorialing = false;
            PlayerData.GetInstance().ResumeGame();
            return;
        }
        GetTutorial().NextTutorial(PlayerData.GetInstance()._tutorialArcheved);
    }
}
