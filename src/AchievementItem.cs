/*
 * Shows one achievement's earned state by reading the static AchievementManager.AchievementList. A
 * star sprite comes from the manager, and a reward object is shown only while the achievement is
 * unearned.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    public string ID;
    public Image Star;
    public GameObject Reward;

    void Start()
    {
        CheckIfEarned();
    }
    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so the check runs twice then, and
    /// again each time the item is re-enabled after the list changes.
    /// </summary>
    void OnEnable()
    {
        CheckIfEarned();
    }
    /// <summary>
    /// Sets the unlocked star and hides the reward only when ID is present and mapped to true; a
    /// missing ID counts as locked. Reads sprites from AchievementManager.Instance, so the
    /// manager's Start must already have run.
    /// </summary>
    void CheckIfEarned()
    {
        if (AchievementManager.AchievementList.ContainsKey(ID))
        {
            if (AchievementManager.AchievementList[ID])
            {
                Star.sprite = AchievementManager.Instance.UnlockedAchievement;
                Reward.SetActive(false);
                return;
            }
            else
            {
                Star.sprite = AchievementManager.Instance.LockedAchievement;
                Reward.SetActive(true);
            }
        }
        else
        {
            Star.sprite = AchievementManager.Instance.LockedAchievement;
            Reward.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
