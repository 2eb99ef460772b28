// Stand-in for the outside library's tile: an icon above a title. When movable, Shift + left drag
// moves it to another free cell of its TileContainer.
using System.Drawing;
using System.Windows.Forms;

namespace RyzStudio.Windows.TileForms
{
    public class Tile : UserControl
    {
        private string title;
        private Image largeIcon;
        private bool isMoving;
        private Point moveStart;
        private Point moveOrigin;

        public Tile()
        {
            this.DoubleBuffered = true;
            this.BackColor = Color.FromArgb(235, 235, 235);
        }

        public string Title
        {
            get => title;
            set
            {
                title = value;
                this.Invalidate();
            }
        }

        public Image LargeIcon
        {
            get => largeIcon;
            set
            {
                largeIcon = value;
                this.Invalidate();
            }
        }

        public ContextMenuStrip LeftContextMenuStrip { get; set; }

        public bool EnableMovable { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.LargeIcon != null)
                e.Graphics.DrawImage(this.LargeIcon, (this.Width - 32) / 2, 8, 32, 32);
            TextRenderer.DrawText(e.Graphics, this.Title, this.Font, new Rectangle(2, 42, this.Width - 4, this.Height - 44), this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!this.EnableMovable || e.Button != MouseButtons.Left || Control.ModifierKeys != Keys.Shift || !(this.Parent is TileContainer))
                return;
            isMoving = true;
            moveStart = e.Location;
            moveOrigin = this.Location;
            this.BringToFront();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (isMoving)
                this.Location = new Point(this.Left + e.X - moveStart.X, this.Top + e.Y - moveStart.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!isMoving)
                return;
            isMoving = false;
            (this.Parent as TileContainer)?.Drop(this, moveOrigin);
        }
    }
}
