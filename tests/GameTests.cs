/*
 * Tests that load the gameplay or garage scene through Scenes and advance it by calling
 * Engine.Frame in steps of one sixtieth of a second. They then assert on UI objects, PlayerPrefs
 * keys, animations, audio volume, time scale and the interstitial flag on PelvizaGecis.Instance.
 * The base class resets culture, PlayerPrefs and the ad singleton in its constructor, and xUnit
 * runs that constructor before each test. Tests set PlayerPrefs keys before calling Level or
 * Scenes, because the loaded scene is checked straight away.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts afresh and runs the game as the example does: a scene from Scenes, frames at
/// 60 a second, the rider's trigger messages sent to the NPCs.
/// </summary>
public abstract class Oyun
{
    /// <summary>
    /// One frame's time step. Run and RunUntil advance time only in steps of this size, so 60
    /// frames make one simulated second.
    /// </summary>
    protected const float Kare = 1f / 60;

    /// <summary>
    /// xUnit creates a new instance for every test, so this constructor serves as per-test setup.
    /// </summary>
    protected Oyun()
    {
        // With the invariant culture, expected strings such as "1,234 $" and the timer's decimal
        // point match on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Removes keys written by earlier tests, since PlayerPrefs state is shared across the run.
        PlayerPrefs.DeleteAll();
        // A new singleton keeps an interstitial that one test loaded or showed from carrying into
        // the next test.
        PelvizaGecis.Instance = new PelvizaGecis();
    }

    protected static void Run(float seconds)
    {
        // The loop runs while i is below seconds × 60, so a fractional count rounds up. For
        // example, 0.5 gives 30 frames and 65.5 gives 3930.
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Frame(Kare);
        }
    }

    /// <summary>
    /// Runs frames until the condition holds, for ten seconds at the most, and asserts that it does.
    /// </summary>
    protected static void RunUntil(System.Func<bool> condition)
    {
        // The condition is checked before each frame, so a condition that already holds runs no
        // frames. The 600-frame limit equals ten seconds at Kare.
        for (int i = 0; i < 600 && !condition(); i++)
        {
            Engine.Frame(Kare);
        }
        // Checked again after the loop, so the test fails if the condition still does not hold
        // after the last allowed frame.
        Assert.True(condition());
    }

    protected static GameKodlar Level(int levelno)
    {
        // Written before the scene is built, which is how Level(7) ends up with Level7 and not
        // Level6 in StartSpawnsTheChosenLevel.
        PlayerPrefs.SetInt("levelno", levelno);
        GameKodlar kodlar = Scenes.GamePlay();
        // One frame lets the scene's first-frame setup run before callers inspect it.
        Engine.Frame(Kare);
        return kodlar;
    }

    /// <summary>
    /// Looked up by tag on every access, so it always refers to the current scene's player.
    /// </summary>
    protected static GameObject Rider => GameObject.FindGameObjectWithTag("Player");

    protected static PelvizaMobilAds Admob => GameObject.Find("Admob").GetComponent<PelvizaMobilAds>();

    protected static void Trigger(string npcName, string message)
    {
        // Calls the NPC's handler by name with the rider's collider as its argument, which is what
        // a physics trigger would pass.
        GameObject.Find(npcName).SendMessage(message, Rider.GetComponent<Collider>());
    }

    protected static void Complete(string npcName)
    {
        Trigger(npcName, "OnTriggerEnter");
        // 3.1 seconds covers the three-second countdown plus a margin.
        // CountdownReads321AndCompletesThreeSecondsAfterGerisay shows completion falls between 3.0
        // and 3.1 seconds.
        Run(3.1f);
    }
}

/// <summary>
/// Tests of whole flows: level start, NPC jobs, enemy dogs, death, pause, leaving the level,
/// panels, video buttons, money and rating.
/// </summary>
public class Jobs : Oyun
{
    [Fact]
    public void StartSpawnsTheChosenLevel()
    {
        PlayerPrefs.SetInt("Coins", 1234);
        PlayerPrefs.SetInt("sesdurum", 1);
        PlayerPrefs.SetFloat("musicVol", 0.5f);
        GameKodlar kodlar = Level(7);
        Assert.NotNull(GameObject.Find("Level7"));
        Assert.Null(GameObject.Find("Level6"));
        // 1234 coins display as "1,234 $", using the invariant group separator.
        Assert.Equal("1,234 $", kodlar.Cointext.text);
        Assert.Equal(0.5f, AudioListener.volume);
        Run(0.6f);
        Assert.False(kodlar.GetComponent<MainExitOpener>().start.activeSelf);
        Run(0.15f);
        // The start panel is hidden at 0.6 s and shown by 0.75 s, so it opens somewhere in that
        // window.
        Assert.True(kodlar.GetComponent<MainExitOpener>().start.activeSelf);
        Assert.True(PelvizaGecis.Instance.IsInterstisialsAdReady);
    }

    [Fact]
    public void Mode32HidesTimerAndMinimapAndShowsParkur()
    {
        // Level 32 hides the timer, minimap, start panel and weapon NPC, and shows Parkur.
        GameKodlar kodlar = Level(32);
        Run(1);
        Assert.False(kodlar.TimeScrean.activeSelf);
        Assert.False(kodlar.Minimap.activeSelf);
        Assert.True(kodlar.Parkur.activeSelf);
        Assert.False(kodlar.GetComponent<MainExitOpener>().start.activeSelf);
        Assert.Null(GameObject.Find("WeaponNpc"));
    }

    [Fact]
    public void TimerShowsRunTimeAndStopsAtLevelEnd()
    {
        GameKodlar kodlar = Level(1);
        Run(65.5f);
        // 65.5 s is 1 min 5.5 s, so the text begins 01:05 followed by two more digits.
        Assert.Matches(@"^01:05\.\d\d$", kodlar.TimerText.text);
        kodlar.LevelBitti();
        string stopped = kodlar.TimerText.text;
        // After LevelBitti a further second of frames leaves the text unchanged.
        Run(1);
        Assert.Equal(stopped, kodlar.TimerText.text);
    }

    [Fact]
    public void WeaponNpcCountdownSwitchesMarkersAndRestoresHealth()
    {
        GameKodlar kodlar = Level(1);
        MainExitOpener exit = kodlar.GetComponent<MainExitOpener>();
        // Health is set below 500 so that the reset on completion can be seen.
        Rider.GetComponent<kopekzarar>().zararsayi = 100;
        Trigger("WeaponNpc", "OnTriggerEnter");
        Assert.True(kodlar.TimeDownMenu.activeSelf);
        Run(1);
        // Leaving after one second cancels the countdown. Three more seconds without the finish
        // panel show it did not continue.
        Trigger("WeaponNpc", "OnTriggerExit");
        Assert.False(kodlar.TimeDownMenu.activeSelf);
        Run(3);
        Assert.False(exit.finish.activeSelf);

        // Re-entering starts a fresh countdown that does run to completion.
        Trigger("WeaponNpc", "OnTriggerEnter");
        RunUntil(() => exit.finish.activeSelf);
        Assert.True(kodlar.zombierespawn);
        Assert.True(GameObject.Find("WeaponNpc").GetComponent<Animation>().IsPlaying("talk"));
        Assert.False(GameObject.Find("WeaponZone").GetComponent<MapMarker>().isActive);
        Assert.True(GameObject.Find("FinishZone").GetComponent<MapMarker>().isActive);
        // With no saved coins, the display shows only the 500 earned from this job.
        Assert.Equal("500 $", kodlar.Cointext.text);
        Assert.Equal(500, Rider.GetComponent<kopekzarar>().zararsayi);
        Engine.Frame(Kare);
        // zombierespawn is true only on the completion frame. BaseTurtle is false on the next
        // frame and is back true, together with FinishTurtle, half a second later.
        Assert.False(kodlar.zombierespawn);
        Assert.False(kodlar.BaseTurtle);
        Run(0.5f);
        Assert.True(kodlar.BaseTurtle && kodlar.FinishTurtle);
    }

    [Fact]
    public void FinishNpcCountdownEndsTheLevel()
    {
        PlayerPrefs.SetInt("Coins", 1000);
        GameKodlar kodlar = Level(7);
        // The finish NPC is triggered only after the weapon job is complete.
        Complete("WeaponNpc");
        Trigger("FinishNpc", "OnTriggerEnter");
        RunUntil(() => kodlar.LevelCompletePrefab.activeSelf);
        // The saved total rises by 1000 over the run, which includes the weapon job's 500.
        Assert.Equal(2000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("lv8"));
        // Level 7's best time is stored under BestS6. It comes to about 6.1 s: 3.1 from Complete
        // plus the finish countdown.
        Assert.Equal(6.1, PlayerPrefs.GetFloat("BestS6"), 0.05);
        Assert.Matches(@"^00:06\.\d\d$", kodlar.fBestTime);
        Assert.True(PelvizaGecis.Instance.IsInterstisialsAdReady);
        Run(0.6f);
        // The interstitial is still ready at completion but gone 0.6 s later, so it is shown after
        // a short delay.
        Assert.False(PelvizaGecis.Instance.IsInterstisialsAdReady);
    }

    [Fact]
    public void RatePromptOnSixthCompletionThenEveryFifth()
    {
        GameKodlar kodlar = Level(1);
        for (int completion = 1; completion <= 11; completion++)
        {
            kodlar.Rate.SetActive(false);
            kodlar.LevelCompletePrefab.SetActive(false);
            kodlar.LevelBitti();
            // Completions 6 and 11 show Rate in place of LevelCompletePrefab. Every other
            // completion shows the complete panel.
            bool prompt = completion == 6 || completion == 11;
            Assert.Equal(prompt, kodlar.Rate.activeSelf);
            Assert.Equal(!prompt, kodlar.LevelCompletePrefab.activeSelf);
        }
        // Cancelling the prompt swaps back to the complete panel.
        kodlar.CancelOylama();
        Assert.False(kodlar.Rate.activeSelf);
        Assert.True(kodlar.LevelCompletePrefab.activeSelf);
        kodlar.OylamaButton();
        Assert.Equal(-40, PlayerPrefs.GetInt("oy"));
        Assert.Equal("market://details?id=com.example.motorcycletrex", Application.openedURL);
    }

    [Fact]
    public void ChasingDogRunsBitesIdlesAndDiesOnce()
    {
        Level(1);
        GameObject dog = GameObject.Find("ZombieDog");
        Animation animation = dog.GetComponent<Animation>();
        kopekzarar zarar = Rider.GetComponent<kopekzarar>();
        // From this position the dog starts running on the very next frame.
        Rider.transform.position = new Vector3(40, 0, 35);
        Engine.Frame(Kare);
        Assert.True(animation.IsPlaying("run"));

        Run(1.5f);
        Assert.True(animation.IsPlaying("attack 2") || animation.IsPlaying("attack 3"));
        float health = zarar.zararsayi;
        // Clears overlays left by earlier bites so the count covers only the next 60 frames.
        Overlays();
        int overlays = 0;
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame(Kare);
            overlays += Overlays();
        }
        // Health drops 0.18 per frame while the dog bites, which is 10.8 over 60 frames.
        Assert.Equal(health - 60 * 0.18f, zarar.zararsayi, 0.01);
        Assert.InRange(overlays, 2, 3);
        // The bar fill is health divided by 500, the value restored on completing a job.
        Assert.Equal(zarar.zararsayi / 500, GameObject.Find("HealtBar").GetComponent<UIBarScript>().fill, 0.01);

        // At 75 units behind the dog it idles and at 65 it runs, so its chase range ends between
        // those distances.
        Rider.transform.position = new Vector3(dog.transform.position.x, 0, dog.transform.position.z - 75);
        Engine.Frame(Kare);
        Assert.True(animation.IsPlaying("idle"));
        Rider.transform.position = new Vector3(dog.transform.position.x, 0, dog.transform.position.z - 65);
        Engine.Frame(Kare);
        Assert.True(animation.IsPlaying("run"));
        Rider.transform.position = new Vector3(dog.transform.position.x, 0, dog.transform.position.z - 75);
        Engine.Frame(Kare);
        Assert.True(animation.IsPlaying("idle"));

        dog.GetComponent<DamageEnemy>().myZombieIsDead = true;
        Engine.Frame(Kare);
        // Death plays once. After the test switches to lying, half a second of frames does not
        // restart death.
        Assert.True(animation.IsPlaying("death"));
        animation.Play("lying");
        Run(0.5f);
        Assert.True(animation.IsPlaying("lying"));
    }

    /// <summary>
    /// Counts the pain overlays now in the scene and takes them away.
    /// </summary>
    static int Overlays()
    {
        int count = 0;
        // Find returns one match at a time, and destroying it lets the next Find return another.
        // The loop ends when Find returns null.
        for (GameObject o; (o = GameObject.Find("PainFade")) != null; count++)
        {
            Object.Destroy(o);
        }
        return count;
    }

    [Fact]
    public void IdleDogLoopsIdleAgainOnEveryEnable()
    {
        Level(1);
        GameObject idleDog = GameObject.Find("IdleDog");
        // The Animation sits on the child named Model, not on IdleDog itself.
        Animation animation = GameObject.Find("Model").GetComponent<Animation>();
        Assert.True(animation.IsPlaying("idle"));
        Assert.Equal(WrapMode.Loop, animation["idle"].wrapMode);
        idleDog.SetActive(false);
        animation.Play("walk");
        // Re-enabling IdleDog replaces the walk the test started with idle.
        idleDog.SetActive(true);
        Assert.True(animation.IsPlaying("idle"));
    }

    [Fact]
    public void DeathPlaysSoundThenOpensFailedPanelAndDropsRunCoins()
    {
        PlayerPrefs.SetInt("Coins", 100);
        GameKodlar kodlar = Level(1);
        Complete("WeaponNpc");
        // One point of health, so the first bite is fatal.
        Rider.GetComponent<kopekzarar>().zararsayi = 1;
        // Placing the rider on the dog starts a bite at once.
        Rider.transform.position = GameObject.Find("ZombieDog").transform.position;
        Run(0.2f);
        Assert.True(Rider.GetComponent<AudioSource>().isPlaying);
        Assert.True(Rider.GetComponent<Animation>().IsPlaying("death"));
        Assert.True(GameObject.Find("ZombieDog").GetComponent<Animation>().IsPlaying("idle"));
        // After 0.2 s the death sound and animation run and the dog idles, but the failed panel is
        // not open yet.
        Assert.False(kodlar.FailedPrefab.activeSelf);

        Run(2);
        Assert.True(kodlar.FailedPrefab.activeSelf);
        // gecicipara is cleared on failure, and the saved Coins stay at 100, so the weapon job's
        // 500 is not kept.
        Assert.Equal(0, kodlar.gecicipara);
        string stopped = kodlar.TimerText.text;
        Run(1);
        Assert.Equal(stopped, kodlar.TimerText.text);
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void KeyPPausesAndShowsInterstitialAfterHalfRealSecond()
    {
        PlayerPrefs.SetInt("sesdurum", 1);
        PlayerPrefs.SetFloat("musicVol", 0.8f);
        GameKodlar kodlar = Level(1);
        Run(0.5f);
        Input.PressKey(KeyCode.P);
        Engine.Frame(Kare);
        Assert.True(kodlar.popupPrefab.activeSelf);
        // Pausing mutes audio and sets timeScale to 0.
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Admob.Loading.activeSelf);
        string paused = kodlar.TimerText.text;

        Run(0.4f);
        Assert.True(PelvizaGecis.Instance.IsInterstisialsAdReady);
        Run(0.2f);
        // The interstitial is shown between 0.4 and 0.6 s of frames, even though timeScale is 0.
        Assert.False(PelvizaGecis.Instance.IsInterstisialsAdReady);
        Assert.False(Admob.Loading.activeSelf);
        // The timer does not advance while paused.
        Assert.Equal(paused, kodlar.TimerText.text);

        kodlar.ClosePause();
        Assert.False(kodlar.popupPrefab.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Volume returns to musicVol because sesdurum is 1.
        Assert.Equal(0.8f, AudioListener.volume);
    }

    [Fact]
    public void LeavingLoadsNextLevelSameLevelGarageOrQuits()
    {
        // From level 29, NexGame writes 30 to levelno and reloads GamePlay.
        Level(29).NexGame();
        Assert.Equal(30, PlayerPrefs.GetInt("levelno"));
        Assert.Equal("GamePlay", Application.loadedLevelName);
        GameKodlar kodlar = Level(30);
        // timeScale is set to 0 to show that NexGame puts it back to 1. Level 30 keeps levelno at
        // 30.
        Time.timeScale = 0;
        kodlar.NexGame();
        Assert.Equal(30, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(1, Time.timeScale);
        kodlar.BackMenu();
        Assert.Equal("Garage", Application.loadedLevelName);
        kodlar.RestartGame();
        Assert.Equal("GamePlay", Application.loadedLevelName);
        kodlar.exitgame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void StartAndFinishPanelsClose()
    {
        GameKodlar kodlar = Level(1);
        MainExitOpener exit = kodlar.GetComponent<MainExitOpener>();
        Run(1);
        exit.CloseStartDialog();
        Assert.False(exit.start.activeSelf);
        Complete("WeaponNpc");
        Assert.True(exit.finish.activeSelf);
        exit.CloseFinishDialog();
        Assert.False(exit.finish.activeSelf);
    }

    [Fact]
    public void VideoButtonsFollowVideoAvailability()
    {
        PelvizaMobilAds garage = Scenes.Garage();
        Engine.Frame(Kare);
        // The garage video button hides once a video has been shown.
        Assert.True(garage.buton.activeSelf);
        garage.ShowVideo();
        Engine.Frame(Kare);
        Assert.False(garage.buton.activeSelf);

        // A fresh singleton makes the video available again for the gameplay scene.
        PelvizaGecis.Instance = new PelvizaGecis();
        Level(1);
        Assert.True(Admob.PauseW.activeSelf && Admob.FailedW.activeSelf && Admob.FinishW.activeSelf);
        Admob.ShowVideo();
        Engine.Frame(Kare);
        Assert.False(Admob.PauseW.activeSelf || Admob.FailedW.activeSelf || Admob.FinishW.activeSelf);
    }

    [Fact]
    public void SetMoneyAddsOrSpendsAndSaves()
    {
        PlayerPrefs.SetInt("Coins", 300);
        PelvizaMobilAds garage = Scenes.Garage();
        Engine.Frame(Kare);
        // 300 + 200 = 500, then 500 − 450 = 50, and the result is saved to Coins.
        garage.SetMoney(200);
        Assert.Equal("500", garage.totalMoneyText.text);
        garage.SetMoney(-450);
        Assert.Equal("50", garage.totalMoneyText.text);
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void AdsLevelBittiOpensRateMenuOnSixthAndOylamaButtonSetsMinus50()
    {
        Level(1);
        Run(0.3f);
        for (int completion = 1; completion <= 6; completion++)
        {
            // RateMenu stays closed for the first five calls and opens on the sixth.
            Assert.False(Admob.RateMenu.activeSelf);
            Admob.LevelBitti();
        }
        Assert.True(Admob.RateMenu.activeSelf);
        Run(0.6f);
        // The interstitial is consumed within 0.6 s of the sixth call.
        Assert.False(PelvizaGecis.Instance.IsInterstisialsAdReady);
        Admob.OylamaButton();
        Assert.False(Admob.RateMenu.activeSelf);
        Assert.Equal(-50, PlayerPrefs.GetInt("oy"));
        Assert.Equal("market://details?id=com.example.app", Application.openedURL);
    }
}

/// <summary>
/// Tests of single rules: best-time comparison, countdown timing, coin text, RemoveAds and the
/// sesdurum mute.
/// </summary>
public class Rules : Oyun
{
    [Fact]
    public void BestTimeIsTheShorterWholeTime()
    {
        GameKodlar kodlar = Level(1);
        // The first row sets 1:50. A slower 2:10 keeps it, a faster 0:55 replaces it, and 1:10
        // keeps 0:55, so rows compare total time, not minutes or seconds alone.
        foreach ((float minutes, float seconds, string best) in new[] { (1f, 50f, "01:50.00"), (2f, 10f, "01:50.00"), (0f, 55f, "00:55.00"), (1f, 10f, "00:55.00") })
        {
            kodlar.minutes = minutes;
            kodlar.seconds = seconds;
            kodlar.LevelBitti();
            Assert.Equal(best, kodlar.fBestTime);
        }
    }

    [Fact]
    public void CountdownReads321AndCompletesThreeSecondsAfterGerisay()
    {
        GameKodlar kodlar = Level(1);
        Trigger("WeaponNpc", "OnTriggerEnter");
        foreach (string shown in new[] { "3", "2", "1" })
        {
            // Samples are taken at 0.5, 1.5 and 2.5 s after entering. The finish panel is absent
            // at 3.0 s and present by 3.1 s.
            Run(0.5f);
            Assert.Equal(shown, kodlar.CountDownText.text);
            Run(0.5f);
        }
        Assert.False(kodlar.GetComponent<MainExitOpener>().finish.activeSelf);
        Run(0.1f);
        Assert.True(kodlar.GetComponent<MainExitOpener>().finish.activeSelf);
    }

    [Fact]
    public void CoinsOf50OrLessShowPlainly()
    {
        PlayerPrefs.SetInt("Coins", 0);
        // With zero coins the text is "0 $".
        Assert.Equal("0 $", Level(1).Cointext.text);
    }

    [Fact]
    public void RemoveAdsSkipsInterstitials()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        GameKodlar kodlar = Level(1);
        Run(0.5f);
        Assert.False(PelvizaGecis.Instance.IsInterstisialsAdReady);
        // An interstitial loaded by hand stays unshown after LevelBitti and 0.6 s of frames.
        PelvizaGecis.Instance.LoadInterstitial();
        kodlar.LevelBitti();
        Run(0.6f);
        Assert.True(PelvizaGecis.Instance.IsInterstisialsAdReady);
    }

    [Fact]
    public void Sesdurum0MutesAtStartAndAfterPause()
    {
        PlayerPrefs.SetFloat("musicVol", 0.8f);
        GameKodlar kodlar = Level(1);
        // sesdurum is absent after DeleteAll, so the volume is 0 despite musicVol being 0.8, and
        // ClosePause keeps it at 0.
        Assert.Equal(0, AudioListener.volume);
        kodlar.ClosePause();
        Assert.Equal(0, AudioListener.volume);
    }
}
