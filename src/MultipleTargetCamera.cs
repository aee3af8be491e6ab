using UnityEngine;

/// <summary>
/// Zooms the camera at the round's end. Needs a Camera on this object.
/// </summary>
public class MultipleTargetCamera : MonoBehaviour
{
    public float victoryZoom = 3;
    public float victoryFallZoom = 4;
    public float lossFallZoom = 6;

    public void VictoryZoom()
    {
        GetComponent<Camera>().orthographicSize = victoryZoom;
    }

    public void VictoryFallZoom()
    {
        GetComponent<Camera>().orthographicSize = victoryFallZoom;
    }

    public void LossFallZoom()
    {
        GetComponent<Camera>().orthographicSize = lossFallZoom;
    }
}
