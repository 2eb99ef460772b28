/*
 * Checks sessions from end to end: starting the program as a separate mono process with or without
 * a file argument, saving and reopening with every option, refusing other extensions, launching
 * tiles with expanded paths, and holding the global hotkey. Saved reduces a session to its saved
 * fields, so that two sessions compare as one string.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using RokettoLaunch.Models;
using RyzStudio.Runtime.InteropServices;
using Xunit;

namespace Launch.Tests
{
    public class SessionTests
    {
        /// <summary>
        /// The anonymous object keeps only these fields, in this order, so equal strings mean equal
        /// saved values.
        /// </summary>
        private static string Saved(AppOptions x) => JsonSerializer.Serialize(new { x.Groups, x.ShowToggleHotkey, x.AlwaysOnTop, x.TilesPerRow, x.ShowBigIcons, x.HideOnClose, x.HideOnExecute, x.Height });

        [Theory]
        [InlineData("-o")]
        [InlineData("--open")]
        [InlineData(null)]
        public void StartOpensTheGivenSessionOrTheOneBesideTheProgram(string key)
        {
            // With no key, the session is named Launch.jsonfig and the program's .exe and .dll
            // files are copied beside it, so a start with no file finds it next to Launch.exe.
            string session = App.Write(App.Sample(), key == null ? "Launch.jsonfig" : "Given.json");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Launch.exe");
            if (key == null)
            {
                foreach (string file in Directory.GetFiles(Path.GetDirectoryName(exe)).Where(x => x.EndsWith(".dll") || x.EndsWith(".exe")))
                    File.Copy(file, Path.Combine(Path.GetDirectoryName(session), Path.GetFileName(file)));
                exe = Path.Combine(Path.GetDirectoryName(session), "Launch.exe");
            }
            // With a null key the arguments are the program path and an empty quoted string.
            using var process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {key} \"{(key == null ? "" : session)}\"") { UseShellExecute = false });
            try
            {
                // The title names the file, and the window is as wide as the widest group (6 tiles).
                string title = $"\"{(key == null ? "Launch" : "Given")} - Launch\": ()  {6 * 74 - 4 + 6 + SystemInformation.VerticalScrollBarWidth}x";
                // xwininfo lists every window with its title and size; the expected width is 6 *
                // 74 - 4 + 6 = 446 plus the vertical scroll bar.
                App.Wait(() => App.Run("xwininfo", "-root -tree").Contains(title));
            }
            finally
            {
                // Kill in finally ends the separate process even when the wait times out.
                process.Kill();
            }
        }

        [Theory]
        [InlineData("b.json")]
        [InlineData("b.jsnx")]
        public void SaveAsThenOpenKeepsTheWholeSession(string name)
        {
            AppOptions sample = App.Sample();
            // A non-default Height checks that the window height also survives the round trip.
            sample.Height = 400;
            string target = App.Temp(name);
            using var app = new App();
            app.Open(App.Write(sample));
            app.Click("saveAsToolStripMenuItem");
            App.ChooseFile(target);
            Assert.Equal("Session saved!", App.Press("Save session", "OK"));
            App.Wait(() => app.Form.Text == "b - Launch");
            app.Click("closeToolStripMenuItem");
            // Close empties the form, so the groups seen afterwards come from the reopened file.
            App.Wait(() => app.Groups.Count == 0);

            app.Open(target);
            Assert.Equal(Saved(sample), Saved(app.Form.CurrentSession));
            Assert.Equal(new[] { "One", "Two" }, app.Groups.Select(x => x.Title));
            Assert.Equal(new[] { "Tool", "Folder" }, App.Tiles(app.Groups[0]).Select(x => x.Title));
        }

        // A failed read keeps the shown session: Add Group and Save use its options.
        [Fact]
        public void OtherExtensionsAreNeitherReadNorWritten()
        {
            string session = App.Write(App.Sample());
            using var app = new App();
            app.Open(session);
            app.Click("openToolStripMenuItem");
            App.ChooseFile(App.Write(App.Sample(), "s.txt"));
            // A .txt file is refused with this message, and the opened session stays shown.
            Assert.Equal("Unable to read session", App.Press("Load session", "OK"));
            app.Click("addGroupToolStripMenuItem");
            App.Wait(() => app.Groups.Count == 3);

            string target = App.Temp("b.txt");
            app.Click("saveAsToolStripMenuItem");
            App.ChooseFile(target);
            Assert.Equal("Unable to save session", App.Press("Save session", "OK"));
            // Save As with .txt reports failure and writes no file.
            Assert.False(File.Exists(target));
            var saved = app.Save(session);
            // 6 and false come from the sample, and the added group is 6 wide, so the shown
            // session's options were kept.
            Assert.Equal((6, false, new System.Drawing.Size(6, 1)), (saved.TilesPerRow, saved.HideOnExecute, saved.Groups[2].GridSize));
        }

        [Fact]
        public void TileStartsItsProgramWithResolvedPathsAndHides()
        {
            string folder = App.Temp();
            App.Script(Path.Combine(folder, "v1"));
            App.Script(Path.Combine(folder, "v2"));
            Environment.SetEnvironmentVariable("LAUNCH_TEST", folder);
            // %LAST% in the path, and %LAUNCH_TEST% in the argument and working directory, must be
            // resolved; Version names the v1 folder.
            var tile = new TileModel { Title = "Tool", ProcessFilename = folder + "/%LAST%/tool.sh", ProcessArgument = "%LAUNCH_TEST% b", ProcessWorkingDirectory = "%LAUNCH_TEST%", Version = "v1" };
            var session = new AppOptions { Groups = { new TileGroupModel { Title = "G", IsExpanded = true, GridSize = new System.Drawing.Size(4, 1), Items = { tile } } } };
            using var app = new App();
            app.Open(App.Write(session));

            // The cached Version is kept while its file exists.
            App.Mouse(App.Tiles(app.Groups[0])[0], 35, 35, "click 1");
            App.Wait(() => File.Exists(folder + "/v1/out.txt"));
            // One line: the script name, the working directory expanded to folder, and the
            // argument expanded to folder b.
            Assert.Equal($"tool.sh|{folder}|{folder} b", File.ReadAllText(folder + "/v1/out.txt").Trim());
            // The launch hides the window.
            Assert.False(app.On(() => app.Form.Visible));
        }

        [Fact]
        public void FolderTileShowsItsMenuAndAnItemStartsItsProgram()
        {
            string script = App.Script(App.Temp());
            var session = App.Sample();
            session.Groups[0].Items[1].Items[0].ProcessFilename = script;
            using var app = new App();
            app.Open(App.Write(session));
            var folderTile = App.Tiles(app.Groups[0])[1];

            // The menu opens at the click, so its first item lies just below and right of it.
            App.Show(folderTile, 35, 35, "click 1", folderTile.LeftContextMenuStrip);
            // (55, 45) on the tile is 20 pixels right of and 10 below the click that opened the
            // menu.
            App.Mouse(folderTile, 55, 45, "click 1");
            App.Wait(() => File.Exists(Path.Combine(Path.GetDirectoryName(script), "out.txt")));
        }

        [Fact]
        public void SessionHotkeyIsHeldAndItsMessageTogglesTheWindow()
        {
            using var app = new App();
            app.Open(App.Write(App.Sample()));
            IntPtr handle = app.On(() => app.Form.Handle);
            Assert.False(User32.RegisterHotKey(handle, 1, 0, 0));

            // Sends the message the test treats as the hotkey's, with the id in WParam, straight
            // to WndProc.
            void Send(int id) => app.Call("WndProc", Message.Create(handle, 0x0312, (IntPtr)id, IntPtr.Zero));
            Send(2);
            Assert.True(app.On(() => app.Form.Visible));
            // Id 2 leaves the window shown, and id 1 hides it.
            Send(1);
            Assert.False(app.On(() => app.Form.Visible));

            app.Click("exitToolStripMenuItem1");
            App.Wait(() => app.Ended);
            // After exit, unregistering id 1 fails, which the test takes as the program having
            // released it.
            Assert.False(User32.UnregisterHotKey(handle, 1));
        }
    }
}
