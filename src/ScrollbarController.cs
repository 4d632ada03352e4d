/*
 * Each frame, disables the EventTrigger on every direct child of timelineContent while the mouse
 * wheel moves, and re-enables them in any frame without wheel movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollbarController : MonoBehaviour
{
    public Transform timelineContent;

    private void Update() {
        // Abs covers both wheel directions; the return skips re-enabling for that frame.
        if (Mathf.Abs(Input.mouseScrollDelta.y) > 0f) {
            DisableTriggers();
            return;
        }
        EnableTriggers();
    }

    private void DisableTriggers() {
        foreach (Transform child in timelineContent) {
            var eg = child.GetComponent<UnityEngine.EventSystems.EventTrigger>();
            if (eg != null) {
            eg.enabled = false;
            }
        }
    }

    private void EnableTriggers() {
        foreach (Transform child in timelineContent) {
            var eg = child.GetComponent<UnityEngine.EventSystems.EventTrigger>();
            if (eg != null) {
            eg.enabled = true;
            }
        }
    }
}
