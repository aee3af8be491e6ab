/*
 * Builds the example's scene in code: a GameController object that also carries LevelManager,
 * UpgradeManager and ABTestManager, a camera, the offline earnings panel, a tagged ground and two
 * carts, with the references the scripts need set by hand. Build only creates objects, and no
 * script runs until the first Engine.Step sends Awake and Start. Contact hands an
 * OnCollisionEnter2D message to the scripts on both objects. Drag moves the mouse while stepping
 * the frame loop itself.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;

// The engine's part: builds the game's scene in code, setting what the editor would have set, and
// delivers contacts and mouse drags.
public class Scene
{
    public GameController game;
    public ABTestManager abTest;
    public Camera camera;
    public OfflineEarningsView offline;
    public TextMeshProUGUI offlineCoinsText;
    public GameObject offlineView, claimX3, coinsParticles, bigCoinsParticles, ground;
    public Cart player, enemy;
    public Rider playerRider, enemyRider;

    public static Scene Build()
    {
        var scene = new Scene();
        var main = new GameObject("GameController");
        scene.game = main.AddComponent<GameController>();
        // GameController's Awake reads upgradeManager, so this reference has to be set before the
        // first Step; the chained assignment also keeps LevelManager in a local for the carts
        // below.
        var levelManager = scene.game.levelManager = main.AddComponent<LevelManager>();
        scene.game.upgradeManager = main.AddComponent<UpgradeManager>();
        scene.abTest = main.AddComponent<ABTestManager>();

        var camera = new GameObject("Main Camera");
        scene.camera = camera.AddComponent<Camera>();
        camera.AddComponent<MultipleTargetCamera>();
        camera.AddComponent<ABTESTDynamicCamera>();

        var offline = new GameObject("OfflineEarnings");
        scene.offline = offline.AddComponent<OfflineEarningsView>();
        scene.offlineView = Child(offline, "Panel");
        scene.offlineCoinsText = Child(scene.offlineView, "CoinsText").AddComponent<TextMeshProUGUI>();
        scene.claimX3 = Child(scene.offlineView, "BtnClaim_x3");
        scene.coinsParticles = Child(offline, "CoinsParticles");
        scene.bigCoinsParticles = Child(offline, "BigCoinsParticles");
        scene.coinsParticles.SetActive(false);
        scene.bigCoinsParticles.SetActive(false);
        // Serialize finds non-public instance fields by exact name; a name the view lacks makes
        // GetField return null and SetValue throw a NullReferenceException.
        Serialize(scene.offline, "coinsText", scene.offlineCoinsText);
        Serialize(scene.offline, "view", scene.offlineView);
        Serialize(scene.offline, "btnClaim_x3", scene.claimX3);
        Serialize(scene.offline, "coinsParticles", scene.coinsParticles);
        Serialize(scene.offline, "bigCoinsParticles", scene.bigCoinsParticles);

        scene.ground = new GameObject("Ground") { tag = "Ground" };
        // LevelManager's player must be set, because EnemyController reads levelManager.player
        // through GameController.inst to mirror its goDir.
        levelManager.player = scene.player = BuildCart("Player", false, -5, out scene.playerRider);
        levelManager.enemy = scene.enemy = BuildCart("Enemy", true, 5, out scene.enemyRider);
        return scene;
    }

    // The enemy's cart faces left.
    static Cart BuildCart(string name, bool isEnemy, float x, out Rider rider)
    {
        var root = new GameObject(name);
        root.transform.position = new Vector3(x, 0);
        var cart = root.AddComponent<Cart>();
        cart.thrust = 100;
        if (isEnemy)
            root.AddComponent<EnemyController>();
        else
            root.AddComponent<PlayerController>();
        // ahead is +1 for the player and -1 for the enemy: the player at x -5 gets its back wheel
        // at -6, its front wheel and weapon at -4 and its stick point at -2; the enemy at 5 gets
        // 6, 4 and 2.
        float ahead = isEnemy ? -1 : 1;
        cart.backWheel = Wheel(root, "BackWheel", x - ahead);
        cart.frontWheel = Wheel(root, "FrontWheel", x + ahead);
        cart.wheels = new List<Piece> { cart.backWheel, cart.frontWheel };

        var weapon = Child(root, "Weapon", new Vector3(x + ahead, 1));
        weapon.layer = isEnemy ? 11 : 12;
        cart.weapons = new List<Piece> { weapon.AddComponent<Piece>() };
        weapon.AddComponent<Weapon>().stickPoint = Child(weapon, "StickPoint", new Vector3(x + 3 * ahead, 1)).transform;
        weapon.AddComponent<SpearHit>().hit = Child(weapon, "Hit").AddComponent<ParticleSystem>();
        weapon.AddComponent<Rigidbody2D>();

        var body = Child(root, "Rider", new Vector3(x, 1));
        // Only the enemy's rider gets the EnemyPoint tag; the player's stays Untagged.
        if (isEnemy)
            body.tag = "EnemyPoint";
        body.AddComponent<Piece>();
        rider = body.AddComponent<Rider>();
        rider.isEnemy = isEnemy;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<FixedJoint2D>();
        Child(body, "FallCircleRed").AddComponent<ParticleSystem>();
        Child(body, "FallCircleBlue").AddComponent<ParticleSystem>();
        return cart;
    }

    static Piece Wheel(GameObject cart, string name, float x)
    {
        var wheel = Child(cart, name, new Vector3(x, 0));
        wheel.AddComponent<WheelVisual>();
        wheel.AddComponent<Rigidbody2D>();
        Child(wheel, "SmokeWheels").AddComponent<ParticleSystem>();
        return wheel.AddComponent<Piece>();
    }

    static GameObject Child(GameObject parent, string name, Vector3 position = default)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        // The position is set after parenting and kept as given, so every position here is in
        // world coordinates; the default is the origin.
        child.transform.position = position;
        return child;
    }

    // As the editor's scene sets private fields.
    static void Serialize(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    // A physics contact, delivered to both objects.
    public static void Contact(GameObject a, GameObject b)
    {
        // The MonoBehaviours on each side get a Collision2D naming the other object, those on a
        // first; scripts on child objects get nothing.
        a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
        b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
    }

    // Presses the left mouse button at the first x and drags it through the others, a frame each.
    public static void Drag(params float[] xs)
    {
        // The press counts as GetMouseButtonDown only in the first Step, at the first x; the
        // button is never released here, so it stays held in later frames.
        Input.SetMouseButton(0, true);
        foreach (var x in xs)
        {
            Input.mousePosition = new Vector3(x, 0);
            Engine.Step();
        }
    }
}
