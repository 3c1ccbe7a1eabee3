/*
 * Records the player's choice on a rating prompt. Declining or rating sets the rate preference to
 * -1 and unlocks an achievement, and Rate also opens the store page. Later sets it to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    public void NoThanks()
    {
        AchievementManager.UnlockAchievement("ach_mean");
        PlayerPrefs.SetInt("rate", -1);
    }
    public void Rate()
    {
        AchievementManager.UnlockAchievement("ach_judge");

        PlayerPrefs.SetInt("rate", -1);
        Application.OpenURL("market://details?id=com.prinoro.stickmanrun");
    }
    public void Later()
    {
        PlayerPrefs.SetInt("rate", 0);
    }
}
