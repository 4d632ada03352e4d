/*
 * Fills a hover information panel for one gallery item from the ImageBlueCat component on the same
 * GameObject. Start hides the panel and caches that component, so the panel must not be refreshed
 * before Start has run. UpdateImagePanel does the work: it writes the resolution and 1-based
 * position, the active or inactive status, the image or video icon and exactly one format icon. It
 * also tints each metadata icon white when the data is present and gray when it is absent. Update
 * repeats that refresh every frame while hoverPending is true, and HidePanelAndRefresh hides the
 * panel before handing off to ApplyPanoramaDetailsPanel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class RightSideHoverButtons : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// UpdateImagePanel looks up this panel's children by path strings such as "Resolution/Number"
    /// and "Effects/GPS/Icon", so renaming or moving those children in the hierarchy makes the
    /// lookups return null and the refresh throw.
    /// </summary>
    public GameObject hoverPanel;

    /// <summary>
    /// Assigned in Start from the same GameObject and null before that, so every panel refresh
    /// depends on Start having run.
    /// </summary>
    private ImageBlueCat imageInfo;
    /// <summary>
    /// Status light color used when this item's Button is not interactable.
    /// </summary>
    private Color inactiveColor;

    public TMP_Dropdown specialEffectsDropdown;

    public Image imageFileIcon;
    public Image videoFileIcon;

    /// <summary>
    /// Every refresh disables all eight format icons and then the switch enables exactly one, so at
    /// most one is visible at a time.
    /// </summary>
    public Image automaticFormat;
    public Image vr360Format;
    public Image vr3603DFormat;
    public Image vr180Format;
    public Image vr1803DFormat;
    public Image regular2DFormat;
    public Image regular3DFormat;
    public Image cylindricalFormat;

    /// <summary>
    /// While this is true, Update rebuilds the whole panel once per frame.
    /// </summary>
    private bool hoverPending;

    void Start()
    {
        hoverPanel.SetActive(false);
        imageInfo = GetComponent<ImageBlueCat>();
        inactiveColor = new Color32(201, 64, 71, 255);
    }

    /// <summary>
    /// Parses active image data and shows it on the panel.
    /// </summary>
    private void UpdateImagePanel()
    {
        // Original resolution. Check if video file.
        bool checkForVideo = LocalGallery.isVideo(imageInfo.imageURL);

        // The label is fetched again on each call rather than cached, so it follows the current
        // panel hierarchy.
        TextMeshProUGUI resolutionText = hoverPanel.transform.Find("Resolution/Number")
            .GetComponent<TextMeshProUGUI>();

        // Video files skip the size and position lookup and show "? px" instead.
        if (!checkForVideo)
        {
            // Original resolution.
            string width = imageInfo.jpegWidth.ToString();
            string height = imageInfo.jpegHeight.ToString();

            // In case of panos which are TIF, THM, PPM.
            if (width == "0" && imageInfo.jpegOriginalWidth != 0)
            {
                // Fallback for files whose JPEG size fields stay 0, for example jpegWidth 0 with
                // jpegOriginalWidth 6000 gives a width of "6000".
                width = imageInfo.jpegOriginalWidth.ToString();
                height = imageInfo.jpegOriginalHeight.ToString();
            }

            // When both metadata widths are 0 but a texture is loaded, the texture's own pixel
            // size is shown. With no texture, the zero values are printed as they are.
            if (width == "0" && imageInfo.image)
            {
                resolutionText.text = imageInfo.image.width + " × " + imageInfo.image.height + "px";
            }
            else
            {
                resolutionText.text = width + " × " + height + "px";
            }

            // The sibling index is 0-based, so the third child in its parent shows "Pos: 3".
            resolutionText.text = resolutionText.text + ", Pos: " + (transform.GetSiblingIndex() + 1).ToString();
        }
        else
        {
            resolutionText.text = "? px";
        }

        // Visibilty status on gallery.
        Transform statusLight = hoverPanel.transform.Find("Status/Light");
        TextMeshProUGUI statusText = hoverPanel.transform.Find("Status/Text")
            .GetComponent<TextMeshProUGUI>();

        Image statusLightImage = statusLight.GetComponent<Image>();
        // Active or inactive status comes only from the interactable flag of the Button on this
        // GameObject.
        if (GetComponent<Button>().interactable)
        {
            statusLightImage.color = Color.green;
            statusText.text = "Active";
        }
        else
        {
            statusLightImage.color = inactiveColor;
            statusText.text = "Inactive";
        }

        // Select the video or image file icon.
        imageFileIcon.enabled = true;
        // The image icon is the default and is swapped below when the file is a video.
        videoFileIcon.enabled = false;

        // Disable all format icons.
        cylindricalFormat.enabled = false;

        automaticFormat.enabled = false;
        regular2DFormat.enabled = false;
        regular3DFormat.enabled = false;
        vr180Format.enabled = false;
        vr1803DFormat.enabled = false;
        vr3603DFormat.enabled = false;
        vr360Format.enabled = false;

        // Enable for video files.
        if (checkForVideo)
        {
            // Overrides the default set just above, so exactly one of the two file icons is
            // enabled.
            videoFileIcon.enabled = true;
            imageFileIcon.enabled = false;
        }

        // Set different format icon according to active file type.
        // Common file types.
        switch (imageInfo.imageFormat)
        {
            // Several layouts share an icon: every cylinder variant uses cylindricalFormat, every
            // Regular_3D variant uses regular3DFormat, and each VR variant uses the mono or stereo
            // icon for its 180 or 360 field. Unknown and any value not listed here fall back to
            // automaticFormat.
            case ImageBlueCat.ImageFormat.Unknown:
                automaticFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.Cylinder_mono:
                cylindricalFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.Cylinder_stereo_left_right:
                cylindricalFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.Cylinder_stereo_left_right_half:
                cylindricalFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.Cylinder_stereo_top_down:
                cylindricalFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.Cylinder_stereo_top_down_half:
                cylindricalFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.Regular_3D:
                regular3DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.Regular_3D_half:
                regular3DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.Regular_3D_anaglyph:
                regular3DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.Regular_3D_top_down:
                regular3DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.Regular_3D_top_down_half:
                regular3DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.Regular_mono:
                regular2DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_180_mono:
                vr180Format.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_180_mono_fisheye:
                vr180Format.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_180_stereo_left_right:
                vr1803DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_180_stereo_top_down:
                vr1803DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_left_right:
                vr1803DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_top_down:
                vr1803DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_INSP_left_right:
                vr1803DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_180_stereo_VR_DOT_JPG_left_right:
                vr1803DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_two_files:
                vr1803DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_180_stereo_left_right_canon52:
                vr1803DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_360_mono:
                vr360Format.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_360_mono_cubemap:
                vr360Format.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_360_mono_fisheye_left_right:
                vr360Format.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_360_mono_fisheye_top_down:
                vr360Format.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_360_mono_INSP_left_right:
                vr360Format.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_360_mono_fisheye_two_files:
                vr360Format.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_360_stereo_left_right:
                vr3603DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_360_stereo_top_down:
                vr3603DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_360_stereo_VR_DOT_JPG_left_right:
                vr3603DFormat.enabled = true;
                break;
            case ImageBlueCat.ImageFormat.VR_360_stereo_cubemap:
                vr3603DFormat.enabled = true;
                break;
            default:
                // Includes obscure formats.
                // Uses default image.
                automaticFormat.enabled = true;
                break;
        }

        // Metadata status panels.
        Image imageGPSTags = hoverPanel.transform.Find("Effects/GPS/Icon")
            .GetComponentInChildren<Image>();

        // GPS counts as present if any one of the four values is nonzero, so a location at exactly
        // 0,0 in both sources is shown as missing.
        if (imageInfo.gpsLongLatAltitude.y == 0.0f
            && imageInfo.gpsLongLatAltitude.x == 0.0f
            && imageInfo.jpegGPSLatitude == 0.0f
            && imageInfo.jpegGPSLongitude == 0.0f)
        {
            imageGPSTags.color = Color.gray;
        }
        else
        {
            imageGPSTags.color = Color.white;
        }

        Image imageEnvironment = hoverPanel.transform.Find("Effects/Special effect/Icon")
             .GetComponentInChildren<Image>();

        // Any environment other than None lights the special effect icon.
        if (imageInfo.imageEnvironment != ImageBlueCat.Environment.None)
        {
            imageEnvironment.color = Color.white;
        }
        else
        {
            imageEnvironment.color = Color.gray;
        }

        Image imageBackGroundAudio = hoverPanel.transform.Find("Effects/Audio Background/Icon")
             .GetComponentInChildren<Image>();

        // Only an empty string counts as no background audio, and the call needs a non-null value.
        if (imageInfo.audioBackgroundFile.Equals(""))
        {
            imageBackGroundAudio.color = Color.gray;
        }
        else
        {
            imageBackGroundAudio.color = Color.white;
        }

        Image imageVoiceoverAudio = hoverPanel.transform.Find("Effects/Audio Voiceover/Icon")
             .GetComponentInChildren<Image>();

        // The voiceover icon depends on whether a clip is assigned, not on a file name.
        if (imageInfo.audioVoiceOverClip == null)
        {
            imageVoiceoverAudio.color = Color.gray;
        }
        else
        {
            imageVoiceoverAudio.color = Color.white;
        }

        Image imageTimeDate = hoverPanel.transform.Find("Effects/Time and date/Icon")
             .GetComponentInChildren<Image>();

        // The time icon stays gray only when every capture field is -1, so a single known field
        // such as the year turns it white.
        if (imageInfo.captureTimeYear == -1
            && imageInfo.captureTimeMonth == -1
            && imageInfo.captureTimeMonth == -1
            && imageInfo.captureTimeDay == -1
            && imageInfo.captureTimeHour == -1
            && imageInfo.captureTimeMinute == -1
            && imageInfo.captureTimeSecond == -1)
        {
            imageTimeDate.color = Color.gray;
        }
        else
        {
            imageTimeDate.color = Color.white;
        }
    }

    // Only the scrambled wrappers HideAndResetRemote (RefreshPanelCopies) and HidePanelAndRestore (ApplyInfoCopies) call these; they refresh the panel.
    private void ResetRemotePanel() => UpdateImagePanel();
    private void UpdateHoverInfo() => UpdateImagePanel();

    /// <summary>
    /// Hides the panel and refreshes the details when image data is available.
    /// </summary>
    public void HidePanelAndRefresh()
    {
        // The panel is hidden first, even when there is no image data to apply.
        hoverPanel.SetActive(false);

        // Unity's bool test on the component is false both when it is null and when it has been
        // destroyed, for example if this runs before Start.
        if (!imageInfo) { return; }

        ApplyPanoramaDetailsPanel();
    }

    void Update()
    {
        // Each pending frame repeats all the hierarchy lookups and icon updates in
        // UpdateImagePanel.
        if (hoverPending) { UpdateImagePanel(); }
    }
}
