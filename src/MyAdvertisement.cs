/// <summary>
/// The game's calls on the ads that AdvertisementManager keeps loaded.
/// </summary>
public static class MyAdvertisement
{
    public static void HideBanner()
    {
        AdvertisementManager.instance.bannerView.Hide();
    }

    public static void ShowFullNormal()
    {
        if (AdvertisementManager.instance.interstitial.IsLoaded())
        {
            AdvertisementManager.instance.interstitial.Show();
            AdvertisementManager.instance.RequestInterstitial();
        }
    }
}
