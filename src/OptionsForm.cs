/*
 * Edits the launcher settings: the show/hide hotkey, four check boxes and the number of tiles per
 * row. The constructor fills the controls from the given options. Result builds a new AppOptions
 * from the controls, and only the fields the dialog shows are read from them. The given options'
 * Groups, StartPosition and Height are copied unchanged.
 */
using RokettoLaunch.Models;
using RyzStudio.Windows.Forms;
using RyzStudio.Windows.ThemedForms;
using RyzStudio.Windows.ThemedForms.ButtonTextBox;
using RyzStudio.Windows.ThemedForms.Composite;
using System.Drawing;
using System.Windows.Forms;

namespace RokettoLaunch
{
    /// <summary>
    /// Edits the launcher settings; the given session's groups, position and height are carried over.
    /// </summary>
    public class OptionsForm : Form
    {
        private readonly AppOptions _model;

        public OptionsForm(AppOptions model)
        {
            InitializeComponent();
            UISetup.Dialog(this);

            // A null model becomes a new AppOptions, so the controls start from its defaults and
            // Result can still read Groups, StartPosition and Height.
            _model = model ?? new();

            textBox1.Value = _model.ShowToggleHotkey;
            checkBox1.Checked = _model.AlwaysOnTop;
            checkBox2.Checked = _model.ShowBigIcons;
            checkBox3.Checked = _model.HideOnClose;
            checkBox4.Checked = _model.HideOnExecute;

            // The 4 to 24 range is set before Value is assigned, so the stored TilesPerRow is
            // given to the control under these limits and not under its own defaults.
            numericBox1.Minimum = 4;
            numericBox1.Maximum = 24;
            numericBox1.Value = _model.TilesPerRow;
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            textBox1 = new ThKeyCodeTextBox();
            checkBox1 = new CheckBox();
            checkBox2 = new CheckBox();
            checkBox3 = new CheckBox();
            checkBox4 = new CheckBox();
            label2 = new Label();
            numericBox1 = new ThNumericBox();
            dialogFooter1 = new DialogFooter();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new Point(10, 23);
            label1.Name = "label1";
            label1.Size = new Size(120, 20);
            label1.TabIndex = 0;
            label1.Text = "Show/Hide Hotkey";
            // 
            // textBox1
            // 
            textBox1.Location = new Point(185, 20);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(184, 23);
            textBox1.TabIndex = 1;
            // 
            // checkBox1
            // 
            checkBox1.Location = new Point(10, 60);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(200, 19);
            checkBox1.TabIndex = 2;
            checkBox1.Text = "Always On Top";
            // 
            // checkBox2
            // 
            checkBox2.Location = new Point(10, 90);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new Size(200, 19);
            checkBox2.TabIndex = 3;
            checkBox2.Text = "Show Big Icons";
            // 
            // checkBox3
            // 
            checkBox3.Location = new Point(10, 120);
            checkBox3.Name = "checkBox3";
            checkBox3.Size = new Size(200, 19);
            checkBox3.TabIndex = 4;
            checkBox3.Text = "Hide On Close";
            // 
            // checkBox4
            // 
            checkBox4.Location = new Point(10, 150);
            checkBox4.Name = "checkBox4";
            checkBox4.Size = new Size(200, 19);
            checkBox4.TabIndex = 5;
            checkBox4.Text = "Hide On Execute";
            // 
            // label2
            // 
            label2.Location = new Point(10, 194);
            label2.Name = "label2";
            label2.Size = new Size(120, 20);
            label2.TabIndex = 6;
            label2.Text = "Tiles Per Row";
            // 
            // numericBox1
            // 
            numericBox1.BackColor = Color.Transparent;
            numericBox1.EnableReactiveVisual = true;
            numericBox1.Font = new Font("Segoe UI", 9F);
            numericBox1.Location = new Point(285, 185);
            numericBox1.Name = "numericBox1";
            numericBox1.Size = new Size(84, 32);
            numericBox1.TabIndex = 7;
            // 
            // dialogFooter1
            // 
            dialogFooter1.BackColor = Color.FromArgb(240, 240, 240);
            dialogFooter1.Button1Text = "&OK";
            dialogFooter1.Dialog = this;
            dialogFooter1.Dock = DockStyle.Bottom;
            dialogFooter1.Location = new Point(0, 337);
            dialogFooter1.Name = "dialogFooter1";
            dialogFooter1.Size = new Size(384, 84);
            // 
            // OptionsForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(384, 421);
            Controls.Add(dialogFooter1);
            Controls.Add(numericBox1);
            Controls.Add(label2);
            Controls.Add(checkBox4);
            Controls.Add(checkBox3);
            Controls.Add(checkBox2);
            Controls.Add(checkBox1);
            Controls.Add(textBox1);
            Controls.Add(label1);
            MinimumSize = new Size(400, 200);
            Name = "OptionsForm";
            Text = "Options";
            ResumeLayout(false);
            PerformLayout();
        }

        private Label label1;
        private ThKeyCodeTextBox textBox1;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private Label label2;
        private ThNumericBox numericBox1;
        private DialogFooter dialogFooter1;

        /// <summary>
        /// Each read builds a new AppOptions from the controls as they are now, whether the dialog
        /// ended with OK or not. TilesPerRow is whatever the numeric box holds.
        /// </summary>
        public AppOptions Result => new()
        {
            ShowToggleHotkey = textBox1.Value,
            AlwaysOnTop = checkBox1.Checked,
            ShowBigIcons = checkBox2.Checked,
            HideOnClose = checkBox3.Checked,
            HideOnExecute = checkBox4.Checked,
            TilesPerRow = numericBox1.Value,
            Groups = _model.Groups,
            StartPosition = _model.StartPosition,
            Height = _model.Height
        };
    }
}
