/*
 * Plays the hit particles whenever this body collides with an EnemyPoint-tagged object.
 */
using UnityEngine;

public class SpearHit : MonoBehaviour
{
    public ParticleSystem hit;

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("EnemyPoint"))
        {
            hit.Play();
        }
    }
}
