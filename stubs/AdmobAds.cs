// Stand-in for the AdMob interstitial that the scripts find by the tag "Admob": showing one prints.
using UnityEngine;

public class AdmobAds : MonoBehaviour
{
    public void ShowInterstitial()
    {
        print("AdMob interstitial");
    }
}
