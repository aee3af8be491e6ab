/*
 * Shows a one-time reward for time spent away from the game and pays it out on claim. CheckGetEarn
 * first reads the last saved timestamp from PlayerPrefs and works out the reward. It then starts a
 * coroutine that rewrites that timestamp every second while the game runs, so the next session
 * measures time from the last played second. The panel offers a plain claim and a rewarded-video
 * claim that pays three times. Both claims save the timestamp and the game.
 */
using UnityEngine;
using TMPro;
using System;

public class OfflineEarningsView : MonoBehaviour
{
    public static OfflineEarningsView inst;
    [SerializeField] TextMeshProUGUI coinsText;
    [SerializeField] GameObject view;
    [SerializeField] GameObject coinsParticles;
    [SerializeField] GameObject bigCoinsParticles;
    [SerializeField] GameObject btnClaim_x3;
    int hourlyCoinsPerLevel = 10;
    int maxDailyCoins = 10000;
    /// <summary>
    /// Stays MinValue when no timestamp is stored, which makes the offline time zero and skips the
    /// reward.
    /// </summary>
    DateTime lastTimeOpened = DateTime.MinValue;
    int rewardCoins;
    int earningsLvl;

    private void Awake()
    {
        inst = this;
        view.SetActive(false);
    }

    public void CheckGetEarn()
    {
        Debug.Log("@@@@@@@@@@@ OfflineEarningsView OnDataLoaded ");
        // Must run before the save loop starts, or the stored time would already be replaced by
        // now and the gap would be near zero.
        checkGetEarn();
        Debug.Log("@@@@@@@@@@@ OfflineEarningsView start save last time ");
        StartCoroutine(saveLastTime());
    }

    private void checkGetEarn()
    {
        earningsLvl = GameController.inst.loadedData.lvlOffline;
        Debug.Log("@@@@@@@@@@@ OfflineEarningsView earningsLvl " + earningsLvl);
        if (earningsLvl < 1)
            return;



        string lastTimeOpenedTicks = PlayerPrefs.GetString("lastTimeOpened");
        if (!string.IsNullOrEmpty(lastTimeOpenedTicks))
            lastTimeOpened = DateTime.FromBinary(Convert.ToInt64(lastTimeOpenedTicks));


        var offlineTime = lastTimeOpened == DateTime.MinValue ? TimeSpan.FromSeconds(0) : DateTime.Now - lastTimeOpened;
        Debug.Log("@@@@@@@@@@@ OfflineEarningsView offline time " + offlineTime);
        if (offlineTime >= TimeSpan.FromHours(1))
        {
            // Example: level 3 and 5.7 hours away gives (int)5 hours, so 10 * 3 * 5 = 150 coins,
            // while the cap of 10 * 3 * 48 = 1440 limits pay to 48 hours of earnings.
            maxDailyCoins = hourlyCoinsPerLevel * earningsLvl * 48;
            rewardCoins = Math.Min((hourlyCoinsPerLevel * earningsLvl * (int)offlineTime.TotalHours), maxDailyCoins);
            coinsText.text = rewardCoins.ToString();
            view.SetActive(true);
            btnClaim_x3.SetActive(MyAD.IsVideoReady("double_mfzs"));
        }
    }

    System.Collections.IEnumerator saveLastTime()
    {
        while (true)
        {
            SaveLastTimeOpened();
            yield return new WaitForSeconds(1f);
        }
    }

    public void ClaimBtn()
    {
        GameController.inst.Coins += rewardCoins;
        SaveLastTimeOpened();
        coinsParticles.SetActive(true);
        view.SetActive(false);
        GameController.inst.Save();
    }

    void SaveLastTimeOpened()
    {
        string binaryDate = DateTime.Now.ToBinary().ToString();
        PlayerPrefs.SetString("lastTimeOpened", binaryDate);
    }

    public void TripleCoinRV()
    {
        MyAD.OpenVideo("double_mfzs", TripleCoinCallback);
    }

    void TripleCoinCallback(bool rvWatched)
    {
        if (!rvWatched) return;

        GameController.inst.Coins += rewardCoins * 3;
        SaveLastTimeOpened();
        var dic = new System.Collections.Generic.Dictionary<string, object>();
        dic.Add("type", "tripleCoinEarnings");
        VoodooSauce.TrackCustomEvent("rvWatched", dic);
        bigCoinsParticles.SetActive(true);
        view.SetActive(false);
        GameController.inst.Save();
    }
}
