/*
 * Turns off both message fields each time this object is disabled.
 */
using UnityEngine;


public class GameMessage : MonoBehaviour
{
    public GameObject Field1, Field2;

    void Start()
    {

    }

    void OnDisable()
    {
        Field1.SetActive(false);
        Field2.SetActive(false);
    }
}
