// Stand-in for the ad service: no ad is fetched or shown, the request is printed.
public class adsmanager
{
    public static adsmanager instance = new adsmanager();

    public void ShowAds() => System.Console.WriteLine("ad: shown");
}
