// Stand-in for the outside library's file session manager: the state behind a File menu (New,
// Open, Close, Save, Save As). The owner does the work in the On... handlers, each answering true
// when it succeeded.
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using RyzStudio.Windows.ThemedForms;

namespace RyzStudio.Windows.Forms
{
    public class FileSessionManager
    {
        public enum SessionStateEnum
        {
            Close = 0,
            New,
            Open
        }

        public event Func<FileSessionManager, Task<bool>> OnNewing;
        public event Func<FileSessionManager, string, int, Task<bool>> OnLoading;
        public event Func<FileSessionManager, string, int, bool, Task<bool>> OnSaving;
        public event Func<FileSessionManager, Task<bool>> OnClearing;
        public event Func<FileSessionManager, string, Task> OnFilenameChanged;

        public OpenFileDialog OpenFileDialog { get; set; }
        public SaveFileDialog SaveFileDialog { get; set; }
        public SessionStateEnum SessionState { get; private set; } = SessionStateEnum.Close;
        private string SessionFilename { get; set; }
        public bool HasChanged { get; set; }

        public async Task<bool> NewSession()
        {
            if (!await this.SaveChanges())
                return false;
            if (!await (this.OnNewing?.Invoke(this) ?? Task.FromResult(true)))
                return false;
            await this.SetState(SessionStateEnum.New, null);
            return true;
        }

        public async Task<bool> OpenSession()
        {
            if (this.OpenFileDialog?.ShowDialog() != DialogResult.OK)
                return false;
            return await this.OpenSession(this.OpenFileDialog.FileName);
        }

        public async Task<bool> OpenSession(string filename)
        {
            if (!await this.SaveChanges())
                return false;
            if (!await (this.OnLoading?.Invoke(this, filename, this.OpenFileDialog?.FilterIndex ?? 0) ?? Task.FromResult(true)))
                return false;
            this.HasChanged = false;
            await this.SetState(SessionStateEnum.Open, filename);
            return true;
        }

        public async Task<bool> CloseSession()
        {
            if (!await this.SaveChanges())
                return false;
            if (!await (this.OnClearing?.Invoke(this) ?? Task.FromResult(true)))
                return false;
            this.HasChanged = false;
            await this.SetState(SessionStateEnum.Close, null);
            return true;
        }

        /// <summary>
        /// With no file yet, this asks for one as Save As does.
        /// </summary>
        public async Task<bool> SaveSession()
        {
            if (string.IsNullOrWhiteSpace(this.SessionFilename))
                return await this.SaveAsSession();
            return await this.Save(this.SessionFilename, this.SaveFileDialog?.FilterIndex ?? 0);
        }

        public async Task<bool> SaveAsSession()
        {
            if (this.SessionState == SessionStateEnum.Close)
                return false;
            if (this.SaveFileDialog?.ShowDialog() != DialogResult.OK)
                return false;
            return await this.Save(this.SaveFileDialog.FileName, this.SaveFileDialog.FilterIndex);
        }

        private async Task<bool> Save(string filename, int formatType)
        {
            if (!await (this.OnSaving?.Invoke(this, filename, formatType, true) ?? Task.FromResult(true)))
                return false;
            this.HasChanged = false;
            await this.SetState(SessionStateEnum.Open, filename);
            return true;
        }

        /// <summary>
        /// Before a changed session is thrown away: Yes saves it first, No goes on, Cancel stops.
        /// </summary>
        private async Task<bool> SaveChanges()
        {
            if (this.SessionState == SessionStateEnum.Close || !this.HasChanged)
                return true;
            switch (ThMessageBox.Show(null, "Save changes to the current session?", "Save session", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    return await this.SaveSession();
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        private async Task SetState(SessionStateEnum state, string filename)
        {
            this.SessionState = state;
            this.SessionFilename = filename;
            if (this.OnFilenameChanged != null)
                await this.OnFilenameChanged(this, filename);
        }
    }
}
