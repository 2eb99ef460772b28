/*
 * Edits how a tile launches a process: its title, file name, argument, working directory, window
 * style and the run-as-administrator flag. The constructor copies the model's values into the
 * controls. Result reads them back into a new TileModel and adds the given tile's Position and
 * Version unchanged.
 */
using RokettoLaunch.Models;
using RyzStudio.Windows.Forms;
using RyzStudio.Windows.ThemedForms.Composite;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace RokettoLaunch
{
    /// <summary>
    /// Adds a plain tile (given null) or edits one; an edited tile keeps its Position and Version.
    /// </summary>
    public class EditTileForm : Form
    {
        private readonly TileModel _model;

        public EditTileForm(TileModel model)
        {
            InitializeComponent();
            UISetup.Dialog(this);

            // With null, a new TileModel supplies the starting values; the folder dialog's Add
            // button relies on this.
            _model = model ?? new();

            textBox1.Text = _model.Title;
            textBox2.Text = _model.ProcessFilename;
            textBox3.Text = _model.ProcessArgument;
            textBox4.Text = _model.ProcessWorkingDirectory;
            // The value is looked up among the four ProcessWindowStyle items the combo box holds.
            // A style that is not in that list leaves nothing selected.
            comboBox1.SelectedItem = _model.ProcessWindowStyle;
            checkBox1.Checked = _model.ProcessAsAdmin;
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            textBox1 = new TextBox();
            label2 = new Label();
            textBox2 = new TextBox();
            label3 = new Label();
            textBox3 = new TextBox();
            label4 = new Label();
            textBox4 = new TextBox();
            label5 = new Label();
            comboBox1 = new ComboBox();
            checkBox1 = new CheckBox();
            dialogFooter1 = new DialogFooter();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new Point(10, 23);
            label1.Name = "label1";
            label1.Size = new Size(120, 20);
            label1.TabIndex = 0;
            label1.Text = "Title";
            // 
            // textBox1
            // 
            textBox1.Location = new Point(135, 20);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(234, 23);
            textBox1.TabIndex = 1;
            // 
            // label2
            // 
            label2.Location = new Point(10, 58);
            label2.Name = "label2";
            label2.Size = new Size(120, 20);
            label2.TabIndex = 2;
            label2.Text = "Filename";
            // 
            // textBox2
            // 
            textBox2.Location = new Point(135, 55);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(234, 23);
            textBox2.TabIndex = 3;
            // 
            // label3
            // 
            label3.Location = new Point(10, 93);
            label3.Name = "label3";
            label3.Size = new Size(120, 20);
            label3.TabIndex = 4;
            label3.Text = "Argument";
            // 
            // textBox3
            // 
            textBox3.Location = new Point(135, 90);
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(234, 23);
            textBox3.TabIndex = 5;
            // 
            // label4
            // 
            label4.Location = new Point(10, 128);
            label4.Name = "label4";
            label4.Size = new Size(120, 20);
            label4.TabIndex = 6;
            label4.Text = "Working Directory";
            // 
            // textBox4
            // 
            textBox4.Location = new Point(135, 125);
            textBox4.Name = "textBox4";
            textBox4.Size = new Size(234, 23);
            textBox4.TabIndex = 7;
            // 
            // label5
            // 
            label5.Location = new Point(10, 163);
            label5.Name = "label5";
            label5.Size = new Size(120, 20);
            label5.TabIndex = 8;
            label5.Text = "Window Style";
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Items.AddRange(new object[] { ProcessWindowStyle.Normal, ProcessWindowStyle.Hidden, ProcessWindowStyle.Minimized, ProcessWindowStyle.Maximized });
            comboBox1.Location = new Point(135, 160);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(234, 23);
            comboBox1.TabIndex = 9;
            // 
            // checkBox1
            // 
            checkBox1.Location = new Point(135, 200);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(200, 19);
            checkBox1.TabIndex = 10;
            checkBox1.Text = "Run As Administrator";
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
            // EditTileForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(384, 421);
            Controls.Add(dialogFooter1);
            Controls.Add(checkBox1);
            Controls.Add(comboBox1);
            Controls.Add(label5);
            Controls.Add(textBox4);
            Controls.Add(label4);
            Controls.Add(textBox3);
            Controls.Add(label3);
            Controls.Add(textBox2);
            Controls.Add(label2);
            Controls.Add(textBox1);
            Controls.Add(label1);
            MinimumSize = new Size(400, 200);
            Name = "EditTileForm";
            Text = "Edit Tile";
            ResumeLayout(false);
            PerformLayout();
        }

        private Label label1;
        private TextBox textBox1;
        private Label label2;
        private TextBox textBox2;
        private Label label3;
        private TextBox textBox3;
        private Label label4;
        private TextBox textBox4;
        private Label label5;
        private ComboBox comboBox1;
        private CheckBox checkBox1;
        private DialogFooter dialogFooter1;

        /// <summary>
        /// If no style is selected, the cast uses the starting model's style instead of casting
        /// null. Fields not set here, such as IsGroup and Items, keep TileModel's defaults.
        /// </summary>
        public TileModel Result => new()
        {
            Title = textBox1.Text,
            ProcessFilename = textBox2.Text,
            ProcessArgument = textBox3.Text,
            ProcessWorkingDirectory = textBox4.Text,
            ProcessWindowStyle = (ProcessWindowStyle)(comboBox1.SelectedItem ?? _model.ProcessWindowStyle),
            ProcessAsAdmin = checkBox1.Checked,
            Position = _model.Position,
            Version = _model.Version
        };
    }
}
