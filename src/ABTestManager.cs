using UnityEngine;

/// <summary>
/// The A/B-test variants this player is in.
/// </summary>
public class ABTestManager : MonoBehaviour
{
    public static ABTestManager instance;
    public bool dynamicResolutionCamera;
    public bool incremental;
    public bool highSpeed;

    private void Awake()
    {
        instance = this;
    }
}
