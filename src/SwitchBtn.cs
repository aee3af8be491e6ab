/*
 * Two-state toggle that shows objOn or objOff; unassigned references are found by child name in
 * Awake, and it starts off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchBtn : MonoBehaviour
{
    public bool defaultOn;

    public GameObject objOn;
    public GameObject objOff;

    void Awake()
    {
        if (!objOff)
            objOff = transform.Find("markOff").gameObject;
        if (!objOn)
            objOn = transform.Find("bgOn").gameObject;

        isOn = false;
    }

    /// <summary>
    /// Reads false and ignores writes unless both objects are set.
    /// </summary>
    public bool isOn
    {
        get { return objOff && objOn && objOn.activeSelf; }
        set
        {
            if (objOff && objOn)
            {
                objOff.SetActive(!value);
                objOn.SetActive(value);
            }
        }
    }
}
