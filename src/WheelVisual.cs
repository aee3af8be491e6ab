using UnityEngine;

public class WheelVisual : MonoBehaviour
{
    /// <summary>
    /// Driving right (a positive angle) turns the wheel clockwise.
    /// </summary>
    public void RotateWheels(float angle)
    {
        transform.Rotate(Vector3.forward, -angle);
    }
}
