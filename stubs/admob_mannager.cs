// Stand-in for the ad service's manager (AdMob), not rebuilt: it counts the banner and
// interstitial requests and shows no ad.
public class admob_mannager
{
    public static admob_mannager Instance = new admob_mannager();
    public int banners, interstitials;
    public void Showbanner() => banners++;
    public void ShowInstantiate() => interstitials++;
}
