/*
 * Drives an enemy dog that chases and bites the player. Each frame it measures the distance to the
 * player and, while alive, turns to face them on the ground plane. It runs toward the player
 * within 70 units, and within 3 units it calls the player's damage method and loops one of two
 * randomly chosen attack clips. Once DamageEnemy marks it dead, it plays the death clip once.
 * Beyond 70 units, or after the player dies, it returns to idle.
 */
using UnityEngine;

public class kopekzombie : MonoBehaviour {

    public int health = 50;
    public bool run;
    public bool attack;
    public bool idle;
    public float hiz;
    public float mesafe;
    private Vector3 poz;
    private Vector3 direction;
    private Transform karakter;
    private kopekzarar hasar;
    public Animation _animation;
    bool deathkontrol;
    public AudioSource audio;
    DamageEnemy DeathControl;
   public void AnimaAttackSound(string gelen)
    {

    }

    void Start () {
        DeathControl = GetComponent<DamageEnemy>();
        karakter = GameObject.FindGameObjectWithTag("Player").transform;
        hasar = GameObject.FindGameObjectWithTag("Player").GetComponent<kopekzarar>();

    }
	void Update () {
        // Uses the dog's own height, so LookAt turns it only around the vertical axis.
        poz = new Vector3(karakter.position.x, transform.position.y, karakter.position.z);

        mesafe = Vector3.Distance(transform.position, karakter.position);

        if (DeathControl.myZombieIsDead == false)
        {
            transform.LookAt(poz);
        }

        if (mesafe < 70 && attack == false && DeathControl.myZombieIsDead == false && hasar.Death== false)
        {
            if (run == false)
            {
                _animation["run"].wrapMode = WrapMode.Loop;
                _animation.Play("run");
                run = true;
                idle = false;
            }
            // Each step is proportional to the remaining distance: at 20 units with a 0.02 s
            // frame, it moves 1.6 units. MoveTowards never passes the target.
            transform.position = Vector3.MoveTowards(transform.position, karakter.position, mesafe * Time.deltaTime * 4);
        }

        if (mesafe < 3 && DeathControl.myZombieIsDead == false && hasar.Death == false)
        {
            hasar.zararveruzak();
                attack = true;
                if (run)
                {
                    // Random.Range with integer bounds excludes 2, so each attack clip has an even
                    // chance. A clip is picked only on the frame that ends a run, so it isn't
                    // re-chosen every frame.
                    bool saldiri3 = Random.Range(0, 2) == 0;
                    
                    if (saldiri3 == true)
                    {

                        _animation["attack 3"].wrapMode = WrapMode.Loop;
                        _animation.Play("attack 3");
                        

                    }
                    else
                    {

                        _animation["attack 2"].wrapMode = WrapMode.Loop;
                        _animation.Play("attack 2");
                       
                    }

                    run = false;
                    idle = false;

                }

            
        }
        else if (mesafe < 1.5 && DeathControl.myZombieIsDead == false && hasar.Death == false)
        {
            hasar.zararveruzak();
            attack = true;
            if (run)
            {
                bool saldiri3 = Random.Range(0, 2) == 0;
                if (saldiri3 == true)
                {

                    _animation["attack 3"].wrapMode = WrapMode.Loop;
                    _animation.Play("attack 3");


                }
                else
                {

                    _animation["attack 2"].wrapMode = WrapMode.Loop;
                    _animation.Play("attack 2");

                }

                run = false;
                idle = false;
            }
        }
        else
        {
            // Clearing attack lets the run branch restart the run clip on the next frame if the
            // player is still within 70 units.
            attack = false;
        }
        if(DeathControl.myZombieIsDead && deathkontrol==false && hasar.Death == false)
        {
            _animation.Play("death");
            attack = false;
            idle = false;
            run = false;
            deathkontrol = true;
        }


        // Stopping the audio here silences a living dog once it gives up the chase or the player
        // has died. A dead dog keeps its death animation.
        if (((mesafe > 70 && attack == false) || hasar.Death==true) && DeathControl.myZombieIsDead == false)
        {
            if (idle == false)
            {
                _animation["idle"].wrapMode = WrapMode.Loop;
                _animation.Play("idle");
                idle = true;
                run = false;
                audio.Stop();
            }
        }

    }
}
