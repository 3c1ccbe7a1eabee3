/*
 * Dresses the figure. Each slot holds at most one copy of an item prefab, parented under that
 * slot's anchor transform. Head, Eye and Mouth compare ItemInfo IDs, so a repeated ID removes the
 * item. A mask head and eye or mouth items exclude each other. Hands and shoes come in pairs,
 * taken from a holder's LeftPart and RightPart. The Free methods destroy a slot's copy and send
 * StickOutfit that slot's fixed code.
 */
using UnityEngine;

public class StickManUI : MonoBehaviour
{
	public Transform HeadPos;

	public Transform EyePos;

	public Transform MouthPos;

	public Transform HandsPos_R;

	public Transform HandsPos_L;

	public Transform ShoesPos_R;

	public Transform ShoesPos_L;

	private GameObject head;

	private GameObject eye;

	private GameObject mouth;

	private GameObject hands_l;

	private GameObject hands_r;

	private GameObject shoes_l;

	private GameObject shoes_r;

	public GameObject Head
	{
		set
		{
			// Setting the same item ID that is already worn removes it and resets its outfit code,
			// so the setter acts as a toggle. A different ID replaces the current item.
			if (head != null)
			{
				if (head.GetComponent<ItemInfo>().ID != value.GetComponent<ItemInfo>().ID)
				{
					Destroy(head);
					head = Instantiate(value, value.transform.position, value.transform.rotation);
					// Passing false to SetParent keeps the prefab's position and rotation as local
					// values under the anchor.
					head.transform.SetParent(HeadPos, false);
					// A mask covers the face, so any worn eye and mouth items are removed and
					// their codes reset.
					if (value.GetComponent<ItemInfo>().Mask)
					{
						FreeEye();
						FreeMouth();
					}
				}
				else
				{
					FreeHead();
				}
			}
			else
			{
				head = Instantiate(value, value.transform.position, value.transform.rotation);
				head.transform.SetParent(HeadPos, false);
				head.transform.SetAsLastSibling();
				if (value.GetComponent<ItemInfo>().Mask)
				{
					FreeEye();
					FreeMouth();
				}
			}
		}
	}

	public GameObject Eye
	{
		set
		{
			// An eye item cannot be worn with a mask, so the mask head is removed first.
			if (head != null && head.GetComponent<ItemInfo>().Mask)
			{
				FreeHead();
			}
			if (eye != null)
			{
				if (eye.GetComponent<ItemInfo>().ID != value.GetComponent<ItemInfo>().ID)
				{
					Destroy(eye);
					eye = Instantiate(value, value.transform.position, value.transform.rotation);
					eye.transform.SetParent(EyePos, false);
					eye.transform.SetAsFirstSibling();
				}
				else
				{
					FreeEye();
				}
			}
			else
			{
				eye = Instantiate(value, value.transform.position, value.transform.rotation);
				eye.transform.SetParent(EyePos, false);
			}
		}
	}

	public GameObject Mouth
	{
		set
		{
			// A mouth item cannot be worn with a mask, so the mask head is removed first.
			if (head != null && head.GetComponent<ItemInfo>().Mask)
			{
				FreeHead();
			}
			if (mouth != null)
			{
				if (mouth.GetComponent<ItemInfo>().ID != value.GetComponent<ItemInfo>().ID)
				{
					Destroy(mouth);
					mouth = Instantiate(value, value.transform.position, value.transform.rotation);
					mouth.transform.SetParent(MouthPos, false);
					mouth.transform.SetAsFirstSibling();
				}
				else
				{
					FreeMouth();
				}
			}
			else
			{
				mouth = Instantiate(value, value.transform.position, value.transform.rotation);
				mouth.transform.SetParent(MouthPos, false);
			}
		}
	}

	public GameObject Hands_L
	{
		set
		{
			// Unlike Head, Eye and Mouth, the hand and shoe setters always replace the item, even
			// when the ID is the same, so setting them never toggles.
			if (hands_l != null)
			{
				Destroy(hands_l);
				hands_l = Instantiate(value, value.transform.position, value.transform.rotation);
				hands_l.transform.SetParent(HandsPos_L, false);
			}
			else
			{
				hands_l = Instantiate(value, value.transform.position, value.transform.rotation);
				hands_l.transform.SetParent(HandsPos_L, false);
			}
		}
	}

