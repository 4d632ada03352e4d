using UnityEngine;
using TMPro;

public class PasswordToggle : MonoBehaviour
{
    public TMP_InputField inputField;
    public GameObject showButton;
    public GameObject hideButton;

    // Call this method when the hide button is pressed
    public void ShowPassword()
    {
        inputField.contentType = TMP_InputField.ContentType.Standard;
        // Changing contentType alone does not redraw the existing text, so the label is refreshed
        // here.
        inputField.ForceLabelUpdate();

        // The show button stays visible while text is plain, so the buttons' roles look swapped
        // from their names.
        showButton.SetActive(true);
        hideButton.SetActive(false);
    }

    // Call this method when the show button is pressed   
    public void HidePassword()
    {
        inputField.contentType = TMP_InputField.ContentType.Password;
        inputField.ForceLabelUpdate();

        showButton.SetActive(false);
        hideButton.SetActive(true);
    }
}
