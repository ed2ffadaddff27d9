/*
 * Runs one gameplay scene. Awake reads the saved level number and spawns that level's prefab.
 * Start connects scene objects, ads, audio and coin totals, and Update drives the run timer, the
 * pause key and a short countdown. Calling gerisay starts the countdown; when it reaches zero, the
 * value of hangisi decides whether the weapon stage completes or the level ends through
 * LevelBitti. Coins earned during the run are held in gecicipara and written to PlayerPrefs only
 * on completion, together with the best time, the next-level unlock and the rating-prompt counter.
 */
using System.Collections;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameKodlar : MonoBehaviour
{
    /// <summary>
    /// Found on this same GameObject in Start and used to open the start and finish dialogs.
    /// </summary>
    MainExitOpener kodlar;
    public bool zombierespawn;
    /// <summary>
    /// LevelKontrol stops the run timer once it is set, either here when the level ends or by
    /// kopekzarar when the player dies. BaseTurtle and FinishTurtle are set together half a second
    /// after the weapon stage ends.
    /// </summary>
    public bool BaseTurtle, FinishTurtle, LevelKontrol;
    protected Canvas m_canvas;
    public GameObject popupPrefab;
    public GameObject LevelCompletePrefab;
    public GameObject FailedPrefab, Rate;
    public Text CountDownText;
    public GameObject TimeDownMenu, TimeScrean, Minimap, Parkur;
    AudioSource As;
    public AudioClip clipSucces, clipLost, BaseGo;
    public Text bestTime,currentTime;
    public Text TotalCoin,Leveltext;
    /// <summary>
    /// Current level number, read from "levelno". Values 1 to 30 spawn a level prefab; 31 and 32
    /// are modes without the timer, the minimap or the NPC stages.
    /// </summary>
    public int Gelen;
    public string min;
    public string sec;
    public string fBestTime;
    public bool timeLimit;
    /// <summary>
    /// Time at which the countdown reaches zero, set 4 seconds ahead so that the display starts at
    /// 3.
    /// </summary>
    private float endTime;
    /// <summary>
    /// WeaponControl and FinishControl record the two completed stages. ColliderControl is true
    /// while the countdown runs.
    /// </summary>
    public bool WeaponControl, FinishControl, ColliderControl;
    /// <summary>
    /// Chooses what the end of the countdown triggers: "dialog" completes the weapon stage and
    /// "finish" ends the level. Any other value only closes the countdown.
    /// </summary>
    public string hangisi;
    npc finish, weapon;
    MapMarker Weaponico, Finishico;
    kopekzarar player;
    public Text TimerText;

    public Text Cointext;
    /// <summary>
    /// Time.time at Start; the run timer shows the game time elapsed since then.
    /// </summary>
    private float StartTime;

    private float deger;


    public Level Leveller;

    /// <summary>
    /// Serializable so that the 30 prefab slots appear in the Inspector. Levelac spawns LevelN for
    /// level N.
    /// </summary>
    [System.Serializable]
    public class Level         {
        public GameObject Level1;
        public GameObject Level2;
        public GameObject Level3;
        public GameObject Level4;
        public GameObject Level5;
        public GameObject Level6;
        public GameObject Level7;
        public GameObject Level8;
        public GameObject Level9;
        public GameObject Level10;
        public GameObject Level11;
        public GameObject Level12;
        public GameObject Level13;
        public GameObject Level14;
        public GameObject Level15;
        public GameObject Level16;
        public GameObject Level17;
        public GameObject Level18;
        public GameObject Level19;
        public GameObject Level20;
        public GameObject Level21;
        public GameObject Level22;
        public GameObject Level23;
        public GameObject Level24;
        public GameObject Level25;
        public GameObject Level26;
        public GameObject Level27;
        public GameObject Level28;
        public GameObject Level29;
        public GameObject Level30;
    }

    /// <summary>
    /// Runs before this object's Start, so the level prefab already exists when Start looks up NPCs
    /// and zones by name.
    /// </summary>
    private void Awake()
    {
        Levelac();
    }
    /// <summary>
    /// Unlocks the level after the current one: level N writes "lv" plus N+1, so finishing level 7
    /// sets "lv8" to 1. Level 30, or any value outside 1 to 29, unlocks nothing.
    /// </summary>
    public void lockkontrol()
    {
        if (Gelen == 1)
        {
            PlayerPrefs.SetInt("lv2", 1);
        }
        if (Gelen == 2)
        {
            PlayerPrefs.SetInt("lv3", 1);
        }if (Gelen == 3)
        {
            PlayerPrefs.SetInt("lv4", 1);
        }if (Gelen == 4)
        {
            PlayerPrefs.SetInt("lv5", 1);
        }if (Gelen == 5)
        {
            PlayerPrefs.SetInt("lv6", 1);
        }if (Gelen == 6)
        {
            PlayerPrefs.SetInt("lv7", 1);
        }if (Gelen == 7)
        {
            PlayerPrefs.SetInt("lv8", 1);
        }if (Gelen == 8)
        {
            PlayerPrefs.SetInt("lv9", 1);
        }if (Gelen == 9)
        {
            PlayerPrefs.SetInt("lv10", 1);
        }if (Gelen == 10)
        {
            PlayerPrefs.SetInt("lv11", 1);
        }if (Gelen == 11)
        {
            PlayerPrefs.SetInt("lv12", 1);
        }if (Gelen == 12)
        {
            PlayerPrefs.SetInt("lv13", 1);
        }if (Gelen == 13)
        {
            PlayerPrefs.SetInt("lv14", 1);
        }if (Gelen == 14)
        {
            PlayerPrefs.SetInt("lv15", 1);
        }if (Gelen == 15)
        {
            PlayerPrefs.SetInt("lv16", 1);
        }if (Gelen == 16)
        {
            PlayerPrefs.SetInt("lv17", 1);
        }if (Gelen == 17)
        {
            PlayerPrefs.SetInt("lv18", 1);
        }if (Gelen == 18)
        {
            PlayerPrefs.SetInt("lv19", 1);
        }if (Gelen == 19)
        {
            PlayerPrefs.SetInt("lv20", 1);
        }if (Gelen == 20)
        {
            PlayerPrefs.SetInt("lv21", 1);
        }if (Gelen == 21)
        {
            PlayerPrefs.SetInt("lv22", 1);
        }if (Gelen == 22)
        {
            PlayerPrefs.SetInt("lv23", 1);
        }if (Gelen == 23)
        {
            PlayerPrefs.SetInt("lv24", 1);
        }if (Gelen == 24)
        {
            PlayerPrefs.SetInt("lv25", 1);
        }if (Gelen == 25)
        {
            PlayerPrefs.SetInt("lv26", 1);
        }if (Gelen == 26)
        {
            PlayerPrefs.SetInt("lv27", 1);
        }if (Gelen == 27)
        {
            PlayerPrefs.SetInt("lv28", 1);
        }if (Gelen == 28)
        {
            PlayerPrefs.SetInt("lv29", 1);
        }if (Gelen == 29)
        {
            PlayerPrefs.SetInt("lv30", 1);
        }
    }
    public void Levelac()
    {
        // A missing key reads as 0, which matches no branch, so no level is spawned.
        Gelen = PlayerPrefs.GetInt("levelno");
        if (Gelen == 1)
        {
            Instantiate(Leveller.Level1);
        }if (Gelen == 2)
        {
            Instantiate(Leveller.Level2);
        }if (Gelen == 3)
        {
            Instantiate(Leveller.Level3);
        }if (Gelen == 4)
        {
            Instantiate(Leveller.Level4);
        }if (Gelen == 5)
        {
            Instantiate(Leveller.Level5);
        }if (Gelen == 6)
        {
            Instantiate(Leveller.Level6);
        }if (Gelen == 7)
        {
            Instantiate(Leveller.Level7);
        }if (Gelen == 8)
        {
            Instantiate(Leveller.Level8);
        }if (Gelen == 9)
        {
            Instantiate(Leveller.Level9);
        }if (Gelen == 10)
        {
            Instantiate(Leveller.Level10);
        }if (Gelen == 11)
        {
            Instantiate(Leveller.Level11);
        }if (Gelen == 12)
        {
            Instantiate(Leveller.Level12);
        }if (Gelen == 13)
        {
            Instantiate(Leveller.Level13);
        }if (Gelen == 14)
        {
            Instantiate(Leveller.Level14);
        }if (Gelen == 15)
        {
            Instantiate(Leveller.Level15);
        }if (Gelen == 16)
        {
            Instantiate(Leveller.Level16);
        }if (Gelen == 17)
        {
            Instantiate(Leveller.Level17);
        }if (Gelen == 18)
        {
            Instantiate(Leveller.Level18);
        }if (Gelen == 19)
        {
            Instantiate(Leveller.Level19);
        }if (Gelen == 20)
        {
            Instantiate(Leveller.Level20);
        }if (Gelen == 21)
        {
            Instantiate(Leveller.Level21);
        }if (Gelen == 22)
        {
            Instantiate(Leveller.Level22);
        }if (Gelen == 23)
        {
            Instantiate(Leveller.Level23);
        }if (Gelen == 24)
        {
            Instantiate(Leveller.Level24);
        }if (Gelen == 25)
        {
            Instantiate(Leveller.Level25);
        }if (Gelen == 26)
        {
            Instantiate(Leveller.Level26);
        }if (Gelen == 27)
        {
            Instantiate(Leveller.Level27);
        }if (Gelen == 28)
        {
            Instantiate(Leveller.Level28);
        }if (Gelen == 29)
        {
            Instantiate(Leveller.Level29);
        }if (Gelen == 30)
        {
            Instantiate(Leveller.Level30);
        }
        // Mode 31 hides the timer screen and the minimap. Mode 32 does the same and also shows
        // Parkur.
        if (Gelen == 31)
        {
            TimeScrean.SetActive(false);
            Minimap.SetActive(false);
        }
        if (Gelen == 32)
        {
            TimeScrean.SetActive(false);
            Minimap.SetActive(false);
            Parkur.SetActive(true);
        }

    }

    public void UpdateDisplay()
    {
        totalMoney = PlayerPrefs.GetInt("Coins");
        // The "#" pattern prints nothing for 0, so only totals above 50 use grouping. In a culture
        // that groups with commas, 1234567 shows as "1,234,567 $".
        if(totalMoney>50)
        {
        Cointext.text = totalMoney.ToString("###,###,###,###") + " $";
 
        }
        else
        {
             Cointext.text = totalMoney.ToString() + " $";
         }
    } 
 
    /// <summary>
    /// Coins earned in this run that are not yet saved. They are cleared on failure and added to
    /// the saved total on completion.
    /// </summary>
    public int gecicipara= 0;
   
    void Start()
    {
       // Writes "adsay" as 0 only when the key is absent, so an existing count is kept.
       if (!PlayerPrefs.HasKey("adsay"))
        {
            PlayerPrefs.SetInt("adsay", 0);
        }

        gecicipara= 0;
        // Snapshot of the saved coins. LevelBitti saves this value plus gecicipara.
        ilktoplampara=PlayerPrefs.GetInt("Coins");
	    UpdateDisplay ();



    // Needs a scene object named "Admob" carrying PelvizaMobilAds.
    Reklam = GameObject.Find("Admob").GetComponent<PelvizaMobilAds>();





            // Loads an interstitial in advance unless ads were removed.
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
            Reklam.GecisYukle();
            }

        kodlar = GetComponent<MainExitOpener>();

        // The start dialog opens after 0.7 s, outside modes 31 and 32 and only while
        // "DialogKontrol" is 0.
        if (Gelen != 31 && Gelen!=32)
        {
            if (PlayerPrefs.GetInt("DialogKontrol") == 0)
            {
                StartCoroutine(Bekle());
            }
        }

        m_canvas = GameObject.Find("CF2-Canvas").GetComponent<Canvas>();

        if (Gelen != 31 && Gelen != 32)
        {
            // These named objects must exist outside modes 31 and 32; if Find returns null, the
            // GetComponent call throws.
            finish = GameObject.Find("FinishNpc").GetComponent<npc>();
            weapon = GameObject.Find("WeaponNpc").GetComponent<npc>();
            Weaponico = GameObject.Find("WeaponZone").GetComponent<MapMarker>();
            Finishico = GameObject.Find("FinishZone").GetComponent<MapMarker>();
        }

        endTime = Time.time + 4;
        StartTime = Time.time;
        CountDownText.text = "3";
        deger = PlayerPrefs.GetFloat("musicVol");
        // Volume is set to musicVol only when "sesdurum" is 1, and any other value mutes.
        // ClosePause applies the same rule.
        if (PlayerPrefs.GetInt("sesdurum") == 1)
        {
            AudioListener.volume = deger;

        }
        else
        {
            AudioListener.volume = 0;
        }

        PlayerPrefs.SetInt("OyunDurum", 1);
        // All clips play through this one source, so each Play call replaces the clip that was
        // playing.
        As = gameObject.AddComponent<AudioSource>();
        As.spatialBlend = 0; //AUDIO SOURCE TO 2D
        As.playOnAwake = false;
        As.loop = false;


        // Health component of the Player-tagged object. The weapon stage refills it to 500.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<kopekzarar>();

    }
   

    IEnumerator Bekle()
    {
        yield return new WaitForSeconds(0.7f);
        kodlar.OpenPopup("start");
    }
      /// <summary>
      /// Keeps zombierespawn true for only about 0.01 s after a countdown ends.
      /// </summary>
      IEnumerator bekle1()
    {
        yield return new WaitForSeconds(0.01f);
        zombierespawn=false;
    }

      /// <summary>
      /// Sets both flags half a second after the weapon stage completes.
      /// </summary>
      IEnumerator Baseturtle()
    {

        yield return new WaitForSeconds(0.5f);
        BaseTurtle = true;
        FinishTurtle=true;
        
    }

    public int ilktoplampara;


    /// <summary>
    /// Shows the saved total plus this run's earnings without saving them. For example, 1000 saved
    /// plus two 500 rewards shows "2,000 $".
    /// </summary>
    public void paraekle(int miktar)
    {

        gecicipara+=miktar;
        totalMoney= PlayerPrefs.GetInt("Coins")+gecicipara;
        if (totalMoney > 50)
        {
            Cointext.text = totalMoney.ToString("###,###,###,###") + " $";

        }
        else
        {
            Cointext.text = totalMoney.ToString() + " $";
        }
    }
    
    /// <summary>
    /// Clearing gecicipara means coins from a failed run are never saved.
    /// </summary>
    public void LevelFailed()
    {
        As.clip = clipLost;
        As.Play();
        gecicipara = 0;
        OpenPopup(3);
    }
    public int oysay;
    public float seconds, minutes;
    /// <summary>
    /// The 500 reward is added before the coins are saved. Setting LevelKontrol freezes minutes and
    /// seconds, so the value compared and stored matches the final display.
    /// </summary>
    public void LevelBitti()
    {
        As.clip = clipSucces;
        As.Play();
        paraekle(500);
        LevelKontrol = true;

        // Best-time keys are zero-based, so level 1 uses "BestM0" and "BestS0". A stored 0 counts
        // as no record. Whole times are compared, and both parts of the better run are stored.
        float enIyi = PlayerPrefs.GetFloat("BestM" + (Gelen - 1)) * 60 + PlayerPrefs.GetFloat("BestS" + (Gelen - 1));
        if (enIyi > minutes * 60 + seconds || enIyi == 0)
        {
            PlayerPrefs.SetFloat("BestM" + (Gelen - 1), minutes);
            PlayerPrefs.SetFloat("BestS" + (Gelen - 1), seconds);
        }

        // Formats the stored best time, which is this run's time if this run beat it.
        besttime();
        lockkontrol();

        // Saves the snapshot taken in Start plus this run's earnings.
        PlayerPrefs.SetInt("Coins",ilktoplampara+gecicipara);
        // Rating counter: "oy" starts from "oybaslangic" (0 by default) and rises by one per
        // completion. On a fresh install, the sixth completion reads 5, shows the rating page and
        // resets the count to 1, so later prompts come every fifth completion. The -40 written by
        // OylamaButton delays the next prompt to the 46th completion.
        int oybaslangic=PlayerPrefs.GetInt("oybaslangic",0);
        oysay= PlayerPrefs.GetInt("oy",oybaslangic);
        print("oysay=" + oysay);
        print("oybaslangic=" + oybaslangic);
        if (oysay == 5)
        {
            PlayerPrefs.SetInt("oybaslangic", 1);
            PlayerPrefs.SetInt("oy", 1);
            oylamasayfasi();
        }

        else
        {
            PlayerPrefs.SetInt("oy", oysay + 1);
        }
        OpenPopup(2);

    
    }
    /// <summary>
    /// Builds fBestTime as mm:ss.ss from the stored best, so 3 minutes and 7.5 seconds gives
    /// "03:07.50". Minutes are whole because Update derives them by integer division.
    /// </summary>
    public void besttime()
    {
       
     
        string dakika ,saniye;

        if (PlayerPrefs.GetFloat("BestS" + (Gelen - 1)) < 10) {
            saniye = "0" + PlayerPrefs.GetFloat("BestS" + (Gelen - 1)).ToString("f2");
        }
        else
        {
            saniye = PlayerPrefs.GetFloat("BestS" + (Gelen - 1)).ToString("f2");
         }

        if (PlayerPrefs.GetFloat("BestM"+ (Gelen - 1)) < 10)  {
            
            dakika = "0" + PlayerPrefs.GetFloat("BestM"+(Gelen-1)).ToString();
          
        }
        else
        {
            dakika = PlayerPrefs.GetFloat("BestM"+ (Gelen - 1)).ToString();
      

        }
        fBestTime = dakika + ":" + saniye;

    }
    
   void Update()
    {
        // Time.time is scaled game time, so the clock doesn't advance while timeScale is 0 during
        // a pause.
        float t = Time.time - StartTime;
        if (LevelKontrol == false)
        {
            // Integer division gives whole minutes and % keeps fractional seconds: t = 75.3 shows
            // "01:15.30".
            minutes = ((int)t / 60);
            seconds = (t % 60);


            if (seconds < 10)
            {
                sec = "0" + seconds.ToString("f2");
            }
            else
            {
                sec = seconds.ToString("f2");

            }

            if (minutes < 10)
            {
                min = "0"+minutes.ToString();

            }
            else
            {
                min = minutes.ToString();
            }

            TimerText.text = min + ":" + sec;
        }
       


        // Pausing mutes audio and freezes time; ClosePause undoes both.
        if (CF2Input.GetKeyDown(KeyCode.P))
        {
            popupPrefab.SetActive(true);
            AudioListener.volume = 0;
            Time.timeScale = 0f;
            Reklam.PauseGecisGoster();
        }

        if (ColliderControl == true)
        {

            // The cast truncates toward zero. With endTime 4 seconds ahead this reads 3, 2, 1,
            // and reaches 0 three seconds after gerisay.
            int guncelsaniye = (int)(endTime - Time.time);

            if (guncelsaniye <= 0)
            {
                guncelsaniye = 0;
                TimeDownMenu.SetActive(false);
                // Clearing ColliderControl makes the end action fire only once per countdown.
                ColliderControl = false;


                if (hangisi == "dialog")
                {


                     zombierespawn=true;

                    kodlar.OpenPopup(hangisi);
                    StartCoroutine(Baseturtle());
                    weapon.Animchange();
                    WeaponControl = true;
                    Weaponico.isActive = false;
                    Finishico.isActive = true;
                    paraekle(500);
                    // Refills player health to its full 500 when the weapon stage completes.
                    player.zararsayi = 500;
                    As.clip = BaseGo;
                    As.Play();

                }
                if (hangisi == "finish")
                {


                    finish.Animchange();
                    FinishControl = true;
                    LevelBitti();

                }


                StartCoroutine(bekle1());

            }


            // Updates every frame while the countdown runs and shows 0 on the frame it ends.
            CountDownText.text = guncelsaniye.ToString();
        }

    }
    /// <summary>
    /// Starts or restarts the countdown from 3 while either stage is unfinished. Calling it again
    /// resets endTime, so the full three seconds begin again.
    /// </summary>
    public void gerisay()
    {
        if (WeaponControl != true || FinishControl != true)
        {
            TimeDownMenu.SetActive(true);
            ColliderControl = true;
            endTime = Time.time + 4;
            CountDownText.text = "3";
        }
    }

    /// <summary>
    /// Cancels the countdown before its end action fires.
    /// </summary>
    public void gerisayiptal()
    {
        TimeDownMenu.SetActive(false);
        ColliderControl = false;

    }

  
    
    GameObject popup;
    private int adsays;
    private PelvizaMobilAds Reklam;
    private int totalMoney;
    public string totalMoneyKey;

    /// <summary>
    /// 2 shows the level-complete panel unless the rating page takes its place (oysay equal to 5).
    /// 3 shows the failed panel. Ads are shown only while RemoveAds is 0.
    /// </summary>
    public virtual void OpenPopup(int gelen)
    {

        if (gelen == 2)
        {
            if (oysay != 5)
            {
                LevelCompletePrefab.SetActive(true);
                if (PlayerPrefs.GetInt("RemoveAds") == 0)
                {
                    Reklam.GecisGoster();
                }
            }

        }
        if (gelen == 3)
        {
            FailedPrefab.SetActive(true);
        }
        if(PlayerPrefs.GetInt("RemoveAds")==0)
        { 
        Reklam.GecisGoster();
        }
    }
  

    /// <summary>
    /// Advances the saved level, stopping at 30, then reloads the scene so that Awake spawns the
    /// new level; at 30 the same level reloads. timeScale is reset because it carries over scene
    /// loads.
    /// </summary>
    public void NexGame()
    {
        if (Gelen < 30)
        {
            PlayerPrefs.SetInt("levelno", Gelen + 1);
        }
        Time.timeScale = 1;
        Application.LoadLevel("GamePlay");
    }

    public void exitgame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Resets timeScale, since a paused value would otherwise carry into the next scene.
    /// </summary>
    public void BackMenu()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Garage");
    }

    public void RestartGame()
    {
        Time.timeScale = 1;
        Application.LoadLevel("GamePlay");
    }

    public void ClosePause()
    {
        Time.timeScale = 1;
        
       
         
        popupPrefab.SetActive(false);
        if (PlayerPrefs.GetInt("sesdurum") == 1)
        {
            AudioListener.volume = PlayerPrefs.GetFloat("musicVol");

        }
        else
        {
            AudioListener.volume = 0;
        }
    }

    void oylamasayfasi()
    {
        Rate.SetActive(true);
    }

    /// <summary>
    /// Both rating choices close the rating page and then show the level-complete panel that
    /// OpenPopup held back.
    /// </summary>
    public void CancelOylama()
    {
        Rate.SetActive(false);
        LevelCompletePrefab.SetActive(true);
       
    }
    public void OylamaButton()
    {
        PlayerPrefs.SetInt("oy", -40);
        Rate.SetActive(false);
        LevelCompletePrefab.SetActive(true);
        Application.OpenURL("market://details?id=com.example.motorcycletrex");
    }

  

}
