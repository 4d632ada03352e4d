/*
 * Drives a circular slider from pointer input. The pointer's angle around the rect hit on press is
 * stored in one clamped field, and Value, RoundedValue, the fill, the needle rotation and the
 * label are all derived from it. A press records the angle and the hit rect, and each drag step
 * recomputes the angle, redraws, and fires onValueChanged when the angle differs from the press.
 * Release saves to PlayerPrefs when enabled. Start sets the rounding factor that RoundedValue
 * divides by, so rounded reads depend on it running first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

namespace Michsky.MUIP
{
    public class RadialSlider : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IPointerEnterHandler, IPointerExitHandler
    {
        // Functions
        void Awake()
        {
            thisRaycaster = GetComponentInParent<GraphicRaycaster>();

            if (thisRaycaster == null)
            {
                Debug.LogWarning("<b>[Radial Slider]</b> Could not find GraphicRaycaster component in parent.", this);
            }
        }

        void Start()
        {
            // The factor is 10 to the power of decimals; with decimals 2 it is 100, so
            // RoundedValue keeps two decimal places.
            multip = Mathf.Pow(10, decimals);
            
            if (rememberValue == true)
                LoadState();

            else
                Angle = currentValue * 3.6f;
            
            // Without remembering, this then sets the angle from currentValue against maxValue:
            // with maxValue 200 and currentValue 50, the angle becomes 90.
            if (rememberValue == false)
                RoundedValue = currentValue;
            onValueChanged.Invoke(Value);
            UpdateUI();
        }

        public void LoadState()
        {
            // Reads the stored angle, not the value, straight into the field without clamping; a
            // missing key yields 0.
            value = PlayerPrefs.GetFloat(sliderTag + "Radial");
        }

        public void SaveState()
        {
            if (rememberValue == false)
                return;

            // Stores the angle under the tag plus a fixed suffix, so each remembered slider needs
            // its own tag.
            PlayerPrefs.SetFloat(sliderTag + "Radial", this.value);
        }

        public void UpdateUI()
        {
            // Nothing is redrawn while the value is below minValue.
            if (Value < minValue)
                return;

            float sliderPercent = Angle / 360; // convert the value to a percentage from 0.0 to 1.0
            indicatorPivot.transform.localEulerAngles = new Vector3(180, 0, Angle);
            sliderImage.fillAmount = sliderPercent;
            valueText.text = (RoundedValue).ToString() + (isPercent == true ? "%" : "");
            // Writes the truncated value back to currentValue, which OnDrag tests against
            // minValue.
            currentValue = RoundedValue;
        }

        // Events
        public void OnPointerDown(PointerEventData eventData)
        {
            // The rect hit by the press stays the reference frame for every drag angle until
            // release.
            parentRect = eventData.pointerCurrentRaycast.gameObject.GetComponent<RectTransform>();
            isDragging = true;
            // This is the baseline ValueChanged compares against, for both events and saving.
            angleAtPress = Angle;
            CalculateAngle(eventData, true);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (currentValue >= minValue)
                CalculateAngle(eventData, false);

            else if (currentValue <= minValue)
                Value = minValue;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (rememberValue == true && ValueChanged() == true)
                SaveState();

            parentRect = null;
            isDragging = false;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            onPointerEnter.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            onPointerExit.Invoke();
        }

        #region Abstractions

        void CalculateAngle(PointerEventData eventData, bool isDown)
        {
            if (!isDragging)
            {
                return;
            }

            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRect, eventData.position, eventData.pressEventCamera, out localPoint);
            // Maps the local point to 0..360: a point to the right gives 180, one above gives 90,
            // and one below gives 270.
            float computeValue = (Mathf.Atan2(-localPoint.y, localPoint.x) * Mathf.Rad2Deg) + 180;

            if (!isDown)
            {
                // A jump of half a turn or more during a drag counts as crossing the seam, so the
                // angle pins to the nearer end instead of wrapping: at 10, moving to 350 gives 0.
                if (Mathf.Abs(computeValue - this.value) >= 180)
                {
                    computeValue = this.value < computeValue ? 0 : 360;
                }
            }

            Angle = computeValue;

            UpdateUI();

            if (ValueChanged() == true)
                onValueChanged.Invoke(Value);
        }

        [System.Serializable]
        public class SliderEvent : UnityEngine.Events.UnityEvent<float> { }
        [SerializeField]
        public SliderEvent onValueChanged = new SliderEvent();
        #endregion

        // Resources
        public Image sliderImage;
        public Transform indicatorPivot;
        public TextMeshProUGUI valueText;

        // Settings
        public float minValue = 0;
        [Range(0, 8)] public int decimals = 0;
        public bool isPercent;
        public float currentValue = 50;
        public float maxValue = 100;

        // Settings
        public bool rememberValue;
        public string sliderTag;

        // Settings
        public enum StartDirection { Left, Right, Top, Down };
        public StartDirection startPoint;

        // Events
        public UnityEngine.Events.UnityEvent onPointerEnter;
        public UnityEngine.Events.UnityEvent onPointerExit;

        GraphicRaycaster thisRaycaster;
        RectTransform parentRect;
        bool isDragging;
        float angleAtPress;
        float multip;

        //             Value Abstracts            //

        // Main

        float value;

        public float Value
        {
            get
            {
                // With maxValue 100, an angle of 90 gives 25.
                return (Angle / 360) * maxValue;
            }
            set
            {
                Angle = value * 360 / maxValue;
            }
        }

        public float Angle
        {
            get
            {
                return this.value;
            }
            set
            {
                // Every angle write goes through this clamp and stays within one turn.
                this.value = Mathf.Clamp(value, 0f, 360f);
            }
        }

        public float RoundedValue
        {
            get
            {
                // Truncates toward zero: 12.347 with two decimals gives 1234 / 100 = 12.34.
                return (long)(Value * multip) / multip;
            }
            set
            {
                Value = value;
            }
        }

        // Extra Methods

        bool ValueChanged()
        {
            // Compares against the press baseline, so every drag step after moving off it keeps
            // firing the event.
            return Angle != angleAtPress;
        }
    }
}
