/*
 * Keeps a text input field and a slider in two-way sync. At startup it sets the input's character
 * limit and content type. It then listens for slider changes to rewrite the text, and for submits
 * to push the parsed text into the slider. Deselecting the field rewrites it from the slider's
 * current value, so edits that were never submitted are dropped.
 */
using UnityEngine;
using TMPro;

namespace Michsky.MUIP
{
    [RequireComponent(typeof(CustomInputField))]
    public class SliderInput : MonoBehaviour
    {
        // Settings
        [Header("Settings")]
        [Range(1, 10)] public int maxChar = 5;
        [Range(0, 4)] public int decimals = 1;

        // Resources
        [Header("Resources")]
        [SerializeField] private SliderManager sliderManager;
        CustomInputField inputField;
        TMP_InputField inputText;

        void Awake()
        {
            inputField = gameObject.GetComponent<CustomInputField>();
            inputText = inputField.inputText;

            if (sliderManager == null)
            {
                Debug.LogWarning("'Slider Manager' is missing!");
                // Returning here skips all of the listener wiring below, so the field never
                // updates from the slider or drives it.
                return;
            }

            if (sliderManager.mainSlider.wholeNumbers == true)
            {
                inputText.contentType = TMP_InputField.ContentType.IntegerNumber;
            }

            inputText.characterLimit = maxChar;
            inputText.onDeselect.AddListener(OnInputDeselect);
            inputField.processSubmit = true;
            inputField.clearOnSubmit = false;
            inputField.onSubmit.AddListener(SetSliderValue);
            sliderManager.mainSlider.onValueChanged.AddListener(UpdateInputText);
            // Invoking once writes the starting slider value into the field before the user
            // changes anything.
            sliderManager.mainSlider.onValueChanged.Invoke(sliderManager.mainSlider.value);
        }

        void OnInputDeselect(string text)
        {
            UpdateInputText(sliderManager.mainSlider.value);
        }

        void SetSliderValue()
        {
            // Non-numeric text is ignored and the slider keeps its value.
            if (!float.TryParse(inputText.text, out _))
            {
                return;
            }

            if (sliderManager.mainSlider.wholeNumbers == true)
            {
                sliderManager.mainSlider.value = int.Parse(inputText.text);
            }

            else
            {
                sliderManager.mainSlider.value = float.Parse(inputText.text);
            }

            // Text above the maximum leaves the slider at maxValue; for example, "150" with a max
            // of 100 leaves 100.
            if (float.Parse(inputText.text) > sliderManager.mainSlider.maxValue)
            {
                sliderManager.mainSlider.value = sliderManager.mainSlider.maxValue;
            }
        }

        void UpdateInputText(float value)
        {
            // The decimals setting picks the fixed-point format; for example, 3.14159 with
            // decimals set to 2 shows "3.14".
            if (decimals == 0)
            {
                inputText.text = value.ToString("F0");
            }

            else if (decimals == 1)
            {
                inputText.text = value.ToString("F1");
            }

            else if (decimals == 2)
            {
                inputText.text = value.ToString("F2");
            }

            else if (decimals == 3)
            {
                inputText.text = value.ToString("F3");
            }

            else if (decimals == 4)
            {
                inputText.text = value.ToString("F4");
            }
        }
    }
}
