using UnityEngine;

/// <summary>
/// An outfit item. ID is its code: the first digit is the slot, and a code ending in "000" is
/// the empty item. Hands and shoes are worn as their LeftPart and RightPart.
/// </summary>
public class ItemInfo : MonoBehaviour
{
    public string ID;
    public bool Mask;
    public GameObject LeftPart;
    public GameObject RightPart;
}
