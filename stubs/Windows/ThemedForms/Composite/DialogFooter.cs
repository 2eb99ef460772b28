// Stand-in for the outside library's dialog footer: the strip at a dialog's bottom with an OK-type
// button and a Cancel button, which Enter and Escape also press.
using System.Windows.Forms;

namespace RyzStudio.Windows.ThemedForms.Composite
{
    public class DialogFooter : UserControl
    {
        private readonly Button button1 = new Button { DialogResult = DialogResult.OK, Text = "&OK" };
        private readonly Button button2 = new Button { DialogResult = DialogResult.Cancel, Text = "&Cancel" };
        private Form dialog;

        public DialogFooter()
        {
            this.Controls.Add(button1);
            this.Controls.Add(button2);
        }

        public string Button1Text
        {
            get => button1.Text;
            set => button1.Text = value;
        }

        public Form Dialog
        {
            get => dialog;
            set
            {
                dialog = value;
                dialog.AcceptButton = button1;
                dialog.CancelButton = button2;
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            button1.Size = button2.Size = new System.Drawing.Size(75, 23);
            int top = (this.Height - button2.Height) / 2;
            button2.Location = new System.Drawing.Point(this.Width - button2.Width - 10, top);
            button1.Location = new System.Drawing.Point(button2.Left - button1.Width - 6, top);
        }
    }
}
