/*
 * Keeps the player's outfit as five static code strings for head, eye, mouth, hands and shoes, and
 * saves them in PlayerPrefs under "h", "e", "m", "ha" and "s". Start restores the codes and fills
 * two static dictionaries from the prefab arrays, keyed by ItemInfo.ID. It then puts the saved
 * items on the StickManUI of _StickManUI. UpdateOutfit sends a code to its slot by the code's
 * first character, equips or frees the slot, saves all codes and checks achievement combinations.
 * GetOutfit and GetOutfitByCode turn codes into sprite prefabs for other components to
 * instantiate.
 */
using UnityEngine;
using System.Collections.Generic;

public class StickOutfit : MonoBehaviour
{

	public GameObject _StickManUI;

	public GameObject[] Head_Prefabs;
	public GameObject[] Eye_Prefabs;
	public GameObject[] Mouth_Prefabs;
	public GameObject[] Hand_Prefabs;
	public GameObject[] Shoes_Prefabs;

	public GameObject[] Head_PrefabsSprite;
	public GameObject[] Eye_PrefabsSprite;
	public GameObject[] Mouth_PrefabsSprite;
	public GameObject[] Hand_PrefabsSprite;
	public GameObject[] Shoes_PrefabsSprite;

	/// <summary>
	/// The first character of a code picks its slot (0 head through 4 shoes), and a code ending in
	/// "000" is treated as an empty slot, so these defaults start every slot empty.
	/// </summary>
	public static string Head = "0000";
	public static string Eye = "1000";
	public static string Mouth = "2000";
	public static string Hands = "3000";
	public static string Shoes = "4000";

	/// <summary>
	/// IDs must be unique across the five prefab arrays, and again across the five sprite arrays.
	/// Dictionary.Add throws on a repeated key, including one left over from an earlier Start,
	/// because these dictionaries are static and shared by every instance.
	/// </summary>
	public static Dictionary<string, GameObject> OutFit = new Dictionary<string, GameObject> ();
	public static Dictionary<string, GameObject> OutFitSprite = new Dictionary<string, GameObject> ();

	public GameObject[] GetOutfit(){

		GameObject[] go = new GameObject[5];

		// A code with no entry in OutFitSprite, such as an empty "x000" code that no prefab
		// registers, gives null. StkcmanSpriteOutfit.ApplyOutfit then skips that slot.
		go[0] = OutFitSprite.ContainsKey(Head) ? OutFitSprite[Head] : null;
		go[1] = OutFitSprite.ContainsKey(Eye) ? OutFitSprite[Eye] : null;
		go[2] = OutFitSprite.ContainsKey(Mouth) ? OutFitSprite[Mouth] : null;
		go[3] = OutFitSprite.ContainsKey(Hands) ? OutFitSprite[Hands] : null;
		go[4] = OutFitSprite.ContainsKey(Shoes) ? OutFitSprite[Shoes] : null;

		return go;
	}

	/// <summary>
	/// Codes needs at least five entries, ordered head, eye, mouth, hands, shoes. A null entry
	/// makes ContainsKey throw ArgumentNullException.
	/// </summary>
	public GameObject[] GetOutfitByCode(string[] Codes) {

		GameObject[] go = new GameObject[5];

		go[0] = OutFitSprite.ContainsKey(Codes[0]) ? OutFitSprite[Codes[0]] : null;
		go[1] = OutFitSprite.ContainsKey(Codes[1]) ? OutFitSprite[Codes[1]] : null;
		go[2] = OutFitSprite.ContainsKey(Codes[2]) ? OutFitSprite[Codes[2]] : null;
		go[3] = OutFitSprite.ContainsKey(Codes[3]) ? OutFitSprite[Codes[3]] : null;
		go[4] = OutFitSprite.ContainsKey(Codes[4]) ? OutFitSprite[Codes[4]] : null;

		return go;
	}

