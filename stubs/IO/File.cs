// Stand-in for the outside library's file helper: the icon associated with a file.
using System;
using System.Drawing;

namespace RyzStudio.IO
{
    public static class File
    {
        /// <summary>
        /// Gives null for a blank name or a file whose icon can't be read.
        /// </summary>
        public static Image GetIcon(string filename)
        {
            if (string.IsNullOrWhiteSpace(filename))
                return null;
            try
            {
                return Icon.ExtractAssociatedIcon(filename)?.ToBitmap();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
