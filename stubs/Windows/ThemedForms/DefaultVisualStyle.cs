// Stand-in for the outside library's visual style: menu images drawn from an icon font that isn't
// here, so each is a blank placeholder of menu-icon size.
using System.Drawing;

namespace RyzStudio.Windows.ThemedForms
{
    public static class DefaultVisualStyle
    {
        public static Image GetImage(string glyph, Color colour, int padding, Font font) => new Bitmap(16, 16);
    }
}
