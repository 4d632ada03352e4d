/*
 * Shows one to three input rows, adding or removing one row as the plus and minus buttons are
 * pressed. currentState tracks how many rows are visible and starts at One, the enum's default
 * value. Each press shows or hides one row, sets the layout's preferred height to match, and
 * disables the button that can go no further.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryPropertiesThumbnailManager : MonoBehaviour
{ [SerializeField] private GameObject Input2; [SerializeField] private GameObject Input3; enum ThumbnailState { One, Two, Three, Zero } [SerializeField] private Button buttonPlus; [SerializeField] private Button buttonMinus; [SerializeField] private LayoutElement layoutElement; ThumbnailState currentState;
/// <summary>
/// Height grows by 40 per visible row: one row 40, two rows 80, three rows 120.
/// </summary>
private const float oneInputHeight = 40f;
private const float twoInputsHeight = 80f;
private const float threeInputsHeight = 120f;

public void MinusButtonPressed() {
            
            buttonPlus.interactable = true;
			// In state One no case matches, so pressing minus only re-enables plus.
			switch (currentState)

		{ case ThumbnailState.Two: Input2.SetActive(false);
			currentState = ThumbnailState.One;
            layoutElement.preferredHeight = oneInputHeight;
            buttonMinus.interactable = false;
         
             break; case ThumbnailState.Three: Input3.SetActive(false);
			currentState = ThumbnailState.Two;
            layoutElement.preferredHeight = twoInputsHeight;
        break; } }

public void PlusButtonPressed() {
            
            buttonMinus.interactable = true;
			// In state Three no case matches, so pressing plus only re-enables minus.
			switch (currentState)

		{ case ThumbnailState.One: Input2.SetActive(true);
			currentState = ThumbnailState.Two;
            layoutElement.preferredHeight = twoInputsHeight;
         
             break; case ThumbnailState.Two: Input3.SetActive(true);
			currentState = ThumbnailState.Three;
            layoutElement.preferredHeight = threeInputsHeight;
            buttonPlus.interactable = false;
        break; } }

void Start()
{
	
}
}
