/*
 * Loops the child Animation's "idle" clip from a random starting point, both at Start and each
 * time the object is enabled, so that copies placed together don't animate in step. A clip named
 * "idle" must exist.
 */
using UnityEngine;
public class kopekanimasyonduran : MonoBehaviour
{
    Transform motor;

    Animation _animation;
    void OnEnable()
    {
        _animation = GetComponentInChildren<Animation>();
        _animation["idle"].wrapMode = WrapMode.Loop;
        _animation.Play("idle");
        _animation["idle"].normalizedTime = Random.value;
    }

    // Use this for initialization
	void Start ()
    {
        _animation = GetComponentInChildren<Animation>();
        _animation["idle"].wrapMode = WrapMode.Loop;
        _animation.Play("idle");
        _animation["idle"].normalizedTime = Random.value;
    }
	
	// Update is called once per frame
	void Update ()
    {
       
		
	}
}
