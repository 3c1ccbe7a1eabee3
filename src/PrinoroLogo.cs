/*
 * Keeps a splash canvas alive across scene loads and fades it out once the scene at build index 1
 * has loaded. Start marks the canvas persistent and subscribes to sceneLoaded. The handler
 * destroys UP and DOWN and plays FadeOut after 0.2 seconds. DestroyCanvas unsubscribes and
 * destroys the canvas, and Finish loads the Main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrinoroLogo : MonoBehaviour {

    public GameObject MainCanvas;
    public GameObject UP;
    public GameObject DOWN;

	void Start ()
    {
        DontDestroyOnLoad(MainCanvas);
        SceneManager.sceneLoaded += sceneLoaded;
    }
	
    public void sceneLoaded(Scene scene, LoadSceneMode mode)
    {
        try
        {
            if(scene.buildIndex == 1)
            {
                StartCoroutine(Fade());
            }
        } catch
        {

        }

    }


    IEnumerator Fade()
    {
        Destroy(UP);
        Destroy(DOWN);
        yield return new WaitForSeconds(0.2f);
        GetComponent<Animator>().Play("FadeOut");
    }

    public void DestroyCanvas()
    {
        // Unsubscribing first stops later scene loads from calling into a logo whose canvas is
        // gone.
        SceneManager.sceneLoaded -= sceneLoaded;
        Destroy(MainCanvas);
    }

    public void Finish()
    {
        SceneManager.LoadScene("Main");
    }
}
