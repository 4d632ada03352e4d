using System;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class InputFieldNavigation : MonoBehaviour
{
    public TMP_InputField[] inputFields; // Drag your input fields here
    bool isNavigating;
    int navigationFrame = -1;
    public TMP_Dropdown[] dropdowns;
    public Slider[] sliders;
    bool sliderOpen;

    public ProjectManager projectManager;


    void Update()
    {
        if (!isNavigating && navigationFrame != Time.frameCount && Input.GetKeyDown(KeyCode.Tab))
        {
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {

                int currentNum = FindCurrentInputFieldIndex();
                int NextNum = GetPreviousInputFieldIndex(currentNum);
                ActivateInputField(NextNum);

            }
            else
            {

                int currentNum = FindCurrentInputFieldIndex();
                int NextNum = GetNextInputFieldIndex(currentNum);
                ActivateInputField(NextNum);
            }

        }
    }
    int GetNextInputFieldIndex(int currentIndex)
    {
        // Wraps from the last field to index 0; when nothing is selected, currentIndex is -1 and
        // this gives index 0, the first field.
        int nextIndex = (currentIndex + 1) % inputFields.Length;
        int startIndex = nextIndex;

        // Loop until we find an interactable and active input field
        while (!inputFields[nextIndex].interactable || !inputFields[nextIndex].transform.parent.gameObject.activeInHierarchy)
        {
            nextIndex = (nextIndex + 1) % inputFields.Length;

            // Break if we cycle back to the start (no valid field)
            if (nextIndex == startIndex)
                break;
        }

        return nextIndex;
    }
    int GetPreviousInputFieldIndex(int currentIndex)
    {
        // Adding Length keeps the result non-negative. From -1 (nothing selected) with 5 fields
        // this gives (-2+5)%5 = 3.
        int nextIndex = (currentIndex - 1 + inputFields.Length) % inputFields.Length;
        int startIndex = nextIndex;

        // Loop until we find an interactable and active input field
        while (!inputFields[nextIndex].interactable || !inputFields[nextIndex].transform.parent.gameObject.activeInHierarchy)
        {
            nextIndex = (nextIndex - 1 + inputFields.Length) % inputFields.Length;

            // Break if we cycle back to the start (no valid field)
            if (nextIndex == startIndex)
                break;
        }

        return nextIndex;
    }

    private void ActivateInputField(int selectednum)
    {
        // Blocks the Tab handlers in Update and OnInputFieldEndEdit while focus moves and for the
        // rest of the frame, so a single key press cannot trigger navigation twice.
        isNavigating = true;
        navigationFrame = Time.frameCount;
        // Clearing the selection first makes the new selection register even when the target is
        // already selected.
        EventSystem.current.SetSelectedGameObject(null); // Deselect current
        EventSystem.current.SetSelectedGameObject(inputFields[selectednum].gameObject);
        inputFields[selectednum].ActivateInputField();
        isNavigating = false;
    }
    void Start()
    {
        foreach (var field in inputFields)
        {
            field.onEndEdit.AddListener(OnInputFieldEndEdit);
        }
    }
    private void OnInputFieldEndEdit(string _)
    {
        // Tab also ends editing, so the press is handled here as well as in Update. isNavigating
        // and navigationFrame keep the two paths from both moving focus.
        if (!isNavigating && navigationFrame != Time.frameCount && Input.GetKeyDown(KeyCode.Tab))
        {
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {

                int currentNum = FindCurrentInputFieldIndex();
                int NextNum = GetPreviousInputFieldIndex(currentNum);
                ActivateInputField(NextNum);

            }
            else
            {

                int currentNum = FindCurrentInputFieldIndex();
                int NextNum = GetNextInputFieldIndex(currentNum);
                ActivateInputField(NextNum);
            }

        }
        // Runs on every end of editing, including leaving a field unchanged, so the form is
        // flagged as unsaved.
        projectManager.SetUnsavedChangesTrue();
    }
    int FindCurrentInputFieldIndex()
    {
        for (int i = 0; i < inputFields.Length; i++)
        {
            if (EventSystem.current.currentSelectedGameObject == inputFields[i].gameObject)
            {
                return i;
            }
        }
        return -1;
    }

    public void ChangeTextToLowerCase(TMP_InputField inputField)
    {
        inputField.text = inputField.text.ToLower();
    }

    public void SelectSlider(Slider slider)
    {
        if (slider.interactable)
        {
            sliderOpen = true;
        }
    }

    public void DisableSlider()
    {
        sliderOpen = false;
    }



    /// <summary>
    /// The WithoutNotify setters fire no change events, so clearing does not mark the form as
    /// unsaved.
    /// </summary>
    public void clearAllEntries()
    {
        foreach (var field in inputFields)
        {
            field.SetTextWithoutNotify(string.Empty);
        }
        foreach (var dropdown in dropdowns)
        {
            dropdown.SetValueWithoutNotify(0);
        }
    }

    // Only a scrambled copy in ProjectManager calls this; the readable one calls clearAllEntries.
    public void clearObject() => clearAllEntries();

    /// <summary>
    /// True while a slider is held, a field is focused or a dropdown list is open. sliderOpen stays
    /// set until DisableSlider is called.
    /// </summary>
    public bool LrSwitchShouldBeDisabled()
    {
        if (sliderOpen == true)
        {
            return true;
        }
        if (anyInputFieldFocused() == true)
        {
            return true;
        }

        foreach (TMP_Dropdown d in dropdowns)
        {
            if (d.IsExpanded == true)
            {
                return true; // One is expanded
            }
        }

        return false; // All are not expanded
    }




    public bool anyInputFieldFocused()
    {
        foreach (TMP_InputField inputField in inputFields)
        {
            if (inputField.isFocused)
            {
                return true; // Return true if any input field is focused
            }
        }
        return false; // Return false if none of the input fields are focused
    }


}
