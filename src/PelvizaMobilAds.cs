/*
 * Keeps a coin total in PlayerPrefs and shows it in a Text. Every frame it shows or hides the
 * reward-video buttons according to PelvizaGecis.Instance.VideoReklamAktif. Interstitials are
 * shown after a short delay behind a loading panel: the ad coroutines set LoadingKontrol, and
 * Update clears it and hides the panel. LevelBitti counts finished levels in PlayerPrefs to decide
 * when the rate menu opens.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PelvizaMobilAds : MonoBehaviour
{
    //Butonlar
    public GameObject buton;
    public GameObject FinishW;
    public GameObject PauseW;
    public GameObject FailedW;

    //Reklam
    public bool IsInterstisialsAdReady;
    public int OySay;
    private int Adsays;
    public GameObject RateMenu;

    //Loading
    bool LoadingKontrol = false;
    public GameObject Loading;

    //Game Play
    int totalMoney;
    public string totalMoneyKey;
    public Text totalMoneyText;
    // Use this for initialization
    void Start()
    {
        // GetInt gives 0 for a missing key, so a new player starts with no money. A video load is
        // requested only when none is active yet.
        totalMoney = PlayerPrefs.GetInt(totalMoneyKey);
        if (!PelvizaGecis.Instance.VideoReklamAktif)
        {
            PelvizaGecis.Instance.Videyukle();
        }
        if (!PlayerPrefs.HasKey("adsay"))
        {
            PlayerPrefs.SetInt("adsay", 0);
        }
    }

    public void SetTrue(GameObject target)
    {
        target.SetActive(true);
    }
    public void SetFalse(GameObject target)
    {
        target.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        // The "Garage" scene toggles only its single button. Other scenes toggle the three window
        // objects together, so they are visible only while a video ad is active.
        if (PelvizaGecis.Instance.VideoReklamAktif)
        {
            if (Application.loadedLevelName=="Garage")
            {
                buton.SetActive(true);

            }
            else
            {
                PauseW.SetActive(true);
                FailedW.SetActive(true);
                FinishW.SetActive(true);
            }
            
        }
        if (!PelvizaGecis.Instance.VideoReklamAktif)
        {
            if (Application.loadedLevelName == "Garage")
            {
                buton.SetActive(false);
            }
            else
            {
                PauseW.SetActive(false);
                FailedW.SetActive(false);
                FinishW.SetActive(false);
            }
           
        }

        // Outside the Garage, once the singleton stops reporting an interstitial ready, the
        // loading panel opened by a coroutine is hidden, and only once.
        if (Application.loadedLevelName !="Garage")
        {
            if (!PelvizaGecis.Instance.IsInterstisialsAdReady)
            {
                if (LoadingKontrol)
                {
                    LoadingKontrol = false;
                    Loading.SetActive(false);
                }
            }
        }
        



    }

    #region GoldUpdater
    public void UpdateDisplay()
    {
        totalMoneyText.text = totalMoney.ToString();
    }

    /// <summary>
    /// The value may be negative. For example, 100 with SetMoney(-30) shows and saves 70.
    /// </summary>
    public void SetMoney(int value)
    {
        totalMoney += value;
        UpdateDisplay();
        PlayerPrefs.SetInt(totalMoneyKey, totalMoney);

    }
    #endregion
    #region VideoReklamGoster
    public void ShowVideo()
    {
        PelvizaGecis.Instance.ShowVideo();
    }
    #endregion
    #region Gecisler
    //Geçiş reklam göster
    public void GecisGoster()
    {
        
        StartCoroutine(ReklamGoster());
    }
    public void PauseGecisGoster()
    {
        
        StartCoroutine(PauseReklamGoster());
    }

    IEnumerator PauseReklamGoster()
    {
        
        if (PelvizaGecis.Instance.IsInterstisialsAdReady)
        {
            LoadingKontrol = true;
            Loading.SetActive(true);
        }
        // WaitForSeconds counts scaled time and never finishes while Time.timeScale is 0. This
        // real-time wait still ends after half a second.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));

        PelvizaGecis.Instance.ShowInterstitial();

    }
    IEnumerator ReklamGoster()
    {
        // The panel appears only if an ad is ready, but ShowInterstitial is called after 0.5 s
        // either way.
        if (PelvizaGecis.Instance.IsInterstisialsAdReady)
        {
            LoadingKontrol = true;
            Loading.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        PelvizaGecis.Instance.ShowInterstitial();

    }
    IEnumerator Reklamyukle()
    {
        yield return new WaitForSeconds(0.2f);
        PelvizaGecis.Instance.LoadInterstitial();


    }

    public void GecisYukle()
    {
        StartCoroutine(Reklamyukle());
    }
    #endregion
    #region Oylama
    //Oylama
    public void OylamaButton()
    {
        // Setting -50 pushes the next rate prompt far out. From -50 it takes 56 level ends to
        // reach 5 again.
        PlayerPrefs.SetInt("oy", -50);
        RateMenu.SetActive(false);
        Application.OpenURL("market://details?id=com.example.app");
    }
    #endregion

    //Level Bitince Ayarlar
    public void LevelBitti()
    {
        // With no keys set, oy reads 0 and rises by one per call, so the menu opens on the sixth
        // level end. After the reset to 1, it opens on every fifth.
        int sayac = PlayerPrefs.GetInt("oybaslangic",0);
        OySay = PlayerPrefs.GetInt("oy",sayac);
        print("oysay=" + OySay);
        print("oybaslangic=" + sayac);
        if (OySay == 5)
        {
            PlayerPrefs.SetInt("oybaslangic", 1);
            PlayerPrefs.SetInt("oy", 1);
            RateMenu.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("oy", OySay + 1);
        }
        StartCoroutine(ReklamGoster());
    }

    public static class CoroutineUtil
    {
        /// <summary>
        /// Yields once per frame until the given seconds of real time have passed, ignoring
        /// Time.timeScale.
        /// </summary>
        public static IEnumerator WaitForRealSeconds(float time)
        {
            float start = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < start + time)
            {
                yield return null;
            }
        }
    }
}
