/*
 * Adds an Inspector-editable delay value, defaulting to 1.0, to the hover-button component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public partial class RightSideHoverButtons : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private float delayTime = 1.0f;
}
