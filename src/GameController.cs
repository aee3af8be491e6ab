using UnityEngine;

/// <summary>
/// The game's centre: the round's state, the coins and the progress kept in PlayerPrefs.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController inst;
    public enum States { play, win, lose }
    public States State = States.play;

    public LevelManager levelManager;
    public UpgradeManager upgradeManager;
    public int Coins;
    public SaveData loadedData = new SaveData();

    private void Awake()
    {
        inst = this;
        Coins = PlayerPrefs.GetInt("coins", 0);
        loadedData.lvlOffline = PlayerPrefs.GetInt("lvlOffline", 1);
        upgradeManager.lvlHealth = PlayerPrefs.GetInt("lvlHealth", 0);
    }

    /// <summary>
    /// The data is loaded: the offline check runs now, before its save loop starts.
    /// </summary>
    void Start()
    {
        OfflineEarningsView.inst.CheckGetEarn();
    }

    public void Win()
    {
        State = States.win;
    }

    public void Lose()
    {
        State = States.lose;
    }

    public void Save()
    {
        PlayerPrefs.SetInt("coins", Coins);
        PlayerPrefs.SetInt("lvlOffline", loadedData.lvlOffline);
        PlayerPrefs.SetInt("lvlHealth", upgradeManager.lvlHealth);
    }
}

/// <summary>
/// The progress that GameController loads at start.
/// </summary>
public class SaveData
{
    public int lvlOffline;
}
