/*
 * Shows an upgrade's level and price and picks one of three looks from the player's coins and
 * video availability. Awake maps the button type to an ad placement name, which UpdateData then
 * checks. Type None keeps the empty name.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[RequireComponent(typeof(Button))]
public class UpgradeButton : MonoBehaviour
{
    public enum Types { None = 0, Ink, Speed, Health, Offline }

    public TextMeshProUGUI levelCaption;
    public TextMeshProUGUI priceCaption;

    public Image inactiveBG;
    public Image rewardedBG;
    public Slider levelSlider;

    public Types theType;

    string adName = "";

    private void Awake()
    {
        if (theType == Types.Ink)
            adName = "dj_mfzs";
        else if (theType == Types.Speed)
            adName = "box_mfzs";
        else if (theType == Types.Health)
            adName = "buff_mfzs";
        else if (theType == Types.Offline)
            adName = "gold_mfzs";
    }

    public void UpdateData(int lvl, int price)
    {
        // Every visual is optional, and unassigned ones are skipped.
        if (levelCaption)
            levelCaption.text = string.Format("LVL {0}", lvl);

        if (priceCaption)
            priceCaption.text = string.Format("${0}", price);


        // Example: with 500 coins, a price of 300 shows the price, and a price of 800 shows the
        // rewarded look if a video is ready. Otherwise it shows the inactive look with the price
        // still visible.
        if (price <= GameController.inst.Coins)
        {
            if (inactiveBG)
                inactiveBG.gameObject.SetActive(false);

            if (rewardedBG)
                rewardedBG.gameObject.SetActive(false);

            if (priceCaption)
                priceCaption.gameObject.SetActive(true);
        }
        else if (MyAD.IsVideoReady(adName))
        {
            if (inactiveBG)
                inactiveBG.gameObject.SetActive(false);

            if (rewardedBG)
                rewardedBG.gameObject.SetActive(true);

            if (priceCaption)
                priceCaption.gameObject.SetActive(false);
        }
        else
        {
            if (inactiveBG)
                inactiveBG.gameObject.SetActive(true);

            if (rewardedBG)
                rewardedBG.gameObject.SetActive(false);

            if (priceCaption)
                priceCaption.gameObject.SetActive(true);
        }
    }
}
