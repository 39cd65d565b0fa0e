/*
 * Draws a WinForms label that can be partly opaque or let the parent and sibling controls behind
 * it show through. At full opacity, OnPaintBackground either paints normally or, with
 * AllowTransparency and a translucent BackColor, first copies the parent's painting and the
 * siblings under the label. Below full opacity it draws that backdrop; DrawOpacity then re-enters
 * OnPaintBackground and OnPaint into an offscreen bitmap with isPaintInvoking set, and draws the
 * bitmap with its alpha scaled by Opacity. The flag makes OnPaint draw text only inside that pass,
 * so the text is not also drawn at full strength.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace VenusGraphController.Controllers
{
    public class OpacityAndTransparencyLabel:Label
    {
        #region Properties
        /// <summary>
        /// True only while DrawOpacity renders the label offscreen; OnPaint and OnPaintBackground
        /// branch on it.
        /// </summary>
        private bool isPaintInvoking;

        private bool _AllowTransparency;
        [Description("背景が透明なとき背面のコントロールが表示されるどうかを示します")]
        [Category("表示")]
        [DefaultValue(false)]
        public bool AllowTransparency
        {
            get { return _AllowTransparency; }
            set
            {
                // An unchanged value returns early, so no repaint is queued.
                if (_AllowTransparency == value) return;
                _AllowTransparency = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The default of 1 means fully opaque, which takes the ordinary painting path.
        /// </summary>
        private double _Opacity = 1;
        [DefaultValue(1d)]
        [Description("コントロールの不透明度の割合です。")]
        [TypeConverter(typeof(System.Windows.Forms.OpacityConverter))]
        [Category("表示")]
        public double Opacity
        {
            get
            {
                return _Opacity;
            }
            set
            {
                // The equality test runs before clamping; stored values stay in 0..1, e.g. 1.5
                // becomes 1 and -0.2 becomes 0.
                if (_Opacity == value) return;
                if (value < 0) value = 0;
                else if (value > 1) value = 1;

                _Opacity = value;
                Invalidate();
            }
        }


        /// <summary>
        /// The label's own color, where Color.Empty means unset; the base BackColor stays
        /// Transparent, so the painting below decides what is filled.
        /// </summary>
        private Color _BackColor;
        public new Color BackColor
        {
            get
            {
                // An unset color falls back to the parent's BackColor, then to the system default.
                if (_BackColor != Color.Empty) return _BackColor;
                if (Parent != null)
                {
                    return Parent.BackColor;
                }
                return Control.DefaultBackColor;
            }
            set
            {
                _BackColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Reset and ShouldSerialize follow the designer convention: only an explicitly set color
        /// is saved.
        /// </summary>
        public override void ResetBackColor()
        {
            this.BackColor = Color.Empty;
        }

        private bool ShouldSerializeBackColor()
        {
            return this._BackColor != Color.Empty;
        }
        #endregion

        /// <summary>
        /// The label starts hidden and fills its parent, with a transparent base background so the
        /// custom painting covers the whole area.
        /// </summary>
        public OpacityAndTransparencyLabel()
        {
            base.BackColor = Color.Transparent;
            AutoSize = false;
            Dock = DockStyle.Fill;
            Visible = false;
        }


        #region Method
        /// <summary>
        /// Paintイベントを発生させます。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Below full opacity the text is drawn only in the offscreen pass; a direct call
            // paints nothing, since DrawOpacity has already drawn the faded text.
            if (Opacity < 1)
            {
                if (isPaintInvoking)
                {
                    PaintCore(e);
                }
            }
            else
            {
                if (AllowTransparency && BackColor.A < 255)
                {
                    PaintCore(e);
                }
                else
                {
                    PaintCore(e);
                }
            }
        }
        protected void PaintCore(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// PaintBackgroundイベントを発生させます。
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // In the offscreen pass, the backdrop (when transparency is allowed) or the default
            // background is drawn first, then the label's own fill and image, and all of it is
            // faded together afterwards.
            if (Opacity < 1)
            {
                if (isPaintInvoking)
                {
                    if (AllowTransparency && this.BackColor.A < 255)
                    {
                        DrawParentWithBackControl(pevent);
                        PaintBackgroundCore(pevent);
                    }
                    else
                    {
                        base.OnPaintBackground(pevent);
                        PaintBackgroundCore(pevent);
                    }
                }
                else
                {
                    // In the direct pass, what lies behind is painted at full strength and the
                    // faded label is laid over it.
                    DrawParentWithBackControl(pevent);
                    DrawOpacity(pevent);
                }
            }
            else
            {
                // At full opacity, with AllowTransparency and a BackColor alpha below 255, the
                // backdrop is drawn first so it shows through the translucent fill.
                if (AllowTransparency && BackColor.A < 255)
                {
                    DrawParentWithBackControl(pevent);
                    PaintBackgroundCore(pevent);
                }
                else
                {
                    base.OnPaintBackground(pevent);
                    PaintBackgroundCore(pevent);
                }
            }

        }
        private void PaintBackgroundCore(PaintEventArgs pevent)
        {
            // The fill uses the effective BackColor, so an unset color paints the parent's color;
            // the image goes on top.
            using (var b = new SolidBrush(this.BackColor))
            {
                pevent.Graphics.FillRectangle(b, this.ClientRectangle);
            }

            if (BackgroundImage != null)
            {
                DrawBackgroundImage(pevent.Graphics, this.BackgroundImage, this.BackgroundImageLayout);
            }

        }

        private void DrawOpacity(PaintEventArgs pevent)
        {
            isPaintInvoking = true;
            // The bitmap matches the client area and is clipped to it, so the re-entered painting
            // cannot spill outside.
            using (var B = new Bitmap(this.ClientRectangle.Width, ClientRectangle.Height, PixelFormat.Format32bppArgb))
            using (var G = Graphics.FromImage(B))
            {
                G.Clip = new Region(this.ClientRectangle);
                using (var pe = new PaintEventArgs(G, this.ClientRectangle))
                {
                    OnPaintBackground(pe);
                    OnPaint(pe);
                }
                #region 不透明度の実質的な計算
                // The matrix is the identity except for the alpha entry, which scales every
                // pixel's alpha by Opacity; e.g. Opacity 0.5 turns alpha 255 into about 128.
                var M = new ColorMatrix();
                M.Matrix00 = 1.0f;
                M.Matrix11 = 1.0f;
                M.Matrix22 = 1.0f;
                M.Matrix33 = Convert.ToSingle(this.Opacity);
                M.Matrix44 = 1.0f;
                var attr = new ImageAttributes();
                attr.SetColorMatrix(M);
                #endregion
                pevent.Graphics.DrawImage(B,
                    new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height),
                    0, 0,
                    ClientRectangle.Width, ClientRectangle.Height,
                    GraphicsUnit.Pixel,
                    attr);
            }
            // Cleared after drawing, so later direct paints take the non-offscreen branches.
            isPaintInvoking = false;
        }
        private void DrawBackgroundImage(Graphics g,Image img, ImageLayout layout)
        {
            var imgSize = img.Size;
            // None draws the image at native size from the top-left corner; Stretch fills the
            // client area without keeping the aspect ratio.
            switch (layout)
            {
                case ImageLayout.None:
                    g.DrawImage(img, 0, 0, imgSize.Width, imgSize.Height);
                    break;
                case ImageLayout.Tile:
                    // The tile count is rounded up; e.g. width 250 with a 100-pixel image gives 3
                    // columns, the last one cut off at the edge.
                    int mx = Convert.ToInt32(Math.Ceiling(ClientRectangle.Width / (double)imgSize.Width));
                    int my = Convert.ToInt32(Math.Ceiling(ClientRectangle.Height / (double)imgSize.Height));
                    for (int x = 0; x <= mx - 1; x++)
                    {
                        for (int y = 0; y <= my - 1; y++)
                        {
                            g.DrawImage(img,
                                imgSize.Width * (x),
                                imgSize.Height * (y),
                                imgSize.Width, imgSize.Height);
                        }
                    }
                    break;
                case ImageLayout.Center:
                    {
                        var x = 0;
                        // Centering applies only along a dimension where the client is larger;
                        // otherwise the image starts at 0 on that axis.
                        if (ClientRectangle.Width > imgSize.Width) x = (ClientRectangle.Width - imgSize.Width) / 2;
                        var y = 0;
                        if (ClientRectangle.Height > imgSize.Height) y = (ClientRectangle.Height - imgSize.Height) / 2;
                        g.DrawImage(img, x, y, imgSize.Width, imgSize.Height);
                    }
                    break;
                case ImageLayout.Stretch:
                    g.DrawImage(img, 0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                    break;
                case ImageLayout.Zoom:
                    #region 縦横比維持伸縮
                    // Zoom uses the smaller scale so the whole image fits; e.g. a 200x100 client
                    // and a 50x50 image give scale 2, so the image is drawn 100x100 at (50, 0).
                    var xz = ClientRectangle.Width / (double)imgSize.Width;
                    var yz = ClientRectangle.Height / (double)imgSize.Height;
                    var z = Math.Min(xz, yz);

                    var zoomSize = new Size(Convert.ToInt32(Math.Ceiling(imgSize.Width * z)), Convert.ToInt32(Math.Ceiling(imgSize.Height * z)));
                    var zx = 0;
                    if (ClientRectangle.Width > zoomSize.Width) zx = (ClientRectangle.Width - zoomSize.Width) / 2;
                    var zy = 0;
                    if (ClientRectangle.Height > zoomSize.Height) zy = (ClientRectangle.Height - zoomSize.Height) / 2;

                    g.DrawImage(img, zx, zy, zoomSize.Width, zoomSize.Height);
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Builds the backdrop from the parent's own painting, then from each sibling behind this
        /// label that overlaps it.
        /// </summary>
        private void DrawParentWithBackControl(PaintEventArgs pevent)
        {
            // 親の作成
            DrawParentControl(Parent, pevent);

            // Index 0 of Controls is the top of the z-order, so walking from the last index up to
            // this label draws the siblings behind it from back to front; siblings in front are
            // skipped by the break.
            for (var i = Parent.Controls.Count - 1; i >= 0; i--)
            {
                var c = Parent.Controls[i];
                if (object.ReferenceEquals(c, this)) break;

                if (this.Bounds.IntersectsWith(c.Bounds))
                {
                    DrawBackControl(c, pevent);
                }
            }
        }

        /// <summary>
        /// Renders the parent's background and content offscreen at full size, then copies only the
        /// part under this label.
        /// </summary>
        private void DrawParentControl(Control c, PaintEventArgs pevent)
        {
            using (var bmp = new Bitmap(c.Width, c.Height, PixelFormat.Format32bppArgb))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    using (var pe = new PaintEventArgs(g, c.ClientRectangle))
                    {
                        InvokePaintBackground(c, pe);
                        InvokePaint(c, pe);
                    }
                }

                // 背景色と画像の描画
                {
                    // The copy starts at this label's client origin within the parent: Left plus
                    // half the border width, rounded up; e.g. bounds 104 wide with a 100-wide
                    // client give Left + 2.
                    int x = Left + (int)Math.Ceiling((Bounds.Width - ClientRectangle.Width) / 2.0);
                    int y = Top + (int)Math.Ceiling((Bounds.Height - ClientRectangle.Height) / 2.0);
                    pevent.Graphics.DrawImage(bmp, ClientRectangle,
                        new Rectangle(x, y, ClientRectangle.Width, ClientRectangle.Height),
                        GraphicsUnit.Pixel);
                }
            }
        }

        private void DrawBackControl(object c, PaintEventArgs pevent)
        {
            // A control whose string Tag contains "TeeChart" is treated as a TChart, and its own
            // Bitmap is used; any other control is drawn with DrawToBitmap plus its children.
            string tag = ((Control)c).Tag == null ? "" : ((((Control)c).Tag is string) ? (((Control)c).Tag).ToString() : "");
            if (tag.IndexOf("TeeChart") == -1)
            {
                using (var bmp = new Bitmap(((Control)c).Width, ((Control)c).Height, PixelFormat.Format32bppArgb))
                {
                    ((Control)c).DrawToBitmap(bmp, new Rectangle(0, 0, ((Control)c).Width, ((Control)c).Height));
                    DrawChildControls((Control)c, bmp);

                    // 背景色と画像の描画
                    var x = ((Control)c).Left - Left - (int)Math.Ceiling((Bounds.Width - ClientRectangle.Width) / 2.0);
                    var y = ((Control)c).Top - Top - (int)Math.Ceiling((Bounds.Height - ClientRectangle.Height) / 2.0);
                    // The offsets convert the sibling's position in parent coordinates into this
                    // label's client coordinates, using the same half-border offset as
                    // DrawParentControl.
                    pevent.Graphics.DrawImage(bmp, x, y, ((Control)c).Width, ((Control)c).Height);
                }
            }
            else
            {
                using (var bmp = ((Steema.TeeChart.TChart)c).Bitmap)
                {
                    ((Control)c).DrawToBitmap(bmp, new Rectangle(0, 0, ((Control)c).Width, ((Control)c).Height));

                    // 背景色と画像の描画
                    var x = ((Control)c).Left - Left - (int)Math.Ceiling((Bounds.Width - ClientRectangle.Width) / 2.0);
                    var y = ((Control)c).Top - Top - (int)Math.Ceiling((Bounds.Height - ClientRectangle.Height) / 2.0);
                    pevent.Graphics.DrawImage(bmp, x, y, ((Control)c).Width, ((Control)c).Height);
                }
            }
        }

        /// <summary>
        /// Mono's DrawToBitmap draws the control alone, without its children, so each visible
        /// child is drawn over it here, bottom-most first (under .NET this repaints the same).
        /// </summary>
        private static void DrawChildControls(Control c, Bitmap bmp)
        {
            using (var g = Graphics.FromImage(bmp))
            {
                for (var i = c.Controls.Count - 1; i >= 0; i--)
                {
                    var child = c.Controls[i];
                    // Hidden or zero-sized children are skipped, since a Bitmap cannot be created
                    // with a zero dimension.
                    if (!child.Visible || child.Width <= 0 || child.Height <= 0) continue;
                    using (var childBmp = new Bitmap(child.Width, child.Height, PixelFormat.Format32bppArgb))
                    {
                        child.DrawToBitmap(childBmp, new Rectangle(0, 0, child.Width, child.Height));
                        // Recursing draws the grandchildren into the child's image before that
                        // image is placed at the child's position.
                        DrawChildControls(child, childBmp);
                        g.DrawImage(childBmp, child.Left, child.Top, child.Width, child.Height);
                    }
                }
            }
        }
        #endregion
    }
}
