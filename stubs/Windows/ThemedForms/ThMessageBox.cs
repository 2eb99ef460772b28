// Stand-in for the outside library's themed message box: the system message box over its owner,
// shown on the owner's UI thread when called from another thread.
using System;
using System.Windows.Forms;

namespace RyzStudio.Windows.ThemedForms
{
    public static class ThMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (owner is Control control && control.InvokeRequired)
                return (DialogResult)control.Invoke(new Func<DialogResult>(() => MessageBox.Show(owner, text, caption, buttons, icon)));
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
