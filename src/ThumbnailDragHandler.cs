/*
 * Component exposing one Scrollbar field for assignment; it defines no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThumbnailDragHandler : MonoBehaviour
{
    public Scrollbar timelineScroll;

    
}
