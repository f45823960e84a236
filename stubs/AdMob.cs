// Stand-in for the ad service (no ad network answers here): it never loads, and an interstitial ad
// is only printed. Only a test's own call sets _isFirstLoaded.
public class AdMob
{
    public static readonly AdMob Instance = new AdMob();
    public bool _isFirstLoaded;

    public void DispInterstitial() => System.Console.WriteLine("[AdMob] an interstitial ad would show");
}
