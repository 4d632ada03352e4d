/*
 * Collapses and expands a content panel, rotating an arrow and switching this object's background
 * sprite to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class RightSideToggleButtons : MonoBehaviour
{
    public GameObject content;
    public Image arrowImage;
    public Sprite roundBottomTopTexture;
    public Sprite roundTopOnlyTexture;
    /// <summary>
    /// Starts true, so Awake hides the content and leaves the arrow at 0 degrees.
    /// </summary>
    bool isCollapsed = true;

    // Method to toggle the visibility of the content
    public void ToggleMenu()
    {
        isCollapsed = !isCollapsed;
        content.SetActive(!isCollapsed);
        // Collapsed points the arrow at 0 degrees, expanded at -90.
        float arrowRotation = isCollapsed ? 0f : -90f;
        arrowImage.transform.rotation = Quaternion.Euler(0f, 0f, arrowRotation);
        
        if (isCollapsed)
        {
            gameObject.GetComponent<Image>().sprite = roundBottomTopTexture;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = roundTopOnlyTexture;
        }
    }
    
    void Awake()
    {
        
        // Awake sets visibility and arrow only. The sprite stays as assigned until the first
        // toggle.
        content.SetActive(!isCollapsed);
        float arrowRotation = isCollapsed ? 0f : -90f;
        arrowImage.transform.rotation = Quaternion.Euler(0f, 0f, arrowRotation);
    }
}
