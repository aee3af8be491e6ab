using UnityEngine;

/// <summary>
/// The level's two carts.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public Cart player;
    public Cart enemy;
}
