/*
 * Turns mouse drags and arrow keys into a drive direction and speed for the player's cart, then
 * applies them as forces to its wheels. Update reads input and tracks where the last direction
 * change happened. Whenever the direction flips, it switches the wheel smoke and tells the enemy
 * controller. FixedUpdate then pushes each wheel with hp above zero along the cart's right axis,
 * scaled by the speed Update computed. Neither does anything outside the play state.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(Cart))]
public class PlayerController : MonoBehaviour
{
    [HideInInspector] public int goDir;
    private Cart cart;
    private EnemyController enemyController;
    [HideInInspector] public ParticleSystem smokeBack, smokeFront;

    private Vector2 lastDirChangeMousePos, prevMousePos;
    private float speed, maxSpeed = 1, controlMultiplier = 100;

    public WheelVisual[] wheels;

    void Start()
    {
        cart = GetComponent<Cart>();
        enemyController = GameController.inst.levelManager.enemy.GetComponent<EnemyController>();
        wheels = GetComponentsInChildren<WheelVisual>();
        if (ABTestManager.instance.incremental)
        {
            var hp = GameController.inst.upgradeManager.playerHpMultiplicator;
            var hpReduction = GameController.inst.upgradeManager.playerHpReductionMultiplicator;
            Debug.Log(GameController.inst.upgradeManager.lvlHealth);
            foreach (var item in GetComponentsInChildren<Piece>())
            {
                item.SetPlayerHp(hp, hpReduction);
            }
        }
        // Halving controlMultiplier doubles speed per pixel dragged, on top of the raised cap.
        if (ABTestManager.instance.highSpeed)
        {
            maxSpeed = 2;
            controlMultiplier = 50;
        }
    }

    void Update()
    {
        if (GameController.inst.State != GameController.States.play)
            return;

        // The smoke systems are looked up lazily on the first play frame, and the back one is
        // turned 180 degrees once.
        if (smokeBack == null)
        {
            smokeBack = cart.backWheel.gameObject.transform.Find("SmokeWheels").GetComponent<ParticleSystem>();
            smokeBack.transform.Rotate(Vector3.up, 180);
        }
        if (smokeFront == null)
        {
            smokeFront = cart.frontWheel.gameObject.transform.Find("SmokeWheels").GetComponent<ParticleSystem>();
        }

        //### ARROW KEYS
        if (Input.GetKey(KeyCode.RightArrow))
            goDir = 1;
        // Keys set only goDir; FixedUpdate multiplies by speed, which only mouse dragging sets.
        if (Input.GetKey(KeyCode.LeftArrow))
            goDir = -1;

        //### MOUSE
        if (Input.GetMouseButtonDown(0))
            lastDirChangeMousePos = prevMousePos = Input.mousePosition;

        if (Input.GetMouseButton(0))
        {
            // A flip is detected when the pointer moves against the current direction, and
            // resetting lastDirChangeMousePos makes speed restart from zero after each turn.
            if (Input.mousePosition.x > prevMousePos.x && goDir <= 0)
            {
                lastDirChangeMousePos = Input.mousePosition;
                goDir = 1;
                enemyController.onPlayerChangeDir();
                if (smokeBack != null) smokeBack.Play();
                if (smokeFront != null) smokeFront.Stop();
            }
            else if (Input.mousePosition.x < prevMousePos.x && goDir >= 0)
            {
                lastDirChangeMousePos = Input.mousePosition;
                goDir = -1;
                enemyController.onPlayerChangeDir();
                if (smokeBack != null) smokeBack.Stop();
                if (smokeFront != null) smokeFront.Play();
            }

            // Speed grows with drag distance from the last turn point, not per frame: with
            // defaults 60 pixels gives 0.6 and 150 pixels is capped at 1, while highSpeed gives 2
            // at 100 pixels.
            speed = Mathf.Abs(Input.mousePosition.x - lastDirChangeMousePos.x) / controlMultiplier;
            if (speed > maxSpeed)
                speed = maxSpeed;
            prevMousePos = Input.mousePosition;

            foreach (var item in wheels)
                item.RotateWheels(goDir * speed * 10);
        }

        if (Input.GetMouseButtonUp(0))
        {
            speed = 0;
            goDir = 0;
            if (smokeBack != null)
                smokeBack.Stop();
            if (smokeFront != null)
                smokeFront.Stop();
        }
    }

    void FixedUpdate()
    {
        if (GameController.inst.State != GameController.States.play)
            return;

        for (int i = 0; i < cart.wheels.Count; i++)
            if (cart.wheels[i].hp > 0)
            {
                var rb = cart.wheels[i].GetComponent<Rigidbody2D>();
                float thrust = cart.thrust;
                // Example with thrust 100 and goDir 1: the back wheel gets 80 and the front wheel
                // 120, and with goDir -1 the split reverses.
                if (cart.wheels[i] == cart.backWheel)
                    thrust -= goDir * 20;
                if (cart.wheels[i] == cart.frontWheel)
                    thrust += goDir * 20;

                if (goDir != 0 && rb != null)
                    rb.AddForce(goDir * transform.right * thrust * speed);
            }
    }
}
