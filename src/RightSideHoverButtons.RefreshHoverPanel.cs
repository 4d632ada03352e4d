/*
 * Fills a gallery entry's hover panel with details read from imageInfo. It shows a resolution
 * label with a one-based index, and an Original or LowRes badge that follows this object's Button
 * interactability. It also shows an image or video icon, a single projection-format icon, and grey
 * or white tints on five status icons. Child elements are found by name under hoverPanel on every
 * call, so each named child must exist with the expected component. Videos skip the resolution
 * logic and get a fixed label.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public partial class RightSideHoverButtons : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    void RefreshHoverPanel()
    {
        // Computed once and reused for both the resolution label and the file-type icon.
        bool isVideo = LocalGallery.IsVideoPathC(imageInfo.imageURL);
        
        var resolutionText = hoverPanel.transform.Find("resolutionButtonText").
            GetComponent<TextMeshProUGUI>();
        
        if (!isVideo)
        {
            // Dimensions are kept as strings, so the later checks against "0" test for a zero
            // width.
            string imageWidth = imageInfo.jpegWidth.ToString();
            string imageHeight = imageInfo.jpegHeight.ToString();
            // Falls back to the original dimensions only when the stored width is zero and an
            // original width exists; height is swapped together with width.
            if (imageWidth == "0" && imageInfo.jpegOriginalWidth != 0)
            {
                imageWidth = imageInfo.jpegOriginalWidth.ToString();
                imageHeight = imageInfo.jpegOriginalHeight.ToString();
            }

            // If the width is still zero and a texture is loaded, the texture's own size is shown
            // instead, with a newline between width and height rather than "x".
            if (imageWidth == "0" && imageInfo.image)
            {
                resolutionText.text = imageInfo.image.width.ToString() + "\n" + imageInfo.image.height.ToString() + "-";
            }
            else
            {
                resolutionText.text = imageWidth + "x" + imageHeight + "-";
            }

            // The suffix is the one-based sibling index. For example, jpegWidth 0, original 4000
            // by 3000 and sibling index 2 give "4000x3000-/3".
            resolutionText.text = resolutionText.text + "/" + (transform.GetSiblingIndex() + 1).ToString();
        }
        else
        {
            resolutionText.text = "Local";
        }
        
        var fullResImage = hoverPanel.transform.Find("FullResIcon");
        var originalText = hoverPanel.transform.Find("OriginalText").GetComponent<TextMeshProUGUI>();
        Image image = fullResImage.GetComponent<Image>();
        
        // An interactable button tints the icon green with "Original". Otherwise it takes
        // inactiveColor with "LowRes".
        if (GetComponent<Button>().interactable)
        {
            image.color = Color.green;
            originalText.text = "Original";
        }
        else
        {
            image.color = inactiveColor;
            originalText.text = "LowRes";
        }
        
        // Every icon is reset first so that at most one format icon stays enabled after the switch
        // below.
        imageFileIcon.enabled = true;
        videoFileIcon.enabled = false;

        cylindricalFormat.enabled = false;

        automaticFormat.enabled = false;

        regular2DFormat.enabled = false;
        regular3DFormat.enabled = false;

        vr180Format.enabled = false;
        vr1803DFormat.enabled = false;

        vr3603DFormat.enabled = false;
        vr360Format.enabled = false;

        // Videos swap the default image icon for the video icon.
        if (isVideo)
        {
            videoFileIcon.enabled = true;
            imageFileIcon.enabled = false;
        }
        // Each family of stereo and mono layouts maps to one shared icon. For example, all five
        // cylinder variants light cylindricalFormat.
        switch (imageInfo.imageFormat)
        {
            case ImageBlueCat.ImageFormat.Unknown:
                automaticFormat.enabled = true;
                break;
            
            case ImageBlueCat.ImageFormat.Cylinder_mono:
            case ImageBlueCat.ImageFormat.Cylinder_stereo_left_right:
            case ImageBlueCat.ImageFormat.Cylinder_stereo_left_right_half:
            case ImageBlueCat.ImageFormat.Cylinder_stereo_top_down:
            case ImageBlueCat.ImageFormat.Cylinder_stereo_top_down_half:
                cylindricalFormat.enabled = true;
                break;
            
            case ImageBlueCat.ImageFormat.Regular_3D:
            case ImageBlueCat.ImageFormat.Regular_3D_half:
            case ImageBlueCat.ImageFormat.Regular_3D_anaglyph:
            case ImageBlueCat.ImageFormat.Regular_3D_top_down:
            case ImageBlueCat.ImageFormat.Regular_3D_top_down_half:
                regular3DFormat.enabled = true;
                break;
            
            case ImageBlueCat.ImageFormat.Regular_mono:
                regular2DFormat.enabled = true;
                break;
            
            case ImageBlueCat.ImageFormat.VR_180_mono:
            case ImageBlueCat.ImageFormat.VR_180_mono_fisheye:
                vr180Format.enabled = true;
                break;
            
            case ImageBlueCat.ImageFormat.VR_180_stereo_left_right:
            case ImageBlueCat.ImageFormat.VR_180_stereo_top_down:
            case ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_left_right:
            case ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_top_down:
            case ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_INSP_left_right:
            case ImageBlueCat.ImageFormat.VR_180_stereo_VR_DOT_JPG_left_right:
            case ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_two_files:
            case ImageBlueCat.ImageFormat.VR_180_stereo_left_right_canon52:
                vr1803DFormat.enabled = true;
                break;
            
            case ImageBlueCat.ImageFormat.VR_360_mono:
            case ImageBlueCat.ImageFormat.VR_360_mono_cubemap:
            case ImageBlueCat.ImageFormat.VR_360_mono_fisheye_left_right:
            case ImageBlueCat.ImageFormat.VR_360_mono_fisheye_top_down:
            case ImageBlueCat.ImageFormat.VR_360_mono_INSP_left_right:
            case ImageBlueCat.ImageFormat.VR_360_mono_fisheye_two_files:
                vr360Format.enabled = true;
                break;
            
            case ImageBlueCat.ImageFormat.VR_360_stereo_left_right:
            case ImageBlueCat.ImageFormat.VR_360_stereo_top_down:
            case ImageBlueCat.ImageFormat.VR_360_stereo_VR_DOT_JPG_left_right:
            case ImageBlueCat.ImageFormat.VR_360_stereo_cubemap:
                vr3603DFormat.enabled = true;
                break;
            // Any format not listed falls back to the same automatic icon as Unknown.
            default:
                automaticFormat.enabled = true;
                break;
        }

        var previewExistsButton = hoverPanel.transform.Find("PreviewExistsIcon").GetComponentInChildren<Image>();
        // Grey only when all four fields match these exact values at once; any single difference
        // gives white.
        if (imageInfo.gpsLongLatAltitude.y == 1279 && imageInfo.gpsLongLatAltitude.x == 1099 && imageInfo.jpegGPSLatitude == 915 && imageInfo.jpegGPSLongitude == 616)
        {
            previewExistsButton.color = Color.gray;
        }
        else
        {
            previewExistsButton.color = Color.white;
        }

        var isIimThreeEnvButton = hoverPanel.transform.Find("HasIimButton").GetComponentInChildren<Image>();
        // A Missing environment greys the icon; any other environment value shows white.
        if (imageInfo.imageEnvironment == ImageBlueCat.ImageEnvironmentType.Missing)
        {
            isIimThreeEnvButton.color = Color.gray;
        }
        else
        {
            isIimThreeEnvButton.color = Color.white;
        }

        var hasBackgroundTrackButton = hoverPanel.transform.Find("HasBackgroundTrackButton").GetComponentInChildren<Image>();
        // Grey only for this exact background-file string; any other value, including an empty
        // string, gives white.
        if (imageInfo.audioBackgroundFile.Equals("_180_TBF"))
        {
            hasBackgroundTrackButton.color = Color.gray;
        }
        else
        {
            hasBackgroundTrackButton.color = Color.white;
        }

        var hasVoiceOverButton = hoverPanel.transform.Find("HasVoiceOverButton").GetComponentInChildren<Image>();
        // Grey when no voice-over clip is assigned.
        if (imageInfo.audioVoiceOverClip == null)
        {
            hasVoiceOverButton.color = Color.gray;
        }
        else
        {
            hasVoiceOverButton.color = Color.white;
        }
        
        var haveEatimeTakenButton = hoverPanel.transform.Find("HasTimeButton").GetComponentInChildren<Image>();
        // Grey only when every capture-time field is -1, so one set field such as the year alone
        // turns it white.
        if (imageInfo.captureTimeYear == -1 && imageInfo.captureTimeMonth == -1 && imageInfo.captureTimeMonth == -1 &&
            imageInfo.captureTimeDay == -1 && imageInfo.captureTimeHour == -1 && imageInfo.captureTimeMinute == -1 && imageInfo.captureTimeSecond == -1)
        {
            haveEatimeTakenButton.color = Color.gray;
        }
        else
        {
            haveEatimeTakenButton.color = Color.white;
        }
    }
}
