// Stand-in for the Infragistics control library (Infragistics.Win.Misc): a tile panel that lays
// its tiles out in rows, one of them optionally enlarged, and lets the user drag a tile by its
// header onto another to swap their places.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum TileState { Normal, Large }
    public enum TileOrientation { Vertical, Horizontal }
    public enum LargeTilePosition { Near, Far }

    public class TileSettings
    {
        private Appearance headerAppearance;

        public TileSettings() { HeaderAppearance = new Appearance(); }
        /// <summary>
        /// These two flags are only stored in this stub, and the header never draws a close or
        /// state-change button. The Infragistics tile header shows those buttons as the flags
        /// allow.
        /// </summary>
        public DefaultableBoolean ShowCloseButton { get; set; }
        public DefaultableBoolean ShowStateChangeButton { get; set; }

        public Appearance HeaderAppearance
        {
            get { return headerAppearance; }
            set
            {
                if (headerAppearance != null) headerAppearance.PropertyChanged -= OnHeaderChanged;
                headerAppearance = value;
                if (value != null) value.PropertyChanged += OnHeaderChanged;
                OnHeaderChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised when the header's look changes, so the tile repaints it.</summary>
        internal event EventHandler HeaderChanged;

        private void OnHeaderChanged(object sender, EventArgs e) { HeaderChanged?.Invoke(this, e); }
    }

    /// <summary>A captioned tile holding one control.</summary>
    public class UltraTile : Panel
    {
        private const int HeaderHeight = 20;
        private TileState state;
        private Point position;
        private bool dragging;

        public UltraTile()
        {
            Settings = new TileSettings();
            Settings.HeaderChanged += (s, e) => Invalidate();
            AllowMoving = true;
            Padding = new Padding(0, HeaderHeight, 0, 0);
            BorderStyle = BorderStyle.FixedSingle;
        }

        public TileSettings Settings { get; private set; }
        public UltraTilePanel Owner { get; internal set; }
        public bool AllowMoving { get; set; }

        /// <summary>The control shown in the tile.</summary>
        public Control Control
        {
            get { return Controls.Count > 0 ? Controls[0] : null; }
            set
            {
                Controls.Clear();
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                    Controls.Add(value);
                }
            }
        }

        public TileState State
        {
            get { return state; }
            set { state = value; if (Owner != null) Owner.PerformLayout(); }
        }

        /// <summary>Column (X) and row (Y) of the tile when no tile is enlarged.</summary>
        public Point PositionInNormalMode
        {
            get { return position; }
            set { position = value; if (Owner != null) Owner.PerformLayout(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var app = Settings.HeaderAppearance;
            var header = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
            using (var brush = new SolidBrush(app.BackColor.IsEmpty ? SystemColors.Control : app.BackColor))
            {
                e.Graphics.FillRectangle(brush, header);
            }
            var image = app.Image as Image;
            if (image != null)
            {
                bool left = app.ImageHAlign == HAlign.Left;
                e.Graphics.DrawImage(image, left ? 2 : header.Right - image.Width - 2, (HeaderHeight - image.Height) / 2);
                if (left) header = new Rectangle(image.Width + 6, 0, Math.Max(0, header.Width - image.Width - 6), HeaderHeight);
            }
            TextRenderer.DrawText(e.Graphics, Text, Font, header, ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragging = AllowMoving && e.Button == MouseButtons.Left && e.Y < HeaderHeight;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!dragging || Owner == null) return;
            dragging = false;
            var target = Owner.GetChildAtPoint(Owner.PointToClient(PointToScreen(e.Location))) as UltraTile;
            if (target != null && target != this && target.AllowMoving)
            {
                Owner.Swap(this, target);
            }
        }
    }

    public class TileDroppedEventArgs : EventArgs
    {
        public TileDroppedEventArgs(UltraTile tile) { Tile = tile; }
        public UltraTile Tile { get; private set; }
    }

    public delegate void TileDroppedEventHandler(object sender, TileDroppedEventArgs e);

    /// <summary>The tiles of a panel, in the order they were added.</summary>
    public class TilesCollection : IEnumerable<UltraTile>
    {
        private readonly UltraTilePanel owner;
        private readonly List<UltraTile> tiles = new List<UltraTile>();

        internal TilesCollection(UltraTilePanel owner) { this.owner = owner; }

        public int Count { get { return tiles.Count; } }
        public UltraTile this[int index] { get { return tiles[index]; } }

        public void Add(UltraTile tile)
        {
            tile.Owner = owner;
            tile.PositionInNormalMode = new Point(0, tiles.Count == 0 ? 0 : tiles.Max(t => t.PositionInNormalMode.Y) + 1);
            tiles.Add(tile);
            owner.Controls.Add(tile);
        }

        public void Remove(UltraTile tile) { Remove(tile, false); }

        public void Remove(UltraTile tile, bool dispose)
        {
            if (!tiles.Remove(tile)) return;
            owner.Controls.Remove(tile);
            tile.Owner = null;
            if (dispose) tile.Dispose();
        }

        public void RemoveAt(int index) { Remove(tiles[index]); }

        public void RemoveAt(int index, bool dispose) { Remove(tiles[index], dispose); }

        public void Clear()
        {
            foreach (var tile in tiles.ToArray()) Remove(tile);
        }

        public IEnumerator<UltraTile> GetEnumerator() { return tiles.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>The enlarged tiles of a panel.</summary>
    public class LargeTileCollection : IEnumerable<UltraTile>
    {
        private readonly List<UltraTile> tiles;

        internal LargeTileCollection(IEnumerable<UltraTile> tiles) { this.tiles = tiles.ToList(); }

        public int Count { get { return tiles.Count; } }
        public UltraTile this[int index] { get { return tiles[index]; } }
        public bool Contains(UltraTile tile) { return tiles.Contains(tile); }

        public IEnumerator<UltraTile> GetEnumerator() { return tiles.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// Lays its visible tiles out by PositionInNormalMode, MaximumColumns to a row (one when unset),
    /// each at least MinimumTileSize; a Large tile takes the top and the others share a strip below.
    /// </summary>
    public class UltraTilePanel : Panel
    {
        private int updating;
        private Size minimumTileSize;

        public UltraTilePanel()
        {
            Tiles = new TilesCollection(this);
            AutoScroll = true;
        }

        public TilesCollection Tiles { get; private set; }
        public LargeTileCollection LargeTiles { get { return new LargeTileCollection(Tiles.Where(t => t.State == TileState.Large)); } }
        public Size MinimumTileSize
        {
            get { return minimumTileSize; }
            set { minimumTileSize = value; PerformLayout(); }
        }
        public int MaximumColumns { get; set; }
        public int MinimumRows { get; set; }
        /// <summary>
        /// Orientation and position of the large tile are only stored in this stub. LayoutTiles
        /// always puts the large tile on top with the others in a strip below, unlike Infragistics,
        /// which places it by these two settings.
        /// </summary>
        public TileOrientation LargeTileOrientation { get; set; }
        public LargeTilePosition LargeTilePosition { get; set; }
        /// <summary>
        /// This border style hides Panel's own and is only stored in this stub, so no border is
        /// drawn from it, unlike Infragistics, which draws the panel's border in this style.
        /// </summary>
        public new UIElementBorderStyle BorderStyle { get; set; }

        public event TileDroppedEventHandler TileDropped;

        public void BeginUpdate() { updating++; SuspendLayout(); }

        public void EndUpdate()
        {
            if (updating == 0) { PerformLayout(); return; }
            updating--;
            ResumeLayout(true);
        }

        internal void Swap(UltraTile dragged, UltraTile target)
        {
            var position = dragged.PositionInNormalMode;
            dragged.PositionInNormalMode = target.PositionInNormalMode;
            target.PositionInNormalMode = position;
            if (TileDropped != null) TileDropped(this, new TileDroppedEventArgs(dragged));
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // The tiles are placed first, so that the scroll bars the base layout sets fit them.
            if (updating == 0) LayoutTiles();
            base.OnLayout(levent);
        }

        private void LayoutTiles()
        {
            var tiles = Tiles.Where(t => t.Visible)
                .OrderBy(t => t.PositionInNormalMode.Y).ThenBy(t => t.PositionInNormalMode.X).ToList();
            if (tiles.Count == 0) return;
            var area = DisplayRectangle;
            int width = ClientSize.Width, height = ClientSize.Height;
            var large = tiles.FirstOrDefault(t => t.State == TileState.Large);
            if (large != null)
            {
                var others = tiles.Where(t => t != large).ToList();
                int stripHeight = others.Count == 0 ? 0 : (MinimumTileSize.Height > 0 ? MinimumTileSize.Height : height / 4);
                large.Bounds = new Rectangle(area.X, area.Y, width, Math.Max(0, height - stripHeight));
                int w = others.Count == 0 ? 0 : Math.Max(MinimumTileSize.Width, width / others.Count);
                for (int i = 0; i < others.Count; i++)
                {
                    others[i].Bounds = new Rectangle(area.X + i * w, area.Y + height - stripHeight, w, stripHeight);
                }
                return;
            }
            int columns = MaximumColumns > 0 ? MaximumColumns : 1;
            int rows = Math.Max((tiles.Count + columns - 1) / columns, Math.Max(1, MinimumRows));
            int tileHeight = Math.Max(MinimumTileSize.Height, height / rows);
            // Rows taller than the panel leave room for the vertical scroll bar.
            if (rows * tileHeight > height) width -= SystemInformation.VerticalScrollBarWidth;
            int tileWidth = Math.Max(MinimumTileSize.Width, width / columns);
            for (int i = 0; i < tiles.Count; i++)
            {
                tiles[i].Bounds = new Rectangle(area.X + (i % columns) * tileWidth, area.Y + (i / columns) * tileHeight, tileWidth, tileHeight);
            }
        }
    }
}
