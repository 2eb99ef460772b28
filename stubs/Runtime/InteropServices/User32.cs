// Plain stand-in for Windows' global hotkey API (user32.dll), which this machine lacks: it only
// keeps which key each window and id holds, and answers as the API does; as on Windows, a window's
// hotkeys go with it when it is destroyed. No key press reaches it.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RyzStudio.Runtime.InteropServices
{
    public static class User32
    {
        private static readonly Dictionary<(IntPtr, int), (int, int)> hotkeys = new Dictionary<(IntPtr, int), (int, int)>();

        /// <summary>
        /// False when that window already holds the id.
        /// </summary>
        public static bool RegisterHotKey(IntPtr hWnd, int id, int modifiers, int key)
        {
            lock (hotkeys)
            {
                if (hotkeys.ContainsKey((hWnd, id)))
                    return false;
                hotkeys[(hWnd, id)] = (modifiers, key);
            }
            Control window = Control.FromHandle(hWnd);
            if (window != null)
                window.HandleDestroyed += (sender, e) => UnregisterHotKey(hWnd, id);
            return true;
        }

        /// <summary>
        /// False when that window holds no such id.
        /// </summary>
        public static bool UnregisterHotKey(IntPtr hWnd, int id)
        {
            lock (hotkeys)
                return hotkeys.Remove((hWnd, id));
        }
    }
}
