/*
 * Spawns a bubble every second at the emitter's position with a random velocity. The bubble moves
 * right at 2 to 5 units if side is set and left otherwise, always falling at 0.1 to 10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bubbleEmitter : MonoBehaviour
{
    public GameObject bubble;
    public bool side;
	// Use this for initialization
	void Start () {
        StartCoroutine(emit());
	}

    IEnumerator emit()
    {
        GameObject newBubble = Instantiate(bubble, transform.position, Quaternion.identity);
        if (side)
        {
            newBubble.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(2f, 5f), Random.Range(-0.1f, -10f));
        }
        else
        {
            newBubble.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-2f, -5f), Random.Range(-0.1f, -10f));
        }
        yield return new WaitForSeconds(1f);
        // Each cycle starts a fresh coroutine instead of looping, so spawning continues until the
        // object is disabled or destroyed.
        StartCoroutine(emit());
    }

}
