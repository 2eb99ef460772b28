// Stand-in for the outside library's form setup: the common dialog look.
using System.Windows.Forms;

namespace RyzStudio.Windows.Forms
{
    public static class UISetup
    {
        public static void Dialog(Form form)
        {
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
