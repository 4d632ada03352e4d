using UnityEngine;
using UnityEngine.UI;

public class RightSideToggleButtons : MonoBehaviour
{
    public GameObject content;
    public Image arrowImage;
    public Sprite roundBottomTopTexture;
    public Sprite roundTopOnlyTexture;
    /// <summary>
    /// Starts true. The content is active when this flag is false.
    /// </summary>
    bool isExapnded = true;

    // Method to toggle the visibility of the content
    public void ToggleMenu()
    {
        isExapnded = !isExapnded;
        // Content visibility is always the inverse of the flag; the arrow and sprite follow the
        // flag.
        content.SetActive(!isExapnded);
        float arrowRotation = isExapnded ? 0f : -90f;
        arrowImage.transform.rotation = Quaternion.Euler(0f, 0f, arrowRotation);
        
        if (isExapnded)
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
        
        // Applies the initial flag at startup so the first toggle starts from a consistent state.
        // The sprite is not set here.
        content.SetActive(!isExapnded);
        float arrowRotation = isExapnded ? 0f : -90f;
        arrowImage.transform.rotation = Quaternion.Euler(0f, 0f, arrowRotation);
    }
}
