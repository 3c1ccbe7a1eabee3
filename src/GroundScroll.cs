using UnityEngine;

/// <summary>
/// One ground tile among its siblings. A tile that has left the view on the left moves ahead of
/// the others, so the ground never ends.
/// </summary>
public class GroundScroll : MonoBehaviour
{
    public static float BGxSize;

    public float Width = 20;

    void Awake()
    {
        BGxSize = Width;
    }

    void Update()
    {
        if (transform.position.x + BGxSize / 2 < CamAspect.GetLeftBound())
        {
            transform.position += new Vector3(BGxSize * transform.parent.childCount, 0);
        }
    }
}
