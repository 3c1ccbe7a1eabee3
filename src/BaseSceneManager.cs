using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The menu's root, kept across scenes: the player's currencies, scores, level and owned items, and
/// the panels that any scene may show. A later copy, from Main loaded again, removes itself.
/// </summary>
public class BaseSceneManager : MonoBehaviour
{
    public static BaseSceneManager instance;

    public static int Coins;
    public static int Diamond;

    /// <summary>Virtual goods owned, short code to count, as the backend reports them.</summary>
    public Dictionary<string, object> OpenedItems = new Dictionary<string, object>();

    public GameObject RatePanel;
    public GameObject RewardedButton;
    public GameObject PlayerRewarded;
    public GameObject OfferGift;
    public GameObject Loading;
    public GameObject NewLevel;
    public Text NewLevelText;

    /// <summary>The best run's score.</summary>
    public static int Score
    {
        get { return PlayerPrefs.GetInt("Score"); }
        set { PlayerPrefs.SetInt("Score", value); }
    }

    public static int TotalScore
    {
        get { return PlayerPrefs.GetInt("TotalScore"); }
        set { PlayerPrefs.SetInt("TotalScore", value); }
    }

    // One level for every 5000 points scored in all runs, starting at level 1.
    public static int Level { get { return TotalScore / 5000 + 1; } }

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        SceneManager.sceneLoaded += SceneLoaded;
    }

    void SceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Loading.SetActive(false);
    }

    public void ChangeSceneWithLoading(string SceneName)
    {
        Loading.SetActive(true);
        SceneManager.LoadScene(SceneName);
    }

    public void NewLevelNotification()
    {
        NewLevelText.text = Level.ToString();
        NewLevel.SetActive(true);
    }
}
