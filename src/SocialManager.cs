/*
 * Opens a given URL, and toggles a panel by playing the Animator's "Open" or "Close" state
 * depending on a flag.
 */
using UnityEngine;

public class SocialManager : MonoBehaviour
{
    /// <summary>
    /// Starts false, so the first Toggle call plays "Open".
    /// </summary>
    private bool Opened;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void OpenPage(string Page) {

        Application.OpenURL(Page);
    
    }
    public void Toggle() {
        if (Opened)
        {
            anim.Play("Close");
        }
        else
        {
            anim.Play("Open");
        }
        Opened = !Opened;
    }
}
