// Stand-in for the outside library's control helpers. Each one that changes a control does it on
// that control's UI thread, so callers can use them from inside Task.Run.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RyzStudio.Windows.Forms
{
    public static class UIControl
    {
        public static void Invoke<T>(T control, Action<T> action) where T : Control
        {
            if (control.InvokeRequired)
                control.Invoke(new MethodInvoker(() => action(control)));
            else
                action(control);
        }

        public static void Add(Control parent, Control child) => Invoke(parent, x => x.Controls.Add(child));

        public static void Clear(Control parent) => Invoke(parent, x => x.Controls.Clear());

        public static void SetText(Control control, string text) => Invoke(control, x => x.Text = text);

        public static void SetLocation(Control control, Point location) => Invoke(control, x => x.Location = location);

        public static void SetClientWidth(Control control, int width) => Invoke(control, x => x.ClientSize = new Size(width, x.ClientSize.Height));

        public static void SetClientHeight(Control control, int height) => Invoke(control, x => x.ClientSize = new Size(x.ClientSize.Width, height));

        public static void SetTopMost(Form form, bool value) => Invoke(form, x => x.TopMost = value);

        public static void SetFocus(Control control) => Invoke(control, x => x.Focus());

        /// <summary>
        /// The control itself or its nearest parent that is a T, else null.
        /// </summary>
        public static T GetParentsUntil<T>(Control control) where T : Control
        {
            for (Control item = control; item != null; item = item.Parent)
            {
                if (item is T result)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// From a context-menu item, also one in a submenu, to the control its ContextMenuStrip was
        /// opened on, then up to the nearest T.
        /// </summary>
        public static T GetOwner<T>(ToolStripItem menuItem) where T : Control
        {
            ToolStrip strip = menuItem?.Owner;
            while (strip is ToolStripDropDown dropDown && !(strip is ContextMenuStrip))
                strip = dropDown.OwnerItem?.Owner;
            return GetParentsUntil<T>((strip as ContextMenuStrip)?.SourceControl);
        }

        public static T GetTag<T>(Control control) => control?.Tag is T result ? result : default;

        public static void MoveTop(Control parent, Control child) => Move(parent, child, index => 0);

        public static void MoveUp(Control parent, Control child) => Move(parent, child, index => index - 1);

        public static void MoveDown(Control parent, Control child) => Move(parent, child, index => index + 1);

        public static void MoveBottom(Control parent, Control child) => Move(parent, child, index => parent.Controls.Count - 1);

        private static void Move(Control parent, Control child, Func<int, int> newIndex)
        {
            Invoke(parent, x =>
            {
                int index = x.Controls.GetChildIndex(child, false);
                if (index < 0)
                    return;
                x.Controls.SetChildIndex(child, Math.Max(0, Math.Min(x.Controls.Count - 1, newIndex(index))));
            });
        }
    }
}
