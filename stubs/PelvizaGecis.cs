// Stand-in for the ad network that the game reaches through PelvizaGecis.Instance: no real ads and
// no network, only whether a video or an interstitial is loaded.
public class PelvizaGecis
{
    public static PelvizaGecis Instance = new PelvizaGecis();

    public bool VideoReklamAktif;
    public bool IsInterstisialsAdReady;

    public void Videyukle()
    {
        VideoReklamAktif = true;
    }

    /// <summary>
    /// The loaded video is shown and gone.
    /// </summary>
    public void ShowVideo()
    {
        VideoReklamAktif = false;
    }

    public void LoadInterstitial()
    {
        IsInterstisialsAdReady = true;
    }

    /// <summary>
    /// A ready interstitial is shown and consumed; with none ready, nothing happens.
    /// </summary>
    public void ShowInterstitial()
    {
        IsInterstisialsAdReady = false;
    }
}