	public void UpdateOutfit(string Code)
	{

		// Substring throws on an empty Code. A first character outside 0 to 4 matches no case, but
		// the codes are still saved and the achievements rechecked below.
		switch (Code.Substring (0, 1)) {

		case "0":
			// The code is stored before the empty check, so an empty-slot code is also saved and
			// later restored by Start.
			Head = Code;
			if (!Code.EndsWith ("000")) {
				// The OutFit indexer throws KeyNotFoundException when no prefab in the *_Prefabs
				// arrays has this ID.
				_StickManUI.GetComponent<StickManUI> ().Head = OutFit [Code];

				SceneAnalytics.SelectContent (Code);
			} else
				_StickManUI.GetComponent<StickManUI> ().FreeHead ();
			break;


		case "1":
			Eye = Code;
			if (!Code.EndsWith ("000")) {
				_StickManUI.GetComponent<StickManUI> ().Eye = OutFit [Code];

				SceneAnalytics.SelectContent (Code);
			} else
				_StickManUI.GetComponent<StickManUI> ().FreeEye ();
			break;

		case "2":
			Mouth = Code;
			if (!Code.EndsWith ("000")) {
				_StickManUI.GetComponent<StickManUI> ().Mouth = OutFit [Code];

				SceneAnalytics.SelectContent (Code);
			} else
				_StickManUI.GetComponent<StickManUI> ().FreeMouth ();
			break;

		case "3":
			Hands = Code;
			if (!Code.EndsWith ("000")) {
				// Hands and shoes go through SetHands and SetShoes rather than a property. The key
				// is the static just assigned, so it equals Code.
				_StickManUI.GetComponent<StickManUI> ().SetHands (OutFit [Hands]);

				SceneAnalytics.SelectContent (Code);
			} else
				_StickManUI.GetComponent<StickManUI> ().FreeHands ();
			break;

		case "4":
			Shoes = Code;
			if (!Code.EndsWith ("000")) {
				_StickManUI.GetComponent<StickManUI> ().SetShoes (OutFit [Shoes]);

				SceneAnalytics.SelectContent (Code);
			} else
				_StickManUI.GetComponent<StickManUI> ().FreeShoes ();
			break;

		}

		// All five codes are written and saved on every call, not just the slot that changed.
		PlayerPrefs.SetString ("h", Head);
		PlayerPrefs.SetString ("e", Eye);
		PlayerPrefs.SetString ("m", Mouth);
		PlayerPrefs.SetString ("ha", Hands);
		PlayerPrefs.SetString ("s", Shoes);
		PlayerPrefs.Save ();

		// The checks read the whole current outfit. For example, ach_abracadabra needs head "0032"
		// and hands "3001" worn together, in either order. Each check fires again on every call
		// while its condition holds.
		if (Head == "0032" && Hands == "3001")
			AchievementManager.UnlockAchievement ("ach_abracadabra");

		if (Head == "0028")
			AchievementManager.UnlockAchievement ("ach_pooptastic");

		if (Hands == "3003")
			AchievementManager.UnlockAchievement ("ach_rose");

		if (Head == "0019")
			AchievementManager.UnlockAchievement ("ach_forever_alone");

		if (Hands == "3006")
			AchievementManager.UnlockAchievement ("ach_hitman");

		// ach_stylish needs all five slots filled, with no code ending in "000".
		if (!Head.EndsWith ("000") && !Eye.EndsWith ("000") && !Mouth.EndsWith ("000") && !Hands.EndsWith ("000") && !Shoes.EndsWith ("000"))
			AchievementManager.UnlockAchievement ("ach_stylish");
	}

