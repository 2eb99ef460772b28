using System.Drawing;

namespace RokettoLaunch
{
    /// <summary>
    /// The app's own resources: neutral placeholder addresses and blank placeholder images.
    /// </summary>
    internal static class AppResource
    {
        public const string AppHelpURL = "https://example.com/launch/help";
        public const string AppProductURL = "https://example.com/launch";
        public const string AppAuthorURL = "https://example.com/author";
        public const string AppCompanyURL = "https://example.com";

        public static Image icon_64 => new Bitmap(64, 64);
        public static Image folder_32 => new Bitmap(32, 32);
    }
}
