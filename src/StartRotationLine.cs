/*
 * Slides a marker along a RawImage to mirror a slider's value and shows that value as degrees.
 * Each value change rewrites the text, moves the marker between limits taken from the image's
 * scaled width, and shows the marker; pointer exit or a left-mouse release hides it. Every frame,
 * while the slider is interactable, the text is parsed back into the slider value. The limits are
 * recomputed whenever the image's size or scale changes.
 */
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StartRotationLine : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject lineMarker;
    public TextMeshProUGUI degreesText;
    private Slider slider;
    public RawImage rawImage;
    [SerializeField]
    private float delayTime = 1f;

    private float minPosX;
    private float maxPosX;
    private Vector2 lastRectSize;
    private Vector3 lastLocalScale;

    private void Start()
    {
        slider = GetComponent<Slider>();
        lineMarker.SetActive(false);
        slider.onValueChanged.AddListener(OnValueChange);

        lastRectSize = rawImage.rectTransform.rect.size;
        lastLocalScale = rawImage.rectTransform.localScale;

        UpdateLimitsForRawImageSizeChanged();
    }

    public void OnValueChange(float value)
    {
        // The sign is written apart from the absolute value, so -12.5 becomes "-12.50°"; the
        // invariant culture keeps a dot decimal that UpdateSliderValue can parse back.
        degreesText.text = (value < 0 ? "-" : "") + Mathf.Abs(value).ToString("F2", CultureInfo.InvariantCulture) + "°";
        float range = slider.maxValue - slider.minValue;
        // With min -180 and max 180, a value of 90 gives 270 / 360 = 0.75, placing the marker
        // three quarters of the way from minPosX to maxPosX.
        float percentage = (value - slider.minValue) / range;
        float posX = Mathf.Lerp(minPosX, maxPosX, percentage);
        Vector3 newPos = lineMarker.transform.localPosition;
        newPos.x = posX;
        lineMarker.transform.localPosition = newPos;
        ShowHoverPanel();
    }

    void Update()
    {
        HidePanelOnClickRelease();
        if (slider.interactable)
        {
            UpdateSliderValue();
        }

        if (rawImage.rectTransform.rect.size != lastRectSize ||
            rawImage.rectTransform.localScale != lastLocalScale)
        {
            UpdateLimitsForRawImageSizeChanged();
            lastRectSize = rawImage.rectTransform.rect.size;
            lastLocalScale = rawImage.rectTransform.localScale;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (slider.interactable)
        {
            ShowHoverPanel();
        }
    }

    public void ShowHoverPanel()
    {
        lineMarker.SetActive(true);
    }



    public void OnPointerExit(PointerEventData eventData)
    {
        HideHoverPanel();
    }

    public void HideHoverPanel()
    {
        lineMarker.SetActive(false);
    }

    public void HidePanelOnClickRelease()
    {
        if (Input.GetMouseButtonUp(0))
        {
            lineMarker.SetActive(false);
        }
    }

    public void UpdateSliderValue()
    {
        if (slider.interactable)
        {
            // If the text does not parse, the slider keeps its current value.
            string degreesString = degreesText.text.Replace("°", "");
            float newValue = 0f;
            if (float.TryParse(degreesString, NumberStyles.Float, CultureInfo.InvariantCulture, out newValue))
            {
                // Slider raises onValueChanged only when the value actually differs, so this
                // per-frame write does not call OnValueChange again each frame.
                slider.value = newValue;
            }
        }
    }



    private void UpdateLimitsForRawImageSizeChanged()
    {
        // The image's scale is applied to its width, but the marker's own width is not scaled.
        float panelWidth = rawImage.rectTransform.rect.width * rawImage.rectTransform.localScale.x;
        float lineMarkerWidth = lineMarker.GetComponent<RectTransform>().rect.width;

        // With a scaled panel width of 400 and a marker width of 10, the limits are -195 and 195,
        // so the marker's edges stay inside the panel.
        minPosX = -panelWidth / 2f + lineMarkerWidth / 2f;
        maxPosX = panelWidth / 2f - lineMarkerWidth / 2f;

        float value = slider.value;
        float range = slider.maxValue - slider.minValue;
        float percentage = (value - slider.minValue) / range;
        float posX = Mathf.Lerp(minPosX, maxPosX, percentage);
        Vector3 newPos = lineMarker.transform.localPosition;
        newPos.x = posX;
        lineMarker.transform.localPosition = newPos;
    }
}
