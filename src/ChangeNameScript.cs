/*
 * Tracks a name typed into an input field, lets the confirm button work only for names of three or
 * more characters, and sends the name through GameSparksLogic.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeNameScript : MonoBehaviour
{
    public Button ConfirmButton;
    public GameObject Cancel;

    public string Name = string.Empty;

    void Start()
    {

    }

    void OnDisable()
    {
        // Disabling this panel also hides the cancel object.
        Cancel.SetActive(false);
    }

    public void OnChange(string text)
    {
        Name = text;
        // For example, "Al" has length 2, so the button is disabled, while "Ali" enables it.
        if (Name.Length < 3)
        {
            ConfirmButton.interactable = false;
        }
        else
        {
            ConfirmButton.interactable = true;
        }
    }

    public void ChangeName()
    {
        GameSparksLogic.Instance.ChangeName(Name);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
