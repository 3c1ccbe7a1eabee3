/*
 * Drives an outline on the sprite's material through a property block. It sets _Outline and
 * _OutlineColor every frame, in edit mode too, and clears the flag when the component is disabled.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteOutline : MonoBehaviour {

	private SpriteRenderer spriteRenderer;

	public Color color = Color.white;

	void OnEnable () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		UpdateOutline(true);
	}

	void OnDisable () {
		UpdateOutline(false);
	}

	void Update () {
		UpdateOutline(true);
	}

	void UpdateOutline (bool outline) {
		MaterialPropertyBlock mpb = new MaterialPropertyBlock();
		// The current block is read first so that other per-renderer properties survive when these
		// two are written.
		spriteRenderer.GetPropertyBlock(mpb);
		mpb.SetFloat("_Outline", outline ? 1f : 0f);
		mpb.SetColor("_OutlineColor", color);
		spriteRenderer.SetPropertyBlock(mpb);
	}

}
