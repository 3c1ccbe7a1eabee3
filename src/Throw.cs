/*
 * Each time the object becomes visible to a camera, the Rigidbody2D gets a random impulse at pos.
 * The direction comes from the Xcord and Ycord ranges and is scaled by a random factor between
 * forceMin and forceMax.
 */
using UnityEngine;

public class Throw : MonoBehaviour
{
    /// <summary>
    /// In Xcord and Ycord, x and y are the minimum and maximum passed to Random.Range for that
    /// axis.
    /// </summary>
    public Vector2 Xcord;
    public Vector2 Ycord;
    public Transform pos;
    public float forceMin = 4f;
    public float forceMax = 14f;
    

    // Use this for initialization
    void Start()
    {

    }

    void OnBecameVisible()
    {
        
        GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(Random.Range(Xcord.x, Xcord.y), Random.Range(Ycord.x, Ycord.y)) * Random.Range(forceMin,forceMax), pos.position,ForceMode2D.Impulse);
    }

    // Update is called once per frame
    void Update()
    {

    }

}
