/*
 * Each time it is enabled, sets up one day slot of the reward list from DailyRewardManager's
 * static streak state.
 */
using UnityEngine;

public class DailyRewardItem : MonoBehaviour
{
    public GameObject Check;

    public GameObject TakeButton;

    public int Day = 1;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        Conf();
    }

    void Conf()
    {
        // This first check is separate from the chain below, and no branch there matches a later
        // day. With DaysInRow 3, day 5 shows nothing and day 2 shows the check. Day 3 shows the
        // take button until HasRewarded turns true, then the check.
        if (Day > DailyRewardManager.DaysInRow)
        {
            Check.SetActive(false);
            TakeButton.SetActive(false);
        }
        if (Day < DailyRewardManager.DaysInRow)
        {
            Check.SetActive(true);
            TakeButton.SetActive(false);
        }
        else if (Day == DailyRewardManager.DaysInRow)
        {
            if (!DailyRewardManager.HasRewarded)
            {
                Check.SetActive(false);
                TakeButton.SetActive(true);
            }
            else
            {
                Check.SetActive(true);
                TakeButton.SetActive(false);
            }
        }
    }


    void Update()
    {

    }

}
