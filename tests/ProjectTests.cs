/*
 * Drives the scene through scripted input and menu commands to check the project workflow: the
 * menu bar and popup menu, new, save, open, close and quit, the missing-file prompt, and the
 * per-image descriptor files. Each test first writes its fixtures into Temp with the helpers at
 * the top: a small JPEG, a project file that lists image paths, and a one-second silent WAV. It
 * then passes Answer the paths in the order the file dialogs that follow use them. After running
 * commands, it inspects the timeline, the title text, PlayerPrefs, the dialog objects and the
 * files on disk. In these asserts, a title ending in "*" goes with unsaved changes.
 */
using System.IO;
using System.Linq;
using Brabefen.UI.MenuStripUI;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The File menu, projects (new, save, open, close, quit) and the per-image descriptor.
    public class ProjectTests : SceneTest
    {
        /// <summary>
        /// Each of these three properties looks up its target again on every access, so First
        /// returns whatever is first on the timeline right now. After a close and reopen, that is
        /// the rebuilt thumbnail, which the NotSame check in the descriptor round-trip relies on.
        /// </summary>
        ProjectManager Project => SceneBuilder.Get<ProjectManager>();
        Transform Timeline => Project.timelineContent.transform;
        ImageBlueCat First => Timeline.GetChild(0).GetComponent<ImageBlueCat>();

        /// <summary>
        /// Writes a 16 by 8 texture to Temp, JPEG-encoded at quality 90, and returns the full path.
        /// Calling it again with the same name overwrites the file, which one test uses to make a
        /// missing image reappear.
        /// </summary>
        string Jpeg(string name)
        {
            string path = Path.Combine(Temp, name);
            File.WriteAllBytes(path, new Texture2D(16, 8).EncodeToJPG(90));
            return path;
        }

        /// <summary>
        /// Writes name plus ".ixvatixGallery" into Temp: a header comment line, then one image path
        /// per line, each ending in a newline. For example, ProjectFile("Trip", a, b) gives three
        /// lines, and with no images the file holds only the header, as in the empty project the
        /// drop test opens.
        /// </summary>
        string ProjectFile(string name, params string[] images)
        {
            string path = Path.Combine(Temp, name + ".ixvatixGallery");
            File.WriteAllText(path, "// ixvatixGenerator Project File.\n" + string.Join("", images.Select(i => i + "\n")));
            return path;
        }

        // The descriptor that belongs to an image of a project: <dir>/<project>/<image path with / as _>.caldeVel.
        string Descriptor(string project, string image)
        {
            // Worked example: project "/t/Trip.ixvatixGallery" and image "/t/a.jpg" give
            // "/t/Trip/_t_a.jpg.caldeVel". Replacing the slashes keeps the image part from
            // starting with a separator, which would make Path.Combine drop the folder parts
            // before it.
            return Path.Combine(Path.GetDirectoryName(project), Path.GetFileNameWithoutExtension(project), image.Replace("/", "_") + ".caldeVel");
        }

        MenuStripItemUI Row(string text)
        {
            // Matches a row by its visible label: the text before the first tab, trimmed, so "New
            // project...\t\tCtrl+N" matches "New project...". Rows without itemData are skipped,
            // and Last takes the latest match when several rows carry the same label.
            return SceneBuilder.All<MenuStripItemUI>().Where(r => r.itemData != null).Last(r => r.text.text.Split('\t')[0].Trim() == text);
        }

        /// <summary>
        /// Writes a minimal PCM WAV by hand: a RIFF size of 36 plus the data size, then a 16-byte
        /// fmt chunk with format 1, one channel, 8000 samples per second, 8000 bytes per second,
        /// block align 1 and 8 bits per sample, then 8000 zero data bytes. At 8000 one-byte samples
        /// per second, 8000 bytes last one second, the length the open test checks. BinaryWriter
        /// writes each char of these ASCII tags as one byte and each int as four little-endian
        /// bytes.
        /// </summary>
        static string Wav(string path)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + 8000); w.Write("WAVEfmt ".ToCharArray());
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write("data".ToCharArray()); w.Write(8000); w.Write(new byte[8000]);
            }
            return path;
        }

        [Fact]
        public void J27_FileMenuIsBuiltFromTheMenuTextAndItsItemsReachTheMenuHandler()
        {
            // Clicking the first menu bar entry opens the File menu. In the text Show returns,
            // each row's label appears in quotes together with its tab-separated shortcut.
            Run("click MenuBarUI.content/0");

            string shown = Show("MenuBarUI.canvasTransform");
            Assert.Contains("\"New project...\t\tCtrl+N\"", shown);
            Assert.Contains("\"Exit\"", shown);
            Run("hover MenuBarUI.content/1", "frames 1");
            Assert.True(Row("Export...").itemData.isDisable);
            Assert.False(Row("Close project").itemData.isDisable);
            Assert.NotNull(Row("Open project...").icon.sprite);

            // The menu command chooses a row by its label. Afterwards the About screen is active
            // and no cloned rows remain on the canvas, so choosing a row also closes the menu.
            Run("menu About ixvatixGenerator...");

            Assert.True(SceneBuilder.Get<MenuHandler>().aboutScreen.activeSelf);
            Assert.DoesNotContain("Item(Clone)", Show("MenuBarUI.canvasTransform"));
        }

        [Fact]
        public void MenusOpenOnClickFollowTheHoverAndCloseOnASecondClick()
        {
            Run("click MenuBarUI.content/0");
            Assert.Contains("\"Open last project\"", Show("MenuBarUI.canvasTransform"));

            Run("hover MenuBarUI.content/1", "frames 1");
            string shown = Show("MenuBarUI.canvasTransform");
            Assert.DoesNotContain("\"Open last project\"", shown);
            Assert.Contains("\"Report a bug...\"", shown);

            // A second click on the bar entry whose menu is open closes it again, leaving no
            // cloned rows.
            Run("click MenuBarUI.content/1");
            Assert.DoesNotContain("Item(Clone)", Show("MenuBarUI.canvasTransform"));
        }

        [Fact]
        public void J27_RightMouseButtonShowsThePopupMenuAtThePointerAndItsRowsReachTheMenuHandler()
        {
            // Pressing and releasing the right button at (300, 200) should leave exactly one
            // active strip, placed at the pointer; Single fails if more than one strip is active.
            Run("mouse 300 200 rdown", "mouse 300 200 rup");

            MenuStripUI shown = SceneBuilder.All<MenuStripUI>().Single(m => m.gameObject.activeInHierarchy);
            Assert.Equal(new Vector3(300, 200, 0), shown.transform.position);
            // The fourth row of the popup reaches the handler, which logs the Save project...
            // choice; two frames run before the log is read.
            Run("click MenuBarUI.canvasTransform/0/Content/3", "frames 2");
            Assert.Contains("GetMenuClickInfoFile: Save project...", Output.ToString());

            // Held and moved, the menu stays where the button went down.
            Run("mouse 300 200 rdown", "mouse 600 500", "mouse 600 500 rup");
            Assert.Equal(new Vector3(300, 200, 0), SceneBuilder.All<MenuStripUI>().Single(m => m.gameObject.activeInHierarchy).transform.position);
        }

        [Fact]
        public void ClosingTheProjectIsGreyedOutWhileTheProjectHasNoFileAndExportOnceThereAreImages()
        {
            // Only the import answer is given here, so after the import the project has images but
            // no file yet. The File menu is then opened, and the hover moves on before the rows
            // are read.
            Answer(Jpeg("a.jpg"));
            Run("menu Import media...", "frames 5", "click MenuBarUI.content/0", "hover MenuBarUI.content/1", "frames 1");

            Assert.True(Row("Close project").itemData.isDisable);
            Assert.False(Row("Export...").itemData.isDisable);
        }

        [Fact]
        public void J02_SaveProjectWritesTheProjectFileTheDescriptorsAndTheLastProject()
        {
            string image = Jpeg("a.jpg");
            string project = Path.Combine(Temp, "Trip.ixvatixGallery");
            // Answer order: the image for the import dialog, then the project path for the save
            // dialog.
            Answer(image, project);

            Run("menu Import media...", "frames 5", "menu Save project...", "frames 2");

            // The header line comes first, followed by one line per image path; here there is just
            // the imported image.
            string[] lines = File.ReadAllLines(project);
            Assert.StartsWith("// ixvatixGenerator Project File. Company: Program Product: Program Version: 1.0.0", lines[0]);
            Assert.Equal(new[] { image }, lines.Skip(1));
            Assert.Contains("imageURL " + image, File.ReadAllText(Descriptor(project, image)));
            // The saved path is stored under the key that Open last project reads, and the
            // open-last button becomes usable.
            Assert.Equal(project, PlayerPrefs.GetString("lastProjectFilenameAndPath"));
            Assert.Equal("Trip.ixvatixGallery", Project.titleTextMesh.text);
            Assert.True(Project.openLastProjectButton.interactable);
        }

        [Fact]
        public void NewProjectWritesAnEmptyProjectAndSaveAsWritesTheImagesToAnotherFile()
        {
            string empty = Path.Combine(Temp, "Empty.ixvatixGallery");
            string other = Path.Combine(Temp, "Other.ixvatixGallery");
            string image = Jpeg("b.jpg");
            // Answers go in order to New project (empty), Import media (image) and Save project as
            // (other).
            Answer(empty, image, other);

            Run("menu New project...", "frames 2");
            // A new project's file holds only the header line.
            Assert.Single(File.ReadAllLines(empty));
            Assert.Equal("Empty.ixvatixGallery", Project.titleTextMesh.text);

            Run("menu Import media...", "frames 5", "menu Save project as...", "frames 2");
            Assert.Equal(image, File.ReadAllLines(other)[1]);
            Assert.True(File.Exists(Descriptor(other, image)));
            Assert.Equal("Other.ixvatixGallery", Project.titleTextMesh.text);
        }

        [Fact]
        public void SaveMenuTextFollowsTheSavingState()
        {
            // This path answers the Save project as dialog below. Before that save, the File menu
            // shows the label with an ellipsis and Ctrl+S.
            Answer(Path.Combine(Temp, "P.ixvatixGallery"));
            Run("click MenuBarUI.content/0");
            Assert.Contains("\"Save project...\t\tCtrl+S\"", Show("MenuBarUI.canvasTransform"));

            Run("menu Save project as...", "frames 2");
            // Once the project has a file, the File menu's item text holds "Save project " without
            // the ellipsis; here it is read from menuBarData rather than from built rows.
            Assert.Contains("\nSave project \t\tCtrl+S,", Project.uiStrip.menuBarData[0].itemText);
        }

        [Fact]
        public void J03_OpenProjectRebuildsTheTimelineWithDescriptorsOverSidecarsAndAudio()
        {
            string a = Jpeg("a.jpg"), b = Jpeg("b.jpg");
            string project = ProjectFile("Trip", a, b);
            Directory.CreateDirectory(Path.Combine(Temp, "Trip"));
            File.WriteAllText(Path.Combine(Temp, "b.caldeVel"), "phobia spider 1 2 30 40\n");
            File.WriteAllText(Descriptor(project, b), "copyright \"Me 2024\"\naudioBackgroundFile " + Wav(Path.Combine(Temp, "sea.wav")) + "\nphobia spider 1 2 30 40\n");
            Answer(project);

            Run("menu Open project...", "frames 10");

            Assert.Equal(2, Timeline.childCount);
            ImageBlueCat second = Timeline.GetChild(1).GetComponent<ImageBlueCat>();
            Assert.Equal("Me 2024", second.copyright);
            // The one-second clip from Wav is compared to two decimal places.
            Assert.Equal(1f, second.audioBackgroundClip.length, 2);
            Assert.Single(second.phobiaElements);
            // After opening, the first listed image is the current one, and the freshly opened
            // project counts as saved.
            Assert.Equal(a, LocalGallery.currentImageBlueCat.imageURL);
            Assert.Equal("Trip.ixvatixGallery", Project.titleTextMesh.text);
            Assert.False(Project.unsavedChangesExist);
        }

        [Fact]
        public void OpenLastProjectTwiceKeepsItsPicturesAndAnImportIntoADroppedEmptyProjectIsAChange()
        {
            string a = Jpeg("a.jpg");
            string trip = ProjectFile("Trip", a), empty = ProjectFile("Empty");
            // The path is stored directly in PlayerPrefs, so Open last project has a target
            // without a prior save.
            PlayerPrefs.SetString("lastProjectFilenameAndPath", trip);

            // Opening the same project twice leaves one thumbnail, so a reopen replaces the
            // timeline rather than appending to it.
            Run("menu Open last project", "frames 5", "menu Open last project", "frames 5");
            Assert.Equal(1, Timeline.childCount);

            // With nothing unsaved, dropping a project file opens it: the timeline empties and the
            // title shows no "*".
            Run("drop " + empty, "frames 5");
            Assert.Equal(0, Timeline.childCount);
            Assert.Equal("Empty.ixvatixGallery", Project.titleTextMesh.text);

            Answer(Jpeg("b.jpg"));
            Run("menu Import media...", "frames 5");
            // Importing into the dropped empty project counts as a change, so the title gains "*".
            Assert.Equal("Empty.ixvatixGallery*", Project.titleTextMesh.text);
        }

        [Fact]
        public void DroppedProjectWithUnsavedChangesAsksFirstThenOpens()
        {
            string trip = ProjectFile("Trip", Jpeg("a.jpg"));
            Answer(Jpeg("b.jpg"));
            // The import leaves unsaved changes, so the drop only shows the save dialog. The
            // project is then opened by calling OpenDraggedProject, after which Trip's image, not
            // b.jpg, comes first.
            Run("menu Import media...", "frames 5", "drop " + trip, "frames 1");
            Assert.True(Project.saveBeforeDragOpenOtherProjectDialogue.activeSelf);

            Run("call ProjectManager.OpenDraggedProject", "frames 5");
            Assert.Equal(Path.Combine(Temp, "a.jpg"), First.imageURL);
            Assert.Equal("Trip.ixvatixGallery", Project.titleTextMesh.text);
        }

        [Theory]
        [InlineData("Ignore", 2, "Trip.ixvatixGallery")]
        [InlineData("Ignore all", 2, "Trip.ixvatixGallery")]
        [InlineData("Remove", 1, "Trip.ixvatixGallery*")]
        [InlineData("Browse", 2, "Trip.ixvatixGallery*")]
        [InlineData("Cancel", 0, "Untitled.ixvatixGallery")]
        public void MissingFileScreenButtons(string button, int thumbnails, string title)
        {
            // The project lists the missing gone.jpg before a.jpg, so opening it shows the prompt,
            // and found.jpg is the answer Browse receives. Ignore and Ignore all keep both entries
            // and leave the project unchanged. Remove drops the missing entry (1 thumbnail) and
            // Browse swaps in found.jpg (2), both marking a change. Cancel abandons the open,
            // leaving the untitled project empty.
            string missing = Path.Combine(Temp, "gone.jpg");
            string project = ProjectFile("Trip", missing, Jpeg("a.jpg"));
            Answer(project, Jpeg("found.jpg"));
            MenuHandler handler = SceneBuilder.Get<MenuHandler>();

            Run("menu Open project...");
            Assert.True(handler.fileNotFoundScreen.activeSelf);
            // The prompt shows the full path of the missing file between "File: " and "not found",
            // each on its own line.
            Assert.Equal("File: \n" + missing + "\n not found", handler.fileNotFoundText.text);

            Run("click \"MenuHandler.fileNotFoundScreen/" + button + "\"", "frames 5");
            Assert.False(handler.fileNotFoundScreen.activeSelf);
            Assert.Equal(thumbnails, Timeline.childCount);
            Assert.Equal(title, Project.titleTextMesh.text);
        }

        [Fact]
        public void MissingFileCancelForgetsItsRemovalsAndACancelledBrowseKeepsThePrompt()
        {
            string gone = Path.Combine(Temp, "gone.jpg"), a = Jpeg("a.jpg");
            // First lists two missing files, so after Remove on the first, the prompt returns for
            // gone2.jpg, and Cancel abandons that open. Second lists gone.jpg and a.jpg. The
            // third, empty answer is what Browse receives later.
            string first = ProjectFile("First", gone, Path.Combine(Temp, "gone2.jpg")), second = ProjectFile("Second", gone, a);
            Answer(first, second, "");
            MenuHandler handler = SceneBuilder.Get<MenuHandler>();

            Run("menu Open project...", "click \"MenuHandler.fileNotFoundScreen/Remove\"", "click \"MenuHandler.fileNotFoundScreen/Cancel\"", "frames 2");
            // Recreating gone.jpg lets Second open without a prompt. Both thumbnails being present
            // shows that the Remove from the cancelled open was not carried over.
            Jpeg("gone.jpg");
            Run("menu Open project...", "frames 5");
            Assert.Equal(2, Timeline.childCount);
            Assert.Equal("Second.ixvatixGallery", Project.titleTextMesh.text);

            File.Delete(gone);
            // With gone.jpg deleted again, reopening Second prompts once more. Browse gets the
            // empty answer and the prompt stays, and Ignore then keeps the missing path as the
            // first image.
            Run("menu Close project", "menu Open last project", "click \"MenuHandler.fileNotFoundScreen/Browse\"");
            Assert.True(handler.fileNotFoundScreen.activeSelf);
            Run("click \"MenuHandler.fileNotFoundScreen/Ignore\"", "frames 5");
            Assert.Equal(gone, First.imageURL);
        }

        [Fact]
        public void SavingIntoAFolderThatCannotBeMadeKeepsTheChangesAndQuitWaits()
        {
            string image = Jpeg("a.jpg");
            // The save path lies under the JPEG file, so its folder cannot be made. The failed
            // save keeps the "*" and stores no last-project path.
            Answer(image, Path.Combine(image, "Trip.ixvatixGallery"));
            Run("menu Import media...", "frames 5", "menu Save project...", "frames 2");
            Assert.Equal("Untitled.ixvatixGallery*", Project.titleTextMesh.text);
            Assert.False(PlayerPrefs.HasKey("lastProjectFilenameAndPath"));

            // With the earlier save failed, Save in the quit dialog leaves EngineLoop.Quit false.
            Run("quit", "click ProjectManager.saveBeforeClosingDialogue/Save", "frames 2");
            Assert.False(EngineLoop.Quit);
        }

        [Fact]
        public void TheOtherSaveCommandsReplaceTheFileMarkTheProjectSavedAndKeepAFailedSaveUnsaved()
        {
            string image = Jpeg("a.jpg"), project = Path.Combine(Temp, "Trip.ixvatixGallery"), unwritable = Path.Combine(image, "Trip.ixvatixGallery");
            // The file is prefilled with 4000 "#" characters, more than a save writes here, so any
            // "#" left afterwards would show the old content was overwritten in place rather than
            // replaced.
            File.WriteAllText(project, new string('#', 4000));
            // Answers in order: the import, a save path that fails, a save path that works, and
            // the import before SaveAndCloseProject.
            Answer(image, unwritable, project, Jpeg("b.jpg"));
            Run("menu Import media...", "wait 1", "call ProjectManager.ShowSaveProjectDialog", "frames 2");
            Assert.True(Project.unsavedChangesExist);
            Run("call ProjectManager.ShowSaveProjectDialog", "frames 2");
            Assert.DoesNotContain("#", File.ReadAllText(project));
            Assert.False(Project.unsavedChangesExist);
            Assert.False(Project.saveBeforeOpenOtherProjectDialogue.activeSelf);

            // Save and close writes the images before the project is emptied.
            Run("menu Import media...", "wait 1", "call ProjectManager.SaveAndCloseProject", "frames 2");
            Assert.Equal(0, Timeline.childCount);
            Assert.Contains(Path.Combine(Temp, "b.jpg"), File.ReadAllText(project));

            // Answers in order: the import, the unwritable path for the first
            // SaveProjectOrPromptPath, the import after CloseProject, then the project path for
            // the second SaveProjectOrPromptPath.
            Answer(image, unwritable, image, project);
            Run("menu Import media...", "wait 1", "call ProjectManager.SaveProjectOrPromptPath", "frames 2");
            Assert.True(Project.unsavedChangesExist);
            Run("call ProjectManager.CloseProject", "menu Import media...", "wait 1", "call ProjectManager.SaveProjectOrPromptPath", "frames 2");
            Assert.False(Project.unsavedChangesExist);
            Assert.False(Project.saveBeforeOpenOtherProjectDialogue.activeSelf);

            // A second request while the dialog is open asks nothing, a failed save stays unsaved, and the export
            // that follows reaches its folder opener.
            string folder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Temp); // the import that follows this save makes its folder in the working folder
            // The finally block restores the working folder even when an assert fails, so later
            // tests start from the original one.
            try
            {
                // Answers: the import, then the unwritable path for the single dialog that the two
                // calls below open.
                Answer(image, unwritable);
                Run("call ProjectManager.CloseProject", "menu Import media...", "wait 1", "set ProjectManager.openFolderToggle true");
                Project.ShowOpenProjectDialog();
                Project.ShowOpenProjectDialog();
                Run("frames 2");
                // Splitting on the marker and skipping the text before its first occurrence leaves
                // one piece per occurrence. Single therefore shows that the second
                // ShowOpenProjectDialog call opened no further dialog.
                Assert.Single(Output.ToString().Split("[FileBrowser] ,\n").Skip(1));
                Assert.True(Project.unsavedChangesExist);
                Assert.Contains("Debugstring: ", Output.ToString());

                // This time the dialog gets the writable project path, so the project ends up
                // saved and no save prompt is left open.
                Answer(image, project);
                Run("call ProjectManager.CloseProject", "menu Import media...", "wait 1", "call ProjectManager.ShowOpenProjectDialog", "frames 2");
            }
            finally
            {
                Directory.SetCurrentDirectory(folder);
            }
            Assert.False(Project.unsavedChangesExist);
            Assert.False(Project.saveBeforeOpenOtherProjectDialogue.activeSelf);
        }

        [Fact]
        public void J04_CloseAndQuitAskToSaveUnsavedChanges()
        {
            // Answers: the project to open, then b.jpg to import into it.
            Answer(ProjectFile("Trip", Jpeg("a.jpg")), Jpeg("b.jpg"));
            Run("menu Open project...", "wait 1", "menu Import media...", "frames 5");
            Assert.Equal("Trip.ixvatixGallery*", Project.titleTextMesh.text);

            // With unsaved changes, Close only shows its save dialog and keeps both thumbnails.
            Run("menu Close project");
            Assert.True(Project.saveBeforeClosingProjectDialogue.activeSelf);
            Assert.Equal(2, Timeline.childCount);

            Run("quit");
            Assert.False(EngineLoop.Quit);
            Assert.True(Project.saveBeforeClosingDialogue.activeSelf);
            Run("click ProjectManager.saveBeforeClosingDialogue/Cancel");
            Assert.False(Project.saveBeforeClosingDialogue.activeSelf);

            // Don't save in the quit dialog ends the program without saving.
            Run("quit", "click \"ProjectManager.saveBeforeClosingDialogue/Don't save\"");
            Assert.True(EngineLoop.Quit);
        }

        [Fact]
        public void CloseProjectWithoutUnsavedChangesEmptiesTheProject()
        {
            string project = ProjectFile("Trip", Jpeg("a.jpg"));
            Answer(project);
            Run("menu Open project...", "frames 5", "menu Close project", "frames 1");

            Assert.Equal(0, Timeline.childCount);
            Assert.Equal("Untitled.ixvatixGallery", Project.titleTextMesh.text);
            // Closing also resets the project path to an empty string.
            Assert.Equal("", Project.projectFileNameAndPath);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SaveAndCloseOnAnUntitledProjectQuitsOnceTheDialogSaved(bool answered)
        {
            string project = Path.Combine(Temp, "Trip.ixvatixGallery");
            // With an empty answer to the save dialog, no file is written, the program keeps
            // running and the quit dialog stays open. With a path, the file is written and the
            // program quits.
            Answer(Jpeg("a.jpg"), answered ? project : "");
            Run("menu Import media...", "frames 5", "quit", "click ProjectManager.saveBeforeClosingDialogue/Save", "frames 2");

            Assert.Equal(answered, File.Exists(project));
            Assert.Equal(answered, EngineLoop.Quit);
            Assert.Equal(!answered, Project.saveBeforeClosingDialogue.activeSelf);
        }

        [Fact]
        public void J15_DescriptorKeepsEveryFieldThroughSaveAndOpen()
        {
            string image = Jpeg("a.jpg"), project = Path.Combine(Temp, "Trip.ixvatixGallery");
            Answer(image, project);
            Run("menu Import media...", "frames 5");
            // The values set below cover every descriptor field checked later, including quoted
            // multi-line text and both GPS orders. The capture second is never set and is expected
            // back as -1.
            ImageBlueCat cat = First;
            cat.imageFormat = ImageBlueCat.ImageFormat.VR_180_stereo_left_right;
            cat.imageEnvironment = ImageBlueCat.EnvironmentKind.Snow;
            cat.imageEnvironmentEffectColor = new Color(1, 0, 0);
            cat.imageResolution = new Vector2(4000, 2000);
            cat.audioBackgroundFile = Wav(Path.Combine(Temp, "sea.wav"));
            cat.scaleAudioBackgroundVolume = 0.5f;
            cat.loopAudioBackground = false;
            cat.delayAudioBackgroundPlaybackMs = 250;
            cat.audioVoiceOverFile = Wav(Path.Combine(Temp, "voice.wav"));
            cat.loopAudioVoiceOver = true;
            cat.phobiaElements.Add(new NamedRect("spider", new Rect(1, 2, 30, 40), isEnabled: true));
            cat.phobiaElements.Add(new NamedRect("snake", NamedRect.QualityLevel.high));
            cat.description = "Line one\nLine \"two\"";
            cat.copyright = "Me 2024";
            cat.showCopyright = true;
            cat.imageName = "Beach";
            cat.gpsLongLatAltitude = new Vector3(13.4f, 52.5f, 34f);
            cat.gpsLatLongAltitude = new Vector3(52.5f, 13.4f, 34f);
            cat.showGPS = false;
            cat.showTime = true;
            cat.aesPassword = "0123456789abcdef";
            cat.captureTimeYear = 2024; cat.captureTimeMonth = 5; cat.captureTimeDay = 7; cat.captureTimeHour = 14; cat.captureTimeMinute = 3;
            cat.autoSwitchToNextImageSeconds = 5;
            cat.minimumAgeRequiredToWatch = 12;
            cat.cinemaWallOffset = 1.5f;
            cat.cylinderPanoramaHorizontalDegrees = 180;
            cat.lowerMusicDuringVoiceover = true;

            // Saving, closing and reopening through the last-project key yields a new component,
            // so every value below is read back from the descriptor.
            Run("menu Save project...", "frames 2", "menu Close project", "menu Open last project", "frames 5");

            ImageBlueCat back = First;
            Assert.NotSame(cat, back);
            Assert.Equal(ImageBlueCat.ImageFormat.VR_180_stereo_left_right, back.imageFormat);
            Assert.Equal(ImageBlueCat.EnvironmentKind.Snow, back.imageEnvironment);
            Assert.Equal(new Color(1, 0, 0), back.imageEnvironmentEffectColor);
            Assert.Equal(new Vector2(4000, 2000), back.imageResolution);
            Assert.Equal((cat.audioBackgroundFile, 0.5f, false, 250), (back.audioBackgroundFile, back.scaleAudioBackgroundVolume, back.loopAudioBackground, back.delayAudioBackgroundPlaybackMs));
            Assert.Equal((cat.audioVoiceOverFile, true), (back.audioVoiceOverFile, back.loopAudioVoiceOver));
            // Each phobia entry becomes a string: with zero Bounds it shows name and quality,
            // otherwise name and the four bounds. So the spider keeps its rectangle and the snake
            // its quality.
            Assert.Equal(new[] { "spider 1 2 30 40", "snake high" }, back.phobiaElements.Select(p => p.Bounds == Rect.zero ? p.Name + " " + p.Quality : p.Name + " " + p.Bounds.x + " " + p.Bounds.y + " " + p.Bounds.width + " " + p.Bounds.height));
            Assert.Equal(("Line one\nLine \"two\"", "Me 2024", true, "Beach"), (back.description, back.copyright, back.showCopyright, back.imageName));
            Assert.Equal((new Vector3(13.4f, 52.5f, 34f), new Vector3(52.5f, 13.4f, 34f)), (back.gpsLongLatAltitude, back.gpsLatLongAltitude));
            Assert.Equal((false, true, "0123456789abcdef"), (back.showGPS, back.showTime, back.aesPassword));
            Assert.Equal((2024, 5, 7, 14, 3, -1), (back.captureTimeYear, back.captureTimeMonth, back.captureTimeDay, back.captureTimeHour, back.captureTimeMinute, back.captureTimeSecond));
            Assert.Equal((5f, 12, 1.5f, 180f, true), (back.autoSwitchToNextImageSeconds, back.minimumAgeRequiredToWatch, back.cinemaWallOffset, back.cylinderPanoramaHorizontalDegrees, back.lowerMusicDuringVoiceover));
        }

        [Fact]
        public void J15_APositionKeptOnlyAsLongitudeLatitudeIsSaved()
        {
            Answer(Jpeg("a.jpg"), Path.Combine(Temp, "Trip.ixvatixGallery"));
            Run("menu Import media...", "frames 5");
            // Only the longitude-latitude vector is set here, and it must still come back after
            // save and reopen.
            First.gpsLongLatAltitude = new Vector3(13.4f, 52.5f, 34f);

            Run("menu Save project...", "frames 2", "menu Close project", "menu Open last project", "frames 5");
            Assert.Equal(new Vector3(13.4f, 52.5f, 34f), First.gpsLongLatAltitude);
        }

        [Fact]
        public void ExportModeDescriptorHasAHeaderRelativeAudioAndNoImagePaths()
        {
            // This test and the ones after it build an ImageBlueCat directly on a new GameObject,
            // outside any project.
            ImageBlueCat cat = new GameObject("image").AddComponent<ImageBlueCat>();
            cat.imageURL = "/photos/a.jpg";
            cat.imageName = "Beach";
            cat.audioBackgroundFile = "/music/sea.wav";
            cat.audioVoiceOverFile = "/music/voice.wav";
            cat.trimFilenameStart = true;
            string path = Path.Combine(Temp, "a.caldeVel");

            // Passing true writes the export form: a header line, no image path or name, and
            // relative audio paths. On reading, "/music/sea.wav" comes back as
            // "backgroundAudio/sea.wav", and the voice-over comes back under "voiceOver/".
            cat.Save(path, true);

            string text = File.ReadAllText(path);
            Assert.StartsWith("// File generated with ixvatixGenerator, version 1.0.0", text);
            Assert.DoesNotContain("/photos/a.jpg", text);
            Assert.DoesNotContain("Beach", text);
            ImageBlueCat back = new GameObject("back").AddComponent<ImageBlueCat>();
            back.LoadFromFile(path);
            Assert.Equal(("backgroundAudio/sea.wav", "voiceOver/voice.wav", true), (back.audioBackgroundFile, back.audioVoiceOverFile, back.trimFilenameStart));
        }

        [Fact]
        public void SettingsFileKeepsTheImagePathAndFractionalVolumes()
        {
            ImageBlueCat cat = new GameObject("image").AddComponent<ImageBlueCat>();
            cat.imageURL = "/photos/F4.jpg";
            cat.audioBackgroundFile = "/music/sea.wav";
            cat.scaleAudioBackgroundVolume = 0.75f;
            cat.audioVoiceOverFile = "/music/voice.wav";
            cat.scaleAudioVoiceOverVolume = 0.25f;
            string path = Path.Combine(Temp, "a.json");

            // The settings file keeps the full image path and writes volumes as quoted decimal
            // strings, so 0.75 becomes "0.75".
            cat.SaveSettingsToFile(path);

            string text = File.ReadAllText(path);
            Assert.Contains("\"imageURL\": \"/photos/F4.jpg\"", text);
            Assert.Contains("\"scaleAudioBackgroundVolume\": \"0.75\"", text);
            Assert.Contains("\"scaleAudioVoiceOverVolume\": \"0.25\"", text);
        }

        [Theory]
        [InlineData("description \"no closing quote")]
        [InlineData("copyright \"no closing quote")]
        [InlineData("imageName \"no closing quote")]
        public void OneQuoteOnATextLineSkipsOnlyThatLine(string line)
        {
            ImageBlueCat cat = new GameObject("image").AddComponent<ImageBlueCat>();

            cat.fillInformationFromBlueCatFile(line + "\nminimumAgeRequiredToWatch 16\n", "");

            Assert.Equal(16, cat.minimumAgeRequiredToWatch);
            Assert.True(string.IsNullOrEmpty(cat.description + cat.copyright + cat.imageName));
        }
    }
}
