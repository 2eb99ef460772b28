// Stand-in for the outside library's tile group: a title bar above a grid of 70 x 70 cells whose
// tiles are its direct children. A left click on the bar opens or closes the grid; a right click
// anywhere on it shows TitleContextMenuStrip, opened on the container.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RyzStudio.Windows.Forms;

namespace RyzStudio.Windows.TileForms
{
    public class TileContainer : UserControl
    {
        public const int TileSize = 70;
        public const int Spacing = 4;
        public const int TitleHeight = 24;
        private const int Pitch = TileSize + Spacing;

        private string title;
        private bool isOpen = true;
        private int columns = 1;
        private int rows = 1;

        public TileContainer()
        {
            this.DoubleBuffered = true;
            this.Margin = new Padding(0, 0, 0, 6);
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

        /// <summary>
        /// Closed, only the title bar shows.
        /// </summary>
        public bool IsOpen
        {
            get => isOpen;
            set
            {
                isOpen = value;
                this.UpdateHeight();
                this.Invalidate();
            }
        }

        public ContextMenuStrip TitleContextMenuStrip
        {
            get => this.ContextMenuStrip;
            set => this.ContextMenuStrip = value;
        }

        public int PaddingBottom { get; set; }

        /// <summary>
        /// Columns by rows.
        /// </summary>
        public Size GridSize => new Size(columns, rows);

        /// <summary>
        /// The height follows the rows: it grows when a tile lands in a row past the last.
        /// </summary>
        public bool AutoSizeHeight { get; set; }

        public new void AutoSize(int columns, int rows)
        {
            this.columns = Math.Max(1, columns);
            this.rows = Math.Max(1, rows);
            this.Width = this.columns * Pitch - Spacing;
            this.UpdateHeight();
        }

        /// <summary>
        /// The first free cell reading row by row; when all are taken, the first cell of a new row.
        /// </summary>
        public Point GetNextCoord()
        {
            for (int y = 0; y < rows; y++)
            {
                for (int x = 0; x < columns; x++)
                {
                    if (this.GetTileAt(x, y, null) == null)
                        return new Point(x, y);
                }
            }
            return new Point(0, rows);
        }

        public void Add(Tile tile, int x, int y)
        {
            UIControl.Invoke(this, container =>
            {
                tile.Location = CellLocation(x, y);
                container.Controls.Add(tile);
                if (y < rows)
                    return;
                rows = y + 1;
                if (this.AutoSizeHeight)
                    this.UpdateHeight();
            });
        }

        public Point GetCoord(Tile tile) => new Point(tile.Left / Pitch, (tile.Top - TitleHeight) / Pitch);

        public void AddRow()
        {
            rows++;
            this.UpdateHeight();
        }

        /// <summary>
        /// Never below one row, and never a row that holds a tile.
        /// </summary>
        public void RemoveRow()
        {
            if (rows <= 1 || this.Controls.OfType<Tile>().Any(x => this.GetCoord(x).Y >= rows - 1))
                return;
            rows--;
            this.UpdateHeight();
        }

        /// <summary>
        /// Puts a tile that was moved into the free cell under its centre, else back at its origin.
        /// </summary>
        internal void Drop(Tile tile, Point origin)
        {
            Point centre = new Point(tile.Left + tile.Width / 2, tile.Top - TitleHeight + tile.Height / 2);
            int x = centre.X / Pitch;
            int y = centre.Y / Pitch;
            bool isFree = centre.X >= 0 && centre.Y >= 0 && x < columns && y < rows && this.GetTileAt(x, y, tile) == null;
            tile.Location = isFree ? CellLocation(x, y) : origin;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(SystemBrushes.Control, 0, 0, this.Width, TitleHeight);
            for (int y = 0; isOpen && y < rows; y++)
            {
                for (int x = 0; x < columns; x++)
                    e.Graphics.DrawRectangle(Pens.Gainsboro, new Rectangle(CellLocation(x, y), new Size(TileSize - 1, TileSize - 1)));
            }
            TextRenderer.DrawText(e.Graphics, (isOpen ? "\u25BE " : "\u25B8 ") + this.Title, this.Font, new Rectangle(4, 0, this.Width - 8, TitleHeight), this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        /// <summary>
        /// Clicks on the grid raise MouseClick; clicks on the title bar don't.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Y >= TitleHeight)
                base.OnMouseClick(e);
            else if (e.Button == MouseButtons.Left)
                this.IsOpen = !this.IsOpen;
        }

        private static Point CellLocation(int x, int y) => new Point(x * Pitch, TitleHeight + y * Pitch);

        private Tile GetTileAt(int x, int y, Tile except) => this.Controls.OfType<Tile>().FirstOrDefault(t => t != except && this.GetCoord(t) == new Point(x, y));

        private void UpdateHeight() => this.Height = TitleHeight + (isOpen ? rows * Pitch - Spacing + this.PaddingBottom : 0);
    }
}
