/*
 * Drives the options, tile, folder and group editing dialogs in the running program and checks
 * what changes on the form, in the saved file and in real launches. Each test opens a sample
 * session and reaches a dialog through a menu item or a context menu. It fills the dialog's
 * private controls by field name and then confirms through a posted button click, so the test
 * thread is not held while the modal dialog closes.
 */
using System.IO;
using System.Windows.Forms;
using RokettoLaunch;
using RyzStudio.Runtime.InteropServices;
using RyzStudio.Windows.ThemedForms.ButtonTextBox;
using Xunit;

namespace Launch.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Posts the accept button's click, so the caller returns before the modal dialog has
        /// closed.
        /// </summary>
        private static void Ok(Form form) => form.BeginInvoke(new MethodInvoker(((Button)form.AcceptButton).PerformClick));

        /// <summary>
        /// textBox1 takes the title and textBox2 the file name, and then the dialog is accepted.
        /// </summary>
        private static void Fill(EditTileForm form, string title, string filename)
        {
            App.Get<TextBox>(form, "textBox1").Text = title;
            App.Get<TextBox>(form, "textBox2").Text = filename;
            Ok(form);
        }

        [Fact]
        public void OptionsApplyOnOkAndAreSavedButCancelChangesNothing()
        {
            string session = App.Write(App.Sample());
            using var app = new App();
            app.Open(session);
            app.Click("optionsToolStripMenuItem");
            App.Answer<OptionsForm>(f =>
            {
                App.Get<ThKeyCodeTextBox>(f, "textBox1").Value = new ThKeyCodeTextBox.Results { Key = Keys.Alt | Keys.F6, ModifierCode = 1, KeyCode = (int)Keys.F6 };
                App.Get<CheckBox>(f, "checkBox1").Checked = true;
                App.Get<CheckBox>(f, "checkBox3").Checked = false;
                App.Get<CheckBox>(f, "checkBox4").Checked = true;
                Ok(f);
            });
            // TopMost turns true only once OK has applied the new options, so the test waits for
            // it.
            App.Wait(() => app.On(() => app.Form.TopMost));
            // The test expects that registering id 1 on the form's handle fails while the program
            // holds its hotkey.
            Assert.False(User32.RegisterHotKey(app.On(() => app.Form.Handle), 1, 0, 0));
            Assert.Equal(2, app.Form.CurrentSession.Groups.Count);

            var saved = app.Save(session);
            // F6 and the check box values set above come back from the saved file as the hotkey's
            // key and the three flags.
            Assert.Equal((Keys.F6, true, false, true), ((Keys)saved.ShowToggleHotkey.KeyCode, saved.AlwaysOnTop, saved.HideOnClose, saved.HideOnExecute));

            app.Click("optionsToolStripMenuItem");
            App.Answer<OptionsForm>(f =>
            {
                App.Get<CheckBox>(f, "checkBox1").Checked = false;
                // Cancel is clicked directly inside the Invoke, so the changed check box must not
                // reach the session.
                f.CancelButton.PerformClick();
            });
            App.Wait(() => App.Find<OptionsForm>() == null);
            Assert.True(app.Form.CurrentSession.AlwaysOnTop);

            // HideOnExecute hides on a launch; without HideOnClose the window's close ends the program.
            App.Mouse(App.Tiles(app.Groups[0])[0], 35, 35, "click 1");
            // The launch hides the window; waiting for it makes sure the click was handled.
            App.Wait(() => !app.On(() => app.Form.Visible));
            // Since the window is not hidden on close, this Close ends the entry point, and
            // Dispose then has nothing left to do.
            app.On(() => app.Form.Close());
            App.Wait(() => app.Ended);
        }

        [Fact]
        public void AddTileAndEditTileMakeAWorkingTile()
        {
            string script = App.Script(App.Temp());
            using var app = new App();
            app.Open(App.Write(App.Sample()));
            var group = app.Groups[1];
            app.Menu(group, "addTileToolStripMenuItem");
            App.Answer<EditTileForm>(f => Fill(f, "Added", "/bin/true"));
            // The first tile of an empty group goes to cell (0, 0).
            App.Wait(() => App.Tiles(group).Count == 1);
            var tile = App.Tiles(group)[0];
            Assert.Equal(("Added", new System.Drawing.Point(0, 0)), (tile.Title, app.On(() => group.GetCoord(tile))));

            app.Menu(tile, "editToolStripMenuItem1");
            App.Answer<EditTileForm>(f => Fill(f, "Edited", script));
            App.Wait(() => tile.Title == "Edited");
            // A double click, then a one-second pause inside xdotool so the script can write its
            // line; Single means the script ran exactly once.
            App.Mouse(tile, 35, 35, "click --repeat 2 1 sleep 1");
            Assert.Single(File.ReadAllLines(Path.Combine(Path.GetDirectoryName(script), "out.txt")));
        }

        [Fact]
        public void AddGroupMakesAFolderTileAndEditChangesItsItems()
        {
            using var app = new App();
            app.Open(App.Write(App.Sample()));
            var group = app.Groups[1];
            app.Menu(group, "addFolderToolStripMenuItem");
            App.Answer<EditTileFolderForm>(f =>
            {
                App.Get<TextBox>(f, "textBox1").Text = "Tools";
                // button1 opens a tile editor on top of the folder dialog, so its click is posted.
                f.BeginInvoke(new MethodInvoker(App.Get<Button>(f, "button1").PerformClick));
            });
            App.Answer<EditTileForm>(f => Fill(f, "First", "/bin/true"));
            // The folder dialog is answered only once the tile editor has closed.
            App.Wait(() => App.Find<EditTileForm>() == null);
            App.Answer<EditTileFolderForm>(Ok);
            App.Wait(() => App.Tiles(group).Count == 1);
            var tile = App.Tiles(group)[0];
            // A left click opens the folder tile's menu, whose items are the tiles inside the
            // folder.
            App.Show(tile, 35, 35, "click 1", tile.LeftContextMenuStrip);
            Assert.Equal(("Tools", "First"), (tile.Title, app.On(() => tile.LeftContextMenuStrip.Items[0].Text)));
            app.On(() => tile.LeftContextMenuStrip.Close());

            app.Menu(tile, "editToolStripMenuItem1");
            App.Answer<EditTileFolderForm>(f =>
            {
                App.Get<ListBox>(f, "listBox1").SelectedIndex = 0;
                // With item 0 selected, button3 takes it out of the list, leaving an empty folder
                // that stays a group.
                App.Get<Button>(f, "button3").PerformClick();
                Ok(f);
            });
            App.Wait(() => app.On(() => tile.LeftContextMenuStrip.Items.Count) == 0);
            Assert.True(tile.ModelInfo.IsGroup);
        }

        [Fact]
        public void EditGroupRenamesTheGroupAndKeepsItsSizeAndTiles()
        {
            string session = App.Write(App.Sample());
            using var app = new App();
            app.Open(session);
            var group = app.Groups[0];
            var size = group.Size;
            app.Menu(group, "editToolStripMenuItem");
            App.Answer<EditGroupForm>(f =>
            {
                App.Get<TextBox>(f, "textBox1").Text = "Renamed";
                Ok(f);
            });
            App.Wait(() => group.Title == "Renamed");
            var saved = app.Save(session).Groups[0];
            // The saved group keeps the 6 x 2 grid and both tiles of the sample's group One.
            Assert.Equal(("Renamed", new System.Drawing.Size(6, 2), 2), (saved.Title, saved.GridSize, saved.Items.Count));
            // Renaming must not change the control's pixel size.
            Assert.Equal(size, group.Size);
        }

        [Fact]
        public void BlankTileIsAcceptedWithNoIconAndStartsNothing()
        {
            using var app = new App();
            app.Open(App.Write(App.Sample()));
            var group = app.Groups[1];
            app.Menu(group, "addTileToolStripMenuItem");
            App.Answer<EditTileForm>(f => Fill(f, "", ""));
            App.Wait(() => App.Tiles(group).Count == 1);
            var tile = App.Tiles(group)[0];
            // An empty file name gives the tile no icon.
            Assert.Null(tile.LargeIcon);
            App.Mouse(tile, 35, 35, "click 1");
            // Half a second for any dialog to appear; none may appear, and the launch must not
            // hide the window.
            System.Threading.Thread.Sleep(500);
            Assert.Null(App.Find<Form>(x => !(x is MainForm)));
            Assert.True(app.On(() => app.Form.Visible));
        }
    }
}
