// The timeline and the main view: the timeline content (ThumbnailSorter sits on it, a horizontal layout places the
// thumbnails) that every timeline field points at, the thumbnail template (prefab) with the children the code looks
// up by name and index and its hover panel, the main view with the picture, the name and the phobia rectangle, the
// import screens, the timeline's close buttons and sort checkmarks, the phobia buttons and the GPS buttons.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class SceneBuilder
    {
        static void WireTimeline()
        {
            LocalGallery gallery = Get<LocalGallery>();
            SelectionManager selection = Get<SelectionManager>();
            FileDialogAsync dialog = Get<FileDialogAsync>();
            ProjectManager project = Get<ProjectManager>();

            // The timeline content: ThumbnailSorter's object, holding only thumbnails; its checkmarks go to the bar.
            GameObject timeline = Get<ThumbnailSorter>().gameObject;
            timeline.name = "timelineContent";
            ((RectTransform)timeline.transform).sizeDelta = new Vector2(1800, 120);
            timeline.AddComponent<HorizontalLayoutGroup>().spacing = 10;
            GameObject bar = Root("Timeline bar");
            GameObject sort = Child(bar, "Sort").gameObject;
            foreach (Transform check in timeline.transform.Cast<Transform>().ToList())
            {
                check.SetParent(sort.transform, false);
                check.gameObject.SetActive(false);
            }
            Share("timelineContent", timeline);

            // The main view (FileDialogAsync's second screen): the picture with the phobia rectangle template on it,
            // and the image name. It shows once media are imported; until then the import screens show.
            GameObject mainView = dialog.secondScreen;
            mainView.SetActive(false);
            gallery.rawImageFull.transform.SetParent(mainView.transform, false);
            gallery.rawImageFull.rectTransform.sizeDelta = new Vector2(1280, 720);
            gallery.displayImageName.transform.SetParent(mainView.transform, false);
            selection.rawImage = project.rawImage = gallery.rawImageFull;
            selection.displayImageName = project.imageURLdisplay = gallery.displayImageName;
            PhobiaRect phobiaRect = Get<PhobiaRect>();
            phobiaRect.transform.SetParent(gallery.rawImageFull.transform, false);
            phobiaRect.GetComponent<Image>().enabled = false;
            Share("importScreen", dialog.importScreen);
            project.smallImportScreen = dialog.importScreen;
            project.welcomeImportScreen = dialog.welcomeImportScreen;
            dialog.browseImageSection.SetActive(false);
            gallery.importWarningScreen.SetActive(false);
            gallery.importWarningMessage.transform.SetParent(gallery.importWarningScreen.transform, false);
            Labelled(gallery.importWarningScreen, "OK", () => gallery.importWarningScreen.SetActive(false));

            // The timeline's buttons: close inactive / close all images.
            Button closeInactive = Labelled(bar, "Close inactive images", selection.CloseInactiveImages);
            Button closeAll = Labelled(bar, "Close all images", selection.CloseAllImages);

            // The thumbnail template, kept under an inactive holder so that only its copies run.
            GameObject holder = Child(gallery.gameObject, "Prefabs").gameObject;
            holder.SetActive(false);
            GameObject thumb = gallery.thumbnailPrefab;
            thumb.transform.SetParent(holder.transform, false);
            ((RectTransform)thumb.transform).sizeDelta = new Vector2(160, 100);
            Button thumbButton = thumb.AddComponent<Button>();
            thumb.AddComponent<ImageBlueCat>();
            ImageSelector selector = thumb.AddComponent<ImageSelector>();
            ThumbnailButtons buttons = thumb.AddComponent<ThumbnailButtons>();
            RightSideHoverButtons hover = thumb.AddComponent<RightSideHoverButtons>();
            Part<RawImage>(thumb, "Image").rectTransform.sizeDelta = new Vector2(150, 90);
            Part<Image>(thumb, "Normal");
            foreach (string state in new[] { "Selected", "Highlighted", "Disabled" })
            {
                Part<Image>(thumb, state).enabled = false;
            }
            Button status = Part<Button>(thumb, "Status");
            Part<Image>(status.gameObject, "Light icon").color = Color.green;
            Labelled(thumb, "Close", buttons.CloseImage);
            buttons.activateAndDeactivateButton = Labelled(thumb, "Activate", buttons.ActivateAndDeactivateImage).GetComponentInChildren<TextMeshProUGUI>(true);
            GameObject panel = Child(thumb, "Hover panel").gameObject;
            foreach (string indicator in new[] { "leftIndicator", "rightIndicator" })
            {
                Part<RawImage>(thumb, indicator).enabled = false;
            }
            ((RectTransform)Child(thumb, "Drop area")).sizeDelta = new Vector2(160, 100);

            // The hover panel's paths, and its file-type and format icons.
            Part<TextMeshProUGUI>(Child(panel, "Resolution").gameObject, "Number");
            GameObject panelStatus = Child(panel, "Status").gameObject;
            Part<Image>(panelStatus, "Light");
            Part<TextMeshProUGUI>(panelStatus, "Text");
            GameObject effects = Child(panel, "Effects").gameObject;
            foreach (string effect in new[] { "GPS", "Special effect", "Audio Background", "Audio Voiceover", "Time and date" })
            {
                Part<Image>(Child(effects, effect).gameObject, "Icon");
            }
            GameObject formats = Child(panel, "Format").gameObject;
            foreach (FieldInfo icon in typeof(RightSideHoverButtons).GetFields().Where(f => f.FieldType == typeof(Image)))
            {
                icon.SetValue(hover, Part<Image>(formats, icon.Name));
            }
            hover.hoverPanel = panel;
            hover.specialEffectsDropdown = Part<TMP_Dropdown>(panel, "Special effects");

            // The template's references to the scene; the rest (scene components) by type.
            selector.timelineContent = buttons.timelineContent = timeline;
            selector.timelineScroll = Get<ScrollableListController>().slider;
            buttons.displayImageName = gallery.displayImageName;
            buttons.timelinePrefab = thumbButton;
            buttons.statusButton = status;
            buttons.closeInactiveImages = closeInactive;
            buttons.closeAllImages = closeAll;
            buttons.rawImage = gallery.rawImageFull;
            buttons.importScreen = dialog.importScreen;
            foreach (Component component in new Component[] { selector, buttons, hover })
            {
                Fill(component, 1);
            }

            // The right side: the phobia buttons (draw one, X deletes the last of that type) and the GPS panel's
            // buttons; the GPS fields and the map link do not apply to a video.
            GameObject side = Root("Right panel");
            foreach (PhobiaRect.PhobiaType type in new[] { PhobiaRect.PhobiaType.Arachnophobia, PhobiaRect.PhobiaType.Carnophobia,
                PhobiaRect.PhobiaType.Entomophobia, PhobiaRect.PhobiaType.Cynophobia, PhobiaRect.PhobiaType.Hematophobia })
            {
                foreach (bool x in new[] { false, true })
                {
                    PhobiaButtonColorChanger phobia = Child(side, type + (x ? " X" : "")).gameObject.AddComponent<PhobiaButtonColorChanger>();
                    phobia.phobiaType = type;
                    phobia.isXButton = x;
                    phobia.phobiaRectManager = phobiaRect;
                    phobia.GetComponent<Button>().onClick.AddListener(phobia.ButtonPressed);
                }
            }
            DataUpdater gps = Get<DataUpdater>();
            GPSPasteManager paste = Get<GPSPasteManager>();
            paste.latitudeInputField = gps.inputGpsLat;
            paste.longitudeInputField = gps.inputGpsLong;
            paste.copyButton.onClick.AddListener(paste.OnCopyButtonClicked);
            paste.pasteButton.onClick.AddListener(paste.OnPasteButtonClicked);
            Button map = Labelled(side, "Open GPS in browser", Get<ExternalProgramLauncher>().OpenGpsInBrowser);
            Get<GrayOutButtons>().buttonsNeedingAnImage = new Selectable[] { gps.inputGpsLat, gps.inputGpsLong, gps.inputGpsAlt, map };
        }

        // A root object of the scene (a canvas of its own), found by its name.
        static GameObject Root(string name)
        {
            GameObject root = new GameObject(name);
            root.AddComponent<Canvas>();
            Roots.Add(root);
            return root;
        }

        // Points every scene component's field of that name at one object; the child made for it is dropped.
        static void Share(string field, GameObject target)
        {
            foreach (Component component in scene.Values)
            {
                FieldInfo info = component.GetType().GetField(field, Fields);
                if (info == null)
                {
                    continue;
                }
                GameObject made = info.GetValue(component) is Component c ? c.gameObject : info.GetValue(component) as GameObject;
                info.SetValue(component, info.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(info.FieldType));
                if (made != null && made != target && made.name == field && made.transform.parent == component.transform)
                {
                    Object.DestroyImmediate(made);
                }
            }
        }
    }
}
