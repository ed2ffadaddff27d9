using UnityEngine;

/// <summary>
/// The rider's animations.
/// </summary>
public class BikeAnimation : MonoBehaviour
{
    public void oldu()
    {
        GetComponent<Animation>().Play("death");
    }
}
