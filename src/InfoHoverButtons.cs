using UnityEngine;
using UnityEngine.Networking;
using TMPro;
using UnityEngine.UI;
using FFmpegOut;
using UnityEngine.EventSystems;

/*
 * This is the script for your buttons and hover panels that should pop up, when you hover on a button
 * Add this script to every button that you want a hover panel popping up
 * On the button, assign the panel as the parameter
 */
public class InfoHoverButtons : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject hoverPanel;
    [SerializeField] private float delayTime = 1f;

    private ImageBlueCat imageBlueCat;

    private void Start()
    {
        hoverPanel.SetActive(false);
        imageBlueCat = GetComponent<ImageBlueCat>();
    }

    public void ShowHoverPanel()
    {
        hoverPanel.SetActive(true);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Invoke looks the method up by name, so renaming ShowHoverPanel silently stops the
        // delayed show.
        Invoke("ShowHoverPanel", delayTime);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Cancelling first stops a pending show from reopening the panel after the pointer has
        // already left.
        CancelInvoke("ShowHoverPanel");
        hoverPanel.SetActive(false);
    }
}
