// Starts the game on the engine stand-in and plays one round (see README).
using System;
using UnityEngine;

var scene = Scene.Build();
Console.WriteLine("== start");
// The first Step runs every Awake before any Start: GameController's Awake loads coins and levels
// from PlayerPrefs, then its Start asks the offline earnings view to check for a reward.
Engine.Step();
Console.WriteLine($"coins loaded: {scene.game.Coins}, offline reward shown: {scene.offlineView.activeSelf}");
if (scene.offlineView.activeSelf)
{
    scene.offline.ClaimBtn();
    Console.WriteLine($"claimed: coins {scene.game.Coins}");
}

Console.WriteLine("== mouse drag to the right");
Scene.Drag(100, 250, 400);
// Step zeroes each Rigidbody2D's totalForce before FixedUpdate, so the forces printed next are
// only this frame's pushes.
Engine.Step();
Console.WriteLine($"player goDir {scene.player.GetComponent<PlayerController>().goDir}, enemy goDir {scene.enemy.GetComponent<EnemyController>().goDir}");
foreach (var cart in new[] { scene.player, scene.enemy })
    foreach (var wheel in cart.wheels)
        Console.WriteLine($"{cart.gameObject.name} {wheel.gameObject.name} force x {wheel.GetComponent<Rigidbody2D>().totalForce.x}");

Console.WriteLine("== the player's weapon strikes the enemy's rider");
Scene.Contact(scene.player.weapons[0].gameObject, scene.enemyRider.gameObject);
var size = scene.camera.orthographicSize;
int frames = 0;
// The size is tested before frames++, so frames counts the Steps taken; if the size never changes,
// frames ends at 101 after 100 Steps.
while (scene.camera.orthographicSize == size && frames++ < 100)
    Engine.Step();
Console.WriteLine($"state {scene.game.State}, coins {scene.game.Coins}, camera size {size} -> {scene.camera.orthographicSize} after {frames} frames");
