/*
 * Decides the round when a rider's body hits the ground, is hit by a weapon, or falls out of the
 * level, and attaches a struck body to the weapon that hit it. An enemy rider going down wins the
 * round and a player rider going down loses it. Each outcome is followed by a camera zoom after a
 * short delay. A 0.2 second cooldown blocks hits from being handled back to back.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(Piece))]
public class Rider : MonoBehaviour
{
    [HideInInspector] public MultipleTargetCamera multiCamera;
    public bool isEnemy; //if false - this is player

    public ParticleSystem bloodPS;

    private LevelManager lm;
    Piece seat;
    /// <summary>
    /// Seconds left before another weapon hit is handled; Update counts it down and clamps it at
    /// zero.
    /// </summary>
    private float cooldown;

    void Start()
    {
        lm = GameController.inst.levelManager;
        seat = GetComponent<Piece>();
        multiCamera = FindObjectOfType<MultipleTargetCamera>();
    }

    void ResetCooldown()
    {
        cooldown = 0.2f;
    }

    void OnCollisionEnter2D(Collision2D collision) //if target collide weapon -> this is win
    {
        if (GameController.inst.State != GameController.States.play)
            return;

        if (collision.gameObject.CompareTag("Ground"))//if body on ground
        {
            //### FALL! :(
            ResetCooldown();
            // Marking the seat dead here also makes the stick handling below return for this same
            // collision.
            seat.alive = false;
            var fallPS = isEnemy ? transform.Find("FallCircleRed").GetComponent<ParticleSystem>() : transform.Find("FallCircleBlue").GetComponent<ParticleSystem>();
            fallPS.transform.eulerAngles = Vector3.zero;
            fallPS.Play();
            // Destroying the FixedJoint2D components frees the body from whatever it was jointed
            // to.
            foreach (var item in GetComponents<FixedJoint2D>())
                Destroy(item);

            if (isEnemy)
            {
                Debug.Log("WIN!");
                GameController.inst.Win();
                DOVirtual.DelayedCall(0.7f, multiCamera.VictoryFallZoom);
            }
            else
            {
                Debug.Log("LOSE!");
                GameController.inst.Lose();
                DOVirtual.DelayedCall(0.7f, multiCamera.LossFallZoom);
            }
        }

        //### TRY TO STICK BODY!
        if (!seat.alive) //if target alive yet
            return;

        if (cooldown > 0)
            return;

        bool bodyWeaponCollision = collision.gameObject.layer == 11 || collision.gameObject.layer == 12;//if body collide with enemy weapon(11) or player weapon(12)
        bool bodySelfWeaponCollision = collision.gameObject.layer == 17/*player weapon*/ || collision.gameObject.layer == 18/*enemy weapon*/;//if body collide with self weapon

        if (bodyWeaponCollision && collision.gameObject.GetComponent<Weapon>())//if hit by weapon
        {
            ResetCooldown();
            if (bloodPS)
                bloodPS.Play();

            if (isEnemy) //player JOIN! 
            {
                Debug.Log("headshot WIN!");
                // The critical effect plays on the striking piece only if one is assigned.
                if (collision.gameObject.GetComponent<Piece>().collideCritical)
                    collision.gameObject.GetComponent<Piece>().collideCritical.Play();
                GameController.inst.Win();
                DOVirtual.DelayedCall(0.7f, multiCamera.VictoryZoom);

                //destroy all enemy weapons
                foreach (var item in lm.enemy.weapons)
                {
                    // Damage of hp + 1 exceeds each remaining weapon's hp, and null entries are
                    // skipped.
                    if (item)
                        item.Hit(item.hp + 1);
                }
            }
            else if (collision.gameObject.layer != 18) //if enemy need hurt player => LOSE
            {
                Debug.Log("headshot LOSE!");
                GameController.inst.Lose();
                DOVirtual.DelayedCall(0.7f, multiCamera.VictoryZoom);

                //destroy player weapons - RULES! :)
                foreach (var item in lm.player.weapons)
                {
                    if (item)
                        item.Hit(item.hp + 1);
                }
            }

            //JOIN
            foreach (var item in GetComponents<FixedJoint2D>())
                Destroy(item);

            // The body is moved onto the striking weapon's stick point and joined to its Piece,
            // after the old joints were removed for either side.
            if (collision.gameObject.GetComponent<Weapon>())
            {
                transform.position = collision.gameObject.GetComponent<Weapon>().stickPoint.transform.position;
                seat.Join(collision.gameObject.GetComponent<Piece>());
            }
        }

    }

    void Update()
    {
        if (cooldown < 0)
            cooldown = 0;
        if (cooldown > 0)
            cooldown -= Time.deltaTime;

        // A rider below y = -5 counts as fallen off the level and decides the round like a ground
        // fall.
        if (transform.position.y < -5 && GameController.inst.State == GameController.States.play)
        {
            if (isEnemy)
            {
                GameController.inst.Win();
                DOVirtual.DelayedCall(0.6f, () => { multiCamera.VictoryFallZoom(); });
            }
            else
            {
                GameController.inst.Lose();
                DOVirtual.DelayedCall(0.7f, multiCamera.LossFallZoom);
            }
        }
    }
}
