// Stand-in for the ad network's bridge (Adtools_3). There are no ads here: nothing is ever
// shown and no reward video is there; what the game asks for is printed.
using UnityEngine;

public class Adtools_3
{
    /// <summary>Whether a reward video is there. Only a test's own code sets it.</summary>
    public static bool imaRewardVideo;
    public static bool pozivZaZvezdicu;

    public static void DaLiImaVideo() { Debug.Log("Ads: DaLiImaVideo"); }
    public static void PrikaziRewardVideo() { Debug.Log("Ads: PrikaziRewardVideo (no video)"); }
    public static void showInterstitial(string s = "") { Debug.Log("Ads: showInterstitial(" + s + ")"); }
}
