/*
 * Reports the daily login reward to the GameSparks backend and stores the streak in static fields
 * that the day items read. CheckReward fetches the streak, then starts the marker animation or
 * stops it and starts the countdown. GetReward claims the reward, updates the same fields and
 * closes the panel. On success it also shows a message, logs analytics and refreshes player data.
 */
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardManager : MonoBehaviour
{
    public static int DaysInRow;

    /// <summary>
    /// Starts true, so before any reply the current day counts as taken and shows no take button.
    /// </summary>
    public static bool HasRewarded = true; 

    public GameObject Marker;

    public static DailyRewardManager instance;

    public GameObject Successfully;

    public GameObject DailyRewardPanel;

    public Transform DailyRewardList;

    public RewardTimer timer;


    public void PlayAnimator()
    {
        Marker.SetActive(true);
        GetComponent<Animator>().enabled = true;
    }

    public void StopAnim()
    {
        Marker.SetActive(false);
        GetComponent<Animator>().enabled = false;
        // Disabling the animator leaves the transform where the animation stopped, so the scale is
        // reset here.
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void GetReward()
    {
        new LogEventRequest().SetEventKey("dRewardGet").SetDurable(true).Send((res) =>

        {
            if (!res.HasErrors)
            {
                // A missing key makes .Value throw. The catch then skips every step that follows,
                // including the panel close.
                try
                {
                    DaysInRow = res.ScriptData.GetInt("days").Value;
                    HasRewarded = res.ScriptData.GetBoolean("hasRewarded").Value;

                    StopAnim();
                    DailyRewardPanel.GetComponent<Panel>().Close();
                    if (res.ScriptData.GetBoolean("success").Value == true)
                    {
                        if (res.ScriptData.ContainsKey("remTime"))
                        {
                            timer.Timer = res.ScriptData.GetFloat("remTime").Value;
                            timer.gameObject.SetActive(true);
                        }
                        SceneAnalytics.DailyReward(DaysInRow);
                        Successfully.GetComponent<GameMessage>().Field1.SetActive(true);
                        Successfully.SetActive(true);
                        GameSparksLogic.Instance.RefreshPlayerData();
                    }
                }
                catch
                {
                    print("err");
                }
            }


        });
    }

    public void OpenPanel(float x)
    {
        RectTransform rect = DailyRewardList.GetComponent<RectTransform>();
        DailyRewardPanel.SetActive(true);
        // Scrolls the list to the current day. For example, with DaysInRow 3 and x -200, the list
        // sits at -400.
        rect.anchoredPosition = new Vector2((DaysInRow - 1) * x, rect.anchoredPosition.y);
    }

    public void CheckReward()
    {
        
        new LogEventRequest().SetEventKey("dRewardCheck").SetDurable(true).Send((res) =>
        {
            if (!res.HasErrors)
            {
                DaysInRow = res.ScriptData.GetInt("days").Value;
                if (res.ScriptData.ContainsKey("hasRewarded"))
                {
                    HasRewarded = res.ScriptData.GetBoolean("hasRewarded").Value;
                }
                else HasRewarded = true;
                if (!HasRewarded)
                {
                    PlayAnimator();
                }
                else
                {
                    StopAnim();
                    // Once rewarded, the timer counts down the remaining time the server sends.
                    if (res.ScriptData.ContainsKey("remTime"))
                    {
                        print(res.ScriptData.GetInt("remTime").Value);
                        timer.Timer = res.ScriptData.GetInt("remTime").Value;
                        timer.gameObject.SetActive(true);
                    }
                }
            }
        });
    }

    void Start()
    {
        // Only the first instance is kept as the shared one.
        if (instance == null)
        {
            instance = this;
        }
    }
}
