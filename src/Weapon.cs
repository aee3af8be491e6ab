using UnityEngine;

/// <summary>
/// A struck rider is held at the stick point.
/// </summary>
public class Weapon : MonoBehaviour
{
    public Transform stickPoint;
}
