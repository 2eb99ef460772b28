// Stand-in for the outside library's About dialog: the logo, the product name and version, the
// copyright years and three links, each opened through Process.Execute.
using System;
using System.Drawing;
using System.Windows.Forms;
using RyzStudio.Windows.Forms;
using RyzStudio.Windows.ThemedForms.Composite;

namespace RyzStudio.Windows.ThemedForms
{
    public class AboutForm : Form
    {
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private LinkLabel linkLabel1;
        private LinkLabel linkLabel2;
        private LinkLabel linkLabel3;
        private DialogFooter dialogFooter1;
        private int productCopyrightStartYear;

        public AboutForm()
        {
            InitializeComponent();
            UISetup.Dialog(this);

            label1.Text = Application.ProductName;
            label2.Text = "Version " + System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version;
            this.ProductCopyrightStartYear = DateTime.Today.Year;
        }

        private void InitializeComponent()
        {
            pictureBox1 = new PictureBox();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            linkLabel1 = new LinkLabel();
            linkLabel2 = new LinkLabel();
            linkLabel3 = new LinkLabel();
            dialogFooter1 = new DialogFooter();
            SuspendLayout();
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new Point(10, 20);
            pictureBox1.Size = new Size(64, 64);
            // 
            // label1, label2, label3
            // 
            label1.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            label1.Location = new Point(90, 20);
            label1.Size = new Size(280, 26);
            label2.Location = new Point(90, 48);
            label2.Size = new Size(280, 20);
            label3.Location = new Point(90, 70);
            label3.Size = new Size(280, 20);
            // 
            // linkLabel1, linkLabel2, linkLabel3
            // 
            linkLabel1.Location = new Point(90, 100);
            linkLabel2.Location = new Point(90, 122);
            linkLabel3.Location = new Point(90, 144);
            foreach (LinkLabel item in new[] { linkLabel1, linkLabel2, linkLabel3 })
            {
                item.Size = new Size(280, 20);
                item.LinkClicked += linkLabel_LinkClicked;
            }
            // 
            // dialogFooter1
            // 
            dialogFooter1.Button1Text = "&OK";
            dialogFooter1.Dialog = this;
            dialogFooter1.Dock = DockStyle.Bottom;
            dialogFooter1.Size = new Size(384, 84);
            // 
            // AboutForm
            // 
            BackColor = Color.White;
            ClientSize = new Size(384, 260);
            Controls.AddRange(new Control[] { pictureBox1, label1, label2, label3, linkLabel1, linkLabel2, linkLabel3, dialogFooter1 });
            Name = "AboutForm";
            Text = "About";
            ResumeLayout(false);
        }

        public string ProductURL
        {
            get => linkLabel1.Text;
            set => linkLabel1.Text = value;
        }

        public string AuthorURL
        {
            get => linkLabel2.Text;
            set => linkLabel2.Text = value;
        }

        public string CompanyURL
        {
            get => linkLabel3.Text;
            set => linkLabel3.Text = value;
        }

        public int ProductCopyrightStartYear
        {
            get => productCopyrightStartYear;
            set
            {
                productCopyrightStartYear = value;
                label3.Text = "\u00A9 " + value + "\u2013" + DateTime.Today.Year;
            }
        }

        public Image ProductLogo
        {
            get => pictureBox1.Image;
            set => pictureBox1.Image = value;
        }

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            RyzStudio.Diagnostics.Process.Execute(((LinkLabel)sender).Text);
        }
    }
}
