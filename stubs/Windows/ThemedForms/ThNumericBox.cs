// Stand-in for the outside library's themed number box: a whole-number box whose value always stays
// within Minimum and Maximum.
using System;
using System.Windows.Forms;

namespace RyzStudio.Windows.ThemedForms
{
    public class ThNumericBox : UserControl
    {
        private readonly NumericUpDown numericUpDown1 = new NumericUpDown { Dock = DockStyle.Fill };

        public ThNumericBox()
        {
            this.Controls.Add(numericUpDown1);
        }

        public bool EnableReactiveVisual { get; set; }

        /// <summary>
        /// A minimum above the maximum raises the maximum with it.
        /// </summary>
        public int Minimum
        {
            get => (int)numericUpDown1.Minimum;
            set
            {
                numericUpDown1.Maximum = Math.Max(value, this.Maximum);
                numericUpDown1.Minimum = value;
                numericUpDown1.Value = Math.Max(value, numericUpDown1.Value);
            }
        }

        /// <summary>
        /// A maximum below the minimum lowers the minimum with it.
        /// </summary>
        public int Maximum
        {
            get => (int)numericUpDown1.Maximum;
            set
            {
                numericUpDown1.Minimum = Math.Min(value, this.Minimum);
                numericUpDown1.Maximum = value;
                numericUpDown1.Value = Math.Min(value, numericUpDown1.Value);
            }
        }

        public int Value
        {
            get => (int)numericUpDown1.Value;
            set => numericUpDown1.Value = Math.Max(this.Minimum, Math.Min(this.Maximum, value));
        }
    }
}
