using UnityEngine;

public class BackPanelScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void AnimationFinished()
    {
        // Disabling the Animator stops it from writing animated values, so properties set
        // afterwards are not overridden.
        GetComponent<Animator>().enabled = false;
    }
}
