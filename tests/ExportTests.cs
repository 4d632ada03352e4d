/*
 * Drives the running scene through the inherited Run, Answer and Show helpers to check each export
 * path end to end. A test imports small JPEGs through the file dialog, queues dialog answers,
 * clicks an export button, then reads the folders, zip entries, CSV lines or mail file it produced
 * under Temp. Tests that point HOME or PATH at folders under Temp put the old value back in a
 * finally block, so later tests see the usual environment. Headset tests share the Adb path. Every
 * Export call ends by closing the export window so its headset poll stops. The mail test starts a
 * local SMTP server on a port that FreePort found free, then polls the output until the upload log
 * appears.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using StbImageWriteSharp;
using UnityEngine;
using Xunit;

namespace Tests
{
    // J16-J19: exports to the project folder, a chosen folder, Dropbox and the headset (adb stand-in), the ADB
    // dialog, the gallery CSV and the gallery submission by mail (SMTP stand-in on loopback).
    public class ExportTests : SceneTest
    {
        /// <summary>
        /// The adb.exe found in an adb folder beside the test binaries. The headset tests accept it
        /// as the tool, and the path-check theory copies it to other names.
        /// </summary>
        static readonly string Adb = Path.Combine(AppContext.BaseDirectory, "adb", "adb.exe");

        /// <summary>
        /// Answer target for save dialogs. The tests then expect project data under projects/Trip,
        /// a folder named after the file without its extension.
        /// </summary>
        string Project => Path.Combine(Temp, "projects", "Trip.ixvatixGallery");

        // Imports small JPEGs through the import dialog; the project stays untitled.
        string[] Import(params string[] names)
        {
            // Creates the folder that Project points into, so later save answers name a file in an
            // existing directory.
            Directory.CreateDirectory(Path.Combine(Temp, "projects"));
            string[] paths = names.Select(n => Path.Combine(Temp, n)).ToArray();
            foreach (string path in paths)
            {
                using (FileStream file = File.Create(path))
                {
                    // Each file is an 8 by 8 RGB JPEG at quality 90, written from 8*8*3 = 192
                    // bytes, three per pixel.
                    new ImageWriter().WriteJpg(new byte[8 * 8 * 3], 8, 8, ColorComponents.RedGreenBlue, file, 90);
                }
            }
            // All paths go into one queued answer joined by '|', so the multi-file open dialog
            // receives every pick at once. The one-second wait lets the import finish before the
            // test goes on.
            Answer(string.Join("|", paths));
            Run("call FileDialogAsync.OpenFiles", "wait 1");
            return paths;
        }

        /// <summary>
        /// Single throws unless exactly one subfolder exists, so each call also asserts that a run
        /// made exactly one export folder.
        /// </summary>
        string OnlyFolder(string parent) => Directory.GetDirectories(parent).Single();

        /// <summary>
        /// Sorted so Assert.Equal can compare the entries against a fixed array, whatever order the
        /// file system returns them in.
        /// </summary>
        static string[] Names(string folder) => Directory.GetFileSystemEntries(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray();

        [Fact]
        public void J16_ExportOrSaveProjectSavesAnUntitledProjectThenExportsRenamedFilesZipAndNotice()
        {
            Import("01_alps.jpg", "02_lake.jpg");
            // The stored email should prefill the sender field of the send-gallery dialog, which
            // the last asserts check.
            PlayerPrefs.SetString("email", "ann@mail.test");
            Run("set ProjectManager.renameToggle true", "set ProjectManager.trimOriginalPrefixToggle true",
                "set ProjectManager.zipToggle true", "set ProjectManager.sendGalleryToggle true");
            // The imported project has no title yet, so exporting first asks where to save it;
            // this answer names it Trip.
            Answer(Project);
            Export("ProjectManager.exportToProjectButton");

            string export = OnlyFolder(Path.Combine(Temp, "projects", "Trip", "Export"));
            // The export folder is named after the moment of export, in the form
            // yyyy-MM-dd---HH-mm-ss.
            Assert.Matches(@"^\d{4}-\d\d-\d\d---\d\d-\d\d-\d\d$", Path.GetFileName(export));
            // With the prefix-trim toggle on, "01_alps" becomes "01 alps". Each image gets a
            // .caldeVel file beside it, and the zip takes the project's name.
            Assert.Equal(new[] { "01 alps.caldeVel", "01 alps.jpg", "02 lake.caldeVel", "02 lake.jpg", "Trip.zip" }, Names(export));
            Assert.Contains("Export completed: 2 media files", Show("ProjectManager.exportSummaryIcon"));
            Assert.Contains("senderEmail [input: \"ann@mail.test\"]", Show("GallerySubmitter.sendGalleryDialogue"));
            // Only the first line of Show describes the dialog itself; "(hidden)" missing from it
            // means the dialog is open.
            Assert.DoesNotContain("(hidden)", Show("GallerySubmitter.sendGalleryDialogue").Split('\n')[0]);
        }

        [Fact]
        public void J16_ExportProjectToPCWritesIntoTheFolderNamedInTheSaveDialog()
        {
            Import("alps.jpg", "lake.jpg");
            Answer(Path.Combine(Temp, "MyGallery.ixvatixGallery"));
            Export("ProjectManager.exportScreen/exportToPCButton");

            // The files land in a folder named after the answered file without its extension,
            // created next to it.
            Assert.Equal(new[] { "alps.caldeVel", "alps.jpg", "lake.caldeVel", "lake.jpg" }, Names(Path.Combine(Temp, "MyGallery")));
        }

        [Fact]
        public void J16_ExportToDropboxSavesFirstThenZipsIntoTheDropboxFolderFromInfoJson()
        {
            // HOME is redirected so the program finds its .dropbox/info.json under Temp. The
            // finally block restores HOME even if the import or export throws.
            string home = Environment.GetEnvironmentVariable("HOME");
            try
            {
                Environment.SetEnvironmentVariable("HOME", Path.Combine(Temp, "home"));
                Directory.CreateDirectory(Path.Combine(Temp, "home", ".dropbox"));
                // The personal entry's path sends all Dropbox output into Temp/Dropbox.
                File.WriteAllText(Path.Combine(Temp, "home", ".dropbox", "info.json"),
                    "{\"personal\": {\"path\": \"" + Path.Combine(Temp, "Dropbox") + "\", \"host\": 1}}");
                Import("alps.jpg");
                Run("set ProjectManager.dropboxZipToggle true");
                Answer(Project);
                Export("ProjectManager.exportScreen/exportToDropboxButton");
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", home);
            }

            // The project file must exist, which shows it was saved before the zip was made.
            Assert.True(File.Exists(Project));
            string zip = Directory.GetFiles(Path.Combine(Temp, "Dropbox", "ixvatixGenerator", "Trip")).Single();
            Assert.Matches(@"Trip_\d{4}-\d\d-\d\d---\d\d-\d\d-\d\d\.zip$", zip);
            // Only the zip is left in the Dropbox project folder; no unzipped export folder
            // remains beside it.
            Assert.Empty(Directory.GetDirectories(Path.Combine(Temp, "Dropbox", "ixvatixGenerator", "Trip")));
            Assert.Equal(new[] { "alps.caldeVel", "alps.jpg" }, ZipFile.OpenRead(zip).Entries.Select(e => e.Name).OrderBy(n => n));
        }

        [Fact]
        public void J16_OpenFolderHandsAPathWithASpaceToOpenAsOneArgument()
        {
            // A script named open is put first on PATH and writes its argument count to open.txt.
            // If a folder path containing a space were split into words, the count would be above
            // 1.
            string open = Path.Combine(Directory.CreateDirectory(Path.Combine(Temp, "bin")).FullName, "open");
            File.WriteAllText(open, "#!/bin/sh\necho $# > " + Path.Combine(Temp, "open.txt") + "\n");
            // The script needs the execute bit before PATH lookup will run it.
            Process.Start("chmod", new[] { "+x", open }).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(open) + ":" + path);
            try
            {
                Import("alps.jpg");
                Directory.CreateDirectory(Path.Combine(Temp, "My Projects"));
                Run("set ProjectManager.openFolderToggle true");
                Answer(Path.Combine(Temp, "My Projects", "Trip.ixvatixGallery"));
                Export("ProjectManager.exportToProjectButton");
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }

            Assert.Equal("1", File.ReadAllText(Path.Combine(Temp, "open.txt")).Trim());
        }

        [Fact]
        public void J16_ExportToQuestPushesTheExportToTheHeadsetAndDeletesTheLocalCopy()
        {
            UseHeadset(true);
            Import("alps.jpg");
            OpenAdbDialogWith(Adb);
            Answer(Project);
            Export("ADBManager.vrExportButton");

            // The pushed export appears under the headset's Pictures folder, named after the
            // project followed by a space.
            string pushed = OnlyFolder(Path.Combine(Temp, "headset", "storage", "emulated", "0", "Pictures"));
            Assert.StartsWith("Trip ", Path.GetFileName(pushed));
            Assert.Equal(new[] { "alps.caldeVel", "alps.jpg" }, Names(pushed));
            // After the push the local export folder is deleted; the empty Export folder itself
            // remains.
            Assert.Empty(Directory.GetDirectories(Path.Combine(Temp, "projects", "Trip", "Export")));
        }

        [Fact]
        public void J17_AdbDialogAcceptsAdbExeAndTheExportScreenFromTheMenuPollsTheHeadsetState()
        {
            UseHeadset(true);
            OpenAdbDialogWith(Adb);
            Assert.Equal(Adb, PlayerPrefs.GetString("adbPath"));
            Assert.Contains("adbFound", Show("ADBManager.adbDialogue"));
            // RunAdbCommand runs the accepted tool and returns its output.
            Assert.StartsWith("List of devices attached", ProjectManager.RunAdbCommand("devices"));

            Run("menu Export...", "frames 2");
            // With no media imported, the menu entry leaves the export screen hidden. After two
            // images are imported, the same entry opens it.
            Assert.StartsWith("exportScreen (hidden)", Show("ProjectManager.exportScreen"));
            Import("alps.jpg", "lake.jpg");
            Run("menu Export...", "frames 2");
            Assert.DoesNotContain("(hidden)", Show("ProjectManager.exportScreen").Split('\n')[0]);
            Assert.Contains("\"Meta Quest connected\"", Show("ADBManager.connectedDeviceText"));
            Assert.True(Example.Commands.Resolve("ADBManager.vrExportButton").GetComponent<UnityEngine.UI.Button>().interactable);

            UseHeadset(false);
            // Waits a little over a second so the headset poll can notice the disconnect.
            Run("wait 1.1");
            Assert.Contains("\"Meta Quest not connected\"", Show("ADBManager.connectedDeviceText"));
            Assert.True(Example.Commands.Resolve("ADBManager.connectedPointRed").activeSelf);
            // Closes the export window so the poll stops before the test ends.
            Run("call ADBManager.SetExportWindowOpen false", "wait 1.1");
        }

        [Theory]
        [InlineData("adb", false)]
        [InlineData("missing/adb.exe", false)]
        [InlineData("tools/ADB.EXE", true)]
        public void AdbPathCheckAcceptsOnlyAnExistingFileNamedAdbExe(string name, bool found)
        {
            // The three cases are a file without the exe name, a path that is never created, and
            // an upper-case ADB.EXE that is accepted, so the name check ignores case.
            string path = Path.Combine(Temp, name);
            if (!name.StartsWith("missing"))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.Copy(Adb, path);
            }
            OpenAdbDialogWith(path);

            Assert.Contains(found ? "adbFound" : "adbNotFound", Show("ADBManager.adbDialogue"));
            // A rejected path leaves pathToAdb empty instead of keeping the chosen file.
            Assert.Equal(found ? path : "", ADBManager.pathToAdb);
        }

        [Fact]
        public void J18_CsvExportWritesHeaderRowsAndTheFormAndImportFillsTheFormBack()
        {
            Answer(Project);
            Directory.CreateDirectory(Path.Combine(Temp, "projects"));
            // SaveProject gives the project its name and folder, which ExportCsv then writes into.
            Run("call ProjectManager.SaveProject", "frames 2",
                "set CsvManager.nameInputField Alps", "set CsvManager.authorInputField \"Ann Bo\"", "set CsvManager.numberOfImagesInputField 2",
                "call CsvManager.ExportCsv");

            // The CSV takes the project's name. Row 0 holds column names, row 1 their types and
            // row 2 the form's values.
            string[] lines = File.ReadAllLines(Path.Combine(Temp, "projects", "Trip", "Trip.csv"));
            Assert.StartsWith("name,author,description,", lines[0]);
            Assert.StartsWith("string,string,string,", lines[1]);
            Assert.StartsWith("Alps,Ann Bo,", lines[2]);

            // The form is overwritten with other values, so seeing the exported ones again proves
            // ImportCSV read them from the file.
            Run("set CsvManager.nameInputField x", "set CsvManager.numberOfImagesInputField 0", "call CsvManager.ImportCSV");
            Assert.Contains("\"Alps\"", Show("CsvManager.nameInputField"));
            Assert.Contains("\"2\"", Show("CsvManager.numberOfImagesInputField"));

            // A quoted value keeps its commas, and the fields after it stay in their places.
            Run("set CsvManager.descriptionInputField \"Cliffs, water and a boat\"", "set CsvManager.languageInputField no", "call CsvManager.ExportCsv",
                "set CsvManager.descriptionInputField x", "set CsvManager.languageInputField x", "call CsvManager.ImportCSV");
            Assert.Contains("\"Cliffs, water and a boat\"", Show("CsvManager.descriptionInputField"));
            Assert.Contains("\"no\"", Show("CsvManager.languageInputField"));
        }

        [Fact]
        public void CsvExportMergesTheNewRowUnderTheHeaderOfTheChosenCsv()
        {
            string existing = Path.Combine(Temp, "all.csv");
            // The chosen file has a header, a type row and one old data row.
            File.WriteAllText(existing, "name,author\nstring,string\nOld,Cy,\n");
            Directory.CreateDirectory(Path.Combine(Temp, "projects"));
            // Two answers are queued: first the project save dialog, then the CSV picker of
            // setExistingCSVFileToAppend.
            Answer(Project, existing);
            Run("call ProjectManager.SaveProject", "frames 2", "call CsvManager.setExistingCSVFileToAppend",
                "set CsvManager.nameInputField New", "call CsvManager.ExportCsv");

            string[] lines = File.ReadAllLines(Path.Combine(Temp, "projects", "Trip", "Trip.csv"));
            Assert.Equal(new[] { "name,author", "string,string" }, lines.Take(2));
            Assert.StartsWith("New,", lines[2]);
            // The new row goes right under the header rows, and the old row follows it unchanged.
            Assert.Equal("Old,Cy,", lines[3]);
        }

        [Fact]
        public void AudioFoldersAreMadeOnlyForExportsWhoseImagesHaveAudio()
        {
            Import("alps.jpg");
            string music = Path.Combine(Temp, "music.wav");
            File.WriteAllBytes(music, new byte[44]);
            ImageBlueCat image = Example.Commands.Resolve("LocalGallery.timelineContent/0").GetComponent<ImageBlueCat>();
            image.audioBackgroundFile = music;
            Answer(Project);
            Run("call ProjectManager.ExportOrSaveProject", "frames 3");
            string first = OnlyFolder(Path.Combine(Temp, "projects", "Trip", "Export"));
            Assert.True(File.Exists(Path.Combine(first, "backgroundAudio", "music.wav")));

            // The value "empty" marks an image without background audio.
            image.audioBackgroundFile = "empty";
            // The deletion toggle removes the earlier export. Without it two folders would remain
            // and OnlyFolder would throw.
            Run("set ProjectManager.deletionToggle true", "call ProjectManager.ExportOrSaveProject", "frames 3");
            string second = OnlyFolder(Path.Combine(Temp, "projects", "Trip", "Export"));
            Assert.False(Directory.Exists(Path.Combine(second, "backgroundAudio")));
        }

        [Fact]
        public void ExportsSkipAudioWhoseFileIsGone()
        {
            Import("alps.jpg");
            ImageBlueCat image = Example.Commands.Resolve("LocalGallery.timelineContent/0").GetComponent<ImageBlueCat>();
            // Neither audio file is ever created, so both exports must skip the audio instead of
            // failing.
            image.audioBackgroundFile = Path.Combine(Temp, "gone.wav");
            image.audioVoiceOverFile = Path.Combine(Temp, "gone voice.wav");
            // The answers are used in order: the project save, then the folder for the PC export.
            Answer(Project, Path.Combine(Temp, "MyGallery.ixvatixGallery"));
            Run("call ProjectManager.ExportOrSaveProject", "frames 3");
            Assert.Contains("alps.jpg", Names(OnlyFolder(Path.Combine(Temp, "projects", "Trip", "Export"))));

            Export("ProjectManager.exportScreen/exportToPCButton");
            // Keeps only names with a dot, that is files, so any audio folders made for the export
            // are left out of the comparison.
            Assert.Equal(new[] { "alps.caldeVel", "alps.jpg" }, Names(Path.Combine(Temp, "MyGallery")).Where(n => n.Contains('.')));
        }

        [Fact]
        public void DuplicateImageNamesAreNumberedEvenWithoutTheRenameToggle()
        {
            Import("alps.jpg", "lake.jpg");
            // Renaming the second image to match the first forces a name clash, which gets 01 and
            // 02 prefixes even though the rename toggle is off.
            Example.Commands.Resolve("LocalGallery.timelineContent/1").GetComponent<ImageBlueCat>().imageName = "alps";
            Answer(Project);
            Run("call ProjectManager.ExportOrSaveProject", "frames 3");

            Assert.Equal(new[] { "01 alps.caldeVel", "01 alps.jpg", "02 alps.caldeVel", "02 alps.jpg" },
                Names(OnlyFolder(Path.Combine(Temp, "projects", "Trip", "Export"))));
        }

        [Fact]
        public void J19_GallerySubmissionIsMailedOverStartTlsAndLocksTheSendButton()
        {
            string mail = Path.Combine(Temp, "mail");
            int port = FreePort();
            // PROGRAM_SMTP gives the program host:port:user:password. The server below is started
            // with the same user and password, so the login must succeed.
            Environment.SetEnvironmentVariable("PROGRAM_SMTP", "127.0.0.1:" + port + ":sender@local.test:secret");
            using (SmtpStandIn.MailServer.Start(port, mail, "sender@local.test", "secret"))
            {
                FillSubmission("https://www.dropbox.com/scl/fi/abc/Trip.zip?rlkey=x&dl=0", true);
                Run("click GallerySubmitter/sendGalleryDialogue/sendButton");
                // Polls up to 400 times, 50 ms apart with one frame each, about 20 seconds in all,
                // until the upload coroutine logs its result.
                for (int i = 0; i < 400 && !Output.ToString().Contains("UploadLogCoroutine. "); i++)
                {
                    System.Threading.Thread.Sleep(50);
                    Run("frames 1");
                }
            }

            Assert.Contains("UploadLogCoroutine. Sent: Gallery submission \"Trip\"", Output.ToString());
            // The body comes quoted-printable: soft line breaks and =XX bytes.
            string sent = Regex.Replace(File.ReadAllText(Directory.GetFiles(mail).Single()).Replace("=\r\n", ""), "=([0-9A-F]{2})",
                m => ((char)System.Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            Assert.Contains("Subject: Gallery submission \"Trip\"", sent);
            Assert.Contains("To: support@gallery.example", sent);
            Assert.Contains("E-Mail: ann@mail.test", sent);
            // The submitted link has its dl=0 turned into dl=1 in the mail body.
            Assert.Contains("rlkey=x&dl=1", sent);
            // A sent submission stores the email, name and author in PlayerPrefs.
            Assert.Equal(("ann@mail.test", "Ann", "Ann A."), (PlayerPrefs.GetString("email"), PlayerPrefs.GetString("name"), PlayerPrefs.GetString("author")));
            Assert.Contains("sendButton [button, disabled]", Show("GallerySubmitter.sendGalleryDialogue"));
        }

        [Theory]
        [InlineData("", "https://www.dropbox.com/scl/fi/abc/Trip.zip?dl=0", true, "incompleteSubmissionMessage")]
        [InlineData("ann@", "https://www.dropbox.com/scl/fi/abc/Trip.zip?dl=0", true, "incompleteSubmissionMessage")]
        [InlineData("ann@mail.test", "https://www.dropbox.com/scl/fo/abc/Trip?dl=0", true, "dropboxFolderWarning")]
        [InlineData("ann@mail.test", "https://www.dropbox.com/scl/fi/abc/Trip.zip?dl=0", false, "acceptTermsMessage")]
        public void GallerySubmissionShowsTheNoticeOfTheFirstFailedCheckAndSendsNothing(string email, string url, bool terms, string notice)
        {
            FillSubmission(url, terms, email);
            Run("click GallerySubmitter/sendGalleryDialogue/sendButton");

            // Each case fails a different check, and only the notice of that check is shown.
            Assert.Equal(new[] { notice }, Notices(Show("GallerySubmitter.sendGalleryDialogue")));
            // The default "empty" comes back, so no email was written to PlayerPrefs.
            Assert.Equal("empty", PlayerPrefs.GetString("email", "empty"));
        }

        [Fact]
        public void GallerySubmissionOfflineShowsNoNoticeAndStoresNothing()
        {
            string example = typeof(Example.Host).Assembly.Location;
            // unshare -n starts the program in a new network namespace without network access.
            // That is why it runs as a separate process fed commands on standard input.
            ProcessStartInfo start = new ProcessStartInfo("unshare", "-n dotnet \"" + example + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // Its own data folder keeps this run apart from the in-process scene's data.
            start.Environment["PROGRAM_DATA_DIR"] = Path.Combine(Temp, "offline");
            using (Process program = Process.Start(start))
            {
                program.StandardInput.Write("set ProjectManager.sendGalleryToggle true\ncall ProjectManager.ActivateSendGalleryScreen\nset GallerySubmitter.senderName Ann\n" +
                    "call GallerySubmitter.SendEmail\nshow GallerySubmitter.sendGalleryDialogue\nquit\n");
                program.StandardInput.Close();
                string output = program.StandardOutput.ReadToEnd();
                program.WaitForExit();

                Assert.Contains("senderName [input: \"Ann\"]", output);
                // Only the text after the show command is checked, so notices named earlier in the
                // output are ignored.
                Assert.Empty(Notices(output.Substring(output.IndexOf("> show"))));
                Assert.DoesNotContain("UploadLogCoroutine", output);
            }
        }

        void FillSubmission(string url, bool terms, string email = "ann@mail.test")
        {
            Run("set ProjectManager.sendGalleryToggle true", "call ProjectManager.ActivateSendGalleryScreen",
                "set GallerySubmitter.senderName Ann", "set GallerySubmitter.senderEmail " + email, "set GallerySubmitter.galleryAuthor \"Ann A.\"",
                "set GallerySubmitter.galleryTitle Trip", "set GallerySubmitter.galleryURL " + url,
                "set GallerySubmitter.acceptTermsAndConditions " + (terms ? "true" : "false"));
        }

        // Opens the export screen with the export button and clicks that export; then ends the screen's headset poll.
        void Export(string button)
        {
            // Opens the export screen, clicks the chosen export and gives it three frames. It then
            // closes the window and waits past one poll so no headset poll keeps running.
            Run("click ExportButton", "click " + button, "frames 3", "call ADBManager.SetExportWindowOpen false", "wait 1.1");
        }

        // The notices of the send-gallery dialog that are shown (show lists only the active children).
        static string[] Notices(string shown)
        {
            // Show indents child entries by two spaces, so the prefix matches only notices listed
            // as shown children of the dialog.
            return new[] { "incompleteSubmissionMessage", "dropboxFolderWarning", "successMessage", "errorMessage", "acceptTermsMessage", "sentNotice" }
                .Where(n => shown.Contains("  " + n)).ToArray();
        }

        void UseHeadset(bool connected)
        {
            // The adb tool reads these variables to report the headset's state and where its
            // storage lives under Temp.
            Environment.SetEnvironmentVariable("ADB_HEADSET_CONNECTED", connected ? "1" : "0");
            Environment.SetEnvironmentVariable("ADB_HEADSET_STORAGE", Path.Combine(Temp, "headset"));
        }

        void OpenAdbDialogWith(string path)
        {
            Answer(path);
            // The queued answer is the path the search button's file picker returns, and one frame
            // lets the dialog check it.
            Run("call ADBManager.OpenADBDialogue", "click ADBManager.adbDialogue/searchButton", "frames 1");
        }

        static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port. The listener is stopped right away
            // so the mail server can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
