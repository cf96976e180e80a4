// Stand-in for the game's ad service (its door to the ad SDKs), not the real one: it shows no
// ad; a video counts as watched at once.
using UnityEngine.Events;

public class AdsManager
{
    static AdsManager _instance;

    public static AdsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdsManager();
            }
            return _instance;
        }
    }

    public UnityEvent<int> eventVideoAdsWatchedWithParam = new UnityEvent<int>();

    public bool isVideoAdsReady = true;

    public bool isBannerShown = true;

    public void HideBannerAds()
    {
        isBannerShown = false;
    }

    public void ShowVideoAds(int param)
    {
        eventVideoAdsWatchedWithParam.Invoke(param);
    }
}
