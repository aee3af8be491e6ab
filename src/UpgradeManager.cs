using UnityEngine;

/// <summary>
/// Turns the health upgrade's level into the player's hp and damage-taken multipliers.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
    public int lvlHealth;

    // Example: level 2 gives 1.2 times the hp.
    public float playerHpMultiplicator => 1 + 0.1f * lvlHealth;
    // Damage taken shrinks with the level: level 2 takes 1 / 1.1 of it.
    public float playerHpReductionMultiplicator => 1 / (1 + 0.05f * lvlHealth);
}
