/*
 * Tracks player health, shows it on the health bar and reports death to GameKodlar. Attackers call
 * zararveruzak once per frame while in range: each call drains 0.18, and a red pain overlay is
 * spawned at most every 0.4 s. When health reaches zero, Update plays the death sound and the bike
 * death animation once. After the sound stops, it calls LevelFailed and stops the level timer.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

[AddComponentMenu("VMotor/MotorControl")]
public class kopekzarar : MonoBehaviour
{
    public float zararsayi = 500;
    UIBarScript canbar;
    float MaxSayi = 500;
    Color PainColor = new Color(0.221f, 0f, 0f, 0.44f);
    Color painFadeColor;
    public GameObject painFadeObj;
    public Texture2D painTexture;
    bool kontrol;
    bool DeathKontrol;
    public bool Death;
    AudioSource DeathSound;

    BikeAnimation oldu;

    GameKodlar GameKontrol;

    IEnumerator bekle()
    {
        yield return new WaitForSeconds(0.4f);
        kontrol = false;
    }

    bool key = false;
    bool sound = false;

	void Update ()
    {



        if (!DeathSound.isPlaying && key)
        {
            sound = true;
            key = false;
        }
        // The int casts show drains as whole steps: 500 minus 0.18 is 499.82, which displays as
        // 499. Draining from 500 to zero takes about 2778 calls.
        canbar.UpdateValue((int)zararsayi, (int)MaxSayi);
        
        if (zararsayi <= 0 && DeathKontrol ==false)
        {
            Death = true;
            DeathKontrol = true;
           DeathSound.Play();
           oldu.oldu();
            if(DeathSound.isPlaying)
            {
                
               
                key = true;
               

            }
        }

        if (sound)
        {
          
            GameKontrol.LevelFailed();
            GameKontrol.LevelKontrol = true;
            
            sound = false;
        }

    }

    public void PlayerDeath()
    {
    }

    void Start()
    {
        canbar = GameObject.Find("HealtBar").GetComponent<UIBarScript>();

        GameKontrol = GameObject.Find("kodlar").GetComponent<GameKodlar>();
        DeathSound = GetComponent<AudioSource>();

        oldu = GameObject.FindGameObjectWithTag("Player").GetComponent <BikeAnimation> ();
    }

   


    public void zararveruzak()
    {
        if (kontrol == false)
        {

            GameObject go = Instantiate(painFadeObj);
            PainFade fader = go.GetComponent<PainFade>();
            fader.FadeIn(PainColor, painTexture, 0.75f);
            kontrol = true;
            StartCoroutine(bekle());
        }


     
        zararsayi -= 0.18f;
      
    }

}
