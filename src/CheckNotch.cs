using UnityEngine;

public class CheckNotch : Singleton<CheckNotch>
{
    // A notched screen keeps part of itself out of the safe area.
    public bool IsNotch
    {
        get
        {
            Rect safe = Screen.safeArea;
            return safe.width < Screen.width || safe.height < Screen.height;
        }
    }
}
