// The scene's audio player, settings, version notice, debug logo, window buttons and small UI helpers: the player's
// buttons and sliders (the stop buttons hidden until a clip plays), the export toggles that store their settings, the
// new-version pop-up (hidden), the window's title bar buttons, and each helper on the object its code works on.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public static partial class SceneBuilder
    {
        static void WireMisc()
        {
            // Audio: the player panel; the file browser and the gallery use the player's fields and sliders.
            AudioPlaybackManager player = Get<AudioPlaybackManager>();
            AudioFileBrowser browser = Get<AudioFileBrowser>();
            LocalGallery gallery = Get<LocalGallery>();
            Object.DestroyImmediate(browser.backgroundAudioInputField.gameObject);
            Object.DestroyImmediate(browser.voiceoverInputField.gameObject);
            browser.backgroundAudioInputField = player.backgroundAudioInputField;
            browser.voiceoverInputField = player.voiceoverAudioInputField;
            gallery.backgroundVolume = player.backgroundVolumeSlider;
            gallery.backgroundAudioTimeline = player.backgroundTimelineSlider;
            player.backgroundVolumeSlider.value = player.voiceoverVolumeSlider.value = 1;
            foreach (TextMeshProUGUI time in new[] { player.backgroundElapsedText, player.backgroundTotalLengthText, player.voiceoverElapsedText, player.voiceoverTotalLengthText })
            {
                time.text = "00:00";
            }
            foreach (Button button in new[] { player.backgroundPlayButton, player.backgroundStopButton, player.voiceoverPlayButton, player.voiceoverStopButton })
            {
                button.GetComponentInChildren<TextMeshProUGUI>(true).text = button == player.backgroundPlayButton || button == player.voiceoverPlayButton ? "Play" : "Stop";
            }
            player.backgroundPlayButton.onClick.AddListener(player.BackgroundAudioPlay);
            player.backgroundStopButton.onClick.AddListener(player.BackgroundAudioStop);
            player.voiceoverPlayButton.onClick.AddListener(player.VoiceoverAudioPlay);
            player.voiceoverStopButton.onClick.AddListener(player.VoiceoverAudioStop);
            player.backgroundStopButton.gameObject.SetActive(false);
            player.voiceoverStopButton.gameObject.SetActive(false);
            player.backgroundVolumeSlider.onValueChanged.AddListener(v => player.AdjustBackgroundVolume());
            player.voiceoverVolumeSlider.onValueChanged.AddListener(v => player.AdjustVoiceoverVolume());
            player.backgroundTimelineSlider.onValueChanged.AddListener(v => player.OnBackgroundTimelineSliderValueChanged());
            player.voiceoverTimelineSlider.onValueChanged.AddListener(v => player.OnVoiceoverTimelineSliderValueChanged());
            Labelled(player.gameObject, "Browse background audio", browser.OpenBackgroundAudioFile);
            Labelled(player.gameObject, "Clear background audio", player.ClearBackgroundAudio);
            Labelled(player.gameObject, "Browse voice-over audio", browser.OpenVoiceOverAudioFile);
            Labelled(player.gameObject, "Clear voice-over audio", player.ClearVoiceoverdAudio);

            // Settings: each export toggle stores its setting.
            GlobalConfig config = Get<GlobalConfig>();
            ProjectManager project = Get<ProjectManager>();
            project.deletionToggle.onValueChanged.AddListener(config.setDelPrevExports);
            project.dropboxZipToggle.onValueChanged.AddListener(config.setExportZipOnlyForDropbox);
            project.renameToggle.onValueChanged.AddListener(config.setRenameImagePref);
            project.trimOriginalPrefixToggle.onValueChanged.AddListener(config.setTrimOriginalPrefix);
            project.sendGalleryToggle.onValueChanged.AddListener(config.setOpenSendGalleryDialogue);
            project.hidePrefixToggle.onValueChanged.AddListener(config.setHidePrefixPref);
            project.openFolderToggle.onValueChanged.AddListener(config.setOpenFolderToggle);
            project.zipToggle.onValueChanged.AddListener(config.setIncludeZipFiles);

            // The new-version pop-up with its text, hidden until a newer version is found.
            VersionChecker version = Get<VersionChecker>();
            version.versionText.transform.SetParent(version.newVersionPopUp.transform, false);
            version.newVersionPopUp.SetActive(false);

            // The debug panel's hidden taps: the logo; the phrase goes into the name field.
            SRDebugManager debug = Get<SRDebugManager>();
            Labelled(debug.gameObject, "Logo", debug.pressedLogo);

            // The window's title bar (drag moves the window) and its buttons; the window manager's buttons.
            WindowScript window = Get<WindowScript>();
            window.defaultWindowSize = new Vector2Int(1600, 900);
            window.borderSize = new Vector2Int(16, 16);
            Labelled(window.gameObject, "Close", window.OnCloseBtnClick);
            Labelled(window.gameObject, "Minimise", window.OnMinimizeBtnClick);
            Labelled(window.gameObject, "Maximise", window.OnMaximizeBtnClick);
            Labelled(window.gameObject, "Border", window.OnBorderBtnClick);
            Labelled(window.gameObject, "No border", window.OnNoBorderBtnClick);
            Labelled(window.gameObject, "Reset size", window.ResetWindowSize);
            WindowsManager windows = Get<WindowsManager>();
            Labelled(windows.gameObject, "Full screen", windows.ToggleWindowMode);
            Labelled(windows.gameObject, "Minimise", windows.MinimizeWindow);
            Labelled(windows.gameObject, "Quit", windows.CloseWindow);

            // The form's fields: a file-name field with its validator, a 0..180 field that corrects itself, a password
            // field with its show/hide buttons, the form slider's value label, an info button with its hover panel.
            InputFieldNavigation form = Get<InputFieldNavigation>();
            TMP_InputField fileName = Part<TMP_InputField>(form.gameObject, "File name");
            Dress(fileName);
            fileName.gameObject.AddComponent<SetupInputFieldValidator>().inputField = fileName;
            TMP_InputField degrees = Part<TMP_InputField>(form.gameObject, "Degrees");
            Dress(degrees);
            InputFieldCorrector corrector = degrees.gameObject.AddComponent<InputFieldCorrector>();
            degrees.onEndEdit.AddListener(text => corrector.CorrectField());
            PasswordToggle password = Part<PasswordToggle>(form.gameObject, "Password");
            Fill(password, 1);
            password.inputField.contentType = TMP_InputField.ContentType.Password;
            password.showButton.AddComponent<Button>().onClick.AddListener(password.HidePassword);
            password.hideButton.AddComponent<Button>().onClick.AddListener(password.ShowPassword);
            password.showButton.SetActive(false);
            ShowSliderValue sliderValue = Part<TextMeshProUGUI>(form.sliders[0].gameObject, "Value").gameObject.AddComponent<ShowSliderValue>();
            sliderValue.slider = form.sliders[0];
            InfoHoverButtons info = Part<InfoHoverButtons>(form.gameObject, "Info");
            info.gameObject.AddComponent<Button>();
            info.hoverPanel = Part<TextMeshProUGUI>(info.gameObject, "hoverPanel").gameObject;
            info.hoverPanel.GetComponent<TextMeshProUGUI>().text = "Fill in the gallery's details";
            Part<ResetButtonSelection>(form.gameObject, "Done").gameObject.AddComponent<Button>();

            // The rotation slider on the main picture, with its marker line and degrees label.
            StartRotationLine rotation = Get<StartRotationLine>();
            Slider rotationSlider = rotation.gameObject.AddComponent<Slider>();
            rotationSlider.minValue = -180;
            rotationSlider.maxValue = 180;
            rotation.rawImage = gallery.rawImageFull;
            ((RectTransform)rotation.lineMarker.transform).sizeDelta = new Vector2(4, 720);

            // The File menu button with its panel (a click outside closes it).
            ExpandableMenu fileMenu = Get<ExpandableMenu>();
            fileMenu.gameObject.AddComponent<Button>().onClick.AddListener(fileMenu.ToggleFileMenu);
            ((RectTransform)fileMenu.transform).sizeDelta = new Vector2(80, 30);
            fileMenu.fileMenuPanel.transform.localPosition = new Vector3(0, -200, 0);
            ((RectTransform)fileMenu.fileMenuPanel.transform).sizeDelta = new Vector2(300, 360);
            fileMenu.fileMenuPanel.SetActive(false);

            // The right side's collapsible section.
            RightSideToggleButtons section = Get<RightSideToggleButtons>();
            section.gameObject.AddComponent<Image>();
            section.gameObject.AddComponent<Button>().onClick.AddListener(section.ToggleMenu);

            // The gallery properties' thumbnail rows: one shows, plus adds rows up to three, minus takes them away.
            GalleryPropertiesThumbnailManager rows = Get<GalleryPropertiesThumbnailManager>();
            ((GameObject)rows.Get("Input2")).SetActive(false);
            ((GameObject)rows.Get("Input3")).SetActive(false);
            ((Button)rows.Get("buttonPlus")).onClick.AddListener(rows.PlusButtonPressed);
            ((Button)rows.Get("buttonMinus")).onClick.AddListener(rows.MinusButtonPressed);
            ((Button)rows.Get("buttonMinus")).interactable = false;
            ((LayoutElement)rows.Get("layoutElement")).preferredHeight = 40;

            // The timeline's scrolling: its scroll view and scroll bar, the arrow buttons beside it.
            ScrollableListController list = Get<ScrollableListController>();
            list.scrollrect.content = (RectTransform)Get<ThumbnailSorter>().transform;
            list.scrollrect.horizontalScrollbar = list.slider;
            foreach ((string name, bool right) in new[] { ("Left arrow", false), ("Right arrow", true) })
            {
                SliderArrowButton arrow = Part<SliderArrowButton>(list.gameObject, name);
                arrow.slider = list.slider;
                arrow.gameObject.AddComponent<Button>().onClick.AddListener(right ? arrow.IncrementSlider : arrow.DecrementSlider);
            }
            Get<ScrollRectToggler>().gameObject.AddComponent<ScrollRect>();

            // The welcome screen's auto-scrolling strip, at its start.
            AutoScroll strip = Get<AutoScroll>();
            strip.autoScrollRect.horizontalScrollbar = Part<Scrollbar>(strip.autoScrollRect.gameObject, "Scrollbar");
            strip.autoScrollRect.horizontalScrollbar.value = 1;

            // The rectangle tool over the main picture: its toggle, and the picture's pointer events.
            RectangleSelectionManager rectangles = Get<RectangleSelectionManager>();
            rectangles.rectanglePrefab.SetActive(false);
            Part<Toggle>(rectangles.gameObject, "Rectangle tool").onValueChanged.AddListener(rectangles.ToggleRectangleTool);
            EventTrigger trigger = rectangles.mainImage.gameObject.AddComponent<EventTrigger>();
            Trigger(trigger, EventTriggerType.PointerDown, d => rectangles.OnPointerDown((PointerEventData)d));
            Trigger(trigger, EventTriggerType.Drag, d => rectangles.OnDrag((PointerEventData)d));
            Trigger(trigger, EventTriggerType.PointerUp, d => rectangles.OnPointerUp((PointerEventData)d));
        }

        static void Trigger(EventTrigger trigger, EventTriggerType type, UnityAction<BaseEventData> action)
        {
            EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
            entry.callback.AddListener(action);
            trigger.triggers.Add(entry);
        }
    }
}
