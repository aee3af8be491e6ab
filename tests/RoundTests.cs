/*
 * Tests for the round logic. Each test builds a fresh scene with NewGame.Build, steps the engine
 * once, then drives it through simulated drags, key and mouse states, contacts and positions. It
 * then checks wheel forces, weapon hp, the game state, the camera zoom, joints and particle
 * effects.
 */
using UnityEngine;
using Xunit;
using States = GameController.States;

public class RoundTests
{
    /// <summary>
    /// Only the x part of the Rigidbody2D total force is read, so the asserts compare horizontal
    /// push alone.
    /// </summary>
    static float Force(Piece wheel) => wheel.GetComponent<Rigidbody2D>().totalForce.x;

    [Theory]
    [InlineData(false, 80, 120)] // speed 1: the back wheel gets thrust - 20, the front thrust + 20
    [InlineData(true, 160, 240)] // high speed: the same drag counts double, capped at 2
    public void DragDrivesTheCartAndTheEnemyMirrors(bool highSpeed, float back, float front)
    {
        var scene = NewGame.Build();
        // The flag is set before the first Step, as all setup in these tests is.
        scene.abTest.highSpeed = highSpeed;
        Engine.Step();
        Scene.Drag(100, 250, 400); // turns right at 250, then 150 px on
        Engine.Step();
        // Worked example: by the case comments, a thrust of 100 gives 100 - 20 = 80 at the back
        // and 100 + 20 = 120 at the front, and high speed doubles these to 160 and 240.
        Assert.Equal(back, Force(scene.player.backWheel));
        Assert.Equal(front, Force(scene.player.frontWheel));
        // Each enemy wheel gets the same 100 in the opposite direction, with no split between back
        // and front.
        Assert.All(scene.enemy.wheels, wheel => Assert.Equal(-100, Force(wheel)));
        // A negative z angle means the player's front wheel has tilted.
        Assert.True(scene.player.frontWheel.transform.eulerAngles.z < 0);
    }

    [Fact]
    public void ArrowKeysSteerAndReleaseStopsThePush()
    {
        var scene = NewGame.Build();
        Engine.Step();
        Scene.Drag(100, 250, 400);
        Input.SetKey(KeyCode.LeftArrow, true);
        Engine.Step();
        Engine.Step();
        // Two steps pass with the left arrow held, and the back wheel reads -(100 + 20).
        Assert.Equal(-120, Force(scene.player.backWheel)); // going left the shift is mirrored
        Input.SetKey(KeyCode.LeftArrow, false);
        Input.SetMouseButton(0, false);
        Engine.Step();
        Engine.Step();
        // Releasing the key and the mouse button, then stepping twice, leaves zero force on every
        // player wheel.
        Assert.All(scene.player.wheels, wheel => Assert.Equal(0, Force(wheel)));
    }

    [Fact]
    public void IncrementalVariantRaisesThePlayersHpByTheHealthLevel()
    {
        var scene = NewGame.Build();
        PlayerPrefs.SetInt("lvlHealth", 2);
        scene.abTest.incremental = true;
        Engine.Step();
        // Worked example: 100 * 1.2 = 120, and 120 / (1 / 1.1) = 132, compared to three decimal
        // places. The enemy weapon stays at 100.
        Assert.Equal(132, scene.player.weapons[0].hp, 3); // 100 * 1.2 / (1 / 1.1)
        Assert.Equal(100, scene.enemy.weapons[0].hp);
    }

    [Theory]
    [InlineData("strike", true, States.win, 3)] // victoryZoom
    [InlineData("strike", false, States.lose, 3)]
    [InlineData("ground", true, States.win, 4)] // victoryFallZoom
    [InlineData("ground", false, States.lose, 6)] // lossFallZoom
    [InlineData("fall", true, States.win, 4)]
    [InlineData("fall", false, States.lose, 6)]
    public void TheRiderEndsTheRound(string how, bool enemyRider, States state, float zoom)
    {
        var scene = NewGame.Build();
        Engine.Step();
        var rider = enemyRider ? scene.enemyRider : scene.playerRider;
        // The weapon belongs to the side opposite the rider, so a strike is that side hitting the
        // rider.
        var weapon = (enemyRider ? scene.player : scene.enemy).weapons[0];
        if (how == "strike")
            Scene.Contact(weapon.gameObject, rider.gameObject);
        if (how == "ground")
            Scene.Contact(rider.gameObject, scene.ground);
        if (how == "fall")
        {
            rider.transform.position = new Vector3(0, -6);
            Engine.Step();
        }

        Assert.Equal(state, scene.game.State);
        // The camera size is still 5 right after the round ends and reaches the case's zoom after
        // a 0.8 step.
        Assert.Equal(5, scene.camera.orthographicSize);
        Engine.Step(0.8f);
        Assert.Equal(zoom, scene.camera.orthographicSize);
        if (how == "strike")
        {
            // A destroyed Unity object compares as false, so this checks that the loser's weapon
            // is gone.
            Assert.False((enemyRider ? scene.enemy : scene.player).weapons[0]); // the loser's weapon broke
            var joint = Assert.Single(rider.GetComponents<FixedJoint2D>());
            Assert.Same(weapon.GetComponent<Rigidbody2D>(), joint.connectedBody);
            // The rider is held to the striking weapon by one fixed joint, at the weapon's stick
            // point.
            Assert.Equal(weapon.GetComponent<Weapon>().stickPoint.position, rider.transform.position);
        }
        if (how == "ground")
        {
            Assert.Empty(rider.GetComponents<FixedJoint2D>());
            Assert.True(rider.transform.Find(enemyRider ? "FallCircleRed" : "FallCircleBlue").GetComponent<ParticleSystem>().isPlaying);
        }
    }

    [Fact]
    public void ContactsAfterTheRoundsEndAreIgnored()
    {
        var scene = NewGame.Build();
        Engine.Step();
        Scene.Contact(scene.player.weapons[0].gameObject, scene.enemyRider.gameObject);
        // The strike wins first, so this later ground contact neither changes the state nor kills
        // the player's rider.
        Scene.Contact(scene.playerRider.gameObject, scene.ground);
        Assert.Equal(States.win, scene.game.State);
        Assert.True(scene.playerRider.GetComponent<Piece>().alive);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SpearHitPlaysOnAnEnemyPointOnly(bool enemyPoint)
    {
        var scene = NewGame.Build();
        Engine.Step();
        var weapon = scene.player.weapons[0];
        Scene.Contact(weapon.gameObject, enemyPoint ? scene.enemyRider.gameObject : scene.ground);
        // The hit effect plays for contact with the enemy rider but not for contact with the
        // ground.
        Assert.Equal(enemyPoint, weapon.GetComponent<SpearHit>().hit.isPlaying);
    }
}
