/*
 * Implements the upper handle of a two-handle range slider as a Unity Slider whose displayed value
 * runs mirrored, so the shown number (realValue) is maxValue minus the raw position plus minValue.
 * Every public setter funnels into the overridden Set, which finds the sibling min slider,
 * computes and rounds the mirrored value, refuses moves that would reach or pass the min slider's
 * value, updates the label and only then applies the raw input.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Michsky.MUIP
{
    public class RangeMaxSlider : Slider
    {
        /// <summary>
        /// If left unassigned, Set looks it up on a sibling object named "Min Slider" under the
        /// same parent.
        /// </summary>
        public RangeMinSlider minSlider;
        public TextMeshProUGUI label;
        public string numberFormat;
        /// <summary>
        /// Mirrored value shown in the label; the raw slider value stays in base.value.
        /// </summary>
        public float realValue;
        /// <summary>
        /// Makes the first Set call ignore its input and keep realValue at maxValue.
        /// </summary>
        private bool createFirstData;

        /// <summary>
        /// The SetValueSilently wrappers pass false, so onValueChanged is not raised; the
        /// SetValueAndNotify wrappers below pass true.
        /// </summary>
        public void SetValueSilentlyOne(float input)
        {
            Set(input, false);
        }

        public void SetValueSilentlyTwo(float input)
        {
            Set(input, false);
        }

        public void SetValueAndNotifyOne(float input)
        {
            Set(input, true);
        }

        public void SetValueAndNotifyTwo(float input)
        {
            Set(input, true);
        }

        public void SetValueAndNotifyThree(float input)
        {
            Set(input, true);
        }

        public void SetValueAndNotifyFour(float input)
        {
            Set(input, true);
        }

        public void SetValueAndNotifyFive(float input)
        {
            Set(input, true);
        }

        public void SetValueSilentlyThree(float input)
        {
            Set(input, false);
        }

        public void SetValueSilentlyFour(float input)
        {
            Set(input, false);
        }

        public void SetValueAndNotifySix(float input)
        {
            Set(input, true);
        }

        public void SetValueAndNotifySeven(float input)
        {
            Set(input, true);
        }

        protected override void Set(float input, bool sendCallback)
        {
            if (minSlider == null)
            minSlider = transform.parent.Find("Min Slider").GetComponent<RangeMinSlider>();

            // On the first call realValue becomes maxValue whatever the input is, and the flag is
            // set so later calls mirror the input.
            if (!createFirstData)
            {
                realValue = maxValue;
                createFirstData = true;
            }

            else
            {
                // Example: minValue 0, maxValue 100, input 30 gives realValue 70.
                realValue = maxValue - input + minValue;
            }

            if (base.wholeNumbers)
            {
                realValue = Mathf.Round(realValue);
            }

            // Continuing the example, with the min slider at 75, 70 <= 75 returns early, leaving
            // the slider value, label and callbacks untouched.
            if (realValue <= minSlider.value)
            {
                return;
            }

            if (label != null)
            {
                label.text = realValue.ToString(numberFormat);
            }

            // The raw input, not realValue, is what the base slider stores.
            base.Set(input, sendCallback);
        }

        public void SetValueAndNotifyEight(float input)
        {
            Set(input, true);
        }

        public void SetValueAndNotifyNine(float input)
        {
            Set(input, true);
        }

        public void SetValueAndNotifyTen(float input)
        {
            Set(input, true);
        }

        public void SetValueAndNotifyEleven(float input)
        {
            Set(input, true);
        }

        public void SetValueSilentlyFive(float input)
        {
            Set(input, false);
        }

        public void SetValueSilentlySix(float input)
        {
            Set(input, false);
        }

        public void SetValueAndNotifyTwelve(float input)
        {
            Set(input, true);
        }

        public void SetValueAndNotifyThirteen(float input)
        {
            Set(input, true);
        }

        public void SetValueSilentlySeven(float input)
        {
            Set(input, false);
        }

        public void SetValueAndNotifyFourteen(float input)
        {
            Set(input, true);
        }

        /// <summary>
        /// Re-runs Set on the given value without raising callbacks, refreshing the label and the
        /// min-slider check.
        /// </summary>
        public void Refresh(float input)
        {
            Set(input, false);
        }

        public void SetValueAndNotifyFifteen(float input)
        {
            Set(input, true);
        }

        public void SetValueSilentlyEight(float input)
        {
            Set(input, false);
        }

        public void SetValueAndNotifySixteen(float input)
        {
            Set(input, true);
        }

        public void SetValueAndNotifySeventeen(float input)
        {
            Set(input, true);
        }

        protected override void Start()
        {
            // Seeds the displayed value with maxValue before the base slider initializes.
            realValue = maxValue;
            base.Start();
        }

        public void SetValueSilentlyNine(float input)
        {
            Set(input, false);
        }
    }
}
