/*
 * Keeps a list of colors mirrored onto a fixed pool of child swatch buttons. Button i shows
 * colors[i], and buttons past the end of the list are hidden. Awake collects the buttons before
 * any add, remove or pick can index them, and OnEnable clears any selection. AddColor and
 * RemoveColor act on the selected button when there is one, and otherwise on the end of the list.
 * OnPickColor sets that selection, moves the indicator and reports the picked color.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ColorPickerUtil
{
    public class ColorSwatch : MonoBehaviour
    {
        [SerializeField]
        private Transform buttonHolder;
        [SerializeField]
        private RectTransform indicator;

        public Image targetGraphic;
        public Image sourceGraphic;

        public ColorPickerColorEvent onPickColor;

        /// <summary>
        /// Every ColorSwatchButton under buttonHolder, in hierarchy order. Its length caps how many
        /// colors can be shown.
        /// </summary>
        private ColorSwatchButton[] buttons;
        private ColorSwatchButton selectedButton;

        private void OnEnable() => Deselect();

        public void AddColor()
        {
            if (sourceGraphic == null) return;

            if (selectedButton == null)
            {
                if (colors.Count < buttons.Length)
                {
                    // Below capacity the color fills the next free slot. For example, with 3
                    // colors and 8 buttons it is stored at index 3 and that button is shown.
                    colors.Add(sourceGraphic.color);
                    int buttonIndex = colors.Count - 1;
                    buttons[buttonIndex].SetColor(sourceGraphic.color);
                    buttons[buttonIndex].gameObject.SetActive(true);
                }
                else
                {
                    // When all buttons are in use, the last color is overwritten instead of
                    // growing the list past the buttons.
                    int lastIndex = colors.Count - 1;
                    colors[lastIndex] = sourceGraphic.color;
                    buttons[lastIndex].SetColor(sourceGraphic.color);
                }
            }
            else
            {
                int idx = selectedButton.JPMPIAJMKLI;
                colors[idx] = sourceGraphic.color;
                selectedButton.SetColor(sourceGraphic.color);
                // Clearing the selection after a replace means the next add appends again.
                Deselect();
            }
        }

        public List<Color> colors = new List<Color>();

        public void RemoveColor()
        {
            if (selectedButton == null)
            {
                if (colors.Count > 0)
                {
                    int lastIndex = colors.Count - 1;
                    colors.RemoveAt(colors.Count - 1);
                    buttons[lastIndex].gameObject.SetActive(false);
                }
                return;
            }
            int idx = selectedButton.JPMPIAJMKLI;
            // Removing shifts later colors down by one, so only buttons from this index on are
            // repainted. With 3 colors and index 1 removed, button 1 takes the old third color and
            // button 2 is hidden.
            colors.RemoveAt(idx);
            RefreshButtons(selectedButton.JPMPIAJMKLI);
            Deselect();
        }

        private void RefreshButtons(int startIndex = 0)
        {
            for (int i = startIndex; i < buttons.Length; i++)
            {
                if (i < colors.Count)
                {
                    buttons[i].SetColor(colors[i]);
                }
                else
                {
                    buttons[i].gameObject.SetActive(false);
                }
            }
        }

        private void Awake() => InitializeButtons();

        public void OnPickColor(ColorSwatchButton button)
        {
            if (targetGraphic != null)
                targetGraphic.color = colors[button.JPMPIAJMKLI];

            selectedButton = button;
            indicator.gameObject.SetActive(true);
            indicator.anchoredPosition = button.GetComponent<RectTransform>().anchoredPosition;
            onPickColor.Invoke(colors[button.JPMPIAJMKLI]);
        }

        private void InitializeButtons()
        {
            // Passing true includes inactive children, since unused slots are hidden.
            buttons = buttonHolder.GetComponentsInChildren<ColorSwatchButton>(true);

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Initialize(this, i);
                if (i < colors.Count)
                {
                    buttons[i].SetColor(colors[i]);
                }
                else
                {
                    buttons[i].gameObject.SetActive(false);
                }
            }

            // Sizing the indicator to the grid cell lets it cover exactly one button. buttonHolder
            // must carry a GridLayoutGroup.
            indicator.sizeDelta = buttonHolder.GetComponent<GridLayoutGroup>().cellSize;
        }

        public void Deselect()
        {
            selectedButton = null;
            indicator.gameObject.SetActive(false);
        }
    }
}
