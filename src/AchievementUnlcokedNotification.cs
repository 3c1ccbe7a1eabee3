/*
 * Popup showing an earned achievement's name and reward amount. It hides the banner while alive;
 * Hide waits three seconds, then plays the HideAchievement animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementUnlcokedNotification : MonoBehaviour
{
    public Text Name;
    public Text Amount;

    void Start()
    {
        FyberUnity.HideBanner();
    }
    public void Hide()
    {
        StartCoroutine(HideEnu());
    }
    IEnumerator HideEnu()
    {
        yield return new WaitForSeconds(3);
        GetComponent<Animator>().Play("HideAchievement");
    }
    /// <summary>
    /// Restores the banner hidden in Start before removing the popup.
    /// </summary>
    public void DestroyNotification()
    {
        FyberUnity.UnhideBanner();
        Destroy(gameObject);
    }
}
