// The export screen, the ADB dialog and the send-gallery dialog: they start hidden; their controls sit in them,
// the buttons call the handlers the inspector names, and the settings panel shares their input fields.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class SceneBuilder
    {
        static void WireExport()
        {
            ProjectManager project = Get<ProjectManager>();
            ADBManager adb = Get<ADBManager>();
            GallerySubmitter submitter = Get<GallerySubmitter>();
            GlobalConfig config = Get<GlobalConfig>();
            project.timelineContent = Get<LocalGallery>().timelineContent;
            Get<MenuHandler>().exportScreen = project.exportScreen;

            // The export button opens the export screen and starts the headset poll; the screen's close button ends both.
            Button open = Find("ExportButton").gameObject.AddComponent<Button>();
            open.onClick.AddListener(() => { project.exportScreen.SetActive(true); adb.SetExportWindowOpen(true); });
            Labelled(project.exportScreen, "closeButton", () => { project.exportScreen.SetActive(false); adb.SetExportWindowOpen(false); });

            // The export screen: the eight toggles, the export buttons, the headset status and the "export completed" notice.
            Transform screen = project.exportScreen.transform;
            foreach (Toggle toggle in new[] { project.deletionToggle, project.dropboxZipToggle, project.renameToggle, project.hidePrefixToggle,
                project.openFolderToggle, project.sendGalleryToggle, project.trimOriginalPrefixToggle, project.zipToggle })
            {
                toggle.transform.SetParent(screen, false);
            }
            project.exportToProjectButton.onClick.AddListener(project.ExportOrSaveProject);
            Labelled(screen.gameObject, "exportToPCButton", project.ExportProjectToPC);
            Labelled(screen.gameObject, "exportToDropboxButton", project.ExportToDropboxOrSaveProject);
            adb.vrExportButton.onClick.AddListener(project.ExportToQuestOrSaveProject);
            project.exportCsvButton.onClick.AddListener(project.csvManager.ExportCsv);
            foreach (Component part in new Component[] { project.exportToProjectButton, project.exportCsvButton, adb.vrExportButton,
                adb.connectedPointGreen.transform, adb.connectedPointRed.transform, adb.connectedDeviceText })
            {
                part.transform.SetParent(screen, false);
            }
            foreach (TMP_Dropdown icons in new[] { project.csvManager.icon1Dropdown, project.csvManager.icon2Dropdown, project.csvManager.icon3Dropdown })
            {
                icons.options.AddRange(new[] { new TMP_Dropdown.OptionData("none"), new TMP_Dropdown.OptionData("icon 1"), new TMP_Dropdown.OptionData("icon 2") });
            }
            project.exportSummaryFiles.transform.SetParent(project.exportSummaryIcon.transform, false);
            project.exportSummaryIcon.SetActive(false);
            project.exportScreen.SetActive(false);

            // The ADB dialog: the path field (restored from PlayerPrefs by the settings panel), its search button and the found/not found marks.
            Transform dialog = adb.adbDialogue.transform;
            foreach (Component part in new Component[] { adb.pathInputField, adb.adbFound.transform, adb.adbNotFound.transform })
            {
                part.transform.SetParent(dialog, false);
            }
            Labelled(dialog.gameObject, "searchButton", adb.OpenAdbSearchField);
            Labelled(dialog.gameObject, "closeButton", adb.CloseADBDialogue);
            config.adbInputPath = adb.pathInputField;
            adb.adbDialogue.SetActive(false);

            // The send-gallery dialog: its form, notices and send button; the checker on the submitter's object locks that button.
            Transform gallery = submitter.sendGalleryDialogue.transform;
            foreach (Transform part in new System.Collections.Generic.List<Transform>(submitter.GetComponentsInChildren<Transform>(true)))
            {
                if (part.parent == submitter.transform && part != gallery)
                {
                    part.SetParent(gallery, false);
                }
            }
            config.sendGalleryNameInputField = submitter.senderName;
            config.sendGalleryEmailInputField = submitter.senderEmail;
            config.sendGalleryAuthorInputField = submitter.galleryAuthor;
            SupportEmailChecker checker = submitter.gameObject.AddComponent<SupportEmailChecker>();
            checker.isGallerySubmitterEmailChecker = true;
            checker.emailButton = Labelled(gallery.gameObject, "sendButton", submitter.SendEmail);
            checker.successNotif = Part<TextMeshProUGUI>(gallery.gameObject, "sentNotice");
            checker.successNotif.text = "Thank you! Your gallery was sent.";
            foreach (GameObject notice in new[] { submitter.incompleteSubmissionMessage, submitter.dropboxFolderWarning, submitter.successMessage,
                submitter.errorMessage, submitter.acceptTermsMessage, checker.successNotif.gameObject })
            {
                notice.SetActive(false);
            }
            submitter.sendGalleryDialogue.SetActive(false);
        }
    }
}
