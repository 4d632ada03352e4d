/*
 * Assigns a new FileNameInputValidator to the referenced TMP_InputField once, when Start runs.
 */
using TMPro;
using UnityEngine;

public class SetupInputFieldValidator : MonoBehaviour {
    public TMP_InputField inputField;
    private void Start() {
        // If no input field is assigned, nothing happens.
        if (inputField != null) {
            FileNameInputValidator validator = new FileNameInputValidator();
            inputField.inputValidator = validator;
        }
    }
}
