// Stand-in for the outside library's key code box: records the key combination pressed in it.
// Backspace or Delete on its own clears it.
using System.Windows.Forms;

namespace RyzStudio.Windows.ThemedForms.ButtonTextBox
{
    public class ThKeyCodeTextBox : TextBox
    {
        /// <summary>
        /// ModifierCode holds the hotkey API's flags (Alt 1, Control 2, Shift 4) and KeyCode the
        /// key's virtual-key code.
        /// </summary>
        public class Results
        {
            public Keys Key { get; set; } = Keys.None;
            public int ModifierCode { get; set; }
            public int KeyCode { get; set; }
        }

        private Results value = new Results();

        public Results Value
        {
            get => value;
            set
            {
                this.value = value ?? new Results();
                this.Text = this.value.Key == Keys.None ? string.Empty : this.value.Key.ToString();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            e.Handled = true;
            e.SuppressKeyPress = true;
            switch (e.KeyCode)
            {
                case Keys.ControlKey:
                case Keys.ShiftKey:
                case Keys.Menu:
                    return;
                case Keys.Back:
                case Keys.Delete:
                    if (e.Modifiers == Keys.None)
                    {
                        this.Value = null;
                        return;
                    }
                    break;
            }
            this.Value = new Results
            {
                Key = e.KeyData,
                ModifierCode = (e.Alt ? 1 : 0) | (e.Control ? 2 : 0) | (e.Shift ? 4 : 0),
                KeyCode = (int)e.KeyCode
            };
        }
    }
}
