using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RokettoLaunch;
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
            app.Click("alwaysOnTopToolStripMenuItem");
            App.Wait(() => app.On(() => app.Form.TopMost));
            app.Click("showBigIconsToolStripMenuItem");
            App.Wait(() => !app.Form.CurrentSession.ShowBigIcons);
            app.Call("menuStrip1_MenuActivate", null, null);
            Assert.True(app.Form.CurrentSession.AlwaysOnTop);
            Assert.Equal((true, false), (app.Get<ToolStripMenuItem>("alwaysOnTopToolStripMenuItem").Checked, app.Get<ToolStripMenuItem>("showBigIconsToolStripMenuItem").Checked));

            var folder = App.Tiles(app.Groups[0])[1];
            App.Mouse(folder, 35, 35, "click 1");
            App.Wait(() => app.On(() => folder.LeftContextMenuStrip.Visible));
            Assert.Equal(new Size(16, 16), folder.LeftContextMenuStrip.ImageScalingSize);
        }

        [Fact]
        public void HelpHandsTheHelpAddressToTheOpenerAndAboutShowsLogoAndLinks()
        {
            string bin = App.Temp();
            App.Script(bin, "xdg-open");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            using var app = new App();
            app.Click("viewHelpToolStripMenuItem1");
            App.Wait(() => File.Exists(Path.Combine(bin, "out.txt")));
            Assert.Equal($"xdg-open|{Environment.CurrentDirectory}|https://example.com/launch/help", File.ReadAllText(Path.Combine(bin, "out.txt")).Trim());

            app.Click("aboutToolStripMenuItem1");
            var about = App.Answer<AboutForm>(f => { });
            Assert.Equal(new Size(64, 64), about.ProductLogo.Size);
            Assert.Equal(("https://example.com/launch", "https://example.com/author", "https://example.com"), (about.ProductURL, about.AuthorURL, about.CompanyURL));
            App.Press("About", "OK");
        }
    }
}
