using UnityEngine;

/// <summary>
/// Keeps the main camera's view ViewWidth world units wide whatever the screen's aspect, and
/// gives the world x of the view's edges.
/// </summary>
public class CamAspect : MonoBehaviour
{
    public static GameObject MainCam;

    public float ViewWidth = 40;

    private static float HalfWidth;

    void Awake()
    {
        MainCam = gameObject;
        HalfWidth = ViewWidth / 2;
        GetComponent<Camera>().orthographicSize = HalfWidth * Screen.height / Screen.width;
    }

    public static float GetLeftBound()
    {
        return MainCam.transform.position.x - HalfWidth;
    }

    public static float GetRightBound()
    {
        return MainCam.transform.position.x + HalfWidth;
    }
}
