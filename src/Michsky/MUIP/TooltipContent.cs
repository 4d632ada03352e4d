/*
 * Shows a shared tooltip when the pointer enters this UI element, or the object's collider when
 * useIn3D is set, and hides it on exit. Start finds the tooltip objects and the TooltipManager and
 * Animator above them. OpenAnim writes the description, turns on the manager's updating, resizes
 * the text and plays "In" now or after delay. DelayClose plays "Out" and turns updating off. Width
 * handling disables the manager's LayoutElement, waits 0.05 s, then re-enables it only if the text
 * grew past the preferred width.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

namespace Michsky.MUIP
{
    [AddComponentMenu("Modern UI Pack/Tooltip/Tooltip Content")]
    public class TooltipContent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        // Content
        [Header("Content")]
        [TextArea]
        public string description;
        /// <summary>
        /// Seconds of unscaled time before "In" plays; 0 opens at once and makes exit play "Out"
        /// unconditionally.
        /// </summary>
        public float delay;

        // Resources
        [Header("Resources")]
        public GameObject tooltipRect;
        public TextMeshProUGUI descriptionText;

        // Settings
        [Header("Settings")]
        public bool forceToUpdate;
        public bool useIn3D;

        /// <summary>
        /// Filled in Start from tooltipRect's parents.
        /// </summary>
        [HideInInspector] public Animator tooltipAnimator;
        TooltipManager tooltipManager;

        IEnumerator DelayOpen()
        {
            yield return new WaitForSecondsRealtime(delay);
            tooltipAnimator.Play("In");
            StopCoroutine("DelayOpen");
        }

        public void OnPointerExit (PointerEventData eventData)
        {
            DelayClose();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            OpenAnim();
        }

        public void OnMouseExit()
        {
            if (useIn3D == true) { DelayClose(); }
        }
        
        IEnumerator UpdateCanvasLate()
        {
            yield return new WaitForSecondsRealtime(0.05f);
            LayoutRebuilder.ForceRebuildLayoutImmediate(tooltipAnimator.gameObject.GetComponent<RectTransform>());
        }

        IEnumerator WideningDelay()
        {
            yield return new WaitForSecondsRealtime(0.05f);

            // Example: preferredWidth 300 and text 320 wide enables the element, so layout caps
            // the width at 300; text 250 wide leaves it disabled and the tooltip fits the text.
            if (descriptionText.GetComponent<RectTransform>().sizeDelta.x >= tooltipManager.preferredWidth + 1) 
            {
                tooltipManager.contentLE.enabled = true;
            }

            LayoutRebuilder.ForceRebuildLayoutImmediate(tooltipManager.contentLE.gameObject.GetComponent<RectTransform>());
            tooltipManager.contentLE.preferredWidth = tooltipManager.preferredWidth;
        }

        public void CheckForContentWidth()
        {
            // Disabling first lets the text take its natural width before WideningDelay measures
            // it.
            DisableLE();
            StartCoroutine("WideningDelay");
        }

        void DisableLE()
        {
            if (tooltipManager.contentLE == null)
            {
                descriptionText.gameObject.AddComponent<LayoutElement>();
                tooltipManager.contentLE = descriptionText.GetComponent<LayoutElement>();
            }

            tooltipManager.contentLE.preferredWidth = tooltipManager.preferredWidth;
            tooltipManager.contentLE.enabled = false;
        }

        void OpenAnim()
        {
            if (tooltipRect == null)
            {
                return;
            }

            descriptionText.text = description;

            tooltipManager.allowUpdating = true;
            CheckForContentWidth();
            StopCoroutine("OnCancel");
            // Deactivating and reactivating the animator's object resets it before "In" plays
            // again.
            tooltipAnimator.gameObject.SetActive(false);
            tooltipAnimator.gameObject.SetActive(true);

            if (delay == 0)
                tooltipAnimator.Play("In");

            else
                StartCoroutine("DelayOpen");

            if (forceToUpdate == true)
                StartCoroutine("UpdateCanvasLate");
            
            return;
        }

        public void OnMouseEnter()
        {
            if (useIn3D == true) { OpenAnim(); }
        }

        void DelayClose()
        {
            if (tooltipRect == null)
            {
                return;
            }

            else
            {
                // With a delay, the pending open is cancelled, and "Out" plays only if "In" is the
                // current state, so a tooltip that never appeared does not animate out.
                if (delay != 0)
                {
                    StopCoroutine("DelayOpen");
                    if (tooltipAnimator.GetCurrentAnimatorStateInfo(0).IsName("In") == true) { tooltipAnimator.Play("Out"); }
                }

                else
                    tooltipAnimator.Play("Out");
            }

            // Undoes the allowUpdating set in OpenAnim.
            tooltipManager.allowUpdating = false;
        }

        void Start()
        {
            if (tooltipRect == null || descriptionText == null)
            {
                try
                {
                    // If no object has this name, Find returns null and the next line throws, so
                    // the catch logs and leaves tooltipManager unset.
                    tooltipRect = GameObject.Find("Tooltip Rect");
                    descriptionText = tooltipRect.transform.GetComponentInChildren<TextMeshProUGUI>();
                }

                catch
                {
                    Debug.LogError("<b>[Tooltip Content]</b> Tooltip Rect is missing.", this);
                    return;
                }
            }

            if (tooltipRect != null)
            {
                tooltipManager = tooltipRect.GetComponentInParent<TooltipManager>();
                tooltipAnimator = tooltipRect.GetComponentInParent<Animator>();
            }

            // Reuses a LayoutElement already on the text; DisableLE adds one if this leaves it
            // null.
            if (tooltipManager.contentLE == null)
            {
                tooltipManager.contentLE = descriptionText.GetComponent<LayoutElement>();
            }
        }
    }
}