	public GameObject Hands_R
	{
		set
		{
			if (hands_r != null)
			{
				Destroy(hands_r);
				hands_r = Instantiate(value, value.transform.position, value.transform.rotation);
				hands_r.transform.SetParent(HandsPos_R, false);
			}
			else
			{
				hands_r = Instantiate(value, value.transform.position, value.transform.rotation);
				hands_r.transform.SetParent(HandsPos_R, false);
			}
		}
	}

	public GameObject Shoes_L
	{
		set
		{
			if (shoes_l != null)
			{
				Destroy(shoes_l);
				shoes_l = Instantiate(value, value.transform.position, value.transform.rotation);
				shoes_l.transform.SetParent(ShoesPos_L, false);
			}
			else
			{
				shoes_l = Instantiate(value, value.transform.position, value.transform.rotation);
				shoes_l.transform.SetParent(ShoesPos_L, false);
			}
		}
	}

	public GameObject Shoes_R
	{
		set
		{
			if (shoes_r != null)
			{
				Destroy(shoes_r);
				shoes_r = Instantiate(value, value.transform.position, value.transform.rotation);
				shoes_r.transform.SetParent(ShoesPos_R, false);
			}
			else
			{
				shoes_r = Instantiate(value, value.transform.position, value.transform.rotation);
				shoes_r.transform.SetParent(ShoesPos_R, false);
			}
		}
	}

	public void SetHands(GameObject Holder)
	{
		if (hands_l != null)
		{
			Destroy(hands_l);
			hands_l = null;
		}
		if (hands_r != null)
		{
			Destroy(hands_r);
			hands_r = null;
		}
		// Both hands are cleared first, so a holder with only a RightPart leaves the left hand
		// empty.
		GameObject leftPart = Holder.GetComponent<ItemInfo>().LeftPart;
		GameObject rightPart = Holder.GetComponent<ItemInfo>().RightPart;
		if (leftPart != null)
		{
			Hands_L = leftPart;
		}
		else if (hands_l != null)
		{
			Destroy(hands_l);
			hands_l = null;
		}
		if (rightPart != null)
		{
			Hands_R = rightPart;
		}
		else if (hands_r != null)
		{
			Destroy(hands_r);
			hands_r = null;
		}
	}

	public void SetShoes(GameObject Holder)
	{
		if (shoes_l != null)
		{
			Destroy(shoes_l);
			shoes_l = null;
		}
		if (shoes_r != null)
		{
			Destroy(shoes_r);
			shoes_r = null;
		}
		// Same pattern as SetHands: both shoes are removed, then only the parts the holder defines
		// are spawned.
		GameObject leftPart = Holder.GetComponent<ItemInfo>().LeftPart;
		GameObject rightPart = Holder.GetComponent<ItemInfo>().RightPart;
		if (leftPart != null)
		{
			Shoes_L = leftPart;
		}
		else if (shoes_l != null)
		{
			Destroy(shoes_l);
			shoes_l = null;
		}
		if (rightPart != null)
		{
			Shoes_R = rightPart;
		}
		else if (shoes_r != null)
		{
			Destroy(shoes_r);
			shoes_r = null;
		}
	}

	public void FreeHead()
	{
		if (head != null)
		{
			Destroy(head);
			head = null;
			// The code is sent only when something was worn. FreeHands and FreeShoes send their
			// codes every time.
			StickOutfit.HeadCode("0000");
		}
	}

	public void FreeEye()
	{
		if (eye != null)
		{
			Destroy(eye);
			eye = null;
			StickOutfit.EyeCode("1000");
		}
	}

	public void FreeMouth()
	{
		if (mouth != null)
		{
			Destroy(mouth);
			mouth = null;
			StickOutfit.MouthCode("2000");
		}
	}

	public void FreeHands()
	{
		if (hands_l != null)
		{
			Destroy(hands_l);
			hands_l = null;
		}
		if (hands_r != null)
		{
			Destroy(hands_r);
			hands_r = null;
		}
		StickOutfit.HandCode("3000");
	}

	public void FreeShoes()
	{
		if (shoes_l != null)
		{
			Destroy(shoes_l);
			shoes_l = null;
		}
		if (shoes_r != null)
		{
			Destroy(shoes_r);
			shoes_r = null;
		}
		StickOutfit.ShoesCode("4000");
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
