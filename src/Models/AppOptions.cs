/*
 * Holds application settings with their defaults: the show/hide hotkey, window and launch
 * behaviour flags, tiles per row, the list of tile groups, the start position and the window
 * height.
 */
using System.Collections.Generic;
using System.Drawing;
using RyzStudio.Windows.ThemedForms.ButtonTextBox;

namespace RokettoLaunch.Models
{
    public class AppOptions
    {
        public ThKeyCodeTextBox.Results ShowToggleHotkey { get; set; }
        public bool AlwaysOnTop { get; set; } = false;
        public int TilesPerRow { get; set; } = 8;
        public bool ShowBigIcons { get; set; } = true;
        public bool HideOnClose { get; set; } = true;
        public bool HideOnExecute { get; set; } = true;
        public List<TileGroupModel> Groups { get; set; } = new List<TileGroupModel>();
        public Point StartPosition { get; set; } = Point.Empty;
        public int Height { get; set; } = 280;
    }
}
