/*
 * Logs the name of each link clicked in the TextPic on the same object. It subscribes in OnEnable
 * and unsubscribes in OnDisable, so re-enabling never adds the listener twice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class testHref : MonoBehaviour
{
	public TextPic textPic;

	void Awake ()
	{
		// Awake runs before OnEnable, so textPic is set before the listener is added.
		textPic = GetComponent<TextPic> ();
	}

	void OnEnable ()
	{
		textPic.onHrefClick.AddListener (OnHrefClick);
	}

	void OnDisable ()
	{
		textPic.onHrefClick.RemoveListener (OnHrefClick);
	}

	void OnHrefClick (string hrefName)
	{
		Debug.Log ("Click on the " + hrefName);
	}
}
