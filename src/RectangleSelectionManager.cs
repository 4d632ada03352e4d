/*
 * Draws a selection rectangle on a UI canvas that follows the pointer while it is dragged. Start
 * finds the parent canvas's RectTransform and makes one hidden child rectangle from the prefab.
 * Pointer down records a start point in canvas-local space, each drag stretches the rectangle from
 * there to the pointer, and pointer up stops tracking.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RectangleSelectionManager : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
    public GameObject rectanglePrefab;
    public RawImage mainImage;
    private RectTransform canvasRect;
    private RectTransform selectionRect;
    private Vector2 startPoint;
    private bool isDragging;
    private void CreateRectangle() {
        GameObject rectangle = Instantiate(rectanglePrefab, transform);
        selectionRect = rectangle.GetComponent<RectTransform>();
        rectangle.SetActive(false);
    }
    public void OnPointerDown(PointerEventData eventData) {
        startPoint = GetMouseLocalPoint();
        isDragging = true;
    }
    public void OnPointerUp(PointerEventData eventData) {
        isDragging = false;
    }
    /// <summary>
    /// Needs Start to have run first, since selectionRect is null until then.
    /// </summary>
    public void ToggleRectangleTool(bool enabled) {
        if (enabled) {
            selectionRect.gameObject.SetActive(true);
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        } else {
            selectionRect.gameObject.SetActive(false);
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }
    private Vector2 GetMouseLocalPoint() {
        Vector2 localPoint;
        // The start point and every drag point come from here, so both are in the same
        // canvas-local space.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, Input.mousePosition, Camera.main, out localPoint);
        return localPoint;
    }
    public void OnDrag(PointerEventData eventData) {
        if (isDragging) {
            // The offset goes negative when dragging left or down, so only its magnitude is
            // written into sizeDelta.
            Vector2 offset = GetMouseLocalPoint() - startPoint;
            selectionRect.sizeDelta = new Vector2(Mathf.Abs(offset.x), Mathf.Abs(offset.y));
            // The midpoint of start and pointer: start (10,20) and pointer (-30,40) give size
            // (40,20) at position (-10,30).
            selectionRect.anchoredPosition = startPoint + offset / 2f;
        }
    }
    private void Start() {
        canvasRect = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
        CreateRectangle();
    }
}
