/*
 * Requests or hides the ad banner whenever this object is enabled or disabled, as the two flags
 * choose.
 */
using UnityEngine;

public class BannerPanel : MonoBehaviour
{
    public bool showOnEnable;
    public bool hideOnDisable;

    void OnEnable()
    {
        if (showOnEnable)
        {
            FyberUnity.RequestBanner();
        }
        else
        {
            // With showOnEnable off, enabling hides any banner instead of leaving it as it was.
            FyberUnity.HideBanner();
        }
    }

    void OnDisable()
    {
        if (hideOnDisable)
        {
            FyberUnity.HideBanner();
        }
    }

}
