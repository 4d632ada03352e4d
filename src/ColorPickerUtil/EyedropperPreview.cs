/*
 * Divides an eyedropper preview image into an odd grid of cells by sizing the center cell and
 * setting grid shader values, recomputed on awake, enable and inspector edits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ColorPickerUtil
{
    public class EyedropperPreview : MonoBehaviour
    {
        [Range(1f, 10f)]
        public float gridLineWidth = 2f;
        [Range(1f, 10f)]
        public int resolution = 5;
        public RawImage image;
        public Image grid;
        public Image gridCenter;

        private void Awake()
        {
            RefreshGrid();
        }

        private void OnEnable()
        {
            RefreshGrid();
        }

        private void OnValidate()
        {
            RefreshGrid();
        }

        public void RefreshGrid()
        {
            // Always odd so one cell sits exactly in the middle; for example 5 gives 11 cells per
            // side.
            int resolution = this.resolution * 2 + 1;
            gridCenter.rectTransform.sizeDelta = new Vector2(image.rectTransform.rect.width / resolution, image.rectTransform.rect.height / resolution);
            grid.material.SetFloat("_NumCell", resolution);
            // Divides by ten, so the 1 to 10 range becomes 0.1 to 1.
            grid.material.SetFloat("_LineWidth", gridLineWidth / 10f);
        }
    }
}
