/*
 * Tests the View and Help menus. Toggling big icons and always-on-top changes the current session,
 * the form and the menu checks. Help passes its address to the system opener, and About shows the
 * logo and three links.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RyzStudio.Windows.ThemedForms;
using Xunit;

namespace Launch.Tests
{
    public class ViewTests
    {
        [Fact]
        public void ViewTogglesAlwaysOnTopAndBigIcons()
        {
            using var app = new App();
            var session = App.Sample();
            session.ShowBigIcons = true;
            app.Open(App.Write(session));
            // The session starts with big icons on, so one click turns them off, and the folder
            // tile's menu then uses 16 by 16 images.
            app.Call("showBigIconsToolStripMenuItem_Click", null, null);
            Assert.False(app.Form.CurrentSession.ShowBigIcons);
            var folder = App.Tiles(app.Groups[0])[1];
            App.Show(folder, 35, 35, "click 1", folder.LeftContextMenuStrip);
            Assert.Equal(new Size(16, 16), folder.LeftContextMenuStrip.ImageScalingSize);
            app.On(() => folder.LeftContextMenuStrip.Close());

            app.Call("alwaysOnTopToolStripMenuItem_Click", null, null);
            Assert.True(app.On(() => app.Form.TopMost));
            Assert.True(app.Form.CurrentSession.AlwaysOnTop);
            // The checks are read after menu activation: always-on-top checked, big icons
            // unchecked.
            app.Call("menuStrip1_MenuActivate", null, null);
            Assert.Equal((true, false), (app.Get<ToolStripMenuItem>("alwaysOnTopToolStripMenuItem").Checked, app.Get<ToolStripMenuItem>("showBigIconsToolStripMenuItem").Checked));
        }

        [Fact]
        public void HelpHandsTheHelpAddressToTheOpenerAndAboutShowsLogoAndLinks()
        {
            string bin = App.Temp();
            // A script named xdg-open is put first on PATH, so the help click runs it. The
            // expected text shows that it writes its name, working directory and argument to
            // out.txt.
            App.Script(bin, "xdg-open");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            using var app = new App();
            app.Click("viewHelpToolStripMenuItem1");
            // The opener runs as a separate process, so the test polls until its output exists.
            App.Wait(() => File.Exists(Path.Combine(bin, "out.txt")));
            Assert.Equal($"xdg-open|{Environment.CurrentDirectory}|https://example.com/launch/help", File.ReadAllText(Path.Combine(bin, "out.txt")).Trim());

            app.Click("aboutToolStripMenuItem1");
            var about = App.Answer<AboutForm>(f => { });
            Assert.Equal(new Size(64, 64), about.ProductLogo.Size);
            Assert.Equal(("https://example.com/launch", "https://example.com/author", "https://example.com"), (about.ProductURL, about.AuthorURL, about.CompanyURL));
            // The About dialog is closed so that disposing the app doesn't leave it open.
            App.Press("About", "OK");
        }
    }
}
