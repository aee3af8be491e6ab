using UnityEngine;

/// <summary>
/// Mirrors the player: it stands still until the player first moves, then goes the opposite way, so
/// the carts charge at each other or both draw back.
/// </summary>
[RequireComponent(typeof(Cart))]
public class EnemyController : MonoBehaviour
{
    [HideInInspector] public int goDir;
    private Cart cart;

    void Start()
    {
        cart = GetComponent<Cart>();
    }

    public void onPlayerChangeDir()
    {
        goDir = -GameController.inst.levelManager.player.GetComponent<PlayerController>().goDir;
    }

    void FixedUpdate()
    {
        if (GameController.inst.State != GameController.States.play)
            return;

        foreach (var item in cart.wheels)
            if (item.hp > 0)
                item.GetComponent<Rigidbody2D>().AddForce(goDir * transform.right * cart.thrust);
    }
}
