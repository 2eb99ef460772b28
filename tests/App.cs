/*
 * Starts the program's own entry point on a dedicated STA thread that has its own synchronization
 * context, waits until the main form has loaded a session, and then lets tests drive it. Private
 * fields and methods are reached by reflection, work is marshalled onto the UI thread with Invoke
 * and BeginInvoke, and polling Wait loops take the place of events. Dialogs are found through
 * Application.OpenForms and answered from the test thread, and real pointer input goes through
 * xdotool. Other helpers write and read session JSON and shell scripts in fresh temp folders.
 * Dispose ends the program through its Exit item, answering No to the save prompt, unless the
 * program has already ended.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RokettoLaunch;
using RokettoLaunch.Models;
using RokettoLaunch.Windows.Forms;
using RyzStudio.Windows.ThemedForms.ButtonTextBox;
using RyzStudio.Windows.TileForms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Launch.Tests
{
    /// <summary>
    /// Runs the program as Program.Main does, on its own UI thread, and drives it from the test.
    /// </summary>
    internal sealed class App : IDisposable
    {
        /// <summary>
        /// Set on the UI thread once the entry point returns; Ended and Dispose read it to tell
        /// whether the program is still running.
        /// </summary>
        private readonly ManualResetEventSlim ended = new ManualResetEventSlim();

        // Each program gets a UI thread of its own with a context that posts to it: Mono's posts
        // every await continuation to the first UI thread the process had.
        public App()
        {
            var thread = new Thread(() =>
            {
                // AutoInstall is turned off first so that the message loop Main starts keeps the
                // UiContext set on the next line and does not install a context of its own.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new UiContext());
                // Blocks for the program's whole life, because Main runs its message loop here;
                // ended is set only after Main returns.
                typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
                ended.Set();
            });
            // STA is the apartment Windows Forms expects on the thread that runs its message loop
            // and its modal dialogs.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread, so a program left running cannot keep the test process from
            // exiting.
            thread.IsBackground = true;
            thread.Start();
            // The constructor returns only once a visible MainForm has a CurrentSession, and
            // otherwise throws TimeoutException after 15 seconds; Form is assigned inside the
            // lambda.
            Wait(() => (Form = Find<MainForm>(x => x.CurrentSession != null)) != null);
        }

        /// <summary>
        /// Routes every callback through a hidden control created on the program's UI thread, so
        /// awaits in this program resume on its own thread.
        /// </summary>
        private sealed class UiContext : SynchronizationContext
        {
            private readonly Control marshal = new Control();

            /// <summary>
            /// CreateControl makes the handle at once, because BeginInvoke and Invoke throw on a
            /// control that has no handle yet.
            /// </summary>
            public UiContext() => marshal.CreateControl();

            public override void Post(SendOrPostCallback d, object state) => marshal.BeginInvoke(d, state);

            public override void Send(SendOrPostCallback d, object state) => marshal.Invoke(d, state);

            /// <summary>
            /// Returns itself instead of a copy, since the context keeps no per-caller state.
            /// </summary>
            public override SynchronizationContext CreateCopy() => this;
        }

        public MainForm Form { get; private set; }

        public bool Ended => ended.IsSet;

        /// <summary>
        /// Reads a private instance field declared on the target's runtime type, on the calling
        /// thread; private fields of base classes are not found, and a wrong name ends in a
        /// NullReferenceException.
        /// </summary>
        public static T Get<T>(object target, string name) => (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

        public T Get<T>(string name) => Get<T>(Form, name);

        public static T Find<T>(Func<T, bool> match = null) where T : Form
        {
            try
            {
                // Enumerating OpenForms while the UI thread opens or closes a form throws
                // InvalidOperationException; returning null then just makes Wait poll again.
                return Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && (match == null || match(x)));
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        public static void Wait(Func<bool> done, int seconds = 15)
        {
            // done is checked before the deadline, every 25 ms; with the default 15 seconds,
            // TimeoutException comes on the first failed poll after 15 seconds have passed.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !done(); Thread.Sleep(25))
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
            }
        }

        // Clicks a menu item without waiting, as it may open a modal dialog.
        public void Click(string item) => Form.BeginInvoke(new MethodInvoker(() => Get<ToolStripItem>(item).PerformClick()));

        public void On(Action action) => Form.Invoke(action);

        /// <summary>
        /// Invoke blocks until the UI thread has run func, and its object result is cast back to R.
        /// </summary>
        public R On<R>(Func<R> func) => (R)Form.Invoke(func);

        public static T Answer<T>(Action<T> action, Func<T, bool> match = null) where T : Form
        {
            T form = null;
            // Waits for a matching visible form, then runs action on that form's own thread and
            // returns the form; action must not block on another modal dialog.
            Wait(() => (form = Find(match)) != null);
            form.Invoke(new MethodInvoker(() => action(form)));
            return form;
        }

        public object Call(string method, params object[] args) => Call(Form, method, args);

        /// <summary>
        /// Finds a private instance method by name on the target's type and invokes it on the UI
        /// thread; a void method gives null.
        /// </summary>
        public object Call(Control target, string method, params object[] args) => On(() => target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args));

        /// <summary>
        /// The group controls in display order, which the tests treat as the group order.
        /// </summary>
        public List<TileContainer> Groups => On(() => Get<FlowLayoutPanel>("flowLayoutPanel1").Controls.OfType<TileContainer>().ToList());

        public static List<TilePanel> Tiles(TileContainer group) => (List<TilePanel>)group.Invoke(new Func<List<TilePanel>>(() => group.Controls.OfType<TilePanel>().ToList()));

        /// <summary>
        /// Depth first: every child comes before its own descendants, and the control passed in is
        /// not included.
        /// </summary>
        public static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));

        // Presses a dialog's button by its text and gives a message box's text.
        public static string Press(string caption, string button)
        {
            string text = null;
            Form form = Answer<Form>(f =>
            {
                // Only message boxes have msgbox_text, so other dialogs give null.
                text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
                // Ampersands are dropped so that a mnemonic such as &No still matches; the click
                // is posted because it may close this dialog or open another, which Invoke would
                // wait on.
                f.BeginInvoke(new MethodInvoker(All(f).OfType<Button>().First(x => x.Text.Replace("&", "") == button).PerformClick));
            }, f => f.Text == caption);
            // It leaves OpenForms a moment before its message loop ends.
            Wait(() => Find<Form>(f => f == form) == null && !Application.OpenForms.Cast<Form>().Contains(form));
            // A further 100 ms lets the dialog's modal loop return before the next action.
            Thread.Sleep(100);
            return text;
        }

        public static void ChooseFile(string filename)
        {
            Answer<Form>(f =>
            {
                // Types the path into the dialog's editable combo box and accepts; the dialog is
                // recognised only by its class name DialogForm.
                f.Controls.OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = filename;
                ((Button)f.AcceptButton).PerformClick();
            }, f => f.GetType().Name == "DialogForm");
        }

        public void Open(string filename)
        {
            Click("openToolStripMenuItem");
            ChooseFile(filename);
            // The title starts with the file name without its extension, e.g. s.json gives a title
            // beginning with s.
            Wait(() => Form.Text.StartsWith(Path.GetFileNameWithoutExtension(filename)));
        }

        // A pointer action through xdotool, e.g. "click 3"; the pointer leaves at once.
        public static void Mouse(Control control, int x, int y, string action)
        {
            // The handle is read on the control's own thread and given to xdotool as the window
            // that x and y are relative to.
            long window = (long)control.Invoke(new Func<long>(() => control.Handle.ToInt64()));
            // The pointer is parked at 0 0 before and after, so hover from an earlier action does
            // not carry over; --sync waits until the pointer has actually moved.
            Run("xdotool", $"mousemove 0 0 mousemove --sync --window {window} {x} {y} {action} mousemove 0 0");
        }

        // Right-clicks a control and clicks a MainForm item of its menu, which closes first.
        public void Menu(Control control, string item)
        {
            Show(control, 10, 10, "click 3", control.ContextMenuStrip);
            // Closing with ItemClicked hides the menu first; Click then posts the item's click
            // through Form.BeginInvoke, so the item's handler runs after the close.
            On(() => control.ContextMenuStrip.Close(ToolStripDropDownCloseReason.ItemClicked));
            Click(item);
        }

        // Clicks until the menu shows: under Xvfb a new window's menu sometimes closes at once.
        public static void Show(Control control, int x, int y, string action, ContextMenuStrip menu)
        {
            int clicks = 0;
            Wait(() =>
            {
                // The first poll clicks, and after that only every 100th poll, about every 2.5 s
                // at 25 ms a poll, so a menu that is slow to open is not clicked twice.
                if (clicks++ % 100 == 0)
                    Mouse(control, x, y, action);
                return (bool)control.Invoke(new Func<bool>(() => menu.Visible));
            });
        }

        public static string Run(string filename, string arguments)
        {
            var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filename, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            // All of standard output is read before WaitForExit, so a full pipe cannot block the
            // child.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        // File > Save, then the file as read back.
        public AppOptions Save(string session)
        {
            Click("saveToolStripMenuItem");
            // Save shows a confirmation box, which must be dismissed before the file is read back.
            Press("Save session", "OK");
            return Read(session);
        }

        public static AppOptions Read(string filename) => JsonSerializer.Deserialize<AppOptions>(File.ReadAllText(filename));

        public static string Write(AppOptions session, string name = "s.json")
        {
            // Every call gets a new random temp folder, so the default s.json never collides
            // between tests.
            string filename = Temp(name);
            File.WriteAllText(filename, JsonSerializer.Serialize(session));
            return filename;
        }

        // Group "One" (6 x 2) with a tile at (3, 1) and a folder tile at (0, 0); "Two" (4 x 1).
        public static AppOptions Sample() => new AppOptions
        {
            TilesPerRow = 6,
            HideOnExecute = false,
            ShowToggleHotkey = new ThKeyCodeTextBox.Results { Key = Keys.Control | Keys.F5, ModifierCode = 2, KeyCode = (int)Keys.F5 },
            Groups =
            {
                new TileGroupModel { Title = "One", IsExpanded = true, GridSize = new Size(6, 2), Items = { new TileModel { Title = "Tool", ProcessFilename = "/bin/true", ProcessArgument = "-x", Position = new Point(3, 1) }, new TileModel { Title = "Folder", IsGroup = true, Items = { new TileModel { Title = "Inner", ProcessFilename = "/bin/echo" } } } } },
                new TileGroupModel { Title = "Two", IsExpanded = true, GridSize = new Size(4, 1) }
            }
        };

        // A script that adds "NAME|working directory|arguments" to out.txt beside it.
        public static string Script(string folder, string name = "tool.sh")
        {
            Directory.CreateDirectory(folder);
            string filename = Path.Combine(folder, name);
            // The script's own name is written into the line, while $PWD and $* are expanded by
            // the shell when the script runs; folder is created if it is missing.
            File.WriteAllText(filename, $"#!/bin/sh\necho \"{name}|$PWD|$*\" >> \"{folder}/out.txt\"\n");
            Run("chmod", $"+x \"{filename}\"");
            return filename;
        }

        /// <summary>
        /// Creates a fresh random folder under the temp path; with the default empty name, the
        /// result is the folder itself.
        /// </summary>
        public static string Temp(string name = "") => Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, name);

        public void Dispose()
        {
            // Tests that already ended the program leave nothing to close.
            if (Ended)
                return;
            // Exit asks about unsaved changes first; the answer is No.
            Wait(() => !Get<bool>("_isBusy"));
            // The exit click is made only after the wait above sees the private _isBusy flag turn
            // false.
            Click("exitToolStripMenuItem1");
            Wait(() =>
            {
                // Every poll looks for the save prompt and posts a click on No, so the loop ends
                // only when the entry point has returned.
                Button no = Find<Form>(f => f.Text == "Save session")?.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == "No");
                no?.BeginInvoke(new MethodInvoker(no.PerformClick));
                return Ended;
            });
        }
    }
}
