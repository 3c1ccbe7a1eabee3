/*
 * Dresses a sprite stick figure in the saved outfit. Start gets five sprite prefabs from the
 * StickOutfit on BaseSceneManager's object, and ApplyOutfit instantiates each non-null one under
 * its anchor. Head, eye and mouth are instantiated whole. Hands and shoes instead instantiate the
 * RightPart and LeftPart prefabs of their ItemInfo under separate right and left anchors.
 * OutFitSprite must already be filled by StickOutfit.Start, or every lookup gives null and nothing
 * is added.
 */
using UnityEngine;

public class StkcmanSpriteOutfit : MonoBehaviour
{

	public Transform HeadPos;
	public Transform MouthPos;
	public Transform EyePos;
	public Transform HandR_Pos;
	public Transform HandL_Pos;
	public Transform ShoesR_Pos;
	public Transform ShoesL_Pos;

	// Use this for initialization
	void Start ()
	{
		ApplyOutfit (BaseSceneManager.instance.GetComponent<StickOutfit> ().GetOutfit ());
	}

	/// <summary>
	/// OutFit needs at least five elements, ordered head, eye, mouth, hands, shoes, as GetOutfit
	/// and GetOutfitByCode return them. Children already under the anchors are not removed, so each
	/// call adds another copy.
	/// </summary>
	public void ApplyOutfit (GameObject[] OutFit)
	{
		if (OutFit [0] != null) {
			GameObject goHead = Instantiate (OutFit [0], OutFit [0].transform.position, OutFit [0].transform.rotation);
			// Passing false to SetParent turns the prefab's position into a local offset from the
			// anchor. A prefab at (0, 0.2) ends up 0.2 above HeadPos.
			goHead.transform.SetParent (HeadPos, false);
		}

		if (OutFit [1] != null) {
			GameObject goEye = Instantiate (OutFit [1], OutFit [1].transform.position, OutFit [1].transform.rotation);
			goEye.transform.SetParent (EyePos, false);
		}

		if (OutFit [2] != null) {
			GameObject goMouth = Instantiate (OutFit [2], OutFit [2].transform.position, OutFit [2].transform.rotation);
			goMouth.transform.SetParent (MouthPos, false);
		}

		if (OutFit [3] != null) {

			// The two halves of a hand item are optional on their own; each is instantiated only
			// if it is set.
			if (OutFit [3].GetComponent<ItemInfo> ().RightPart != null) {

				GameObject goHandR = Instantiate (OutFit [3].GetComponent<ItemInfo> ().RightPart, OutFit [3].GetComponent<ItemInfo> ().RightPart.transform.position, OutFit [3].GetComponent<ItemInfo> ().RightPart.transform.rotation);

				goHandR.transform.SetParent (HandR_Pos, false);
			}

			if (OutFit [3].GetComponent<ItemInfo> ().LeftPart != null) {

				GameObject goHandL = Instantiate (OutFit [3].GetComponent<ItemInfo> ().LeftPart, OutFit [3].GetComponent<ItemInfo> ().LeftPart.transform.position, OutFit [3].GetComponent<ItemInfo> ().LeftPart.transform.rotation);

				goHandL.transform.SetParent (HandL_Pos, false);

			}
		}

		if (OutFit [4] != null) {

			if (OutFit [4].GetComponent<ItemInfo> ().RightPart != null) {
				GameObject goShoeR = Instantiate (OutFit [4].GetComponent<ItemInfo> ().RightPart, OutFit [4].GetComponent<ItemInfo> ().RightPart.transform.position, OutFit [4].GetComponent<ItemInfo> ().RightPart.transform.rotation);
				goShoeR.transform.SetParent (ShoesR_Pos, false);
			}

			if (OutFit [4].GetComponent<ItemInfo> ().LeftPart != null) {
				GameObject goShoeL = Instantiate (OutFit [4].GetComponent<ItemInfo> ().LeftPart, OutFit [4].GetComponent<ItemInfo> ().LeftPart.transform.position, OutFit [4].GetComponent<ItemInfo> ().LeftPart.transform.rotation);

				goShoeL.transform.SetParent (ShoesL_Pos, false);
			}
		}
	}
}
