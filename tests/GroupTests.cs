/*
 * Runs group and tile commands on the running form: moving, removing, resizing and duplicating
 * groups from their context menu, adding tiles by middle-click or the tile menu, shift-dragging,
 * dropping files and expanding a collapsed group. Layout is checked in pixels, where each grid
 * cell takes 74 pixels and a group's bar adds 24 above the first row. Most tests then save and
 * compare the written Title, GridSize, Position or IsExpanded.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RokettoLaunch.Models;
using RyzStudio.Windows.TileForms;
using Xunit;

namespace Launch.Tests
{
    public class GroupTests
    {
        /// <summary>
        /// Three groups A, B and C of 4 x 1, so a string of titles shows their order.
        /// </summary>
        private static AppOptions ThreeGroups() => new AppOptions { Groups = "ABC".Select(x => new TileGroupModel { Title = x.ToString(), IsExpanded = true, GridSize = new Size(4, 1) }).ToList() };

        [Fact]
        public void GroupMenuMovesAndRemovesTheGroupItWasOpenedOn()
        {
            string session = App.Write(ThreeGroups());
            using var app = new App();
            app.Open(session);
            string Order() => string.Join("", app.Groups.Select(x => x.Title));
            void Command(string title, string item, string order)
            {
                // Opens the menu of the group titled title, runs item, and waits until the titles
                // read order.
                app.Menu(app.Groups.First(x => x.Title == title), item);
                App.Wait(() => Order() == order);
            }
            // From ABC: C to top gives CAB, C down gives ACB, A to bottom gives CBA, B up gives
            // BCA, and removing C leaves BA.
            Command("C", "topToolStripMenuItem", "CAB");
            Command("C", "downToolStripMenuItem", "ACB");
            Command("A", "bottomToolStripMenuItem", "CBA");
            Command("B", "upToolStripMenuItem", "BCA");
            Command("C", "removeToolStripMenuItem", "BA");
            Assert.Equal(new[] { "B", "A" }, app.Save(session).Groups.Select(x => x.Title));
        }

        [Fact]
        public void AddGroupAddsAnEmptyGroupOneRowHigh()
        {
            using var app = new App();
            app.Click("addGroupToolStripMenuItem");
            App.Wait(() => app.Groups.Count == 1);
            var group = app.Groups[0];
            Assert.Equal(new Size(8, 1), ((TileGroupModel)group.Tag).GridSize);
            // One row of eight cells: 8 * 74 - 4 = 588 wide and 24 + 70 + 4 = 98 high.
            Assert.Equal(new Size(8 * 74 - 4, 24 + 70 + 4), group.Size);
            Assert.Empty(App.Tiles(group));
        }

        [Fact]
        public void MiddleClickAddsANewTileAtTheNextFreeCell()
        {
            using var app = new App();
            app.Open(App.Write(App.Sample()));
            var group = app.Groups[0];
            // The middle click is over cell (5, 0), yet the new tile takes the next free cell, (1,
            // 0), because the folder tile holds (0, 0).
            App.Mouse(group, 5 * 74 + 35, 24 + 35, "click 2");
            App.Wait(() => App.Tiles(group).Count == 3);
            var tile = App.Tiles(group)[2];
            Assert.Equal("New Tile", tile.Title);
            Assert.Equal(new Point(1, 0), app.On(() => group.GetCoord(tile)));
        }

        [Fact]
        public void RowCommandsChangeTheHeightButKeepRowsThatHoldTilesAndAreSaved()
        {
            string session = App.Write(App.Sample());
            using var app = new App();
            app.Open(session);
            var one = app.Groups[0];
            var two = app.Groups[1];
            // Two rows: 24 + 2 * 74 - 4 = 168.
            int height = 24 + 2 * 74 - 4;
            void Row(TileContainer group, string item, int expected)
            {
                app.Menu(group, item);
                Assert.Equal(expected, app.On(() => group.Height));
            }
            Row(one, "addRowToolStripMenuItem", height + 74);
            Row(one, "removeRowToolStripMenuItem", height);
            // Row 2 holds a tile, and one row is the least.
            Row(one, "removeRowToolStripMenuItem", height);
            // Group Two already has only one row, so its height stays the same.
            Row(two, "removeRowToolStripMenuItem", two.Height);
            Row(one, "addRowToolStripMenuItem", height + 74);
            // After the final added row, group One is saved as 6 x 3 and Two stays 4 x 1.
            Assert.Equal(new[] { new Size(6, 3), new Size(4, 1) }, app.Save(session).Groups.Select(x => x.GridSize));
        }

        [Fact]
        public void DuplicateAddsACopyOfTheGroupWithItsTilesAsShownBelow()
        {
            using var app = new App();
            app.Open(App.Write(App.Sample()));
            App.Mouse(app.Groups[0], 5 * 74 + 35, 24 + 35, "click 2");
            App.Wait(() => App.Tiles(app.Groups[0]).Count == 3);
            app.Menu(app.Groups[0], "duplicateToolStripMenuItem");
            // The copy is added after the last group, as index 2, with all three tiles.
            App.Wait(() => app.Groups.Count == 3 && App.Tiles(app.Groups[2]).Count == 3);
            var copy = app.Groups[2];
            Assert.Equal(("One", app.Groups[0].Size), (copy.Title, copy.Size));
            // The copy's tiles keep the original cells in the original order.
            Assert.Equal(new[] { new Point(3, 1), new Point(0, 0), new Point(1, 0) }, App.Tiles(copy).Select(x => app.On(() => copy.GetCoord(x))));
            // The copy has its own model, not a reference to the original's.
            Assert.NotSame(app.Groups[0].Tag, copy.Tag);
        }

        [Fact]
        public void TileMenuDuplicatesIntoTheNextFreeCellAndRemoves()
        {
            using var app = new App();
            app.Open(App.Write(App.Sample()));
            var group = app.Groups[0];
            app.Menu(App.Tiles(group)[0], "duplicateToolStripMenuItem1");
            App.Wait(() => App.Tiles(group).Count == 3);
            var copy = App.Tiles(group)[2];
            // The copy of Tool lands in (1, 0), the first free cell after the folder tile at (0,
            // 0).
            Assert.Equal(("Tool", "/bin/true", new Point(1, 0)), (copy.Title, copy.ModelInfo.ProcessFilename, app.On(() => group.GetCoord(copy))));
            Assert.NotSame(App.Tiles(group)[0].ModelInfo, copy.ModelInfo);

            var original = App.Tiles(group)[0];
            app.Menu(original, "removeToolStripMenuItem1");
            App.Wait(() => App.Tiles(group).Count == 2);
            Assert.DoesNotContain(original, App.Tiles(group));
        }

        [Fact]
        public void ShiftDragMovesATileToAFreeCellOnlyAndSaveWritesIt()
        {
            string session = App.Write(App.Sample());
            using var app = new App();
            app.Open(session);
            var group = app.Groups[0];
            var tile = App.Tiles(group)[0];
            // Holds shift and the button, moves 10 pixels first and then the rest, so the whole
            // move is dx, dy; -- lets xdotool take negative numbers.
            void Drag(int dx, int dy) => App.Mouse(tile, 35, 35, $"keydown shift mousedown 1 mousemove_relative --sync 10 0 mousemove_relative --sync -- {dx - 10} {dy} mouseup 1 keyup shift");

            // (3, 1) to the free (5, 0) stays; from there to the taken (0, 0) goes back.
            Drag(2 * 74, -74);
            App.Wait(() => app.On(() => group.GetCoord(tile)) == new Point(5, 0));
            Drag(-5 * 74, 0);
            // There is no change to wait for, so half a second passes before checking that the
            // tile stayed at (5, 0).
            System.Threading.Thread.Sleep(500);
            Assert.Equal(new Point(5, 0), app.On(() => group.GetCoord(tile)));

            Assert.Contains(app.Save(session).Groups[0].Items, x => x.Title == "Tool" && x.Position == new Point(5, 0));
        }

        [Fact]
        public void DroppedFilesSetAPlainTileAndFillAFolderTile()
        {
            string script = App.Script(App.Temp());
            string exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Launch.exe");
            using var app = new App();
            app.Open(App.Write(App.Sample()));
            var tiles = App.Tiles(app.Groups[0]);
            // Calls the tile's protected OnDragDrop directly with a file drop of the given paths.
            void Drop(Control tile, params string[] files) => app.Call(tile, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));

            Drop(tiles[0], exe, script);
            // With two files, a plain tile takes the first; Launch.exe is titled without its
            // extension.
            Assert.Equal(("Launch", exe), (tiles[0].Title, tiles[0].ModelInfo.ProcessFilename));
            Drop(tiles[0], script);
            // A single script gives the title tool.sh, extension included.
            Assert.Equal(("tool.sh", script), (tiles[0].Title, tiles[0].ModelInfo.ProcessFilename));

            Drop(tiles[1], exe, script);
            // A folder tile keeps its item Inner and adds both dropped files after it.
            Assert.Equal(new[] { "Inner", "Launch", "tool.sh" }, tiles[1].LeftContextMenuStrip.Items.Cast<ToolStripItem>().Select(x => x.Text));
        }

        [Fact]
        public void ClosedGroupShowsOnlyItsBarUntilItIsClickedAndSaveWritesWhatIsShown()
        {
            var sample = App.Sample();
            sample.Groups[1].IsExpanded = false;
            string session = App.Write(sample);
            using var app = new App();
            app.Open(session);
            var group = app.Groups[1];
            // Collapsed, only the bar shows, less than one 70-pixel row.
            Assert.True(group.Height < 70);
            App.Mouse(group, 10, 10, "click 1");
            // A click on the bar expands it to the bar plus one row, 24 + 70 = 94.
            App.Wait(() => group.Height == 24 + 70);
            Assert.Equal(new[] { true, true }, app.Save(session).Groups.Select(x => x.IsExpanded));
        }
    }
}
