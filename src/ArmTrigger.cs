using UnityEngine;

public class ArmTrigger : MonoBehaviour {

    public Transform home;
    /// <summary>
    /// Each physics step moves the target a tenth of its remaining distance toward the other
    /// collider, so it eases in rather than snapping.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other)
        {
            transform.Find("target").position = Vector2.Lerp(transform.Find("target").position, other.transform.position, 0.1f);
        }
        else
        {
            transform.Find("target").position = Vector2.Lerp(transform.Find("target").position, home.position, 0.1f);
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
}
