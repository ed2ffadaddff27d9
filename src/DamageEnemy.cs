using UnityEngine;

/// <summary>
/// A dog's life. kopekzombie stops chasing and plays its death clip once this is set.
/// </summary>
public class DamageEnemy : MonoBehaviour
{
    public bool myZombieIsDead;
}
