using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Launch.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsEmptyWithAddGroupOffUntilNew()
        {
            using var app = new App();
            Assert.Equal("Launch", app.On(() => app.Form.Text));
            Assert.Equal(new[] { "&File", "&Edit", "&View", "&Tools", "&Help" }, app.On(() => app.Get<MenuStrip>("menuStrip1").Items.Cast<ToolStripItem>().Select(x => x.Text).ToArray()));
            Assert.Empty(app.Groups);
            var addGroup = app.Get<ToolStripMenuItem>("addGroupToolStripMenuItem");
            app.Call("menuStrip1_MenuActivate", null, null);
            Assert.False(addGroup.Enabled);

            app.Click("newToolStripMenuItem");
            App.Press("New", "OK");
            App.Wait(() => app.Form.Text == "New Session - Launch");
            app.Call("menuStrip1_MenuActivate", null, null);
            Assert.True(addGroup.Enabled);
        }
    }
}
