// J20-J22, J24-J26: audio, settings, version check, debug panel, window and the small UI helpers, driven through the
// console's commands on WAVs, a JPEG and a version page made here.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MiscTests : SceneTest
    {
        /// <summary>
        /// Fields are declared in the same order as the Win32 RECT layout (left, top, right,
        /// bottom), so GetWindowRect can fill the struct directly through the out parameter.
        /// </summary>
        struct WindowRect { public int Left, Top, Right, Bottom; }

        [DllImport("user32.dll")]
        static extern bool GetWindowRect(IntPtr window, out WindowRect rect);

        /// <summary>
        /// Formats the window rectangle as "left,top widthxheight", taking width and height from
        /// the edge differences. For example, edges 0, 0, 1600 and 900 give "0,0 1600x900", which
        /// is the form the window tests compare against.
        /// </summary>
        static string Window()
        {
            GetWindowRect((IntPtr)1, out WindowRect r);
            return r.Left + "," + r.Top + " " + (r.Right - r.Left) + "x" + (r.Bottom - r.Top);
        }

        /// <summary>
        /// Writes a mono 8-bit PCM WAV at 8000 samples per second, so one sample is one byte and n
        /// bytes last exactly the requested time. For 3 seconds, n is 24000, the RIFF size is 24036
        /// and the loaded clip reports a length of 3.
        /// </summary>
        string Wav(string name, float seconds)
        {
            int n = (int)(seconds * 8000);
            string path = Path.Combine(Temp, name);
            using BinaryWriter w = new BinaryWriter(File.Create(path));
            // The RIFF size counts everything after its own field: 4 bytes of "WAVE", 24 bytes of
            // the fmt chunk and 8 bytes of data header make 36, plus the n sample bytes.
            w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + n); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            // The fmt chunk holds, in order: chunk size 16, format 1 (PCM), 1 channel, sample rate
            // 8000, byte rate 8000, block align 1 and 8 bits per sample. The byte rate must equal
            // rate times block align for the length to come out right.
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
            // The samples are all zero bytes. Only the count matters here, because the tests check
            // lengths and play state rather than sound.
            w.Write(Encoding.ASCII.GetBytes("data")); w.Write(n); w.Write(new byte[n]);
            return path;
        }

        // Imports a JPEG through the media dialog and selects it on the timeline.
        void ImportAndSelectImage()
        {
            // A 16x8 texture encoded at quality 90 gives a small but real JPEG, so the media
            // import has an actual picture to decode.
            string jpeg = Path.Combine(Temp, "photo.jpg");
            File.WriteAllBytes(jpeg, new Texture2D(16, 8).EncodeToJPG(90));
            // Answer is called before each command that opens a file dialog, with the path that
            // dialog should return.
            Answer(jpeg);
            // The 30 frames let the import put the thumbnail on the timeline before the first
            // timeline child is clicked to make it the current image.
            Run("call FileDialogAsync.OpenFiles", "frames 30", "click LocalGallery.timelineContent/0");
        }

        [Fact]
        public void J20_AudioPlaysTheChosenWavWithItsLengthSeeksAndClears()
        {
            // Audio is attached to the current image, so one is imported and selected first.
            ImportAndSelectImage();
            string music = Wav("music.wav", 3);
            Answer(music);
            // After the one-second wait the elapsed text should read 00:01 against a total of
            // 00:03, and the play button should have turned into a stop button.
            Run("call AudioFileBrowser.OpenBackgroundAudioFile", "frames 3", "click AudioPlaybackManager.backgroundPlayButton", "wait 1");

            Assert.Equal(3f, LocalGallery.currentImageBlueCat.audioBackgroundClip.length, 2);
            string playing = Show("AudioPlaybackManager");
            Assert.Contains("[input: \"" + music + "\"]", playing);
            Assert.Contains("backgroundElapsedText \"00:01\"", playing);
            Assert.Contains("backgroundTotalLengthText \"00:03\"", playing);
            Assert.Contains("backgroundStopButton", playing);

            // Setting the timeline slider to 2 seeks the background source. Setting the volume
            // slider to 0.5 should show as "50%".
            Run("set AudioPlaybackManager.backgroundTimelineSlider 2", "set AudioPlaybackManager.backgroundVolumeSlider 0.5", "frames 1");
            GlobalAudioSource sources = SceneBuilder.Get<GlobalAudioSource>();
            // A small window above 2 seconds allows for the frame that runs after the seek.
            Assert.InRange(sources.backgroundAudio.time, 2f, 2.1f);
            Assert.Equal(0.5f, sources.backgroundAudio.volume);
            Assert.Contains("backgroundVolumePercentage \"50%\"", Show("AudioPlaybackManager"));

            // From the 2-second mark, 1.5 more seconds passes the 3-second end of the clip, so
            // playback has stopped and the play button is back.
            Run("wait 1.5");
            Assert.False(sources.backgroundAudio.isPlaying);
            Assert.Contains("backgroundPlayButton", Show("AudioPlaybackManager"));

            Run("call AudioPlaybackManager.ClearBackgroundAudio");
            // Clearing resets both the stored path, to an empty string, and the loaded clip.
            Assert.Equal("", LocalGallery.currentImageBlueCat.audioBackgroundFile);
            Assert.Null(LocalGallery.currentImageBlueCat.audioBackgroundClip);
        }

        [Fact]
        public void VoiceOverPlaysInItsOwnSourceAndStops()
        {
            ImportAndSelectImage();
            Answer(Wav("voice.wav", 2));
            Run("call AudioFileBrowser.OpenVoiceOverAudioFile", "frames 3", "click AudioPlaybackManager.voiceoverPlayButton", "frames 10");

            GlobalAudioSource sources = SceneBuilder.Get<GlobalAudioSource>();
            Assert.True(sources.voiceoverAudio.isPlaying);
            // The background source stays without a clip, which shows the voice-over went to its
            // own source.
            Assert.Null(sources.backgroundAudio.clip);
            Run("click AudioPlaybackManager.voiceoverStopButton");
            Assert.False(sources.voiceoverAudio.isPlaying);
            Assert.Contains("voiceoverTotalLengthText \"00:02\"", Show("AudioPlaybackManager"));
        }

        [Fact]
        public void AudioNeedsASelectedImageAndIgnoresPicturesWithoutTakingTheNextPick()
        {
            // With no image selected yet, the pick is refused and only a log message is written.
            Answer(Wav("music.wav", 1));
            Run("call AudioFileBrowser.OpenBackgroundAudioFile", "frames 2");
            Assert.Contains("Background Audio cannot be loaded unless image selected", Output.ToString());

            ImportAndSelectImage();
            // The JPEG is offered as background audio. It must not become a clip or start
            // playback.
            Answer(Path.Combine(Temp, "photo.jpg"));
            Run("call AudioFileBrowser.OpenBackgroundAudioFile", "frames 2", "click AudioPlaybackManager.backgroundPlayButton");
            Assert.Null(LocalGallery.currentImageBlueCat.audioBackgroundClip);
            Assert.False(SceneBuilder.Get<GlobalAudioSource>().backgroundAudio.isPlaying);

            // Picking a WAV for the voice-over next proves it lands in the voice-over slot and is
            // not left in the background slot by the earlier rejected pick.
            string voice = Wav("voice.wav", 1);
            Answer(voice);
            Run("call AudioFileBrowser.OpenVoiceOverAudioFile", "frames 3");

            Assert.Equal(voice, LocalGallery.currentImageBlueCat.audioVoiceOverFile);
            Assert.NotEqual(voice, LocalGallery.currentImageBlueCat.audioBackgroundFile);
        }

        [Fact]
        public void AnAudioFileThatFailedToLoadLoadsWhenPickedAgain()
        {
            ImportAndSelectImage();
            string music = Path.Combine(Temp, "music.wav");
            // Ten zero bytes are not a readable WAV, so the load fails and no clip is set.
            File.WriteAllBytes(music, new byte[10]);
            Answer(music);
            Run("call AudioFileBrowser.OpenBackgroundAudioFile", "frames 3");
            Assert.Null(LocalGallery.currentImageBlueCat.audioBackgroundClip);

            // The same path now holds a valid 3-second WAV. Picking it again must load it, so a
            // failed load is not remembered for that path.
            Answer(Wav("music.wav", 3));
            Run("call AudioFileBrowser.OpenBackgroundAudioFile", "frames 3");
            Assert.Equal(3f, LocalGallery.currentImageBlueCat.audioBackgroundClip.length, 2);
        }

        [Fact]
        public void SoundLoaderLoadsResourcePathsThroughResourcesAndReportsMissingOnes()
        {
            ImportAndSelectImage();
            SoundLoader loader = SceneBuilder.Get<SoundLoader>();
            ImageBlueCat image = LocalGallery.currentImageBlueCat;
            // The last argument chooses the slot. Judging by the asserts below, false fills the
            // voice-over clip and true fills the background clip.
            loader.StartCoroutine(loader.loadClip("Assets/Resources/Sounds/silence.wav", image, false));
            loader.StartCoroutine(loader.loadClip("Assets/Resources/Sounds/missing.wav", image, true));
            Run("frames 2");

            Assert.Equal(1f, image.audioVoiceOverClip.length, 2);
            Assert.Null(image.audioBackgroundClip);
            // The logged name has the "Assets/Resources/" prefix and the ".wav" extension removed,
            // which is the form a Resources lookup uses.
            Assert.Contains("Resource loading Sounds/missing FAILED", Output.ToString());

            // A resource named without an extension loads too.
            loader.StartCoroutine(loader.loadClip("Assets/Resources/Sounds/silence", image, true));
            Run("frames 2");
            Assert.Equal(1f, image.audioBackgroundClip.length, 2);
        }

        [Fact]
        public void J21_SettingsAreRestoredAtTheNextStart()
        {
            // Name, email and the three project toggles are changed, then "quit" ends the run so
            // the settings are saved before the restart.
            Run("set GlobalConfig.nameInputField Ada Lovelace", "set GlobalConfig.emailInputField ada@example.org", "frames 1",
                "set ProjectManager.deletionToggle false", "set ProjectManager.zipToggle true", "set ProjectManager.renameToggle false", "quit");
            Host.Start();

            // After the restart the name comes back in its own field and also fills the gallery
            // author field. The saved email fills the send-gallery email field.
            Assert.Contains("[input: \"Ada Lovelace\"]", Show("GlobalConfig.nameInputField"));
            Assert.Contains("[input: \"ada@example.org\"]", Show("GlobalConfig.sendGalleryEmailInputField"));
            Assert.Contains("[input: \"Ada Lovelace\"]", Show("GlobalConfig.sendGalleryAuthorInputField"));
            Assert.Contains("[toggle off]", Show("ProjectManager.deletionToggle"));
            Assert.Contains("[toggle on]", Show("ProjectManager.zipToggle"));
            Assert.Contains("[toggle off]", Show("ProjectManager.renameToggle"));
        }

        [Fact]
        public void SavedAuthorWinsOverTheNameAndTheAdbPathIsRestored()
        {
            // The preferences are written before startup so they are read on load. A saved author
            // is expected to take priority over the saved name for the author field.
            PlayerPrefs.SetString("name", "Ada");
            PlayerPrefs.SetString("author", "Studio A");
            PlayerPrefs.SetString("adbPath", "/opt/adb");
            Host.Start();

            Assert.Contains("[input: \"Studio A\"]", Show("GlobalConfig.sendGalleryAuthorInputField"));
            Assert.Contains("[input: \"/opt/adb\"]", Show("GlobalConfig.adbInputPath"));
        }

        // Serves the version page on loopback and starts the program with the code's fixed URL pointed at it.
        void StartWithVersionPage(string page)
        {
            // Binding to port 0 makes the system choose a free port. The probe is stopped again so
            // that HttpListener can bind that same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // A null page starts no server, so the version request meets a closed port and fails.
            if (page != null)
            {
                HttpListener server = new HttpListener();
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                // The server answers a single request with the page body and then stops, which is
                // all one version check needs.
                Task.Run(() =>
                {
                    HttpListenerContext context = server.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(page);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                    server.Stop();
                });
            }
            // Must be set before Host.Start so that the check at startup reads the mapping.
            Environment.SetEnvironmentVariable("PROGRAM_URL_MAP", "https://updates.example=http://127.0.0.1:" + port);
            try
            {
                Host.Start();
                // Polls for at most 100 rounds of 0.05 seconds of engine time plus 10 ms of real
                // sleep, so the background HTTP reply has time to arrive. It stops early once a
                // "new version" message is logged or the checker has disabled itself.
                for (int i = 0; i < 100 && !Output.ToString().Contains("new version") && SceneBuilder.Get<VersionChecker>().enabled; i++)
                {
                    Run("wait 0.05");
                    System.Threading.Thread.Sleep(10);
                }
            }
            finally
            {
                // Cleared in finally so a failed start cannot leave the mapping in place for later
                // tests.
                Environment.SetEnvironmentVariable("PROGRAM_URL_MAP", null);
            }
        }

        [Fact]
        public void J22_NewerVersionShowsThePopUpForTenSeconds()
        {
            // 1.2.0 is newer than the program's 1.0.0, so the pop-up must show both versions.
            StartWithVersionPage("<p>Download ixvatixGenerator 1.2.0 for Microsoft Windows</p>");

            Assert.Contains("There is a new version 1.2.0 of ixvatixGenerator available. Your version is: 1.0.0", Show("VersionChecker.newVersionPopUp"));
            // After ten seconds the pop-up is hidden again.
            Run("wait 10");
            Assert.Contains("(hidden)", Show("VersionChecker.newVersionPopUp"));
        }

        [Theory]
        [InlineData("1.0.0")]
        [InlineData("0.9.9")]
        [InlineData("1.0")]
        public void EqualOrOlderVersionShowsNoPopUp(string version)
        {
            // Both an equal version and an older one, including the two-part "1.0" compared
            // against 1.0.0, must end with the checker disabled and no pop-up.
            StartWithVersionPage("Download ixvatixGenerator " + version + " for Microsoft Windows");

            Assert.False(SceneBuilder.Get<VersionChecker>().enabled);
            Assert.Contains("(hidden)", Show("VersionChecker.newVersionPopUp"));
        }

        [Fact]
        public void FailedVersionRequestIsLogged()
        {
            StartWithVersionPage(null);
            // Only the error line is awaited here, for at most 50 rounds, because the failed
            // request is logged separately from the startup polling.
            for (int i = 0; i < 50 && !Output.ToString().Contains("Cannot connect to destination host"); i++)
            {
                Run("wait 0.05");
                System.Threading.Thread.Sleep(10);
            }

            Assert.Contains("Cannot connect to destination host", Output.ToString());
            Assert.Contains("(hidden)", Show("VersionChecker.newVersionPopUp"));
        }

        [Fact]
        public void J24_TapsWithThePhraseOpenTheDebugPanelAndAnEmptyCheckClosesIt()
        {
            // After the phrase is typed, three taps on the logo are not enough to open the panel.
            Run("set SRDebugManager.inputFieldName ImmerVR", "click SRDebugManager/Logo", "click SRDebugManager/Logo", "click SRDebugManager/Logo");
            Assert.DoesNotContain("debug panel opened", Output.ToString());

            // The fourth tap opens the panel.
            Run("click SRDebugManager/Logo");
            Assert.Contains("SRDebugger: debug panel opened", Output.ToString());
            Run("call SRDebugManager.CheckEmptyInput");
            Assert.Contains("SRDebugger: debug panel closed", Output.ToString());
        }

        [Fact]
        public void DebugLogShowsTheLastLinesSplitsLongOnesAndAddsTheStackTrace()
        {
            // Thirty numbered lines go in, more than the panel keeps, so the oldest ones are
            // expected to drop out.
            for (int i = 0; i < 30; i++)
            {
                Debug.Log("line " + i);
            }
            // A 400-character line must come back broken, with a piece of 276 characters ending in
            // a line break.
            Debug.Log(new string('x', 400));
            // A message with a newline is shown on one line, with the break turned into a space.
            Debug.Log("first line\nsecond line");
            try
            {
                // The exception is really thrown so that it carries a stack trace naming this test
                // method.
                throw new InvalidOperationException("broken");
            }
            catch (InvalidOperationException e)
            {
                Debug.LogException(e);
            }
            Run("frames 2");

            string shown = Show("DebugLogToScreen");
            Assert.DoesNotContain("line 2\n", shown.Replace("\r", ""));
            Assert.Contains("line 29", shown);
            Assert.Contains(new string('x', 276) + "\n", shown);
            Assert.Contains("[Log] : first line second line", shown);
            Assert.Contains("[Exception] : System.InvalidOperationException: broken", shown);
            Assert.Contains("at Tests.MiscTests.DebugLogShowsTheLastLinesSplitsLongOnesAndAddsTheStackTrace", shown);
        }

        [Fact]
        public void J25_WindowButtonsMoveTheWindowThroughUser32()
        {
            // Reset size puts the window at 0,0 with 1600x900. Maximise gives 1920x1080, and
            // pressing Maximise again restores the window before Minimise.
            Run("click \"WindowScript/Reset size\"");
            Assert.Equal("0,0 1600x900", Window());
            Run("click WindowScript/Maximise");
            Assert.Equal("0,0 1920x1080", Window());
            Run("click WindowScript/Maximise", "click WindowScript/Minimise");
            // A minimised window reports the position -32000,-32000 and a size of 160x28. The
            // WindowsManager Minimise button must give the same result.
            Assert.Equal("-32000,-32000 160x28", Window());
            Run("click WindowScript/Maximise", "click WindowScript/Maximise", "click WindowsManager/Minimise");
            Assert.Equal("-32000,-32000 160x28", Window());

            // Dragging the bordered, restored window leaves its rectangle at 0,0 with 1600x900.
            Run("click WindowScript/Maximise", "click WindowScript/Maximise", "drag WindowScript 40 -30");
            Assert.Equal("0,0 1600x900", Window());
            // Removing the border clears the style flag and changes the reported size to
            // 1904x1064. After that, dragging does move the window, as the left edge shows.
            Run("click \"WindowScript/No border\"");
            Assert.False(WindowHelper.StyleEnabled);
            Assert.Equal("0,0 1904x1064", Window());
            Run("drag WindowScript 40 -30");
            Assert.StartsWith("100,", Window());
            Run("click WindowScript/Border");
            Assert.True(WindowHelper.StyleEnabled);
        }

        [Fact]
        public void WindowProcedureKeepsTheWindowAtLeastTheGallerySizeUntilQuit()
        {
            // The default size is set below the minimum, so Reset size is raised to 1280x720 while
            // the program runs.
            SceneBuilder.Get<WindowScript>().defaultWindowSize = new Vector2Int(800, 600);
            Run("click \"WindowScript/Reset size\"");
            Assert.Equal("0,0 1280x720", Window());

            // After Close, the same reset gives 800x600, so the minimum no longer applies.
            Run("click WindowScript/Close");
            SceneBuilder.Get<WindowScript>().ResetWindowSize();
            Assert.Equal("0,0 800x600", Window());
        }

        [Fact]
        public void WindowsManagerKeepsTheMinimumSizeAndTogglesFullScreen()
        {
            // A resolution below the minimum is raised to 1280x720 after one frame.
            Screen.SetResolution(1000, 600, false);
            Run("frames 1");
            Assert.Equal((1280, 720), (Screen.width, Screen.height));

            Run("click \"WindowsManager/Full screen\"", "frames 2");
            Assert.True(Screen.fullScreen);
            Run("click \"WindowsManager/Full screen\"");
            Assert.False(Screen.fullScreen);
            // Leaving full screen keeps the window at the minimum size.
            Assert.Equal((1280, 720), (Screen.width, Screen.height));
            Run("click WindowsManager/Quit");
            Assert.True(EngineLoop.Quit);
        }

        [Fact]
        public void J26_InputFieldNavigationTabsOverInteractableFieldsClearsAndMarksUnsaved()
        {
            ImportAndSelectImage();
            InputFieldNavigation form = SceneBuilder.Get<InputFieldNavigation>();
            // Field 1 is made non-interactable so Tab must skip it, going from 0 to 2, and
            // Shift+Tab must go back from 2 to 0.
            form.inputFields[1].interactable = false;
            // The flag is cleared first so that the edit below is what sets it.
            SceneBuilder.Get<ProjectManager>().unsavedChangesExist = false;
            Run("key Tab");
            Assert.Same(form.inputFields[0].gameObject, EventSystem.current.currentSelectedGameObject);
            Run("key Tab");
            Assert.Same(form.inputFields[2].gameObject, EventSystem.current.currentSelectedGameObject);
            Run("key Tab LeftShift");
            Assert.Same(form.inputFields[0].gameObject, EventSystem.current.currentSelectedGameObject);

            Run("set InputFieldNavigation/inputFields0 hello");
            Assert.True(SceneBuilder.Get<ProjectManager>().unsavedChangesExist);
            form.clearAllEntries();
            Assert.Equal("", form.inputFields[0].text);
        }

        [Theory]
        [InlineData("my<file>:name?.txt", "myfilename.txt")]
        [InlineData("a/b\\c|d*e\"f", "abcdef")]
        public void J26_FileNameValidatorRefusesCharactersNotAllowedInFileNames(string typed, string kept)
        {
            Run("set \"InputFieldNavigation/File name\" " + typed);
            Assert.Equal(kept, SceneBuilder.Find("SetupInputFieldValidator").GetComponent<TMP_InputField>().text);
        }

        [Theory]
        [InlineData("200", "180")]
        [InlineData("-5", "0")]
        [InlineData("90.5", "90.5")]
        public void J26_InputFieldCorrectorClampsToMinAndMax(string typed, string corrected)
        {
            // Values are clamped to the field's range: 200 becomes 180, -5 becomes 0, and 90.5 is
            // in range so it stays.
            Run("set InputFieldNavigation/Degrees " + typed);
            Assert.Equal(corrected, SceneBuilder.Find("InputFieldCorrector").GetComponent<TMP_InputField>().text);
        }

        [Fact]
        public void J26_PasswordToggleShowsAndHidesThePassword()
        {
            PasswordToggle toggle = (PasswordToggle)SceneBuilder.Find("PasswordToggle");
            // Clicking hideButton switches the field to Standard content, so the text is readable.
            // Clicking showButton switches it back to Password.
            Run("set PasswordToggle.inputField secret", "click PasswordToggle.hideButton");
            Assert.Equal(TMP_InputField.ContentType.Standard, toggle.inputField.contentType);
            Assert.Contains("\"secret\"", Show("PasswordToggle.inputField"));
            Run("click PasswordToggle.showButton");
            Assert.Equal(TMP_InputField.ContentType.Password, toggle.inputField.contentType);
            Assert.DoesNotContain("Text \"secret\"", Show("PasswordToggle.inputField"));
        }

        [Fact]
        public void J26_ShowSliderValueShowsTheValueWithOneDecimal()
        {
            // 0.46 is shown rounded to one decimal as "0.5".
            Run("set InputFieldNavigation/sliders0 0.46");
            Assert.Contains("Value \"0.5\"", Show("InputFieldNavigation/sliders0"));
        }

        [Fact]
        public void J26_StartRotationLineShowsDegreesAndTheMarkerWhileHovered()
        {
            // A value of 90 is shown as "90.00°", and the marker moves to an x of about 319,
            // within one decimal place.
            Run("set StartRotationLine 90", "frames 1");
            Assert.Contains("degreesText \"90.00°\"", Show("StartRotationLine"));
            Assert.Equal(319f, SceneBuilder.Get<StartRotationLine>().lineMarker.transform.localPosition.x, 1);
            Run("leave StartRotationLine");
            Assert.Contains("lineMarker (hidden)", Show("StartRotationLine.lineMarker"));
            Run("hover StartRotationLine");
            Assert.DoesNotContain("(hidden)", Show("StartRotationLine.lineMarker"));
        }

        [Fact]
        public void J26_InfoHoverButtonShowsItsPanelAfterTheDelay()
        {
            // After 0.5 seconds of hovering the panel is still hidden. After 1.1 seconds it shows
            // its text, so the delay falls between those two times.
            Run("hover InfoHoverButtons", "wait 0.5");
            Assert.Contains("hoverPanel (hidden)", Show("InfoHoverButtons.hoverPanel"));
            Run("wait 0.6");
            Assert.Contains("hoverPanel \"Fill in the gallery's details\"", Show("InfoHoverButtons"));
            Run("leave InfoHoverButtons");
            Assert.Contains("hoverPanel (hidden)", Show("InfoHoverButtons.hoverPanel"));
        }

        [Fact]
        public void J26_ExpandableMenuClosesOnAClickOutside()
        {
            Run("click ExpandableMenu");
            Assert.True(SceneBuilder.Get<ExpandableMenu>().isFileMenuOpen);
            // A press and release at 1500,900 is outside the menu, so it closes the menu, hides
            // its panel and removes the click listener from the main camera.
            Run("mouse 1500 900 down", "mouse 1500 900 up", "frames 1");
            Assert.False(SceneBuilder.Get<ExpandableMenu>().isFileMenuOpen);
            Assert.Contains("fileMenuPanel (hidden)", Show("ExpandableMenu.fileMenuPanel"));
            Assert.Null(Camera.main.GetComponent<GlobalClickListener>());
        }

        [Fact]
        public void J26_ResetButtonSelectionClearsTheSelectionNextFrame()
        {
            // After Done is clicked, nothing is left selected.
            Run("click InputFieldNavigation/Done");
            Assert.Null(EventSystem.current.currentSelectedGameObject);
        }

        [Fact]
        public void J26_RightSideToggleButtonsCollapseAndExpandTheSection()
        {
            // The section starts collapsed, and one click expands it.
            Assert.Contains("content (hidden)", Show("RightSideToggleButtons.content"));
            Run("click RightSideToggleButtons");
            Assert.DoesNotContain("(hidden)", Show("RightSideToggleButtons.content"));
        }

        [Fact]
        public void J26_GalleryPropertiesThumbnailRowsGrowAndShrink()
        {
            // Two plus clicks reach the largest row count and disable plus, with a preferred
            // height of 120.
            Run("click GalleryPropertiesThumbnailManager.buttonPlus", "click GalleryPropertiesThumbnailManager.buttonPlus");
            Assert.Contains("buttonPlus [button, disabled]", Show("GalleryPropertiesThumbnailManager"));
            Assert.Equal(120f, SceneBuilder.Get<GalleryPropertiesThumbnailManager>().GetComponentInChildren<LayoutElement>().preferredHeight);
            // Two minus clicks from there reach the smallest count, disable minus and hide Input2.
            // The height drops by 80, to 40.
            Run("click GalleryPropertiesThumbnailManager.buttonMinus", "click GalleryPropertiesThumbnailManager.buttonMinus");
            Assert.Contains("buttonMinus [button, disabled]", Show("GalleryPropertiesThumbnailManager"));
            Assert.Contains("Input2 (hidden)", Show("GalleryPropertiesThumbnailManager.Input2"));
            Assert.Equal(40f, SceneBuilder.Get<GalleryPropertiesThumbnailManager>().GetComponentInChildren<LayoutElement>().preferredHeight);
        }

        [Fact]
        public void J26_SliderArrowButtonsStepTheTimelineScrollbarWithinItsEnds()
        {
            // Right from 0.95 would pass the end, so the value stops at 1. Left from 1 gives 0.9,
            // a step of 0.1.
            Run("set ScrollableListController.slider 0.95", "click \"ScrollableListController/Right arrow\"");
            Assert.Contains("[scrollbar 1]", Show("ScrollableListController.slider"));
            Run("click \"ScrollableListController/Left arrow\"");
            Assert.Contains("[scrollbar 0.9]", Show("ScrollableListController.slider"));
        }

        [Fact]
        public void J26_ScrollableListControllerScrollsOnlyWhileThumbnailsAreDragged()
        {
            ScrollableListController list = SceneBuilder.Get<ScrollableListController>();
            // MoveRight alone does not move the slider while no thumbnails are being dragged.
            Run("set ScrollableListController.slider 0.5", "call ScrollableListController.MoveRight", "frames 5");
            Assert.Equal(0.5f, list.slider.value);
            // draggingThumbnails is static, so it is reset in finally to keep it from affecting
            // other tests.
            ImageSelector.draggingThumbnails = true;
            try
            {
                Run("frames 5");
                Assert.True(list.slider.value > 0.5f);
                // After StopMoving, the value must stay where it stopped even though dragging is
                // still set.
                Run("call ScrollableListController.StopMoving");
                float stopped = list.slider.value;
                Run("frames 5");
                Assert.Equal(stopped, list.slider.value);
            }
            finally
            {
                ImageSelector.draggingThumbnails = false;
            }
        }

        [Fact]
        public void J26_ScrollRectTogglerTurnsTheScrollViewOffAndOn()
        {
            Run("call ScrollRectToggler.TurnOffScrollRect");
            Assert.False(SceneBuilder.Find("ScrollRectToggler").GetComponent<ScrollRect>().enabled);
            // While dragging, TurnOnScrollRect is ignored. It only takes effect after EndDragging.
            Run("call ScrollRectToggler.BeginDragging", "call ScrollRectToggler.TurnOnScrollRect");
            Assert.False(SceneBuilder.Find("ScrollRectToggler").GetComponent<ScrollRect>().enabled);
            Run("call ScrollRectToggler.EndDragging", "call ScrollRectToggler.TurnOnScrollRect");
            Assert.True(SceneBuilder.Find("ScrollRectToggler").GetComponent<ScrollRect>().enabled);
        }

        [Fact]
        public void J26_ScrollbarControllerDisablesThumbnailTriggersWhileTheWheelTurns()
        {
            ImportAndSelectImage();
            // A trigger is added to the first thumbnail so its enabled state can be watched while
            // the wheel turns.
            EventTrigger trigger = SceneBuilder.Get<LocalGallery>().timelineContent.transform.GetChild(0).gameObject.AddComponent<EventTrigger>();
            // A non-zero scroll disables the trigger for that frame, and a zero scroll enables it
            // again on the next frame.
            Input.SetScroll(new Vector2(0, 1));
            Run("frames 1");
            Assert.False(trigger.enabled);
            Input.SetScroll(Vector2.zero);
            Run("frames 1");
            Assert.True(trigger.enabled);
        }

        [Fact]
        public void J26_AutoScrollScrollsAfterItsDelayAndPausesWhileDragged()
        {
            Scrollbar bar = SceneBuilder.Get<AutoScroll>().autoScrollRect.horizontalScrollbar;
            // After 3.5 seconds the scrollbar should have moved into the middle of its range,
            // between 0.4 and 0.7.
            Run("wait 3.5");
            Assert.InRange(bar.value, 0.4f, 0.7f);
            // A drag pauses auto-scrolling, so the value must not change over the next two
            // seconds.
            Run("drag AutoScroll 10 0");
            float paused = bar.value;
            Run("wait 2");
            Assert.Equal(paused, bar.value);
        }

        [Fact]
        public void J26_RectangleSelectionDrawsTheDraggedRectangle()
        {
            // The rectangle tool is turned on, and dragging creates a clone of the rectangle
            // prefab sized by the drag.
            Run("set \"RectangleSelectionManager/Rectangle tool\" true", "drag RectangleSelectionManager.mainImage 40 20");
            RectangleSelectionManager manager = SceneBuilder.Get<RectangleSelectionManager>();
            RectTransform drawn = (RectTransform)manager.transform.Find("rectanglePrefab(Clone)");
            Assert.True(drawn.gameObject.activeSelf);
            Assert.Equal(new Vector2(40, 20), drawn.sizeDelta);
            // A drag in the negative direction still gives a positive size: -30,-10 becomes 30 by
            // 10.
            Run("drag RectangleSelectionManager.mainImage -30 -10");
            Assert.Equal(new Vector2(30, 10), drawn.sizeDelta);
        }

        [Fact]
        public void J26_IdleDetectionThrottlesFramesAfterTenSecondsWithoutInput()
        {
            // After 10.1 seconds without input, four frames must take at least 450 ms of real
            // time.
            Run("wait 10.1");
            DateTime start = DateTime.UtcNow;
            Run("frames 4");
            Assert.True(DateTime.UtcNow - start >= TimeSpan.FromMilliseconds(450));
            // Moving the mouse ends the idle state, so four frames take under 400 ms again.
            Run("mouse 5 5");
            start = DateTime.UtcNow;
            Run("frames 4");
            Assert.True(DateTime.UtcNow - start < TimeSpan.FromMilliseconds(400));
        }
    }
}
