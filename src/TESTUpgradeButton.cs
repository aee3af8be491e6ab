/*
 * Saves the number typed into this field as the health upgrade level.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TESTUpgradeButton : MonoBehaviour
{
    TMP_InputField inputField;
    
    void Awake()
    {
        inputField = GetComponent<TMP_InputField>();
        inputField.onValueChanged.AddListener(OnValueChanged);
    }

    void OnValueChanged(string value)
    {
        int i = -1;
        // TryParse sets i to 0 on failure, so empty or non-numeric text gives level 0, and only
        // negative numbers are skipped.
        int.TryParse(value, out i);
        if(i >= 0)
        {
            GameController.inst.upgradeManager.lvlHealth = i;
            GameController.inst.Save();
        }
    }
}
