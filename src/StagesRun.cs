/*
 * Launches the stage picked on a ScrollSnap carousel when Run is called, and holds stages 1 to 5
 * back until BaseSceneManager.Level reaches 10, 20, 30, 40 or 50. OnEnable shows or hides the
 * Stages objects by the same thresholds. When the chosen page needs a higher level, Run fills
 * Level with that level and shows LevelPanel instead of loading a scene.
 */
using UnityEngine;

using UnityEngine.UI;


using UnityEngine.UI.Extensions;


public class StagesRun : MonoBehaviour
{

	public ScrollSnap scrollSnap;

	public GameObject[] Stages;
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public Text Level;
	public GameObject LevelPanel;

	void OnEnable ()
	{
		// Stages[i] stays active only while the level is below 10*(i+1). At level 25, elements 0
		// and 1 are hidden and elements 2 to 4 stay shown. The array needs at least five elements.
		Stages[0].gameObject.SetActive(BaseSceneManager.Level < 10);
		Stages[1].gameObject.SetActive(BaseSceneManager.Level < 20);
		Stages[2].gameObject.SetActive(BaseSceneManager.Level < 30);
		Stages[3].gameObject.SetActive(BaseSceneManager.Level < 40);
		Stages[4].gameObject.SetActive(BaseSceneManager.Level < 50);
	}

	public void Run ()
	{
		print (scrollSnap.CurrentPage ());

		// Page 0 always loads "Game". Page n (1 to 5) needs Level >= 10*n: at Level 15 on page 2,
		// Level shows "20" and the panel opens.
		switch (scrollSnap.CurrentPage ()) {

		case 0:
			BaseSceneManager.instance.ChangeSceneWithLoading ("Game");
			break;

		case 1:

			if (BaseSceneManager.Level < 10) {
				Level.text = "" + 10;
				LevelPanel.SetActive (true);
			} else
				BaseSceneManager.instance.ChangeSceneWithLoading ("Stage_1");

			break;

		case 2:
			if (BaseSceneManager.Level < 20) {
				Level.text = "" + 20;
				LevelPanel.SetActive (true);
			} else
				BaseSceneManager.instance.ChangeSceneWithLoading ("Stage_2");
			break;

		case 3:
			if (BaseSceneManager.Level < 30) {
				Level.text = "" + 30;
				LevelPanel.SetActive (true);
			} else
				BaseSceneManager.instance.ChangeSceneWithLoading ("Stage_3");
			break;

		case 4:
			if (BaseSceneManager.Level < 40) {
				Level.text = "" + 40;
				LevelPanel.SetActive (true);
			} else
				BaseSceneManager.instance.ChangeSceneWithLoading ("Stage_4");
			break;

		case 5:
			if (BaseSceneManager.Level < 50) {
				Level.text = "" + 50;
				LevelPanel.SetActive (true);
			} else
				BaseSceneManager.instance.ChangeSceneWithLoading ("Stage_5");
			break;

		// Any other page returns here, so the Panel below is not closed.
		default:
			return;

		}

		// Reached for every handled page, locked or not, so the Panel also closes when LevelPanel
		// is shown.
		GetComponent<Panel>().Close();
	}
}
