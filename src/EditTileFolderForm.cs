/*
 * Edits a folder tile: a title box plus a list box of child tiles that the Add, Edit and Remove
 * buttons change. Each Add or Edit opens a nested EditTileForm as a modal dialog and takes its
 * Result only on OK. The list box is the only working list of children while the dialog is open.
 * Result turns its contents back into a list, marks the tile as a group and keeps the given tile's
 * Position.
 */
using RokettoLaunch.Models;
using RyzStudio.Windows.Forms;
using RyzStudio.Windows.ThemedForms.Composite;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RokettoLaunch
{
    /// <summary>
    /// Adds or edits a folder tile. The list box holds a copy of the items, so Cancel changes nothing.
    /// </summary>
    public class EditTileFolderForm : Form
    {
        private readonly TileModel _model;

        public EditTileFolderForm(TileModel model)
        {
            InitializeComponent();
            UISetup.Dialog(this);

            _model = model ?? new();

            textBox1.Text = _model.Title;
            listBox1.Items.AddRange(_model.Items.ToArray());
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            textBox1 = new TextBox();
            listBox1 = new ListBox();
            button1 = new Button();
            button2 = new Button();
            button3 = new Button();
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
            // listBox1
            // 
            listBox1.IntegralHeight = false;
            listBox1.Location = new Point(10, 60);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(269, 260);
            listBox1.TabIndex = 2;
            // 
            // button1
            // 
            button1.Location = new Point(289, 60);
            button1.Name = "button1";
            button1.Size = new Size(80, 28);
            button1.TabIndex = 3;
            button1.Text = "&Add";
            button1.Click += button1_Click;
            // 
            // button2
            // 
            button2.Location = new Point(289, 95);
            button2.Name = "button2";
            button2.Size = new Size(80, 28);
            button2.TabIndex = 4;
            button2.Text = "&Edit";
            button2.Click += button2_Click;
            // 
            // button3
            // 
            button3.Location = new Point(289, 130);
            button3.Name = "button3";
            button3.Size = new Size(80, 28);
            button3.TabIndex = 5;
            button3.Text = "&Remove";
            button3.Click += button3_Click;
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
            // EditTileFolderForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(384, 421);
            Controls.Add(dialogFooter1);
            Controls.Add(button3);
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(listBox1);
            Controls.Add(textBox1);
            Controls.Add(label1);
            MinimumSize = new Size(400, 200);
            Name = "EditTileFolderForm";
            Text = "Edit Folder";
            ResumeLayout(false);
            PerformLayout();
        }

        private Label label1;
        private TextBox textBox1;
        private ListBox listBox1;
        private Button button1;
        private Button button2;
        private Button button3;
        private DialogFooter dialogFooter1;

        private void button1_Click(object sender, EventArgs e)
        {
            // Passing null makes EditTileForm start from a new empty tile, so the added child gets
            // that tile's default Position and Version.
            var form = new EditTileForm(null);
            if (form.ShowDialog() == DialogResult.OK)
                listBox1.Items.Add(form.Result);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // When nothing is selected, SelectedItem is null, the pattern fails and the button
            // does nothing.
            if (listBox1.SelectedItem is not TileModel model)
                return;

            var form = new EditTileForm(model);
            // Setting the item at SelectedIndex replaces the tile in place, so the order of the
            // children stays the same.
            if (form.ShowDialog() == DialogResult.OK)
                listBox1.Items[listBox1.SelectedIndex] = form.Result;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and that case is skipped.
            if (listBox1.SelectedIndex >= 0)
                listBox1.Items.RemoveAt(listBox1.SelectedIndex);
        }

        /// <summary>
        /// Cast&lt;TileModel&gt; holds because only TileModel objects are ever put in the list box.
        /// Any field of the given tile other than Position is not set here, so it takes TileModel's
        /// default.
        /// </summary>
        public TileModel Result => new()
        {
            Title = textBox1.Text,
            IsGroup = true,
            Items = listBox1.Items.Cast<TileModel>().ToList(),
            Position = _model.Position
        };
    }
}
