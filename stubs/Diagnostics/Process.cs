// Stand-in for the outside library's process launcher. On Windows it shell-executes; under Mono on
// Unix, where shell-execute fails, a file starts directly and anything that can't be started so (a
// URL, a document) goes to the desktop's opener, xdg-open.
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace RyzStudio.Diagnostics
{
    public static class Process
    {
        public static void Execute(string url) => Execute(url, null, null, ProcessWindowStyle.Normal, false);

        /// <summary>
        /// A blank file name starts nothing; asAdmin asks Windows for elevation ("runas").
        /// </summary>
        public static void Execute(string filename, string workingDirectory, string arguments, ProcessWindowStyle windowStyle, bool asAdmin)
        {
            if (string.IsNullOrWhiteSpace(filename))
                return;

            var info = new ProcessStartInfo
            {
                FileName = filename,
                Arguments = arguments ?? string.Empty,
                WorkingDirectory = workingDirectory ?? string.Empty,
                WindowStyle = windowStyle,
                UseShellExecute = Environment.OSVersion.Platform != PlatformID.Unix,
                Verb = asAdmin ? "runas" : string.Empty
            };

            try
            {
                System.Diagnostics.Process.Start(info);
            }
            catch (Win32Exception) when (!info.UseShellExecute)
            {
                info.FileName = "xdg-open";
                info.Arguments = "\"" + filename + "\"";
                System.Diagnostics.Process.Start(info);
            }
        }
    }
}
