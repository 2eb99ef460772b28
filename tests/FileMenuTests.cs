/*
 * Checks New, Save, Close and the exit paths of the File menu against the unsaved-change prompt
 * titled Save session. Each test opens or creates a session, marks it changed by adding or editing
 * groups, answers the prompts with Press, and then checks the window title, the number of groups
 * and the file that was written.
 */
using System;
using System.IO;
using System.Windows.Forms;
using RokettoLaunch;
using RokettoLaunch.Models;
using RyzStudio.Windows.Forms;
using RyzStudio.Windows.ThemedForms;
using Xunit;

namespace Launch.Tests
{
    public class FileMenuTests
    {
        [Fact]
        public void NewMakesTheChosenGroupsAndCancelKeepsWhatWasShown()
        {
            using var app = new App();
            app.Open(App.Write(App.Sample()));
            app.Click("newToolStripMenuItem");
            App.Press("New", "Cancel");
            // Cancelling New keeps the opened session, titled after s.json.
            Assert.Equal("s - Launch", app.Form.Text);

            app.Click("newToolStripMenuItem");
            App.Answer<NewForm>(f =>
            {
                App.Get<ThNumericBox>(f, "numericBox1").Value = 5;
                // Five columns and three groups: each group is 5 * 74 - 4 = 366 pixels wide.
                App.Get<ThNumericBox>(f, "numericBox2").Value = 3;
                ((Button)f.AcceptButton).PerformClick();
            });
            App.Wait(() => app.Groups.Count == 3);
            Assert.All(app.Groups, x => Assert.Equal(5 * 74 - 4, x.Width));
            App.Wait(() => app.Form.Text == "New Session - Launch");

            // The new groups are unsaved changes, so New asks first; No goes on.
            app.Click("newToolStripMenuItem");
            App.Press("Save session", "No");
            // After No comes the New dialog itself, and cancelling it leaves the unsaved new
            // session shown.
            App.Press("New", "Cancel");
            Assert.Equal((3, "New Session - Launch"), (app.Groups.Count, app.Form.Text));
        }

        [Fact]
        public void SaveAsksForAFileOnlyForANewSession()
        {
            string target = App.Temp("n.json");
            using var app = new App();
            app.Click("newToolStripMenuItem");
            // A new session has no file yet, so Save first opens the file dialog and then shows
            // its confirmation.
            App.Press("New", "OK");
            App.Wait(() => app.Groups.Count == 1);
            app.Click("saveToolStripMenuItem");
            App.ChooseFile(target);
            Assert.Equal("Session saved!", App.Press("Save session", "OK"));
            App.Wait(() => app.Form.Text == "n - Launch");
            var save = app.Get<ToolStripMenuItem>("saveToolStripMenuItem");
            // The private menu handler recomputes the items' state; right after saving there is
            // nothing to save, so Save is disabled.
            app.Call("menuStrip1_MenuActivate", null, null);
            Assert.False(save.Enabled);

            app.Click("addGroupToolStripMenuItem");
            // The handler is void, so Call gives null and the condition just runs it again on each
            // poll until Save is enabled.
            App.Wait(() => app.Call("menuStrip1_MenuActivate", null, null) == null && save.Enabled);
            app.Click("saveToolStripMenuItem");
            Assert.Equal("Session saved!", App.Press("Save session", "OK"));
            // The second Save writes straight to n.json without a dialog, with the added group.
            Assert.Equal(2, App.Read(target).Groups.Count);
        }

        [Fact]
        public void CloseAsksFirstWhenChangedAndCancelKeepsTheSession()
        {
            using var app = new App();
            app.Open(App.Write(App.Sample()));
            app.Click("addGroupToolStripMenuItem");
            // HasChanged is read from the private manager, off the UI thread, before Close is
            // clicked.
            App.Wait(() => app.Get<FileSessionManager>("_fileSessionManager").HasChanged);
            app.Click("closeToolStripMenuItem");
            App.Press("Save session", "Cancel");
            Assert.Equal(3, app.Groups.Count);
            Assert.Equal("s - Launch", app.Form.Text);

            app.Click("closeToolStripMenuItem");
            App.Press("Save session", "No");
            // After No, Close leaves no session: the title has no file name and there are no
            // groups.
            App.Wait(() => app.Form.Text == "Launch");
            Assert.Empty(app.Groups);
        }

        // Each exit asks first: Cancel keeps the program; Yes saves, then it ends.
        [Theory]
        [InlineData("exitToolStripMenuItem2")]
        [InlineData("exitToolStripMenuItem1")]
        [InlineData(null)]
        public void ClosingOnlyHidesButExitEndsTheProgram(string exit)
        {
            string session = App.Write(App.Sample());
            using var app = new App();
            app.Open(session);
            // Close only hides the window and leaves the program running, which the group added
            // next proves.
            app.On(() => app.Form.Close());
            Assert.False(app.On(() => app.Form.Visible));
            app.Click("addGroupToolStripMenuItem");
            App.Wait(() => app.Groups.Count == 3);

            // With no item name, a message is sent straight to WndProc; otherwise the named Exit
            // item's click is posted.
            void Exit() => app.Form.BeginInvoke(exit == null ? () => app.Call("WndProc", Message.Create(app.Form.Handle, 0x11, IntPtr.Zero, IntPtr.Zero)) : new MethodInvoker(app.Get<ToolStripItem>(exit).PerformClick));
            Exit();
            App.Press("Save session", "Cancel");
            Assert.Equal((false, 3), (app.Ended, app.Groups.Count));
            Exit();
            App.Press("Save session", "Yes");
            Assert.Equal("Session saved!", App.Press("Save session", "OK"));
            App.Wait(() => app.Ended);
            // Yes saved all three groups to the session file before the program ended.
            Assert.Equal(3, App.Read(session).Groups.Count);
        }
    }
}
