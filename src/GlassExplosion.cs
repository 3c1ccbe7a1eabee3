using UnityEngine;

/// <summary>The shards of a broken glass; each one counts toward the run's total.</summary>
public class GlassExplosion : MonoBehaviour
{
    public static int glassesDestroid;

    void Start()
    {
        glassesDestroid++;
    }
}
