/*
 * Plays an icon animator's "In" and "Out" states in response to pointer hover or clicks, depending
 * on the chosen play type.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Michsky.MUIP
{
    /// <summary>
    /// The required Animator is what Start falls back to when iconAnimator is left unset.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class AnimatedIconHandler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        // Resources
        public enum PlayType { Click, Hover, None }

        // Settings
        [Header("Settings")]
        public PlayType playType = PlayType.Click;
        public Animator iconAnimator;

        // Helper
        bool isOn = false;

        // Initialize
        void Start()
        {
            if (iconAnimator == null)
            {
                iconAnimator = gameObject.GetComponent<Animator>();
            }
        }

        // Animation
        public void PlayIn() { iconAnimator.Play("In"); }
        public void PlayOut() { iconAnimator.Play("Out"); }
        public void OnPointerEnter(PointerEventData eventData) { if (playType == PlayType.Hover) { iconAnimator.Play("In"); } }
        /// <summary>
        /// Toggles between Out and In using isOn, which starts false, so the first call plays In;
        /// hover events never change isOn.
        /// </summary>
        public void ClickEvent() { if (isOn == true) { PlayOut(); isOn = false; } else { PlayIn(); isOn = true; } }
        public void OnPointerExit(PointerEventData eventData) { if (playType == PlayType.Hover) { PlayOut(); } }
        public void OnPointerClickOld(PointerEventData eventData) { if (playType == PlayType.Click) { ClickEvent(); } }
        /// <summary>
        /// Routes each click through OnPointerClickOld, so clicks only toggle the icon when
        /// playType is Click.
        /// </summary>
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) { OnPointerClickOld(eventData); }
    }
}
