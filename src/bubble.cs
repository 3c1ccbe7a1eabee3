/*
 * Destroys the bubble on its first 2D collision with anything.
 */
using UnityEngine;

public class bubble : MonoBehaviour {

    void OnCollisionEnter2D(Collision2D other)
    {
        Destroy(gameObject);
    }
}
