/*
 * Checks that an unreadable session file beside the program only produces an error prompt and an
 * empty window with the usual menus, and that creating a new session gives one group and enables
 * adding groups.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Launch.Tests
{
    public class StartTests
    {
        // A file beside the program that can't be read starts as if there were none.
        [Fact]
        public void StartsEmptyWithAddGroupOffUntilNew()
        {
            string beside = Path.ChangeExtension(Application.ExecutablePath, "jsonfig");
            File.WriteAllText(beside, "{");
            // This runs before App is built because the unreadable file is reported while the app
            // starts up. The file is deleted once the prompt is answered, so later starts find no
            // file.
            var read = Task.Run(() => { try { return App.Press("Load session", "OK"); } finally { File.Delete(beside); } });
            using var app = new App();
            Assert.Equal("Unable to read session", read.Result);
            Assert.Equal("Launch", app.On(() => app.Form.Text));
            Assert.Equal(new[] { "&File", "&Edit", "&View", "&Tools", "&Help" }, app.On(() => app.Get<MenuStrip>("menuStrip1").Items.Cast<ToolStripItem>().Select(x => x.Text).ToArray()));
            Assert.Empty(app.Groups);
            var addGroup = app.Get<ToolStripMenuItem>("addGroupToolStripMenuItem");
            // Menu items are enabled or disabled when the menu activates, so the handler is called
            // before each check.
            app.Call("menuStrip1_MenuActivate", null, null);
            Assert.False(addGroup.Enabled);

            app.Click("newToolStripMenuItem");
            App.Press("New", "OK");
            // Waiting for the new title makes sure the new session is in place before groups are
            // counted.
            App.Wait(() => app.Form.Text == "New Session - Launch");
            app.Call("menuStrip1_MenuActivate", null, null);
            Assert.True(addGroup.Enabled);
            Assert.Single(app.Groups);
        }
    }
}