	// Use this for initialization
	void Start ()
	{
		// If even one of the five keys is missing, all five are reset to empty, which discards any
		// that were saved.
		if (!PlayerPrefs.HasKey ("h") || !PlayerPrefs.HasKey ("e") || !PlayerPrefs.HasKey ("m") || !PlayerPrefs.HasKey ("ha") || !PlayerPrefs.HasKey ("s")) {
			PlayerPrefs.SetString ("h", "0000");
			PlayerPrefs.SetString ("e", "1000");
			PlayerPrefs.SetString ("m", "2000");
			PlayerPrefs.SetString ("ha", "3000");
			PlayerPrefs.SetString ("s", "4000");
			PlayerPrefs.Save ();
		}

		// Load Setts
		Head = PlayerPrefs.GetString ("h");
		Eye = PlayerPrefs.GetString ("e");
		Mouth = PlayerPrefs.GetString ("m");
		Hands = PlayerPrefs.GetString ("ha");
		Shoes = PlayerPrefs.GetString ("s");

		// Each prefab needs an ItemInfo component; its ID becomes the code used by UpdateOutfit
		// and Start.
		foreach (GameObject go in Head_Prefabs)
			OutFit.Add (go.GetComponent<ItemInfo> ().ID, go);
		
		foreach (GameObject go in Eye_Prefabs)
			OutFit.Add (go.GetComponent<ItemInfo> ().ID, go);

		foreach (GameObject go in Mouth_Prefabs)
			OutFit.Add (go.GetComponent<ItemInfo> ().ID, go);

		foreach (GameObject go in Hand_Prefabs)
			OutFit.Add (go.GetComponent<ItemInfo> ().ID, go);

		foreach (GameObject go in Shoes_Prefabs)
			OutFit.Add (go.GetComponent<ItemInfo> ().ID, go);

		// Sprite variants go in a separate dictionary, so an ID may appear in both OutFit and
		// OutFitSprite. GetOutfit reads only this one.
		foreach (GameObject go in Head_PrefabsSprite)
			OutFitSprite.Add (go.GetComponent<ItemInfo> ().ID, go);

		foreach (GameObject go in Eye_PrefabsSprite)
			OutFitSprite.Add (go.GetComponent<ItemInfo> ().ID, go);

		foreach (GameObject go in Mouth_PrefabsSprite)
			OutFitSprite.Add (go.GetComponent<ItemInfo> ().ID, go);

		foreach (GameObject go in Hand_PrefabsSprite)
			OutFitSprite.Add (go.GetComponent<ItemInfo> ().ID, go);

		foreach (GameObject go in Shoes_PrefabsSprite)
			OutFitSprite.Add (go.GetComponent<ItemInfo> ().ID, go);		

		// Applay Outfit
		if (!Head.EndsWith ("000"))
			_StickManUI.GetComponent<StickManUI> ().Head = OutFit [Head];

		// Empty slots are left as StickManUI already has them; unlike UpdateOutfit, Start calls no
		// Free method.
		if (!Eye.EndsWith ("000"))
			_StickManUI.GetComponent<StickManUI> ().Eye = OutFit [Eye];

		if (!Mouth.EndsWith ("000"))
			_StickManUI.GetComponent<StickManUI> ().Mouth = OutFit [Mouth];

		if (!Hands.EndsWith ("000"))
			_StickManUI.GetComponent<StickManUI> ().SetHands (OutFit [Hands]);

		if (!Shoes.EndsWith ("000"))
			_StickManUI.GetComponent<StickManUI> ().SetShoes (OutFit [Shoes]);
	}

	/// <summary>
	/// These setters change the static and PlayerPrefs only. They do not call PlayerPrefs.Save,
	/// update StickManUI or check achievements.
	/// </summary>
	public static void HeadCode(string code){
		Head = code;
		PlayerPrefs.SetString ("h", code);
	}

	public static void EyeCode(string code){
		Eye = code;
		PlayerPrefs.SetString ("e", code);
	}

	public static void MouthCode(string code){
		Mouth = code;
		PlayerPrefs.SetString ("m", code);
	}

	public static void HandCode(string code){
		Hands = code;
		PlayerPrefs.SetString ("ha", code);
	}

	public static void ShoesCode(string code){
		Shoes = code;
		PlayerPrefs.SetString ("s", code);
	}

	void Update(){
	}


}
