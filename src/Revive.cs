/*
 * Revives the player after a failed run, either by paying diamonds or through the ad path. Both
 * paths destroy the current controller's object, raise the static DestroyOnRevive event, spawn a
 * new stick at the static Pos x, give it to RunManager, restart the run and snap the camera to it.
 * The diamond path also sends the spend to GameSparks, doubles the cost up to 100 and reports the
 * new cost to analytics. After each revive the options are refreshed, so a revive the player can't
 * afford, or an ad that is already used or unavailable, is hidden or disabled.
 */
using UnityEngine;
using GameSparks.Api.Requests;
using UnityEngine.UI;

public class Revive : MonoBehaviour
{
    public GameObject StickPrefab;
    public Transform Parent;
    /// <summary>
    /// Static so that other code can set the x position of the next spawned stick; y and z come
    /// from the prefab.
    /// </summary>
    public static Vector3 Pos;
    public GameObject BackPanel;
    public Button ReviveButton;
    public GameObject Confirm;
    public Text CostText;
    /// <summary>
    /// Set as soon as an ad revive starts. Once it is true the ad option stays hidden, so this
    /// instance allows only one ad revive.
    /// </summary>
    private bool adWatched;
    public GameObject AdContainer;
    public GameObject DiamondsContainer;
    public delegate void DestroyBlocksOnRevive();
    public static event DestroyBlocksOnRevive DestroyOnRevive;
    /// <summary>
    /// Starts at 5 and doubles after each diamond revive, capped at 100: 5, 10, 20, 40, 80, then
    /// 100.
    /// </summary>
    private int Cost = 5;
    void Start()
    {
        // The button is disabled only when diamonds fall short and no ad is left, that is, when
        // both routes are closed.
        if (Cost>BaseSceneManager.Diamond){
            if (adWatched||(FyberUnity.RewardedAd==null))
            {
                ReviveButton.interactable=false;
            }
        }
        if (Cost>BaseSceneManager.Diamond)
        {
            DiamondsContainer.SetActive(false);
            // With too few diamonds the diamond option hides and the ad label changes to WATCH
            // VIDEO.
            AdContainer.transform.GetChild(0).GetComponent<Text>().text="WATCH VIDEO";
        }
        if (adWatched||(FyberUnity.RewardedAd==null))
        {
            AdContainer.SetActive(false);
        }
    }
    void Update()
    {

    }
    public void ShowConfirm()
    {
        if (adWatched||(FyberUnity.RewardedAd==null))
        {
            AdContainer.SetActive(false);
        }
        CostText.text="Revive for "+Cost;
        Confirm.SetActive(true);
    }
    public void ReviveForAd()
    {
        // The flag is set before the ad is shown, so the ad option counts as spent whatever the
        // ad's outcome.
        adWatched=true;
        FyberUnity.ShowRewardidRevive();
    }
    public void Contine()
    {
        // The spend is sent to GameSparks as a negative diamond amount under the ConsumeDiamond
        // key.
        new LogEventRequest().SetDurable(true).SetEventKey("ConsumeDiamond").SetEventAttribute("d", -Cost).Send((response) =>{
        });
        AchievementManager.UnlockAchievement("ach_revival");
        BaseSceneManager.Diamond-=Cost;
        // The old controller's object is destroyed before the new stick is created and assigned to
        // RunManager.
        Destroy(RunManager.instance.controller.gameObject);
        if (DestroyOnRevive != null)
        {
            // Listeners are raised before the new stick spawns, so blocks can be cleared first.
            DestroyOnRevive();
        }
        GameObject Stick = Instantiate(StickPrefab, new Vector3(Pos.x, StickPrefab.transform.position.y, StickPrefab.transform.position.z), StickPrefab.transform.rotation);
        Stick.transform.SetParent(Parent, false);
        RunManager.instance.controller = Stick.GetComponent<StickManController>();
        StartCoroutine(RunManager.instance.StartRun());
        BackPanel.SetActive(false);
        // Following is switched off, the camera is placed on the new stick for one frame, and
        // RightBoundPos is reset to zero.
        CamAspect.MainCam.GetComponent<CameraFollow>().enabled = false;
        CameraFollow.target = Stick;
        CamAspect.MainCam.GetComponent<CameraFollow>().FollowOneFrame();
        CameraFollow.RightBoundPos = 0;
        // Sends RunManager's server coins and XP negated under the XpCoins key.
        new LogEventRequest().SetDurable(true).SetEventKey("XpCoins").SetEventAttribute("CNS", -RunManager.ServerCoins).SetEventAttribute("XP", -(int)RunManager.ServerXP).Send((response) =>{
        });
        // Cost doubles after payment, and the refresh below then checks the player's diamonds
        // against this new cost.
        Cost*=2;
        if (Cost>100)
        {
            Cost=100;
        }
        if (Cost>BaseSceneManager.Diamond){
            if (adWatched||(FyberUnity.RewardedAd==null))
            {
                ReviveButton.interactable=false;
            }
        }
        if (Cost>BaseSceneManager.Diamond)
        {
            DiamondsContainer.SetActive(false);
            AdContainer.transform.GetChild(0).GetComponent<Text>().text="WATCH VIDEO";
        }
        if (adWatched||(FyberUnity.RewardedAd==null))
        {
            AdContainer.SetActive(false);
        }
        // This reports the cost after doubling, which is the price of the next revive.
        SceneAnalytics.Revive(Cost);
    }
    /// <summary>
    /// The same respawn steps as Contine, but no diamonds are spent and Cost is left unchanged.
    /// </summary>
    public void ContineWithAd()
    {
        AchievementManager.UnlockAchievement("ach_revival");
        Destroy(RunManager.instance.controller.gameObject);
        if (DestroyOnRevive != null)
        {
            DestroyOnRevive();
        }
        GameObject Stick = Instantiate(StickPrefab, new Vector3(Pos.x, StickPrefab.transform.position.y, StickPrefab.transform.position.z), StickPrefab.transform.rotation);
        Stick.transform.SetParent(Parent, false);
        RunManager.instance.controller = Stick.GetComponent<StickManController>();
        StartCoroutine(RunManager.instance.StartRun());
        BackPanel.SetActive(false);
        CamAspect.MainCam.GetComponent<CameraFollow>().enabled = false;
        CameraFollow.target = Stick;
        CamAspect.MainCam.GetComponent<CameraFollow>().FollowOneFrame();
        CameraFollow.RightBoundPos = 0;
        new LogEventRequest().SetDurable(true).SetEventKey("XpCoins").SetEventAttribute("CNS", -RunManager.ServerCoins).SetEventAttribute("XP", -(int)RunManager.ServerXP).Send((response) =>{
        });
        if (Cost>BaseSceneManager.Diamond){
            if (adWatched||(FyberUnity.RewardedAd==null))
            {
                ReviveButton.interactable=false;
            }
        }
        if (Cost>BaseSceneManager.Diamond)
        {
            DiamondsContainer.SetActive(false);
AdContainer.transform.GetChild(0).GetComponent<Text>().text="WATCH VIDEO";
        }
        if (adWatched||(FyberUnity.RewardedAd==null))
        {
            AdContainer.SetActive(false);
        }
    }
}
