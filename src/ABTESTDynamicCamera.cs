/*
 * Enables this camera's dynamic resolution only when the A/B flag asks for it.
 */
using UnityEngine;

public class ABTESTDynamicCamera : MonoBehaviour
{
    void Start()
    {
        if(ABTestManager.instance.dynamicResolutionCamera)
        {
            GetComponent<Camera>().allowDynamicResolution = true;
        }
    }
}
