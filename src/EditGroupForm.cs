/*
 * Shows the given group's title in one text box and, once the dialog closes, builds a new group
 * from it through Result. The constructor must run before Result is read, because Result relies on
 * _model being set.
 */
using RokettoLaunch.Models;
using RyzStudio.Windows.Forms;
using RyzStudio.Windows.ThemedForms.Composite;
using System.Drawing;
using System.Windows.Forms;

namespace RokettoLaunch
{
    /// <summary>
    /// Renames a group; GridSize, IsExpanded and Items are carried over.
    /// </summary>
    public class EditGroupForm : Form
    {
        private readonly TileGroupModel _model;

        public EditGroupForm(TileGroupModel model)
        {
            InitializeComponent();
            UISetup.Dialog(this);

            // A null model becomes a new TileGroupModel, so Result can always read GridSize,
            // IsExpanded and Items without a null check.
            _model = model ?? new();

            textBox1.Text = _model.Title;
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            textBox1 = new TextBox();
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
            // dialogFooter1
            // 
            dialogFooter1.BackColor = Color.FromArgb(240, 240, 240);
            dialogFooter1.Button1Text = "&OK";
            dialogFooter1.Dialog = this;
            dialogFooter1.Dock = DockStyle.Bottom;
            dialogFooter1.Location = new Point(0, 77);
            dialogFooter1.Name = "dialogFooter1";
            dialogFooter1.Size = new Size(384, 84);
            // 
            // EditGroupForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(384, 161);
            Controls.Add(dialogFooter1);
            Controls.Add(textBox1);
            Controls.Add(label1);
            MinimumSize = new Size(400, 200);
            Name = "EditGroupForm";
            Text = "Edit Group";
            ResumeLayout(false);
            PerformLayout();
        }

        private Label label1;
        private TextBox textBox1;
        private DialogFooter dialogFooter1;

        /// <summary>
        /// Each read builds a new model from the text box as it is at that moment. It does not look
        /// at DialogResult, so the caller decides whether to use it.
        /// </summary>
        public TileGroupModel Result => new()
        {
            Title = textBox1.Text,
            GridSize = _model.GridSize,
            IsExpanded = _model.IsExpanded,
            Items = _model.Items
        };
    }
}
