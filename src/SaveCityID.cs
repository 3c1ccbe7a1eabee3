/*
 * Stores the chosen city ID under the CITY preference, replacing any earlier value.
 */
using UnityEngine;

public class SaveCityID : MonoBehaviour {

    public void CityID(int ID)
    {
        PlayerPrefs.SetInt("CITY", ID);
    }
}
