/*
 * A 70x70 movable tile control that displays a TileModel and launches it. A plain tile shows the
 * icon of its resolved executable and starts the process on a left click. A group tile shows a
 * folder icon, and a left click opens a context menu of its items, each of which launches its own
 * process. Dropping files onto a plain tile replaces its model with one built from the first file;
 * dropping onto a group appends one model per file. The owning MainForm's session settings choose
 * the icon size in the group menu and whether the window hides on launch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using RokettoLaunch.Models;
using RyzStudio.IO;
using RyzStudio.Windows.Forms;
using RyzStudio.Windows.TileForms;

namespace RokettoLaunch.Windows.Forms
{
    public partial class TilePanel : Tile
    {
        /// <summary>
        /// Starts as an empty model. LoadInfo replaces this reference with the model it is given.
        /// </summary>
        protected TileModel modelInfo = new TileModel();

        public TilePanel()
        {
            this.InitializeComponent();

            // Required for OnDragOver and OnDragDrop to be raised.
            this.AllowDrop = true;
            this.Font = new System.Drawing.Font(this.Font.FontFamily, 8.25F);
            Size = new System.Drawing.Size(width: 70, height: 70);

            AutoScaleMode = AutoScaleMode.None;
            this.EnableMovable = true;
        }


        [Browsable(false)]
        public TileModel ModelInfo
        {
            get { return this.modelInfo; }
        }

        public TileContainer TileContainer
        {
            get { return UIControl.GetParentsUntil<TileContainer>(this); }
        }
        protected MainForm MainForm
        {
            get { return UIControl.GetParentsUntil<MainForm>(this); }
        }


        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // Accepts only file-list drops and shows them as a link effect; anything else is
            // refused.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Link : DragDropEffects.None;
        }
        protected override void OnDragDrop(DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // For a group, each non-blank file name becomes a new child item. A null drop list
            // adds nothing. The menu is rebuilt afterwards so the new items appear.
            if (this.ModelInfo.IsGroup)
            {
                foreach (string filename in files ?? new string[0])
                {
                    TileModel model = this.GetTileModel(filename);
                    if (model != null)
                        this.ModelInfo.Items.Add(model);
                }
                this.InvalidateGroupMenu(this.ModelInfo);
            }
            else
            {
                // A plain tile uses only the first dropped file, and the rest are ignored.
                if ((files?.Length ?? 0) > 0)
                    this.LoadInfo(filename: files[0]);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // A click with Shift held does nothing here, for both plain and group tiles.
            if (Control.ModifierKeys == Keys.Shift)
                return;
            if (ModelInfo == null)
                return;

            if (e.Button == MouseButtons.Left)
            {
                if (this.ModelInfo.IsGroup)
                {
                    // Icons are 24 pixels when big icons are on, or when there is no main form or
                    // session, and 16 pixels otherwise; the ?? is evaluated before the
                    // conditional.
                    int size = this.MainForm?.CurrentSession?.ShowBigIcons ?? true ? 24 : 16;
                    this.LeftContextMenuStrip.ImageScalingSize = new System.Drawing.Size(size, size);
                    this.LeftContextMenuStrip?.Show(this, e.Location);
                }
                else
                {
                    // Forwards the single click with Clicks of 1, so the Clicks check in
                    // OnMouseDoubleClick lets the plain tile launch.
                    this.OnMouseDoubleClick(e);
                }
            }
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (Control.ModifierKeys == Keys.Shift)
                return;
            // A real double click (Clicks 2) follows a click that has launched the tile already.
            if (e.Button == MouseButtons.Left && e.Clicks < 2)
                this.Execute(model: this.ModelInfo);
        }


        /// <summary>
        /// Clears the icon before choosing a new one. Reading CleanProcessFilename for the icon may
        /// set model.Version.
        /// </summary>
        public void LoadInfo(TileModel model)
        {
            this.modelInfo = model;

            this.LargeIcon = null;
            this.Title = model.Title;
            if (this.modelInfo.IsGroup)
            {
                this.LargeIcon = AppResource.folder_32;
                this.InvalidateGroupMenu(model: this.modelInfo);
            }
            else
                this.LargeIcon = RyzStudio.IO.File.GetIcon(model.CleanProcessFilename);
            this.toolTip1.SetToolTip(this, this.Title);
        }
        /// <summary>
        /// A blank file name leaves the tile and its current model unchanged.
        /// </summary>
        public void LoadInfo(string filename)
        {
            TileModel t = this.GetTileModel(filename);
            if (t == null)
                return;
            this.LoadInfo(model: t);
        }
        /// <summary>
        /// Group models are never started. The main form is hidden before launch when HideOnExecute
        /// is set or no session is available.
        /// </summary>
        private void Execute(TileModel model)
        {
            if (model == null)
                return;
            if (model.IsGroup)
                return;

            if (this.MainForm != null)
            {
                if (this.MainForm.CurrentSession?.HideOnExecute ?? true)
                    this.MainForm.Visible = false;
            }
            RyzStudio.Diagnostics.Process.Execute(model.CleanProcessFilename, model.CleanProcessWorkingDirectory, model.CleanProcessArgument, model.ProcessWindowStyle, model.ProcessAsAdmin);
        }
        /// <summary>
        /// Creates the menu on first use, then clears it and rebuilds it from the model's items.
        /// Each entry stores its model in Tag, and its click handler reads the Tag back to launch
        /// that model.
        /// </summary>
        private void InvalidateGroupMenu(TileModel model)
        {
            if (this.LeftContextMenuStrip == null)
                this.LeftContextMenuStrip = new ContextMenuStrip();
            this.LeftContextMenuStrip.Items.Clear();

            foreach (var gm in model?.Items ?? new List<TileModel>())
            {
                var mnu = this.LeftContextMenuStrip.Items.Add(text: gm.Title);
                mnu.Image = RyzStudio.IO.File.GetIcon(gm.CleanProcessFilename);
                mnu.Tag = gm;
                mnu.Click += (object sender, System.EventArgs e) =>
                {
                    ToolStripMenuItem mnu = (ToolStripMenuItem)sender;
                    if (mnu == null)
                        return;
                    TileModel m = mnu.Tag as TileModel;
                    if (m == null)
                        return;

                    this.Execute(model: m);
                };
            }
        }

        /// <summary>
        /// The title defaults to the file name with its extension, such as "notes.txt". For an
        /// existing .exe, the product name from its version info replaces the title. If that is
        /// blank, the name without extension is used, so "C:\Tools\app.exe" with no product name
        /// becomes "app".
        /// </summary>
        private TileModel GetTileModel(string filename)
        {
            if (string.IsNullOrWhiteSpace(value: filename))
                return null;

            TileModel model = new TileModel
            {
                ProcessFilename = filename,
                Title = Path.GetFileName(path: filename),
            };

            if (Path.GetExtension(path: filename).Equals(value: ".exe", comparisonType: StringComparison.CurrentCultureIgnoreCase))
            {
                if (System.IO.File.Exists(path: filename))
                {
                    try
                    {
                        var info = FileVersionInfo.GetVersionInfo(fileName: filename);
                        if (info != null)
                            model.Title = info.ProductName;
                    }
                    catch
                    {
                    }
                }
                if (string.IsNullOrWhiteSpace(value: model.Title))
                    model.Title = Path.GetFileNameWithoutExtension(path: filename);
            }

            return model;
        }
    }
}
