/*
 * Removes a shop item's object once it is owned. On enable it checks the opened-items table for
 * ID, and while enabled it listens for purchases whose id matches bundle.
 */
using UnityEngine;

public class RemoveItemIfBought : MonoBehaviour
{
    public string ID;
    public string bundle;
    private void OnDisable()
    {
        // Unsubscribing here stops the static event from calling into a disabled or destroyed
        // object.
        ShopManager.itemBough -= DestroyObj;
    }
    private void OnEnable()
    {

        ShopManager.itemBough += DestroyObj;
        // The stored value is parsed from its string form, and a count above zero means the item
        // is already owned.
        if (BaseSceneManager.instance.OpenedItems.ContainsKey(ID) && int.Parse(BaseSceneManager.instance.OpenedItems[ID].ToString()) > 0)
        {
            Destroy(gameObject);
        }
    }
    void DestroyObj(string id)
    {
        if (id == bundle)
        {
            Destroy(gameObject);
        }
    }
}
