using UnityEngine;

/// <summary>
/// Follows the target's x each frame; switches to NewTarget when ChangeTarget is set; keeps within
/// LeftBoundPos to RightBoundPos unless RightBoundPos is 0.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static GameObject target;
    public static GameObject NewTarget;
    public static bool ChangeTarget;
    public static float LeftBoundPos;
    public static float RightBoundPos;

    void LateUpdate()
    {
        if (ChangeTarget && NewTarget != null)
        {
            target = NewTarget;
            ChangeTarget = false;
        }
        FollowOneFrame();
    }

    public void FollowOneFrame()
    {
        if (target == null) return;
        float x = target.transform.position.x;
        if (RightBoundPos != 0)
        {
            x = Mathf.Clamp(x, LeftBoundPos, RightBoundPos);
        }
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }
}
