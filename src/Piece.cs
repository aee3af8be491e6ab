using UnityEngine;

/// <summary>
/// A part of a cart: a wheel, a weapon or the rider's seat. It breaks when its hp runs out.
/// </summary>
public class Piece : MonoBehaviour
{
    public float hp = 100;
    [HideInInspector] public bool alive = true; //false once the rider is dead
    public ParticleSystem collideCritical;

    /// <summary>
    /// Folds the damage reduction into hp, so a hit of hp + 1 still breaks the piece.
    /// </summary>
    public void SetPlayerHp(float hp, float hpReduction)
    {
        this.hp *= hp / hpReduction;
    }

    public void Hit(float damage)
    {
        hp -= damage;
        if (hp <= 0)
            Destroy(gameObject);
    }

    /// <summary>
    /// Holds this piece's body to the other piece's body.
    /// </summary>
    public void Join(Piece other)
    {
        gameObject.AddComponent<FixedJoint2D>().connectedBody = other.GetComponent<Rigidbody2D>();
    }
}
