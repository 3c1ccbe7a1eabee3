/*
 * Shows a tutorial overlay that pauses the game in Start and resumes it when NextStep is called.
 * The StickManController then starts running. Freez sets Time.timeScale to 0 or 1 and turns off
 * the stick man's Animator while frozen.
 */
using UnityEngine;
using System.Collections;

public class TutorialPanel : MonoBehaviour
{

	public GameObject Left;
	public GameObject Right;

	public bool ShowTutorial;

	public int Step;

	public GameObject StickManController;

	private static bool freez;

	/// <summary>
	/// Set in Start. Until then, the Freez setter changes only timeScale and the flag.
	/// </summary>
	public static TutorialPanel Instance = null;

	public static bool Freez {
		get {
			return freez;
		}
		set {
			// The Animator is touched only when an instance exists and its StickManController
			// reference is assigned.
			if (Instance != null && Instance.StickManController)
				Instance.StickManController.GetComponent<Animator> ().enabled = !value;
			
			if (value)
				Time.timeScale = 0;
			else
				Time.timeScale = 1;

			freez = value;
		}
	}

	// Use this for initialization
	void Start ()
	{
		Instance = this;

		ShowTutorial = true;
		Left.SetActive (true);

		Freez = true;
	}

	// Update is called once per frame
	void Update ()
	{


	}

	public void NextStep ()
	{
		Finish ();
	}

	IEnumerator RightI ()
	{
		yield return new WaitForSeconds (2.5f);

		Right.SetActive (true);
		Freez = true;

		Step++;
	}

	void Finish ()
	{
		// Unfreezing comes first, which restores timeScale to 1 and re-enables the Animator before
		// StartRunning. Deactivating the object does not stop this method.
		ShowTutorial = false;
		Freez = false;
		gameObject.SetActive (false);

		StickManController.GetComponent<StickManController> ().StartRunning ();
	}
}
