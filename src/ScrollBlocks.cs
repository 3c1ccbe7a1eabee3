/*
 * Moves an object left every frame at ScrollSpeed. When WithRunManager is set, the movement is
 * scaled by RunManager.Speed, so the object stands still while the run speed is 0. With
 * ScrollWhenVisible, it waits until a camera first renders it. With DestroyWhenOut, it is
 * destroyed once it is more than 50 units past the camera's left edge.
 */
using UnityEngine;

public class ScrollBlocks : MonoBehaviour
{

    public float ScrollSpeed = 1;
    public bool ScrollWhenVisible;
    private bool visible = false;

    public bool DestroyWhenOut = true;

    public bool WithRunManager = true;

    void Start()
    {
        if(!ScrollWhenVisible)
        {
            visible = true;
        }
    }

    void Update()
    {
        if (!visible) return;
        transform.position = new Vector2(transform.position.x - Time.deltaTime * (WithRunManager ? RunManager.Speed : 1) * ScrollSpeed, transform.position.y);
    }

    void OnBecameVisible()
    {
        visible = true;
    }

    void FixedUpdate()
    {
        if (DestroyWhenOut)
        {
            if(transform.position.x < CamAspect.GetLeftBound() - 50)
            {
                Destroy(gameObject);
            }
        }
    }
}
