// Stand-in for the AdMob banner plug-in: no ads are served here.
using UnityEngine;

public class AndroidAdMobBanner : MonoBehaviour
{
    public void ShowBanner() { }

    public void HideBanner() { }
}
