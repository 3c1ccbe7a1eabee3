/*
 * Adds the GameSparks DefaultPlatform at start, and in preview builds labels the bottom-left of
 * the screen.
 */
using UnityEngine;
using GameSparks.Core;
using GameSparks.Platforms;

public class GameSparksUnity : MonoBehaviour {
	public GameSparksSettings settings;

    void Start () {
	gameObject.AddComponent<DefaultPlatform>();
	}

	void OnGUI () {
		if (GameSparksSettings.PreviewBuild) {
			GUILayout.BeginArea (new Rect (0f, 0f, Screen.width, Screen.height));
			GUILayout.BeginVertical ();
			// FlexibleSpace pushes the row to the bottom, and Space puts the label 10 pixels from
			// the left edge.
			GUILayout.FlexibleSpace ();
			GUILayout.BeginHorizontal ();
			GUILayout.Space (10);
			GUILayout.Label ("GameSparks Preview mode", GUILayout.Width (200), GUILayout.Height (25));
			GUILayout.EndHorizontal ();
			GUILayout.EndVertical ();
			GUILayout.EndArea ();
		}
	}
}
