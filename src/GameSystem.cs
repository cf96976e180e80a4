using UnityEngine;

/// <summary>
/// The game clock of the first scene, kept across scenes: while the game is not paused, every
/// REAL_SEC_TO_VIRTUAL_DAY seconds is one in-game day. It keeps the HUD up to date.
/// </summary>
public class GameSystem : MonoBehaviour
{
    hudPanel _hudPanel;
    float _dayTime;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (!PlayerData.GetInstance()._isGamePause)
        {
            _dayTime += Time.deltaTime;
            while (_dayTime >= CommonData.REAL_SEC_TO_VIRTUAL_DAY)
            {
                _dayTime -= CommonData.REAL_SEC_TO_VIRTUAL_DAY;
                PlayerData.GetInstance().AddADay();
            }
        }
        if (_hudPanel)
        {
            _hudPanel.UpdateHud();
        }
    }

    // On a notched screen the line under the HUD moves down out of the notch.
    public void SetHudPanel(hudPanel hud, RectTransform line)
    {
        _hudPanel = hud;
        if (Singleton<CheckNotch>.Instance.IsNotch)
        {
            line.localPosition = line.localPosition - new Vector3(0, CommonData.GOD_DAMN_NOTCH_AREA_SIZE);
        }
        hud.UpdateHud();
    }
}
