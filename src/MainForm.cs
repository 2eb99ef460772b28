/*
 * A Windows Forms window that keeps launcher tiles in groups. Each group is a TileContainer
 * stacked top to bottom in a flow panel, and the groups are saved to and loaded from session
 * files. FileSessionManager runs the new, open, save and close commands and calls back into the
 * handlers wired in the constructor, which do the actual work: reading AppOptions from JSON or
 * from a .jsnx entry, rebuilding containers from TileGroupModel, and on save gathering each
 * container's live state back into its model. CurrentSession holds the options and groups, and
 * each container's Tag holds its group model. Every edit sets HasChanged on the manager. Closing
 * can hide the window to the tray unless _requestExit is set, and a global hotkey taken from the
 * options toggles visibility.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using RokettoLaunch.Models;
using RokettoLaunch.Windows.Forms;
using RyzStudio;
using RyzStudio.IO.Compression;
using RyzStudio.Runtime.InteropServices;
using RyzStudio.Text.Json;
using RyzStudio.Windows.Forms;
using RyzStudio.Windows.ThemedForms;
using RyzStudio.Windows.TileForms;

namespace RokettoLaunch;

public class MainForm : Form
{
    /// <summary>
    /// Passed to RegisterHotKey, matched against the WParam of WM_HOTKEY, and used again to
    /// unregister, so all three places must agree.
    /// </summary>
    private const int ToggleHotkeyId = 1;
    /// <summary>
    /// Windows sends WM_QUERYENDSESSION when the user's session is ending, and posts WM_HOTKEY when
    /// a registered hotkey is pressed.
    /// </summary>
    private const int WM_QUERYENDSESSION = 0x0011;
    private const int WM_HOTKEY = 0x0312;

    /// <summary>
    /// Owns the session state (New, Open, Close) and the changed flag that the menus and closing
    /// logic read.
    /// </summary>
    private readonly FileSessionManager _fileSessionManager;
    /// <summary>
    /// Set only while a save is writing. File menu commands and a second save return at once while
    /// it is set.
    /// </summary>
    private bool _isBusy;
    /// <summary>
    /// When true, OnClosing skips hide-to-tray. It is set by both Exit items, by the end-of-session
    /// message and by a confirmed close, and it is reset before the form finally closes.
    /// </summary>
    private bool _requestExit;

    /// <summary>
    /// Holds the tray icon and the context menus, so Dispose releases them together.
    /// </summary>
    private IContainer components;
    private SaveFileDialog saveFileDialog1;
    private OpenFileDialog openFileDialog1;
    private NotifyIcon notifyIcon1;
    private ContextMenuStrip contextMenuStrip2;
    private ToolStripMenuItem exitToolStripMenuItem1;
    private MenuStrip menuStrip1;
    private ToolStripMenuItem fileToolStripMenuItem;
    private ToolStripMenuItem viewToolStripMenuItem;
    private ToolStripMenuItem toolsToolStripMenuItem;
    private ToolStripMenuItem helpToolStripMenuItem1;
    private ToolStripMenuItem newToolStripMenuItem;
    private ToolStripMenuItem openToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem13;
    private ToolStripMenuItem closeToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem14;
    private ToolStripMenuItem saveToolStripMenuItem;
    private ToolStripMenuItem saveAsToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem15;
    private ToolStripMenuItem exitToolStripMenuItem2;
    private ToolStripMenuItem showBigIconsToolStripMenuItem;
    private ToolStripMenuItem alwaysOnTopToolStripMenuItem;
    private ToolStripMenuItem optionsToolStripMenuItem;
    private ToolStripMenuItem viewHelpToolStripMenuItem1;
    private ToolStripSeparator toolStripMenuItem16;
    private ToolStripMenuItem aboutToolStripMenuItem1;
    private ToolStripMenuItem editToolStripMenuItem2;
    private ToolStripMenuItem addGroupToolStripMenuItem;
    private ContextMenuStrip tileContainerMenu1;
    private ToolStripMenuItem addTileToolStripMenuItem;
    private ToolStripMenuItem editToolStripMenuItem;
    private ToolStripMenuItem removeToolStripMenuItem;
    private FlowLayoutPanel flowLayoutPanel1;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem rowToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem moveToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem addFolderToolStripMenuItem;
    private ToolStripMenuItem addRowToolStripMenuItem;
    private ToolStripMenuItem removeRowToolStripMenuItem;
    private ToolStripMenuItem topToolStripMenuItem;
    private ToolStripMenuItem upToolStripMenuItem;
    private ToolStripMenuItem downToolStripMenuItem;
    private ToolStripMenuItem bottomToolStripMenuItem;
    private Panel panel1;
    private ToolStripMenuItem duplicateToolStripMenuItem;
    private ContextMenuStrip tileMenu1;
    private ToolStripMenuItem editToolStripMenuItem1;
    private ToolStripMenuItem removeToolStripMenuItem1;
    private ToolStripMenuItem duplicateToolStripMenuItem1;
    private ToolStripSeparator toolStripSeparator4;

    public MainForm()
    {
        InitializeComponent();

        // Repeats the designer's setting after InitializeComponent, so saved heights and positions
        // are applied as plain pixels.
        AutoScaleMode = AutoScaleMode.None;
        Text = Application.ProductName;

        // Menu icons are drawn in black at scale 2 from DefaultVisualStyle by key.
        newToolStripMenuItem.Image = DefaultVisualStyle.GetImage("a", Color.Black, 2, null);
        openToolStripMenuItem.Image = DefaultVisualStyle.GetImage("b", Color.Black, 2, null);
        saveToolStripMenuItem.Image = DefaultVisualStyle.GetImage("c", Color.Black, 2, null);
        optionsToolStripMenuItem.Image = DefaultVisualStyle.GetImage("i", Color.Black, 2, null);
        viewHelpToolStripMenuItem1.Image = DefaultVisualStyle.GetImage("j", Color.Black, 2, null);

        // The manager shows these two dialogs itself and awaits the handlers below. Each handler
        // returns true to let the state change go ahead.
        _fileSessionManager = new FileSessionManager();
        _fileSessionManager.OpenFileDialog = openFileDialog1;
        _fileSessionManager.SaveFileDialog = saveFileDialog1;
        _fileSessionManager.OnNewing += fileSessionManager_OnNewSession;
        _fileSessionManager.OnLoading += fileSessionManager_OnLoadSession;
        _fileSessionManager.OnSaving += fileSessionManager_OnSaveSession;
        _fileSessionManager.OnClearing += fileSessionManager_OnClearSession;
        _fileSessionManager.OnFilenameChanged += fileSessionManager_OnFilenameChanged;

        // Replaces the designer's placeholder tooltip on the tray icon.
        notifyIcon1.Text = Application.ProductName;
    }

    /// <summary>
    /// Loads a session once the window is first shown. The file comes from an "o" or "open"
    /// command-line argument; without one, a .jsonfig beside the executable is tried.
    /// </summary>
    protected override async void OnShown(EventArgs e)
    {
        base.OnShown(e);

        // The first matching argument wins if both keys are given.
        var filename = WinApplication.GetCommandLine()
            .Where(x => x.Key.Equals("o") || x.Key.Equals("open"))
            .Select(x => x.Value)
            .FirstOrDefault();
        if (string.IsNullOrWhiteSpace(filename))
        {
            // For example, C:\Apps\Launch.exe gives C:\Apps\Launch.jsonfig.
            filename = Path.ChangeExtension(Application.ExecutablePath, "jsonfig");
        }

        // With no file, or one that can't be read, the session starts with default options and no
        // groups, without going through the session manager.
        if (string.IsNullOrWhiteSpace(filename) || !File.Exists(filename) || !await _fileSessionManager.OpenSession(filename))
        {
            CurrentSession = new AppOptions();
            InvalidateOptions();
        }
    }

    /// <summary>
    /// Has three outcomes: hide to tray, hold the close while unsaved changes are asked about, or
    /// really close.
    /// </summary>
    protected override async void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);

        // Ensures HideOnClose can be read even before any session loaded.
        if (CurrentSession == null)
        {
            CurrentSession = new AppOptions();
        }

        // Closing from a visible window only hides it, and the tray icon stays, so the program
        // keeps running.
        if (CurrentSession.HideOnClose && !_requestExit)
        {
            Visible = !Visible;
            e.Cancel = true;
            return;
        }

        // The close is held while the session manager asks about unsaved changes; once it answers
        // true (Yes saved, or No), the form closes again. Cancel keeps the program as it was.
        if (_fileSessionManager.SessionState != FileSessionManager.SessionStateEnum.Close)
        {
            e.Cancel = true;
            // The handler returns to the caller at this await, which is why Cancel is set first
            // and the close is started again with Close() once the answer is known.
            _requestExit = await _fileSessionManager.CloseSession();
            if (_requestExit)
            {
                Close();
            }

            return;
        }

        // Reached on the real close, including the repeated Close() above, after the session state
        // is already Close.
        _requestExit = false;

        // A null hotkey setting falls back to an empty result whose Key is None, and Key None
        // means nothing was registered.
        if ((CurrentSession?.ShowToggleHotkey ?? new RyzStudio.Windows.ThemedForms.ButtonTextBox.ThKeyCodeTextBox.Results()).Key != Keys.None)
        {
            User32.UnregisterHotKey(Handle, ToggleHotkeyId);
        }

        // The program ends here, so the tray icon goes too.
        notifyIcon1.Visible = false;
    }

    /// <summary>
    /// Handles system shutdown and the global toggle hotkey before normal message handling.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
        {
            case WM_QUERYENDSESSION:
                // Set before Application.Exit so OnClosing closes rather than hiding to the tray.
                _requestExit = true;
                Application.Exit();
                break;
            case WM_HOTKEY:
                // WParam carries the id given at registration; any other id is ignored.
                if (m.WParam.ToInt32() == ToggleHotkeyId)
                {
                    Visible = !Visible;
                }
                break;
        }

        // Both messages are still passed on to the base handler.
        base.WndProc(ref m);
    }

    /// <summary>
    /// Options and group list of the open session. Groups here are only refreshed from the
    /// containers when saving.
    /// </summary>
    public AppOptions CurrentSession { get; set; }

    /// <summary>
    /// Reapplies the hotkey and top-most setting from CurrentSession. It is called after load,
    /// after the options dialog and for a fresh session.
    /// </summary>
    private void InvalidateOptions()
    {
        // Runs through UIControl.Invoke because the load handler calls this from a worker thread.
        // Unregistering first means a changed or cleared key doesn't stay active.
        UIControl.Invoke(this, x =>
        {
            User32.UnregisterHotKey(Handle, ToggleHotkeyId);
        });

        if ((CurrentSession?.ShowToggleHotkey ?? new RyzStudio.Windows.ThemedForms.ButtonTextBox.ThKeyCodeTextBox.Results()).Key != Keys.None)
        {
            UIControl.Invoke(this, x =>
            {
                // Registers the modifier and key codes stored in the options under the same id
                // used by WndProc.
                User32.RegisterHotKey(Handle, ToggleHotkeyId, CurrentSession.ShowToggleHotkey.ModifierCode, CurrentSession.ShowToggleHotkey.KeyCode);
            });
        }

        UIControl.SetTopMost(this, CurrentSession.AlwaysOnTop);
    }

    /// <summary>
    /// Menu state is computed each time the menu bar opens rather than kept in sync. Save needs an
    /// opened file with changes, so a new session can only use Save As.
    /// </summary>
    private void menuStrip1_MenuActivate(object sender, EventArgs e)
    {
        closeToolStripMenuItem.Enabled = _fileSessionManager.SessionState != FileSessionManager.SessionStateEnum.Close;
        saveToolStripMenuItem.Enabled = _fileSessionManager.SessionState == FileSessionManager.SessionStateEnum.Open && _fileSessionManager.HasChanged;
        saveAsToolStripMenuItem.Enabled = _fileSessionManager.SessionState != FileSessionManager.SessionStateEnum.Close;
        addGroupToolStripMenuItem.Enabled = _fileSessionManager.SessionState != FileSessionManager.SessionStateEnum.Close;

        // Without a session, big icons show as checked and always-on-top as unchecked.
        showBigIconsToolStripMenuItem.Checked = CurrentSession?.ShowBigIcons ?? true;
        alwaysOnTopToolStripMenuItem.Checked = CurrentSession?.AlwaysOnTop ?? false;
    }

    /// <summary>
    /// A middle click on a group adds a blank "New Tile" at the container's next coordinate; other
    /// buttons do nothing.
    /// </summary>
    private void tileContainer_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Middle)
        {
            return;
        }

        if (sender is not Control)
        {
            return;
        }

        // The click may come from a child control, so the enclosing TileContainer is looked up
        // from the sender.
        var container = UIControl.GetParentsUntil<TileContainer>(sender as Control);
        if (container == null)
        {
            return;
        }

        var coord = container.GetNextCoord();
        var model = new TileModel
        {
            Title = "New Tile",
            IsGroup = false
        };

        var panel = new TilePanel();
        panel.ContextMenuStrip = tileMenu1;
        panel.LoadInfo(model);

        container.Add(panel, coord.X, coord.Y);

        // Only the manager's flag is set. The group model's Items is rebuilt from the panels at
        // save time.
        _fileSessionManager.HasChanged = true;
    }

    /// <summary>
    /// File commands are dropped while a save is writing.
    /// </summary>
    private async void newToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (_isBusy)
        {
            return;
        }

        await _fileSessionManager.NewSession();
    }

    private async void openToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (_isBusy)
        {
            return;
        }

        await _fileSessionManager.OpenSession();
    }

    private async void closeToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (_isBusy)
        {
            return;
        }

        await _fileSessionManager.CloseSession();
    }

    private async void saveToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (_isBusy)
        {
            return;
        }

        await _fileSessionManager.SaveSession();
    }

    private async void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (_isBusy)
        {
            return;
        }

        await _fileSessionManager.SaveAsSession();
    }

    /// <summary>
    /// Sets _requestExit so the close skips hide-to-tray. The unsaved-changes prompt in OnClosing
    /// still runs.
    /// </summary>
    private void exitToolStripMenuItem2_Click(object sender, EventArgs e)
    {
        if (_isBusy)
        {
            return;
        }

        _requestExit = true;
        Close();
    }

    /// <summary>
    /// Not guarded by _isBusy. The menu item is enabled only while a session is New or Open.
    /// </summary>
    private async void addGroupToolStripMenuItem_Click(object sender, EventArgs e)
    {
        await AddNewTileGroup();
    }

    /// <summary>
    /// Only flips the stored option. Nothing here redraws the tiles.
    /// </summary>
    private void showBigIconsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (CurrentSession == null)
        {
            return;
        }

        CurrentSession.ShowBigIcons = !CurrentSession.ShowBigIcons;
    }

    /// <summary>
    /// Applied straight to TopMost, while the options dialog goes through InvalidateOptions
    /// instead.
    /// </summary>
    private void alwaysOnTopToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (CurrentSession == null)
        {
            return;
        }

        CurrentSession.AlwaysOnTop = !CurrentSession.AlwaysOnTop;
        TopMost = CurrentSession.AlwaysOnTop;
    }

    /// <summary>
    /// On OK the dialog's result replaces CurrentSession and is applied. Cancel leaves everything
    /// unchanged.
    /// </summary>
    private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var form = new OptionsForm(CurrentSession);
        if (form.ShowDialog() == DialogResult.OK)
        {
            CurrentSession = form.Result;
            InvalidateOptions();
        }
    }

    private void viewHelpToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        RyzStudio.Diagnostics.Process.Execute(AppResource.AppHelpURL);
    }

    private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        var form = new AboutForm
        {
            ProductURL = AppResource.AppProductURL,
            AuthorURL = AppResource.AppAuthorURL,
            CompanyURL = AppResource.AppCompanyURL,
            ProductCopyrightStartYear = 2020,
            ProductLogo = AppResource.icon_64
        };
        form.ShowDialog();
    }

    /// <summary>
    /// Only a left click toggles. The right button opens the tray menu set by the designer.
    /// </summary>
    private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            Visible = !Visible;
        }
    }

    /// <summary>
    /// Exit from the tray menu, with the same effect as File &gt; Exit but without the _isBusy
    /// check.
    /// </summary>
    private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        _requestExit = true;
        Close();
    }

    /// <summary>
    /// Returns false if the dialog is cancelled, so the session stays as it was.
    /// </summary>
    private async Task<bool> fileSessionManager_OnNewSession(FileSessionManager sender)
    {
        // Runs on a worker thread, so UI changes go through UIControl. For example, ColumnCount 6
        // and GroupCount 3 clear the panel and add three "New Group" containers, each 6 tiles wide
        // by 1 row. AutoResize runs even when the dialog is cancelled.
        return await Task.Run(async () =>
        {
            var form = new NewForm();
            var isAccepted = form.ShowDialog() == DialogResult.OK;
            if (isAccepted)
            {
                var result = form.Result;

                UIControl.Clear(flowLayoutPanel1);

                // Must be set before AddNewTileGroup, which reads TilesPerRow for each group's
                // width. This relies on CurrentSession already existing.
                CurrentSession.TilesPerRow = result.ColumnCount;

                for (int i = 0; i < result.GroupCount; i++)
                {
                    await AddNewTileGroup();
                }
            }

            AutoResize();

            return isAccepted;
        });
    }

    /// <summary>
    /// Returns false so the manager keeps its state when the file cannot be read.
    /// </summary>
    private async Task<bool> fileSessionManager_OnLoadSession(FileSessionManager sender, string filename, int formatType)
    {
        return await Task.Run(async () =>
        {
            // The format comes from the file extension, compared in lower case; formatType is not
            // used. An unknown extension, or a file that can't be read, reports a read failure and
            // keeps CurrentSession as it was.
            AppOptions session = null;
            var extension = Path.GetExtension(filename?.ToLower()?.Trim() ?? string.Empty);
            switch (extension)
            {
                case ".json":
                case ".jsonfig":
                    session = JsonSerialiser.DeserialiseFile<AppOptions>(filename);
                    break;
                case ".jsnx":
                    session = await ZFile.ReadFile<AppOptions>(filename, "Document.json");
                    break;
            }

            if (session == null)
            {
                ThMessageBox.Show(this, "Unable to read session", "Load session", MessageBoxButtons.OK, MessageBoxIcon.None);
                return false;
            }

            CurrentSession = session;

            // An empty StartPosition or a zero Height means none was saved, and the window keeps
            // its current place or size.
            if (!CurrentSession.StartPosition.IsEmpty)
            {
                UIControl.SetLocation(this, CurrentSession.StartPosition);
            }

            if (CurrentSession.Height > 0)
            {
                UIControl.SetClientHeight(this, CurrentSession.Height);
            }

            // Options are applied before the tiles are built, so the hotkey and top-most setting
            // follow the loaded file.
            InvalidateOptions();

            // LoadTileGroups clears the current containers first, so the loaded groups replace
            // rather than add.
            await LoadTileGroups(CurrentSession.Groups);

            AutoResize();

            UIControl.SetFocus(this);

            return true;
        });
    }

    /// <summary>
    /// Returns false for a blank filename, while a concurrent save is running, or when writing
    /// fails.
    /// </summary>
    private async Task<bool> fileSessionManager_OnSaveSession(FileSessionManager sender, string filename, int formatType, bool showNotices)
    {
        if (string.IsNullOrWhiteSpace(filename))
        {
            return false;
        }

        // With no groups on screen, nothing is written, yet true is returned, so the manager
        // treats the save as done.
        if (!flowLayoutPanel1.Controls.OfType<TileContainer>().Any())
        {
            return true;
        }

        return await Task.Run(async () =>
        {
            // Checked inside the task so that two saves queued together don't write at the same
            // time.
            if (_isBusy)
            {
                return false;
            }

            _isBusy = true;

            if (CurrentSession == null)
            {
                CurrentSession = new AppOptions();
            }

            // Window position and client height are stored so that loading can restore them.
            CurrentSession.StartPosition = Location;
            CurrentSession.Height = ClientSize.Height;
            // The list is rebuilt in display order, so the Move commands decide the saved order of
            // groups.
            CurrentSession.Groups = new List<TileGroupModel>();

            foreach (var container in flowLayoutPanel1.Controls.OfType<TileContainer>())
            {
                // Containers whose Tag is not a TileGroupModel are skipped.
                var group = GetTileGroup(container);
                if (group == null)
                {
                    continue;
                }

                CurrentSession.Groups.Add(group);
            }

            var result = GenericResult.Create();

            // The extension picks the format, as in loading. Anything else fails with "Format not
            // supported".
            switch (Path.GetExtension(filename?.ToLower()?.Trim() ?? string.Empty))
            {
                case ".json":
                case ".jsonfig":
                    result = JsonSerialiser.SerialiseFile(filename, CurrentSession);
                    break;
                case ".jsnx":
                    try
                    {
                        // The existing .jsnx is deleted before writing. A failed delete is ignored
                        // and the write goes ahead.
                        File.Delete(filename);
                    }
                    catch (Exception)
                    {
                    }

                    result = await ZFile.WriteFile(filename, "Document.json", CurrentSession, null);
                    break;
                default:
                    result = GenericResult.Fault("Format not supported");
                    break;
            }

            if (result.IsSuccess)
            {
                if (showNotices)
                {
                    ThMessageBox.Show(this, "Session saved!", "Save session", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                if (showNotices)
                {
                    ThMessageBox.Show(this, "Unable to save session", "Save session", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
            }

            // Cleared before returning, so later file commands are accepted again.
            _isBusy = false;

            return result.IsSuccess;
        });
    }

    private async Task<bool> fileSessionManager_OnClearSession(FileSessionManager sender)
    {
        // Removes all containers through UIControl, because this runs on a worker thread.
        await Task.Run(() =>
        {
            UIControl.Clear(flowLayoutPanel1);
        });

        return true;
    }

    /// <summary>
    /// The title shows "New Session", the file name without extension, or just the product name,
    /// depending on the manager's state.
    /// </summary>
    private async Task fileSessionManager_OnFilenameChanged(FileSessionManager sender, string filename)
    {
        await Task.Run(() =>
        {
            switch (sender.SessionState)
            {
                case FileSessionManager.SessionStateEnum.New:
                    UIControl.SetText(this, "New Session - " + Application.ProductName);
                    break;
                case FileSessionManager.SessionStateEnum.Open:
                    // For example, D:\Work.jsnx gives "Work - " followed by the product name.
                    UIControl.SetText(this, Path.GetFileNameWithoutExtension(filename) + " - " + Application.ProductName);
                    break;
                case FileSessionManager.SessionStateEnum.Close:
                    UIControl.SetText(this, Application.ProductName);
                    break;
            }
        });
    }

    /// <summary>
    /// A null model opens the tile form for a new tile, which is placed at the container's next
    /// coordinate.
    /// </summary>
    private void addTileToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // The container is found from the clicked menu item, since this one menu is shared by all
        // group title bars.
        var container = UIControl.GetOwner<TileContainer>((ToolStripMenuItem)sender);
        if (container == null)
        {
            return;
        }

        var form = new EditTileForm(null);
        if (form.ShowDialog() == DialogResult.OK)
        {
            var model = form.Result;
            var coord = container.GetNextCoord();

            var panel = new TilePanel();
            panel.ContextMenuStrip = tileMenu1;
            panel.LoadInfo(model);

            container.Add(panel, coord.X, coord.Y);

            _fileSessionManager.HasChanged = true;
        }
    }

    /// <summary>
    /// "Add Group" in the container menu adds a folder tile inside this container, not a new
    /// container.
    /// </summary>
    private void addFolderToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var container = UIControl.GetOwner<TileContainer>((ToolStripMenuItem)sender);
        if (container == null)
        {
            return;
        }

        // A folder tile is still a TilePanel inside this container; EditTileFolderForm only builds
        // its model.
        var form = new EditTileFolderForm(null);
        if (form.ShowDialog() == DialogResult.OK)
        {
            var model = form.Result;
            var coord = container.GetNextCoord();

            var panel = new TilePanel();
            panel.ContextMenuStrip = tileMenu1;
            panel.LoadInfo(model);

            container.Add(panel, coord.X, coord.Y);

            _fileSessionManager.HasChanged = true;
        }
    }

    /// <summary>
    /// The form starts from the container's current model, and on OK its result becomes the new
    /// Tag. Tiles are safe because GetTileGroup rebuilds Items from the panels at save time.
    /// </summary>
    private void editToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var container = UIControl.GetOwner<TileContainer>((ToolStripMenuItem)sender);
        if (container == null)
        {
            return;
        }

        var form = new EditGroupForm(UIControl.GetTag<TileGroupModel>(container));
        if (form.ShowDialog() == DialogResult.OK)
        {
            var model = form.Result;

            container.Title = model.Title;
            container.Tag = model;
            container.Invalidate();

            _fileSessionManager.HasChanged = true;
        }
    }

    /// <summary>
    /// Duplicates a whole group as a new container at the end of the list.
    /// </summary>
    private async void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var container = UIControl.GetOwner<TileContainer>((ToolStripMenuItem)sender);
        if (container == null)
        {
            return;
        }

        // The source group is gathered as shown and marked expanded, before it is copied.
        var group = GetTileGroup(container);
        group.IsExpanded = true;

        try
        {
            // The JSON round trip gives a deep copy, so the new group shares no model or tile
            // objects with the source. Any failure returns without setting the changed flag.
            var copy = JsonSerializer.Deserialize<TileGroupModel>(JsonSerializer.Serialize(group));

            await AddTileGroups(copy);
        }
        catch (Exception)
        {
            return;
        }

        _fileSessionManager.HasChanged = true;
    }

    /// <summary>
    /// Row changes act on the container's grid. The new grid size reaches the model through
    /// GetTileGroup when saving.
    /// </summary>
    private void addRowToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var container = UIControl.GetOwner<TileContainer>((ToolStripDropDownItem)sender);
        if (container == null)
        {
            return;
        }

        container.AddRow();

        _fileSessionManager.HasChanged = true;
    }

    private void removeRowToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var container = UIControl.GetOwner<TileContainer>((ToolStripDropDownItem)sender);
        if (container == null)
        {
            return;
        }

        container.RemoveRow();

        _fileSessionManager.HasChanged = true;
    }

    /// <summary>
    /// The four Move commands reorder containers inside flowLayoutPanel1, and that order is the
    /// saved order.
    /// </summary>
    private void topToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var container = UIControl.GetOwner<TileContainer>((ToolStripDropDownItem)sender);
        if (container == null)
        {
            return;
        }

        UIControl.MoveTop(flowLayoutPanel1, container);

        _fileSessionManager.HasChanged = true;
    }

    private void upToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var container = UIControl.GetOwner<TileContainer>((ToolStripDropDownItem)sender);
        if (container == null)
        {
            return;
        }

        UIControl.MoveUp(flowLayoutPanel1, container);

        _fileSessionManager.HasChanged = true;
    }

    private void downToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var container = UIControl.GetOwner<TileContainer>((ToolStripDropDownItem)sender);
        if (container == null)
        {
            return;
        }

        UIControl.MoveDown(flowLayoutPanel1, container);

        _fileSessionManager.HasChanged = true;
    }

    private void bottomToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var container = UIControl.GetOwner<TileContainer>((ToolStripDropDownItem)sender);
        if (container == null)
        {
            return;
        }

        UIControl.MoveBottom(flowLayoutPanel1, container);

        _fileSessionManager.HasChanged = true;
    }

    /// <summary>
    /// Removing the container also drops its group, because groups are gathered only from
    /// containers on screen.
    /// </summary>
    private void removeToolStripMenuItem_Click(object sender, EventArgs e)
    {
        var container = UIControl.GetOwner<TileContainer>((ToolStripMenuItem)sender);
        if (container == null)
        {
            return;
        }

        flowLayoutPanel1.Controls.Remove(container);

        _fileSessionManager.HasChanged = true;
    }

    /// <summary>
    /// The tile's IsGroup flag decides whether the folder form or the plain tile form edits it.
    /// </summary>
    private void editToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        var panel = UIControl.GetOwner<TilePanel>((ToolStripMenuItem)sender);
        if (panel == null)
        {
            return;
        }

        if (panel.ModelInfo.IsGroup)
        {
            var form = new EditTileFolderForm(panel.ModelInfo);
            if (form.ShowDialog() == DialogResult.OK)
            {
                panel.LoadInfo(form.Result);

                _fileSessionManager.HasChanged = true;
            }
        }
        else
        {
            var form = new EditTileForm(panel.ModelInfo);
            if (form.ShowDialog() == DialogResult.OK)
            {
                panel.LoadInfo(form.Result);

                _fileSessionManager.HasChanged = true;
            }
        }
    }

    /// <summary>
    /// The tile model is deep-copied through JSON and the copy goes at the container's next
    /// coordinate. The copied Position is not used, and it is overwritten at save anyway.
    /// </summary>
    private void duplicateToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        var panel = UIControl.GetOwner<TilePanel>((ToolStripMenuItem)sender);
        if (panel == null)
        {
            return;
        }

        var container = UIControl.GetParentsUntil<TileContainer>(panel);
        if (container == null)
        {
            return;
        }

        TileModel model;

        try
        {
            model = JsonSerializer.Deserialize<TileModel>(JsonSerializer.Serialize(panel.ModelInfo));
        }
        catch (Exception)
        {
            return;
        }

        var coord = container.GetNextCoord();

        var newPanel = new TilePanel();
        newPanel.ContextMenuStrip = tileMenu1;
        newPanel.LoadInfo(model);

        container.Add(newPanel, coord.X, coord.Y);

        _fileSessionManager.HasChanged = true;
    }

    /// <summary>
    /// Removes the tile from its container's controls, so it is left out of the next save.
    /// </summary>
    private void removeToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        var panel = UIControl.GetOwner<TilePanel>((ToolStripMenuItem)sender);
        if (panel == null)
        {
            return;
        }

        var container = UIControl.GetParentsUntil<TileContainer>(panel);
        if (container == null)
        {
            return;
        }

        container.Controls?.Remove(panel);

        _fileSessionManager.HasChanged = true;
    }

    /// <summary>
    /// A new group is one row high and TilesPerRow wide, shown open, so CurrentSession must be set.
    /// </summary>
    private async Task AddNewTileGroup()
    {
        var model = new TileGroupModel();
        model.Title = "New Group";
        model.IsExpanded = true;
        model.GridSize = new Size(CurrentSession.TilesPerRow, 1);

        await AddTileGroups(model);

        _fileSessionManager.HasChanged = true;
    }

    private async Task AddTileGroups(TileGroupModel model)
    {
        // The container's Tag is the model instance itself, and GetTileGroup later updates that
        // same object.
        await Task.Run(() =>
        {
            var container = new TileContainer();
            container.Title = model.Title;
            container.IsOpen = model.IsExpanded;
            container.TitleContextMenuStrip = tileContainerMenu1;
            container.PaddingBottom = 0;
            container.AutoSizeHeight = true;
            container.Tag = model;

            container.AutoSize(model.GridSize.Width, model.GridSize.Height);
            // Adds 4 pixels below the size worked out from the grid.
            container.Height += 4;
            container.MouseClick += tileContainer_MouseClick;

            // UIControl.Add is used because this runs inside Task.Run.
            UIControl.Add(flowLayoutPanel1, container);

            // A null Items list gives an empty group. Tiles are placed at their stored positions.
            // Each tile is made on the UI thread, so a folder tile's menu works there.
            foreach (var item in model.Items ?? new List<TileModel>())
            {
                UIControl.Invoke(container, x =>
                {
                    var panel = new TilePanel();
                    panel.ContextMenuStrip = tileMenu1;
                    panel.LoadInfo(item);

                    x.Add(panel, item.Position.X, item.Position.Y);
                });
            }
        });
    }

    /// <summary>
    /// The container's Tag is the same TileGroupModel instance, so this updates it in place from
    /// what the container shows: its open state, grid size and tiles with their grid coordinates.
    /// </summary>
    private TileGroupModel GetTileGroup(TileContainer container)
    {
        // A container whose Tag is not a TileGroupModel gives null, and the save loop skips it.
        var group = UIControl.GetTag<TileGroupModel>(container);
        if (group == null)
        {
            return null;
        }

        group.IsExpanded = container.IsOpen;
        group.GridSize = container.GridSize;
        // Items are replaced from the live panels, so a group model swapped in by Edit keeps no
        // tiles of its own.
        group.Items = new List<TileModel>();

        foreach (var panel in container.Controls.OfType<TilePanel>())
        {
            // Each tile's Position is overwritten with its current grid coordinate, so placement
            // is read from the container, not the model.
            panel.ModelInfo.Position = container.GetCoord(panel);

            group.Items.Add(panel.ModelInfo);
        }

        return group;
    }

    /// <summary>
    /// Sets the client width to the widest group plus panel1's left padding, the form's padding and
    /// a vertical scroll bar. For example, widest 380 + 6 + 0 + 17 gives 403.
    /// </summary>
    private void AutoResize()
    {
        // With no groups, the width is left as it is.
        if (flowLayoutPanel1.Controls.Count <= 0)
        {
            return;
        }

        int width = 0;
        foreach (var container in flowLayoutPanel1.Controls.OfType<TileContainer>())
        {
            width = Math.Max(width, container.Width);
        }

        UIControl.SetClientWidth(this, width + panel1.Padding.Horizontal + Padding.Horizontal + SystemInformation.VerticalScrollBarWidth);
    }

    /// <summary>
    /// A null list just leaves the panel empty after clearing it.
    /// </summary>
    private async Task LoadTileGroups(List<TileGroupModel> groupList)
    {
        UIControl.Clear(flowLayoutPanel1);

        foreach (var group in groupList ?? new List<TileGroupModel>())
        {
            await AddTileGroups(group);
        }
    }

    /// <summary>
    /// Disposing components releases the tray icon and context menus as well.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer setup. It creates the menus and wires their Click handlers, sets the dialog filters
    /// for .jsnx and .json/.jsonfig (compressed first when saving), shows the tray icon from the
    /// start and sets the 300 by 320 minimum size.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        var resources = new ComponentResourceManager(typeof(MainForm));
        saveFileDialog1 = new SaveFileDialog();
        openFileDialog1 = new OpenFileDialog();
        notifyIcon1 = new NotifyIcon(components);
        contextMenuStrip2 = new ContextMenuStrip(components);
        exitToolStripMenuItem1 = new ToolStripMenuItem();
        menuStrip1 = new MenuStrip();
        fileToolStripMenuItem = new ToolStripMenuItem();
        newToolStripMenuItem = new ToolStripMenuItem();
        openToolStripMenuItem = new ToolStripMenuItem();
        toolStripMenuItem13 = new ToolStripSeparator();
        closeToolStripMenuItem = new ToolStripMenuItem();
        toolStripMenuItem14 = new ToolStripSeparator();
        saveToolStripMenuItem = new ToolStripMenuItem();
        saveAsToolStripMenuItem = new ToolStripMenuItem();
        toolStripMenuItem15 = new ToolStripSeparator();
        exitToolStripMenuItem2 = new ToolStripMenuItem();
        editToolStripMenuItem2 = new ToolStripMenuItem();
        addGroupToolStripMenuItem = new ToolStripMenuItem();
        viewToolStripMenuItem = new ToolStripMenuItem();
        showBigIconsToolStripMenuItem = new ToolStripMenuItem();
        alwaysOnTopToolStripMenuItem = new ToolStripMenuItem();
        toolsToolStripMenuItem = new ToolStripMenuItem();
        optionsToolStripMenuItem = new ToolStripMenuItem();
        helpToolStripMenuItem1 = new ToolStripMenuItem();
        viewHelpToolStripMenuItem1 = new ToolStripMenuItem();
        toolStripMenuItem16 = new ToolStripSeparator();
        aboutToolStripMenuItem1 = new ToolStripMenuItem();
        tileContainerMenu1 = new ContextMenuStrip(components);
        addTileToolStripMenuItem = new ToolStripMenuItem();
        addFolderToolStripMenuItem = new ToolStripMenuItem();
        editToolStripMenuItem = new ToolStripMenuItem();
        duplicateToolStripMenuItem = new ToolStripMenuItem();
        toolStripSeparator1 = new ToolStripSeparator();
        rowToolStripMenuItem = new ToolStripMenuItem();
        addRowToolStripMenuItem = new ToolStripMenuItem();
        removeRowToolStripMenuItem = new ToolStripMenuItem();
        toolStripSeparator2 = new ToolStripSeparator();
        moveToolStripMenuItem = new ToolStripMenuItem();
        topToolStripMenuItem = new ToolStripMenuItem();
        upToolStripMenuItem = new ToolStripMenuItem();
        downToolStripMenuItem = new ToolStripMenuItem();
        bottomToolStripMenuItem = new ToolStripMenuItem();
        toolStripSeparator3 = new ToolStripSeparator();
        removeToolStripMenuItem = new ToolStripMenuItem();
        flowLayoutPanel1 = new FlowLayoutPanel();
        panel1 = new Panel();
        tileMenu1 = new ContextMenuStrip(components);
        editToolStripMenuItem1 = new ToolStripMenuItem();
        duplicateToolStripMenuItem1 = new ToolStripMenuItem();
        toolStripSeparator4 = new ToolStripSeparator();
        removeToolStripMenuItem1 = new ToolStripMenuItem();
        contextMenuStrip2.SuspendLayout();
        menuStrip1.SuspendLayout();
        tileContainerMenu1.SuspendLayout();
        panel1.SuspendLayout();
        tileMenu1.SuspendLayout();
        SuspendLayout();
        //
        // saveFileDialog1
        //
        saveFileDialog1.Filter = "Session files (compressed)|*.jsnx|Session files|*.json;*.jsonfig";
        saveFileDialog1.Title = "Choose file to save the session";
        //
        // openFileDialog1
        //
        openFileDialog1.Filter = "All supported files|*.json;*.jsonfig;*.jsnx|Session files (compressed)|*.jsnx|Session files|*.json;*.jsonfig";
        openFileDialog1.Title = "Choose session file";
        //
        // notifyIcon1
        //
        notifyIcon1.ContextMenuStrip = contextMenuStrip2;
        notifyIcon1.Icon = (Icon)resources.GetObject("notifyIcon1.Icon");
        notifyIcon1.Text = "notifyIcon1";
        notifyIcon1.Visible = true;
        notifyIcon1.MouseClick += notifyIcon1_MouseClick;
        //
        // contextMenuStrip2
        //
        contextMenuStrip2.Items.AddRange(new ToolStripItem[] { exitToolStripMenuItem1 });
        contextMenuStrip2.Name = "contextMenuStrip2";
        contextMenuStrip2.Size = new Size(94, 26);
        //
        // exitToolStripMenuItem1
        //
        exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
        exitToolStripMenuItem1.Size = new Size(93, 22);
        exitToolStripMenuItem1.Text = "E&xit";
        exitToolStripMenuItem1.Click += exitToolStripMenuItem1_Click;
        //
        // menuStrip1
        //
        menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, editToolStripMenuItem2, viewToolStripMenuItem, toolsToolStripMenuItem, helpToolStripMenuItem1 });
        menuStrip1.Location = new Point(0, 0);
        menuStrip1.Name = "menuStrip1";
        menuStrip1.Size = new Size(404, 24);
        menuStrip1.TabIndex = 2;
        menuStrip1.MenuActivate += menuStrip1_MenuActivate;
        //
        // fileToolStripMenuItem
        //
        fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newToolStripMenuItem, openToolStripMenuItem, toolStripMenuItem13, closeToolStripMenuItem, toolStripMenuItem14, saveToolStripMenuItem, saveAsToolStripMenuItem, toolStripMenuItem15, exitToolStripMenuItem2 });
        fileToolStripMenuItem.Name = "fileToolStripMenuItem";
        fileToolStripMenuItem.Size = new Size(37, 20);
        fileToolStripMenuItem.Text = "&File";
        //
        // newToolStripMenuItem
        //
        newToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        newToolStripMenuItem.Name = "newToolStripMenuItem";
        newToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.N;
        newToolStripMenuItem.Size = new Size(180, 22);
        newToolStripMenuItem.Text = "&New";
        newToolStripMenuItem.Click += newToolStripMenuItem_Click;
        //
        // openToolStripMenuItem
        //
        openToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        openToolStripMenuItem.Name = "openToolStripMenuItem";
        openToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
        openToolStripMenuItem.Size = new Size(180, 22);
        openToolStripMenuItem.Text = "&Open";
        openToolStripMenuItem.Click += openToolStripMenuItem_Click;
        //
        // toolStripMenuItem13
        //
        toolStripMenuItem13.Name = "toolStripMenuItem13";
        toolStripMenuItem13.Size = new Size(177, 6);
        //
        // closeToolStripMenuItem
        //
        closeToolStripMenuItem.Name = "closeToolStripMenuItem";
        closeToolStripMenuItem.Size = new Size(180, 22);
        closeToolStripMenuItem.Text = "&Close";
        closeToolStripMenuItem.Click += closeToolStripMenuItem_Click;
        //
        // toolStripMenuItem14
        //
        toolStripMenuItem14.Name = "toolStripMenuItem14";
        toolStripMenuItem14.Size = new Size(177, 6);
        //
        // saveToolStripMenuItem
        //
        saveToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        saveToolStripMenuItem.Name = "saveToolStripMenuItem";
        saveToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
        saveToolStripMenuItem.Size = new Size(180, 22);
        saveToolStripMenuItem.Text = "&Save";
        saveToolStripMenuItem.Click += saveToolStripMenuItem_Click;
        //
        // saveAsToolStripMenuItem
        //
        saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
        saveAsToolStripMenuItem.Size = new Size(180, 22);
        saveAsToolStripMenuItem.Text = "Save &As...";
        saveAsToolStripMenuItem.Click += saveAsToolStripMenuItem_Click;
        //
        // toolStripMenuItem15
        //
        toolStripMenuItem15.Name = "toolStripMenuItem15";
        toolStripMenuItem15.Size = new Size(177, 6);
        //
        // exitToolStripMenuItem2
        //
        exitToolStripMenuItem2.Name = "exitToolStripMenuItem2";
        exitToolStripMenuItem2.Size = new Size(180, 22);
        exitToolStripMenuItem2.Text = "E&xit";
        exitToolStripMenuItem2.Click += exitToolStripMenuItem2_Click;
        //
        // editToolStripMenuItem2
        //
        editToolStripMenuItem2.DropDownItems.AddRange(new ToolStripItem[] { addGroupToolStripMenuItem });
        editToolStripMenuItem2.Name = "editToolStripMenuItem2";
        editToolStripMenuItem2.Size = new Size(39, 20);
        editToolStripMenuItem2.Text = "&Edit";
        //
        // addGroupToolStripMenuItem
        //
        addGroupToolStripMenuItem.Name = "addGroupToolStripMenuItem";
        addGroupToolStripMenuItem.Size = new Size(180, 22);
        addGroupToolStripMenuItem.Text = "&Add Group";
        addGroupToolStripMenuItem.Click += addGroupToolStripMenuItem_Click;
        //
        // viewToolStripMenuItem
        //
        viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { showBigIconsToolStripMenuItem, alwaysOnTopToolStripMenuItem });
        viewToolStripMenuItem.Name = "viewToolStripMenuItem";
        viewToolStripMenuItem.Size = new Size(44, 20);
        viewToolStripMenuItem.Text = "&View";
        //
        // showBigIconsToolStripMenuItem
        //
        showBigIconsToolStripMenuItem.Name = "showBigIconsToolStripMenuItem";
        showBigIconsToolStripMenuItem.Size = new Size(180, 22);
        showBigIconsToolStripMenuItem.Text = "Show &Big Icons";
        showBigIconsToolStripMenuItem.Click += showBigIconsToolStripMenuItem_Click;
        //
        // alwaysOnTopToolStripMenuItem
        //
        alwaysOnTopToolStripMenuItem.Name = "alwaysOnTopToolStripMenuItem";
        alwaysOnTopToolStripMenuItem.Size = new Size(180, 22);
        alwaysOnTopToolStripMenuItem.Text = "Always On &Top";
        alwaysOnTopToolStripMenuItem.Click += alwaysOnTopToolStripMenuItem_Click;
        //
        // toolsToolStripMenuItem
        //
        toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { optionsToolStripMenuItem });
        toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
        toolsToolStripMenuItem.Size = new Size(46, 20);
        toolsToolStripMenuItem.Text = "&Tools";
        //
        // optionsToolStripMenuItem
        //
        optionsToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
        optionsToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.F12;
        optionsToolStripMenuItem.Size = new Size(180, 22);
        optionsToolStripMenuItem.Text = "&Options";
        optionsToolStripMenuItem.Click += optionsToolStripMenuItem_Click;
        //
        // helpToolStripMenuItem1
        //
        helpToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { viewHelpToolStripMenuItem1, toolStripMenuItem16, aboutToolStripMenuItem1 });
        helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
        helpToolStripMenuItem1.Size = new Size(44, 20);
        helpToolStripMenuItem1.Text = "&Help";
        //
        // viewHelpToolStripMenuItem1
        //
        viewHelpToolStripMenuItem1.ImageScaling = ToolStripItemImageScaling.None;
        viewHelpToolStripMenuItem1.Name = "viewHelpToolStripMenuItem1";
        viewHelpToolStripMenuItem1.ShortcutKeys = Keys.F1;
        viewHelpToolStripMenuItem1.Size = new Size(180, 22);
        viewHelpToolStripMenuItem1.Text = "&View Help";
        viewHelpToolStripMenuItem1.Click += viewHelpToolStripMenuItem1_Click;
        //
        // toolStripMenuItem16
        //
        toolStripMenuItem16.Name = "toolStripMenuItem16";
        toolStripMenuItem16.Size = new Size(177, 6);
        //
        // aboutToolStripMenuItem1
        //
        aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
        aboutToolStripMenuItem1.Size = new Size(180, 22);
        aboutToolStripMenuItem1.Text = "&About";
        aboutToolStripMenuItem1.Click += aboutToolStripMenuItem1_Click;
        //
        // tileContainerMenu1
        //
        tileContainerMenu1.Items.AddRange(new ToolStripItem[] { addTileToolStripMenuItem, addFolderToolStripMenuItem, editToolStripMenuItem, duplicateToolStripMenuItem, toolStripSeparator1, rowToolStripMenuItem, toolStripSeparator2, moveToolStripMenuItem, toolStripSeparator3, removeToolStripMenuItem });
        tileContainerMenu1.Name = "tileContainerMenu1";
        tileContainerMenu1.Size = new Size(133, 176);
        //
        // addTileToolStripMenuItem
        //
        addTileToolStripMenuItem.Name = "addTileToolStripMenuItem";
        addTileToolStripMenuItem.Size = new Size(132, 22);
        addTileToolStripMenuItem.Text = "&Add Tile";
        addTileToolStripMenuItem.Click += addTileToolStripMenuItem_Click;
        //
        // addFolderToolStripMenuItem
        //
        addFolderToolStripMenuItem.Name = "addFolderToolStripMenuItem";
        addFolderToolStripMenuItem.Size = new Size(132, 22);
        addFolderToolStripMenuItem.Text = "Add &Group";
        addFolderToolStripMenuItem.Click += addFolderToolStripMenuItem_Click;
        //
        // editToolStripMenuItem
        //
        editToolStripMenuItem.Name = "editToolStripMenuItem";
        editToolStripMenuItem.Size = new Size(132, 22);
        editToolStripMenuItem.Text = "&Edit";
        editToolStripMenuItem.Click += editToolStripMenuItem_Click;
        //
        // duplicateToolStripMenuItem
        //
        duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
        duplicateToolStripMenuItem.Size = new Size(132, 22);
        duplicateToolStripMenuItem.Text = "&Duplicate";
        duplicateToolStripMenuItem.Click += duplicateToolStripMenuItem_Click;
        //
        // toolStripSeparator1
        //
        toolStripSeparator1.Name = "toolStripSeparator1";
        toolStripSeparator1.Size = new Size(129, 6);
        //
        // rowToolStripMenuItem
        //
        rowToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { addRowToolStripMenuItem, removeRowToolStripMenuItem });
        rowToolStripMenuItem.Name = "rowToolStripMenuItem";
        rowToolStripMenuItem.Size = new Size(132, 22);
        rowToolStripMenuItem.Text = "Ro&w";
        //
        // addRowToolStripMenuItem
        //
        addRowToolStripMenuItem.Name = "addRowToolStripMenuItem";
        addRowToolStripMenuItem.Size = new Size(143, 22);
        addRowToolStripMenuItem.Text = "A&dd Row";
        addRowToolStripMenuItem.Click += addRowToolStripMenuItem_Click;
        //
        // removeRowToolStripMenuItem
        //
        removeRowToolStripMenuItem.Name = "removeRowToolStripMenuItem";
        removeRowToolStripMenuItem.Size = new Size(143, 22);
        removeRowToolStripMenuItem.Text = "Remo&ve Row";
        removeRowToolStripMenuItem.Click += removeRowToolStripMenuItem_Click;
        //
        // toolStripSeparator2
        //
        toolStripSeparator2.Name = "toolStripSeparator2";
        toolStripSeparator2.Size = new Size(129, 6);
        //
        // moveToolStripMenuItem
        //
        moveToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { topToolStripMenuItem, upToolStripMenuItem, downToolStripMenuItem, bottomToolStripMenuItem });
        moveToolStripMenuItem.Name = "moveToolStripMenuItem";
        moveToolStripMenuItem.Size = new Size(132, 22);
        moveToolStripMenuItem.Text = "&Move";
        //
        // topToolStripMenuItem
        //
        topToolStripMenuItem.Name = "topToolStripMenuItem";
        topToolStripMenuItem.Size = new Size(114, 22);
        topToolStripMenuItem.Text = "&Top";
        topToolStripMenuItem.Click += topToolStripMenuItem_Click;
        //
        // upToolStripMenuItem
        //
        upToolStripMenuItem.Name = "upToolStripMenuItem";
        upToolStripMenuItem.Size = new Size(114, 22);
        upToolStripMenuItem.Text = "&Up";
        upToolStripMenuItem.Click += upToolStripMenuItem_Click;
        //
        // downToolStripMenuItem
        //
        downToolStripMenuItem.Name = "downToolStripMenuItem";
        downToolStripMenuItem.Size = new Size(114, 22);
        downToolStripMenuItem.Text = "&Down";
        downToolStripMenuItem.Click += downToolStripMenuItem_Click;
        //
        // bottomToolStripMenuItem
        //
        bottomToolStripMenuItem.Name = "bottomToolStripMenuItem";
        bottomToolStripMenuItem.Size = new Size(114, 22);
        bottomToolStripMenuItem.Text = "&Bottom";
        bottomToolStripMenuItem.Click += bottomToolStripMenuItem_Click;
        //
        // toolStripSeparator3
        //
        toolStripSeparator3.Name = "toolStripSeparator3";
        toolStripSeparator3.Size = new Size(129, 6);
        //
        // removeToolStripMenuItem
        //
        removeToolStripMenuItem.Name = "removeToolStripMenuItem";
        removeToolStripMenuItem.Size = new Size(132, 22);
        removeToolStripMenuItem.Text = "&Remove";
        removeToolStripMenuItem.Click += removeToolStripMenuItem_Click;
        //
        // flowLayoutPanel1
        //
        flowLayoutPanel1.AutoScroll = true;
        flowLayoutPanel1.BackColor = Color.Transparent;
        flowLayoutPanel1.Dock = DockStyle.Fill;
        flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
        flowLayoutPanel1.Location = new Point(6, 0);
        flowLayoutPanel1.Margin = new Padding(0);
        flowLayoutPanel1.Name = "flowLayoutPanel1";
        flowLayoutPanel1.Size = new Size(398, 417);
        flowLayoutPanel1.TabIndex = 8;
        flowLayoutPanel1.WrapContents = false;
        //
        // panel1
        //
        panel1.BackColor = Color.Transparent;
        panel1.Controls.Add(flowLayoutPanel1);
        panel1.Dock = DockStyle.Fill;
        panel1.Location = new Point(0, 24);
        panel1.Margin = new Padding(0);
        panel1.Name = "panel1";
        panel1.Padding = new Padding(6, 0, 0, 0);
        panel1.Size = new Size(404, 417);
        panel1.TabIndex = 9;
        //
        // tileMenu1
        //
        tileMenu1.Items.AddRange(new ToolStripItem[] { editToolStripMenuItem1, duplicateToolStripMenuItem1, toolStripSeparator4, removeToolStripMenuItem1 });
        tileMenu1.Name = "tileMenu1";
        tileMenu1.Size = new Size(125, 76);
        //
        // editToolStripMenuItem1
        //
        editToolStripMenuItem1.Name = "editToolStripMenuItem1";
        editToolStripMenuItem1.Size = new Size(124, 22);
        editToolStripMenuItem1.Text = "&Edit";
        editToolStripMenuItem1.Click += editToolStripMenuItem1_Click;
        //
        // duplicateToolStripMenuItem1
        //
        duplicateToolStripMenuItem1.Name = "duplicateToolStripMenuItem1";
        duplicateToolStripMenuItem1.Size = new Size(124, 22);
        duplicateToolStripMenuItem1.Text = "&Duplicate";
        duplicateToolStripMenuItem1.Click += duplicateToolStripMenuItem1_Click;
        //
        // toolStripSeparator4
        //
        toolStripSeparator4.Name = "toolStripSeparator4";
        toolStripSeparator4.Size = new Size(121, 6);
        //
        // removeToolStripMenuItem1
        //
        removeToolStripMenuItem1.Name = "removeToolStripMenuItem1";
        removeToolStripMenuItem1.Size = new Size(124, 22);
        removeToolStripMenuItem1.Text = "&Remove";
        removeToolStripMenuItem1.Click += removeToolStripMenuItem1_Click;
        //
        // MainForm
        //
        AutoScaleMode = AutoScaleMode.None;
        BackColor = Color.White;
        BackgroundImageLayout = ImageLayout.None;
        ClientSize = new Size(404, 441);
        Controls.Add(panel1);
        Controls.Add(menuStrip1);
        DoubleBuffered = true;
        ForeColor = SystemColors.ControlText;
        Icon = (Icon)resources.GetObject("$this.Icon");
        MainMenuStrip = menuStrip1;
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new Size(300, 320);
        Name = "MainForm";
        contextMenuStrip2.ResumeLayout(false);
        menuStrip1.ResumeLayout(false);
        menuStrip1.PerformLayout();
        tileContainerMenu1.ResumeLayout(false);
        panel1.ResumeLayout(false);
        tileMenu1.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
