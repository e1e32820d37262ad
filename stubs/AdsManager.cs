// A stand-in for the game's ad services (banner, interstitial, Unity Ads, AdMob). It shows no ads:
// each request writes one console line that names it.
using System;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();

    public void ShowBannerAtTop() { Console.WriteLine("ad: ShowBannerAtTop"); }
    public void HideBanner() { Console.WriteLine("ad: HideBanner"); }
    public void ShowUnityAdd() { Console.WriteLine("ad: ShowUnityAdd"); }
    public void ShowUnityAddAndAdmob() { Console.WriteLine("ad: ShowUnityAddAndAdmob"); }
    public void ShowInterstitial() { Console.WriteLine("ad: ShowInterstitial"); }
}
