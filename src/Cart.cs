using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cart's drive force and its parts.
/// </summary>
public class Cart : MonoBehaviour
{
    public float thrust;
    public Piece backWheel;
    public Piece frontWheel;
    public List<Piece> wheels;
    public List<Piece> weapons;
}
