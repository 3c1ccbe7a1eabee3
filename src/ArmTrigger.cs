using UnityEngine;

public class ArmTrigger : MonoBehaviour {

    public Transform home;
    bool stayed;
    /// <summary>
    /// Each physics step moves the target a tenth of its remaining distance toward the other
    /// collider, so it eases in rather than snapping; with no collider, toward home.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other)
        {
            stayed = true;
            transform.Find("target").position = Vector2.Lerp(transform.Find("target").position, other.transform.position, 0.1f);
        }
        else
        {
            transform.Find("target").position = Vector2.Lerp(transform.Find("target").position, home.position, 0.1f);
        }
    }
    // Unity calls OnTriggerStay2D only while a collider is inside, so a physics step without one
    // eases the target home.
    void FixedUpdate()
    {
        if (!stayed) OnTriggerStay2D(null);
        stayed = false;
    }
    // Update is called once per frame
    void Update () {
		
	}
}
