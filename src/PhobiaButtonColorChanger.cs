using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace

[RequireComponent(typeof(Button))]
public class PhobiaButtonColorChanger : MonoBehaviour
{
    // Store the enum reference that is concidered active for the button
    public PhobiaRect.PhobiaType phobiaType = PhobiaRect.PhobiaType.None;

    // Variables needed for the button logic to work
    private Button buttonObj;
    public PhobiaRect phobiaRectManager;
    public bool isXButton;

    // Two predefined color representing the active and inactive states of the buttons
    private static readonly Color SELECTED_COLOR = new Color32(64, 126, 201, 255);
    private static readonly Color NOT_SELECTED_COLOR = new Color32(38, 38, 38, 255);
    // Keep track of all existing buttons in a static list
    private static readonly List<PhobiaButtonColorChanger> existingButtons 
        = new List<PhobiaButtonColorChanger>();

    #region Private Methods

    private void Start()
    {
        // Getting the button reference component
        buttonObj = GetComponent<Button>();

        // Store reference of this button inside the static list (only if it's not an X button)
        if (!isXButton)
        {
            // X buttons are left out, so the static reset, disable and enable calls never touch
            // them. A button joins the list in the same Start that sets buttonObj, so every listed
            // entry has it set.
            existingButtons.Add(this);
        }

        // If the active enum reference is about to default to "None" type
        // notify the developer
        if (phobiaType.Equals(PhobiaRect.PhobiaType.None))
        {
            // Only logs; the button stays registered and usable with the None type.
            Debug.LogError("phobiaType must be a defined value");
        }
    }

    private void OnDestroy()
    {
        existingButtons.Remove(this);
    }

    private void ResetColor()
    {
        var newNormalColor = NOT_SELECTED_COLOR;
        // ColorBlock is a struct, so it must be copied, changed and assigned back; changing
        // buttonObj.colors.normalColor in place would not reach the button.
        var newColorBlock = buttonObj.colors;
        newColorBlock.normalColor = newNormalColor;
        buttonObj.colors = newColorBlock;
    }

    private void SetActiveColor()
    {
        var newNormalColor = SELECTED_COLOR;
        var newColorBlock = buttonObj.colors;
        newColorBlock.normalColor = newNormalColor;
        buttonObj.colors = newColorBlock;
    }

    #endregion



    #region Public API

    public void ButtonPressed()
    {
        if (!isXButton)
        {
            // Only this button turns selected; the others keep their colour until
            // ResetAllPhobiasButtons runs.
            SetActiveColor();
            phobiaRectManager.CreatingDrawableRectangle(phobiaType);
        }
        else
        {
            // An X button deletes the region of its own phobiaType and never changes colour.
            phobiaRectManager.DeleteRectangle(phobiaType);
        }
    }

    public static void ResetAllPhobiasButtons()
    {
        foreach (PhobiaButtonColorChanger button in existingButtons)
        {
            button.ResetColor();
        }
    }

    public static void DisableAllPhobiasButtons()
    {
        foreach (PhobiaButtonColorChanger button in existingButtons)
        {
            // Buttons whose Start has not run yet are not in the list and stay unaffected.
            button.buttonObj.interactable = false;
        }

    }

    public static void EnableAllPhobiasButtons()
    {
        foreach (PhobiaButtonColorChanger button in existingButtons)
        {
            button.buttonObj.interactable = true;
        }
    }

    #endregion
}
