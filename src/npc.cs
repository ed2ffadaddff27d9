using UnityEngine;

/// <summary>
/// A marker's NPC. Riding into its trigger starts GameKodlar's countdown for this marker and
/// leaving it cancels the countdown.
/// </summary>
public class npc : MonoBehaviour
{
    // "dialog" on WeaponNpc, "finish" on FinishNpc: what GameKodlar.hangisi must read.
    public string hangisi;
    Animation _animation;
    GameKodlar kodlar;

    void Start()
    {
        kodlar = GameObject.Find("kodlar").GetComponent<GameKodlar>();
        _animation = GetComponent<Animation>();
        _animation["idle"].wrapMode = WrapMode.Loop;
        _animation.Play("idle");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            kodlar.hangisi = hangisi;
            kodlar.gerisay();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            kodlar.gerisayiptal();
        }
    }

    /// <summary>
    /// Called when this NPC's marker completes.
    /// </summary>
    public void Animchange()
    {
        _animation["talk"].wrapMode = WrapMode.Loop;
        _animation.Play("talk");
    }
}
