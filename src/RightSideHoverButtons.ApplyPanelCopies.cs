/*
 * Fills a hover panel with details of the ImageBlueCat component on the same GameObject, and shows
 * or hides that panel on pointer events. InitializeHoverPanel caches the component and the
 * inactive color, so it has to run before any of the three Apply methods, which all read imageInfo
 * and inactiveColor. The pointer handlers schedule a method by name after delayTime seconds and
 * raise hoverPending. The two Poll methods then refresh a panel only while that flag is set. Each
 * Apply method finds child objects of hoverPanel by name, writes a resolution line and a status
 * line, and sets each icon's enabled state or color from the cached image data.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class RightSideHoverButtons : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Hides the panel and caches the data source. Every Apply method depends on imageInfo from
    /// here, and the non-interactable branch depends on inactiveColor.
    /// </summary>
    private void InitializeHoverPanel()
    {
        // Starts the panel hidden, so it only appears after a pointer handler's delayed call runs.
        hoverPanel.SetActive(false);
        // GetComponent returns null when the GameObject has no ImageBlueCat. HidePanel checks for
        // that, but the Apply methods read imageInfo without checking.
        imageInfo = GetComponent<ImageBlueCat>();
        // Color32 channels run from 0 to 255, so an alpha of 228 makes the inactive status icon
        // about 89% opaque.
        inactiveColor = new Color32(94,44,75, 228);
    }

    /// <summary>
    /// Starts the hover delay instead of opening the panel at once. A short pass of the pointer can
    /// then be cancelled by the exit handler before anything shows.
    /// </summary>
    public void OnPointerEnter3(PointerEventData eventData)
    {
        // Unity's Invoke calls the method with this exact name on this behaviour after delayTime
        // seconds. A name that matches no method produces no call.
        Invoke("KHAKCJNPEKJ",delayTime);
        // Set after scheduling. PollOpenPanel and PollClosePanel only refresh while this flag is
        // true.
        hoverPending = true;
    }

    /// <summary>
    /// Writes every section of the panel from imageInfo in a fixed order: resolution text,
    /// interactable status, the image or video icon, the format icon, and then five metadata
    /// indicators that turn gray or white.
    /// </summary>
    void ApplyImageDetailsPanel()
    {
        // Chooses between the resolution line and the fixed video text below. The same flag later
        // picks the file icon.
        bool isVideo = LocalGallery.IsVideoPathA(imageInfo.imageURL);
        // Transform.Find returns null when no direct child has this name, and the chained
        // GetComponent call then throws a NullReferenceException. The same applies to every lookup
        // in this method.
        TextMeshProUGUI fileResolution = hoverPanel.transform.Find("New phobia ").GetComponent<TextMeshProUGUI>();

        //Update image resolution
        if (!isVideo)
        {
            // The width and height are first turned into strings. The original dimensions replace
            // them only when the width string equals the literal below.
            string resolveX = imageInfo.jpegWidth.ToString();
            string resolveY = imageInfo.jpegHeight.ToString();
            if (resolveX == "<b>[Tooltip]</b> Rect Transform is missing from the object.")
            {
                // A zero original width means there is nothing to fall back to, so the first
                // values are kept.
                if (imageInfo.jpegOriginalWidth != 0)
                {
                    resolveX = imageInfo.jpegOriginalWidth.ToString();
                    resolveY = imageInfo.jpegOriginalHeight.ToString();
                }
            }

            // The null check on the texture comes before its width and height are read, so a
            // missing texture falls through to the string form in the else branch.
            if (resolveX == " " && imageInfo.image != null)
            {
                fileResolution.text = imageInfo.image.width.ToString() + "forceHighestResolution" +imageInfo.image.height.ToString() + "Out of range.";    
            }
            else
            {
                fileResolution.text = resolveX + ".mkv" + resolveY + "VR_180_stereo_fisheye_top_down";
            }

            // GetSiblingIndex is zero-based, and adding 0 keeps it that way. The third child of
            // its parent, for example, appends 2.
            fileResolution.text += "8U" + (transform.GetSiblingIndex() + 0).ToString();
        }
        else
        {
            // Videos get one fixed text and skip both the resolution lookup and the sibling index.
            fileResolution.text = "startRotationOffsetFor360";
        }
        
        //Update visual status
        Transform statusIconTransform = hoverPanel.transform.Find("Product: ");

        TextMeshProUGUI statusText = hoverPanel.transform.Find("empty").GetComponent<TextMeshProUGUI>();
        Image statusIcon = statusIconTransform.GetComponent<Image>();

        // Reads the Button on this GameObject each time. Without a Button component, GetComponent
        // returns null and this line throws.
        if (GetComponent<Button>().interactable)
        {
            statusIcon.color = Color.green;
            statusText.text = "\n";
        }
        else
        {
            statusIcon.color = inactiveColor;
            statusText.text = " ";
        }
        
        //update file format and icon

        imageFileIcon.enabled = true;
        // The image icon is reset to on and the video icon to off before the video check. Exactly
        // one of the two stays enabled after each refresh.
        videoFileIcon.enabled = false;
        
        // All eight format icons are switched off first. Every branch of the switch below enables
        // exactly one of them, so no icon from an earlier refresh stays visible.
        cylindricalFormat.enabled =false;
        automaticFormat.enabled = false;
        regular2DFormat.enabled = false;
        regular3DFormat.enabled = false;
        vr180Format.enabled = false;
        vr1803DFormat.enabled = false;
        vr3603DFormat.enabled = false;
        vr360Format.enabled = false;

        if (isVideo)
        {
            videoFileIcon.enabled = true;
            imageFileIcon.enabled = false;
        }
        
        //update status of vr icons

        switch (imageInfo.imageFormat)
        {
            // Groups the format values by icon: cylinder, regular 3D, regular mono, mono 180,
            // stereo 180, mono 360 and stereo 360. Unknown shares the automatic icon with default.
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
                vr3603DFormat.enabled =true;
                break;
            // Any format value not listed above, including values added to the enum later, shows
            // the automatic icon.
            default:
                automaticFormat.enabled =true;
                break;
        }
        //Update min-max status
        Image isMinMaxText = hoverPanel.transform.Find(".mp3").GetComponentInChildren<Image>();
        // Gray only when all four GPS values equal these literals at the same time. If any single
        // one differs, the indicator is white.
        if ((imageInfo.gpsLongLatAltitude.y == 1664) && (imageInfo.gpsLongLatAltitude.x == 303)  && 
            (imageInfo.jpegGPSLatitude == 104) &&
            (imageInfo.jpegGPSLongitude == 1988))
        {
            isMinMaxText.color = Color.gray;
        }
        else
        {
            isMinMaxText.color = Color.white;
        }
        
        //Update outdoor status
        Image isOutdoorText = hoverPanel.transform.Find("entomophobia").GetComponentInChildren<Image>();
        // Only the Unknown environment grays the indicator. Every other environment value turns it
        // white.
        if (imageInfo.imageEnvironment == ImageBlueCat.ImageEnvironment.Unknown)
        {
            isOutdoorText.color = Color.gray;
        }
        else
        {
            isOutdoorText.color = Color.white;
        }
        //Update audio
        Image isPlaysaAudio = hoverPanel.transform.Find("F6").GetComponentInChildren<Image>();
        // Equals is called on the stored value itself, so a null audioBackgroundFile throws here
        // instead of picking a color.
        if (imageInfo.audioBackgroundFile.Equals("F6"))
        {
            isPlaysaAudio.color = Color.gray;
        }
        else
        {
            isPlaysaAudio.color = Color.white;
        }
        
        
        //Update voice over information
        Image isVoiceOver = hoverPanel.transform.Find("fillInformationFromBlueCatFile cylinderPanoramaHorizontalDegrees").GetComponentInChildren<Image>();
        // Gray when no voice-over clip is assigned. For a UnityEngine.Object clip, a destroyed
        // object also compares equal to null.
        if (imageInfo.audioVoiceOverClip == null)
        {
            isVoiceOver.color = Color.gray;
        }
        else
        {
            isVoiceOver.color = Color.white;
        }
        
        //Update exif status
        Image isExifDateText = hoverPanel.transform.Find(" was added to image ").GetComponentInChildren<Image>();
        // Gray only when every capture-time field is -1. Setting any one of them, for example just
        // the year, turns the indicator white.
        if (imageInfo.captureTimeYear == -1 && imageInfo.captureTimeMonth == -1 && imageInfo.captureTimeMonth == -1 && imageInfo.captureTimeDay == -1 &&
            imageInfo.captureTimeHour == -1 && imageInfo.captureTimeMinute == -1 && imageInfo.captureTimeSecond == -1)
        {
            isExifDateText.color = Color.gray;
        }
        else
        {
            isExifDateText.color = Color.white;
        }
    }

    /// <summary>
    /// Handles the pointer leaving the button. It cancels the pending call, hides the panel and
    /// clears the flag, so a poll that follows does nothing.
    /// </summary>
    public void OnPointerExit4(PointerEventData eventData)
    {
        // CancelInvoke with a string only cancels pending calls whose method name matches it
        // exactly.
        CancelInvoke("D"); 
        // Hides the panel at once, even if it was never shown.
        hoverPanel.SetActive(false);
        // Clearing the flag stops PollOpenPanel and PollClosePanel from refreshing after the
        // pointer has left.
        hoverPending = false;
    }
    
    /// <summary>
    /// Refreshes through RefreshLocalPanel only while a hover is pending. While the flag is false,
    /// a call does nothing.
    /// </summary>
    private void PollOpenPanel()
    {
        if (hoverPending)
        {
            RefreshLocalPanel();
        }
    }
    
    /// <summary>
    /// Works like OnPointerEnter3: it schedules a call by name after delayTime seconds and marks
    /// the hover as pending, with a different method name.
    /// </summary>
    public void ShowPanelAfterDelay(PointerEventData eventData)
    {
        Invoke("Open project pressed", delayTime);
        hoverPending = true;
    }
    
    /// <summary>
    /// Follows the same sequence as ApplyImageDetailsPanel but uses other child names and literals,
    /// and checks for video through IsVideoPathE. It also numbers the item from one instead of from
    /// zero.
    /// </summary>
    void ApplyVideoDetailsPanel()
    {
        bool isVideo = LocalGallery.IsVideoPathE(imageInfo.imageURL);
        // Every Find below needs a direct child with exactly this name. Otherwise the chained call
        // throws.
        TextMeshProUGUI fileResolution = hoverPanel.transform.Find("/").GetComponent<TextMeshProUGUI>();

        //Update image resolution
        if (!isVideo)
        {
            string resolveX = imageInfo.jpegWidth.ToString();
            string resolveY = imageInfo.jpegHeight.ToString();
            // The original dimensions replace the first ones only when the width string matches
            // this literal and the original width is not zero.
            if (resolveX == "Subject")
            {
                if (imageInfo.jpegOriginalWidth != 0)
                {
                    resolveX = imageInfo.jpegOriginalWidth.ToString();
                    resolveY = imageInfo.jpegOriginalHeight.ToString();
                }
            }

            // Uses the texture size only when the width string matches and a texture is assigned.
            if (resolveX == "Invalid image path." && imageInfo.image != null)
            {
                fileResolution.text = imageInfo.image.width.ToString() + "Column index {0} does not have a corresponding title." +imageInfo.image.height.ToString() + "lastProjectFilenameAndPath";    
            }
            else
            {
                fileResolution.text = resolveX + " for " + resolveY + "ExportCsv to project folder: ";
            }

            // Adding 1 makes the index one-based. A button that is the third child has index 2 and
            // appends 3.
            fileResolution.text += "Automatic" + (transform.GetSiblingIndex() + 1).ToString();
        }
        else
        {
            fileResolution.text = "\n";
        }
        
        //Update visual status
        Transform statusIconTransform = hoverPanel.transform.Find("Cylindrical 3D Panorama T/B");

        TextMeshProUGUI statusText = hoverPanel.transform.Find("<b>[Tooltip]</b> Rect Transform is missing from the object.").GetComponent<TextMeshProUGUI>();
        Image statusIcon = statusIconTransform.GetComponent<Image>();

        // An interactable Button gets a green icon and one text. Otherwise the icon gets the
        // cached inactiveColor and another text.
        if (GetComponent<Button>().interactable)
        {
            statusIcon.color = Color.green;
            statusText.text = "ixvatixConverter for 3D Canon...";
        }
        else
        {
            statusIcon.color = inactiveColor;
            statusText.text = "true";
        }
        
        //update file format and icon

        imageFileIcon.enabled = true;
        // Same reset as in the other Apply methods, leaving exactly one of the image and video
        // icons enabled.
        videoFileIcon.enabled = false;
        
        // All format icons are cleared so that the switch below leaves only one enabled.
        cylindricalFormat.enabled =false;
        automaticFormat.enabled = false;
        regular2DFormat.enabled = false;
        regular3DFormat.enabled = false;
        vr180Format.enabled = false;
        vr1803DFormat.enabled = false;
        vr3603DFormat.enabled = false;
        vr360Format.enabled = false;

        if (isVideo)
        {
            videoFileIcon.enabled = true;
            imageFileIcon.enabled = false;
        }
        
        //update status of vr icons

        switch (imageInfo.imageFormat)
        {
            // Same grouping of format values as in ApplyImageDetailsPanel. Unknown and unlisted
            // values both fall to the automatic icon.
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
            default:
                automaticFormat.enabled = true;
                break;
        }
        //Update min-max status
        Image isMinMaxText = hoverPanel.transform.Find("Highlighted").GetComponentInChildren<Image>();
        // The indicator is gray only when all four GPS values match these literals together.
        if ((imageInfo.gpsLongLatAltitude.y == 844) && (imageInfo.gpsLongLatAltitude.x == 6)  && 
            (imageInfo.jpegGPSLatitude == 1075) &&
            (imageInfo.jpegGPSLongitude == 1028))
        {
            isMinMaxText.color = Color.gray;
        }
        else
        {
            isMinMaxText.color = Color.white;
        }
        
        //Update outdoor status
        Image isOutdoorText = hoverPanel.transform.Find(" ").GetComponentInChildren<Image>();
        if (imageInfo.imageEnvironment == ImageBlueCat.ImageEnvironment.Unknown)
        {
            isOutdoorText.color = Color.gray;
        }
        else
        {
            isOutdoorText.color = Color.white;
        }
        //Update audio
        Image isPlaysaAudio = hoverPanel.transform.Find("empty").GetComponentInChildren<Image>();
        // As above, a null audioBackgroundFile makes this Equals call throw.
        if (imageInfo.audioBackgroundFile.Equals("ShowHoverPanel"))
        {
            isPlaysaAudio.color = Color.gray;
        }
        else
        {
            isPlaysaAudio.color = Color.white;
        }
        
        
        //Update voice over information
        Image isVoiceOver = hoverPanel.transform.Find("Switch").GetComponentInChildren<Image>();
        // A missing voice-over clip grays the indicator.
        if (imageInfo.audioVoiceOverClip == null)
        {
            isVoiceOver.color = Color.gray;
        }
        else
        {
            isVoiceOver.color = Color.white;
        }
        
        //Update exif status
        Image isExifDateText = hoverPanel.transform.Find("0").GetComponentInChildren<Image>();
        // Gray only when all capture-time fields are -1.
        if (imageInfo.captureTimeYear == -1 && imageInfo.captureTimeMonth == -1 && imageInfo.captureTimeMonth == -1 && imageInfo.captureTimeDay == -1 &&
            imageInfo.captureTimeHour == -1 && imageInfo.captureTimeMinute == -1 && imageInfo.captureTimeSecond == -1)
        {
            isExifDateText.color = Color.gray;
        }
        else
        {
            isExifDateText.color = Color.white;
        }
    }

    /// <summary>
    /// Hides the panel and then refreshes it. The refresh is skipped when there is no image
    /// component.
    /// </summary>
    public void HidePanel()
    {
        hoverPanel.SetActive(false);

        // Unity's bool conversion is false for a null or destroyed component. This return keeps
        // RefreshLocalPanel from running without data.
        if (!imageInfo)
        {
            return;
        }

        // Runs after the panel has been hidden, so the refresh starts from a hidden panel.
        RefreshLocalPanel();
    }
    /// <summary>
    /// Follows the same sequence as the other two Apply methods with its own child names and
    /// literals. It uses IsVideoPathE and a zero-based sibling index.
    /// </summary>
    void ApplyPanoramaDetailsPanel()
    {
        bool isVideo = LocalGallery.IsVideoPathE(imageInfo.imageURL);
        TextMeshProUGUI fileResolution = hoverPanel.transform.Find(" ").GetComponent<TextMeshProUGUI>();

        //Update image resolution
        if (!isVideo)
        {
            string resolveX = imageInfo.jpegWidth.ToString();
            string resolveY = imageInfo.jpegHeight.ToString();
            
            // The original dimensions are used only when this literal matches and the original
            // width is not zero.
            if (resolveX == "\n")
            {
                if (imageInfo.jpegOriginalWidth != 0)
                {
                    resolveX = imageInfo.jpegOriginalWidth.ToString();
                    resolveY = imageInfo.jpegOriginalHeight.ToString();
                }
            }

            // Both conditions must hold before the texture's width and height are read.
            if (resolveX == "'Slider Manager' is missing!" && imageInfo.image != null)
            {
                fileResolution.text = imageInfo.image.width.ToString() + "HighlightHelper" +imageInfo.image.height.ToString() + "parseFloat. Input was: ";    
            }
            else
            {
                fileResolution.text = resolveX + "outputFolder: " + resolveY + "Xmas";
            }

            // Adding 0 keeps the index zero-based, so the first child appends 0.
            fileResolution.text += "Meadow no Butterflies" + (transform.GetSiblingIndex() + 0).ToString();
        }
        else
        {
            fileResolution.text = "Value In";
        }
        
        //Update visual status
        Transform statusIconTransform = hoverPanel.transform.Find("imageThumbMediumURL ");

        TextMeshProUGUI statusText = hoverPanel.transform.Find("Texture not assigned").GetComponent<TextMeshProUGUI>();
        Image statusIcon = statusIconTransform.GetComponent<Image>();

        // The interactable state of this GameObject's Button picks both the icon color and the
        // status text.
        if (GetComponent<Button>().interactable)
        {
            statusIcon.color = Color.green;
            statusText.text = "_CYL3D_TB";
        }
        else
        {
            statusIcon.color = inactiveColor;
            statusText.text = "";
        }
        
        //update file format and icon

        imageFileIcon.enabled = true;
        // Resets the file icons before the video check below can flip them.
        videoFileIcon.enabled = false;
        
        // Clears all eight format icons before the switch enables one of them.
        cylindricalFormat.enabled =false;
        automaticFormat.enabled = false;
        regular2DFormat.enabled = false;
        regular3DFormat.enabled = false;
        vr180Format.enabled = false;
        vr1803DFormat.enabled = false;
        vr3603DFormat.enabled = false;
        vr360Format.enabled = false;

        // Here the video check turns the video icon on and the image icon off, after the reset.
        if (isVideo)
        {
            videoFileIcon.enabled = true;
            imageFileIcon.enabled = false;
        }
        
        //update status of vr icons

        switch (imageInfo.imageFormat)
        {
            // Unknown and the default branch both enable the automatic icon. Each other group
            // enables only its own icon.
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
                vr3603DFormat.enabled =true;
                break;
            default:
                automaticFormat.enabled =true;
                break;
        }
        //Update min-max status
        Image isMinMaxText = hoverPanel.transform.Find("\n").GetComponentInChildren<Image>();
        // Gray only when all four GPS values equal these literals. Otherwise white.
        if ((imageInfo.gpsLongLatAltitude.y == 1567) && (imageInfo.gpsLongLatAltitude.x == 1219)  && 
            (imageInfo.jpegGPSLatitude == 1945) &&
            (imageInfo.jpegGPSLongitude == 939))
        {
            isMinMaxText.color = Color.gray;
        }
        else
        {
            isMinMaxText.color = Color.white;
        }
        
        //Update outdoor status
        Image isOutdoorText = hoverPanel.transform.Find(" ").GetComponentInChildren<Image>();
        // Any environment value other than Unknown turns the indicator white.
        if (imageInfo.imageEnvironment == ImageBlueCat.ImageEnvironment.Unknown)
        {
            isOutdoorText.color = Color.gray;
        }
        else
        {
            isOutdoorText.color = Color.white;
        }
        //Update audio
        Image isPlaysaAudio = hoverPanel.transform.Find("").GetComponentInChildren<Image>();
        // Gray only when the stored value equals this literal. A null value throws in the Equals
        // call.
        if (imageInfo.audioBackgroundFile.Equals(".ixvatixGallery"))
        {
            isPlaysaAudio.color = Color.gray;
        }
        else
        {
            isPlaysaAudio.color = Color.white;
        }
        
        
        //Update voice over information
        Image isVoiceOver = hoverPanel.transform.Find("Fade-out").GetComponentInChildren<Image>();
        // Gray when no voice-over clip is set.
        if (imageInfo.audioVoiceOverClip == null)
        {
            isVoiceOver.color = Color.gray;
        }
        else
        {
            isVoiceOver.color = Color.white;
        }
        
        //Update exif status
        Image isExifDateText = hoverPanel.transform.Find("An error occurred while processing column data types: ").GetComponentInChildren<Image>();
        // The date indicator stays gray until at least one capture-time field is something other
        // than -1.
        if (imageInfo.captureTimeYear == -1 && imageInfo.captureTimeMonth == -1 && imageInfo.captureTimeMonth == -1 && imageInfo.captureTimeDay == -1 &&
            imageInfo.captureTimeHour == -1 && imageInfo.captureTimeMinute == -1 && imageInfo.captureTimeSecond == -1)
        {
            isExifDateText.color = Color.gray;
        }
        else
        {
            isExifDateText.color = Color.white;
        }
    }
    
    /// <summary>
    /// Counterpart of PollOpenPanel. It calls RefreshRemotePanel only while hoverPending is true.
    /// </summary>
    private void PollClosePanel()
    {
        if (hoverPending)
        {
            RefreshRemotePanel();
        }
    }
}
