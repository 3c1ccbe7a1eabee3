/*
 * Drives one endless-run stage. A countdown coroutine starts the runner or runners and then raises
 * Speed in steps up to MaxSpeed. Meanwhile, Update adds score and XP in proportion to Speed and
 * spawns obstacle blocks at intervals that shrink as Speed grows. The static Score, Coins and
 * MaxCompo setters write straight to labels on the current instance, so Awake must have set
 * instance before they are assigned. Single player picks blocks at random, while multiplayer walks
 * the Blocks array in order and wraps around. ShowWinner and SceneChange handle the end of a run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
using GameSparks.Core;

public class RunManager : MonoBehaviour {

    /// <summary>
    /// Static, so it counts consecutive reloads of the same scene across instances; SceneChange
    /// resets it to 0 when a different scene is chosen.
    /// </summary>
    private static int Replays = 0;

    private static int pMaxCompo = 0;
    /// <summary>
    /// The setter also writes the combo label through instance, so assigning it while instance is
    /// null throws.
    /// </summary>
    public static int MaxCompo {
        get {
            return pMaxCompo;
        }
        set {
            pMaxCompo = value;
            instance.ComboT.text = Mathf.FloorToInt(value).ToString();
        }
    }
    public static int CurrentCompo = 0;
    private static float pScore = 0;
    public static float Score {
        get {
            return pScore;
        }
        set {
            pScore = value;
            instance.ScoreT.text = Mathf.FloorToInt(value).ToString();
        }
    }
    private static int pCoins = 0;
    public Text ComboT, ScoreT, CoinsT;
    public Transform Canvas;
    public GameObject YouFailed;
    public GameObject CountPrefab;
    public GameObject BackPanel;
    public Text Multip_P1, Multip_P2;
    public static float Speed = 0;
    public static RunManager instance;
    public GameObject Parent;
    public GameObject[] Blocks;
    public static int ServerCoins;
    public static float ServerXP;
    public static int CoinMultiplier = 1;
    public StickManController controller;
    public StickManController controller2;

    public GameObject TutorialPanel;

    public static int Coins {
        get {
            return pCoins;
        }
        set {
            pCoins = value;
            instance.CoinsT.text = value.ToString();
        }
    }
    public GameObject GlassPrefab;
    private int CurrentBlock = 0;

    public GameObject SecondPlayer;

    /// <summary>
    /// This is the baseline spawn interval: the delay between blocks is this value divided by
    /// Speed, with a floor of 2.3 seconds.
    /// </summary>
    private float StartGenerateSpeed = 5;
    /// <summary>
    /// Counts down the seconds until the next block spawns.
    /// </summary>
    public float GenerateSpeed = 5;

    public bool Multiplayer;

    public float RunningStartSpeed = 1.2f;
    public static float StartSpeed;


    public float MaxSpeed = 3;

    private void Awake()
    {
        // A newer manager takes over: the old one's GameObject is destroyed so the static setters
        // and instance point at this one.
        if(instance != null)
        {
            Destroy(instance.gameObject);
            instance = this;
        } else
        {
            instance = this;
        }
    }
    void OnEnable()
    {
        // Paired with OnDisable so the static event holds this manager only while it is enabled.
        Revive.DestroyOnRevive += DestroyBlocks;
    }

    void OnDisable()
    {
        Revive.DestroyOnRevive -= DestroyBlocks;
    }

    void DestroyBlocks()
    {
        // Destroy takes effect at the end of the frame, so removing children while iterating
        // Parent.transform does not disturb the loop.
        foreach (Transform block in Parent.transform)
        {
            Destroy(block.gameObject);
        }
    }

    IEnumerator requestAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        FyberUnity.RequestBanner();
    }
    void Start () {
        SceneAnalytics.StagePlayed(Multiplayer);
        GlassExplosion.glassesDestroid = 0;
        FyberUnity.RequestInterstitialAd();
        // The interstitial is requested at once; the banner request waits 2.5 seconds.
        StartCoroutine(requestAfterDelay(2.5f));
        Coins = 0;
        Score = 0;
        ServerXP = 0;
        ServerCoins = 0;
        // StartSpeed is static, so each stage resets it from this instance's inspector value.
        StartSpeed = RunningStartSpeed;
        // A negative countdown makes the first Update after Speed becomes nonzero spawn a block at
        // once.
        GenerateSpeed = -1;
        // With Speed at 0, Update returns immediately, which freezes score and spawning until
        // StartRun applies StartSpeed.
        ChangeSpeed(0);
        // Multiplayer stages do not start the countdown here.
        if (!Multiplayer)
        {
            StartCoroutine(StartRun());
        }

    }

    /// <summary>
    /// Reads the unlocked items from BaseSceneManager. If coinD parses above 1, the coin multiplier
    /// takes that value; otherwise it is 1. The presence of djump and fland alone enables double
    /// jump and fast landing. Only controller receives these, and a value that is not an integer
    /// makes int.Parse throw.
    /// </summary>
    public void ConfigurePowerUps()
    {
        if (BaseSceneManager.instance.OpenedItems.ContainsKey("coinD"))
        {
            if (int.Parse(BaseSceneManager.instance.OpenedItems["coinD"].ToString()) > 1)
            {
                CoinMultiplier = int.Parse(BaseSceneManager.instance.OpenedItems["coinD"].ToString());
            }
            else
            {
                CoinMultiplier = 1;
            }
        } else
        {
            CoinMultiplier = 1;
        }

        if (BaseSceneManager.instance.OpenedItems.ContainsKey("djump"))
        {
            controller.HasDoubleJump = true;
        }else
        {
            controller.HasDoubleJump = false;
        }
        if (BaseSceneManager.instance.OpenedItems.ContainsKey("fland"))
        {
            controller.HasFastLanding = true;
        }
        else
        {
            controller.HasFastLanding = false;
        }
    }

    public void Failed()
    {
        
        if (!Multiplayer)
        {
            BackPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Runs the countdown, then the speed ramp: 3, 2, 1 a second apart, then Go. After that, Speed
    /// grows by 1.5% every 2.15 seconds until it reaches MaxSpeed and is clamped. With the defaults
    /// of 1.2 and 3, that takes about 62 steps, roughly 133 seconds.
    /// </summary>
    public IEnumerator StartRun()
    {
        if(Multiplayer)
        {
            // The camera follows whichever controller is flagged MainPlayer and keeps the other as
            // NewTarget. If neither is flagged, both camera targets stay as they were.
            if (controller.MainPlayer)
            {
                CameraFollow.target = controller.gameObject;
                CameraFollow.NewTarget = controller2.gameObject;
            }
            else if(controller2.MainPlayer)
            {
                CameraFollow.target = controller2.gameObject;
                CameraFollow.NewTarget = controller.gameObject;
            }
            CamAspect.MainCam.GetComponent<CameraFollow>().FollowOneFrame();
        }

        if (BaseSceneManager.instance != null)
        {
            ConfigurePowerUps();
        }

        ShowCount("3");
        yield return new WaitForSeconds(1);
        ShowCount("2");
        yield return new WaitForSeconds(1);
        ShowCount("1");
        yield return new WaitForSeconds(1);
        ShowCount("Go");
        if(Multiplayer)
        {
            controller2.StartRunning();
            controller.StartRunning();
        } else
        {
            // A first-time player (no Played key, or Played set to 0) sees the tutorial panel
            // instead of starting to run. The flag is then set to 1 so later runs start the
            // controller directly.
            if (!PlayerPrefs.HasKey("Played"))
            {
                TutorialPanel.SetActive(true);
                PlayerPrefs.SetInt("Played", 1);
            }else if(PlayerPrefs.GetInt("Played") == 0)
            {
                TutorialPanel.SetActive(true);
                PlayerPrefs.SetInt("Played", 1);
            } else
            {
                controller.StartRunning();
            }
        }
        // Speed is raised even when the tutorial is shown, so score and block spawning begin in
        // that case too.
        ChangeSpeed(StartSpeed);
        CamAspect.MainCam.GetComponent<CameraFollow>().enabled = true;
        while (true)
        {
            yield return new WaitForSeconds(2.15f);
            ChangeSpeed(Speed *   1.015f);
            if(Speed >= MaxSpeed)
            {
                ChangeSpeed(MaxSpeed);
                break;
            }

        }
    }

    void Update() {

        if (Speed == 0) return;
        // Score grows by 31.6 × (Speed + 0.06) per second and ServerXP by three times that. At
        // Speed 1.2 that is about 39.8 score and 119.4 XP per second.
        Score += Time.deltaTime * 31.6f * (Speed + 0.06f);
        ServerXP += Time.deltaTime * 31.6f * (Speed + 0.06f) * 3;
        if (GenerateSpeed > 0)
        {
            GenerateSpeed -= Time.deltaTime;
            return;
        }
        if (!Multiplayer)
        {
            int rndIndex = Random.Range(0, Blocks.Length);
            // Blocks appear 60 units beyond the camera's right edge, keeping the prefab's own
            // height and rotation.
            GameObject Block = Instantiate(Blocks[rndIndex], new Vector3(CamAspect.GetRightBound() + 60, Blocks[rndIndex].transform.position.y), Blocks[rndIndex].transform.rotation);


            
           
            Block.transform.SetParent(Parent.transform, false);
            // For example, Speed 1.2 gives 5 / 1.2 ≈ 4.17 seconds between blocks. From a Speed of
            // about 2.17 upward, the 2.3 second floor applies.
            GenerateSpeed = StartGenerateSpeed / Speed < 2.3f ? 2.3f : StartGenerateSpeed / Speed;
        }
        else
        {
            // Out of range means the last block was used, so the index wraps to 0. The increment
            // below then makes the next spawn use index 1.
            if (CurrentBlock < Blocks.Length)
            {
                GameObject Block = Instantiate(Blocks[CurrentBlock], new Vector3(CamAspect.GetRightBound() + 60, Blocks[CurrentBlock].transform.position.y), Blocks[CurrentBlock].transform.rotation);
                Block.transform.SetParent(Parent.transform, false);
            }
            else
            {
                CurrentBlock = 0;
                GameObject Block = Instantiate(Blocks[CurrentBlock], new Vector3(CamAspect.GetRightBound() + 60, Blocks[CurrentBlock].transform.position.y), Blocks[CurrentBlock].transform.rotation);
                Block.transform.SetParent(Parent.transform, false);
            }
            GenerateSpeed = StartGenerateSpeed / Speed < 2.3f ? 2.3f : StartGenerateSpeed / Speed;
            CurrentBlock++;
        }

        
    }
	
    /// <summary>
    /// Shows each name (first word only) with its truncated score and highlights the higher score;
    /// a tie goes to player two. The reward c is score / 1000 × 50, so 2400 gives +120.
    /// </summary>
    public void ShowWinner(float f1, float f2, string Name1, string Name2)
    {
        Multip_P1.text = Name1.Split(' ')[0] + " : " + (int)f1;
        Multip_P2.text = Name2.Split(' ')[0] +  " : " + (int)f2;

        if (f1 > f2)
        {
            int c = (int)(f1  / 1000 * 50);
            Multip_P1.color = Color.green;
            Multip_P1.transform.GetChild(0).gameObject.SetActive(true);
            Multip_P1.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "+"+c.ToString();
            Multip_P1.gameObject.SetActive(true);
            Multip_P2.gameObject.SetActive(true);
            // Only a player-one win sends a durable XpCoins event, carrying c × 7 coins (840 for c
            // = 120) and the accumulated ServerXP. Player data is refreshed only if the response
            // has no errors.
            new LogEventRequest().SetDurable(true).SetEventKey("XpCoins").SetEventAttribute("CNS",c * 7).SetEventAttribute("XP", (int)ServerXP).Send((response) => {
                if(!response.HasErrors)
                {
                    GameSparksLogic.Instance.RefreshPlayerData();
                    
                }

            });
        }
        else
        {
            int c = (int)(f2 / 1000 * 50);
            Multip_P2.color = Color.green;
            Multip_P2.transform.GetChild(0).gameObject.SetActive(true);
            Multip_P2.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "+" + c.ToString();
            Multip_P2.gameObject.SetActive(true);
            Multip_P1.gameObject.SetActive(true);
        }
        BackPanel.SetActive(true);
    }

    public void ChangeSpeed(float newSpeed)
    {
        Speed = newSpeed;
    }

    public void ShowCount(string Text)
    {
        // Each call adds a new label under Canvas and enables its Animator; nothing here removes
        // the label.
        GameObject count = Instantiate(CountPrefab);
        count.GetComponent<Text>().text = Text;
        count.transform.SetParent(Canvas, false);
        count.GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Reloading the current scene shows an interstitial and counts a replay; the fifth consecutive
    /// replay and every one after it unlock the determined achievement. Going to Main also shows an
    /// interstitial, and every change goes through BaseSceneManager's loading transition.
    /// </summary>
    public void SceneChange(string SceneName)
    {
        if (SceneName == SceneManager.GetActiveScene().name)
        {
            FyberUnity.ShowInterstitial();
            Replays++;
            SceneAnalytics.Replay(Replays);
        }
        else
        {
            Replays = 0;
        }
        if (Replays >= 5)
        {
            AchievementManager.UnlockAchievement("ach_determined");
        }
        if (SceneName == "Main")
        {
            FyberUnity.ShowInterstitial();
        }
            BaseSceneManager.instance.ChangeSceneWithLoading(SceneName);
    }

}
