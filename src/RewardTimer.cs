/*
 * Counts a reward timer down each frame and shows the remaining time as text. At zero it asks
 * DailyRewardManager to check the reward and then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class RewardTimer : MonoBehaviour {
    public Text timerField;
    public float Timer;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Timer>0)
        {
            Timer-=Time.deltaTime;
            // Rounding up keeps the display at 1s until the timer actually reaches zero.
            timerField.text=IntToTime(Mathf.CeilToInt(Timer), true,true);
        }
        else
        {
            DailyRewardManager.instance.CheckReward();
            gameObject.SetActive(false);
        }
	}
    /// <summary>
    /// Shows at most two non-zero units, largest first. For example, 90061 gives "1d 1h ", 3725
    /// gives "1h 2m ", 65 gives "1m 5s", 86405 gives "1d 5s" because zero units are skipped, and 0
    /// gives an empty string.
    /// </summary>
    public string IntToTime(int t, bool INCLUDE_DAYS, bool INCLUDE_HOURS)
{
    int time=t;
    int checks=0;
    string text=string.Empty;
    if (INCLUDE_DAYS&&(time/86400>=1))
    {
        text=text+ (time/86400) +"d ";time-= ((time/86400)*3600*24);checks++;
    }
    if (INCLUDE_HOURS&&(time/3600>=1))
    {
        text=text+ (time/3600) +"h ";time-= ((time/3600)*3600);checks++;
    }
    if (checks==2)
    {
        return text;
    }
    if (time/60>=1)
    {
        text=text+ (time/60) +"m ";time-= ((time/60)*60);checks++;
    }
    if (checks==2)
    {
        return text;
    }
    if (time>=1)
    {
        text=text+ time +"s";time-= time;checks++;
    }
    return text;
    
}

}
