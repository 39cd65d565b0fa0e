/*
 * Extends an Infragistics tile so that one tile among its owner's tiles is marked active and its
 * header shows a composed status image. A click on the tile, a click on any child control, or
 * focus entering the tile all go to SetActive, which recolors every sibling header and raises
 * ChangeActive when the active tile changes. DrawHeader rebuilds the header text and image when
 * the handle is created and whenever Tag or IsSync is set. When a tile's handle is created and no
 * sibling is active yet, that tile becomes active.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using VenusCore.FileReader;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

namespace VenusGraphController.UserControllers.Settings
{
    public class UltraTileEx : UltraTile
    {
        #region Event

        public class ChangeActiveEventArgs : EventArgs
        {
            public UltraTile Tile { get; private set; }

            public ChangeActiveEventArgs(UltraTile tile)
            {
                Tile = tile;
            }
        }

        /// <summary>
        /// Raised by the tile whose handler ran, so subscribers must attach to each tile; the args
        /// carry the newly active tile.
        /// </summary>
        public event EventHandler<ChangeActiveEventArgs> ChangeActive;
        #endregion

        #region Constructor

        public UltraTileEx()
        {
            resource = new XMLFileRead();

            this.Enter += UltraTileEx_Enter;
            this.Click += UltraTileEx_Click;
            this.ControlAdded += UltraTileEx_ControlAdded;
            this.ControlRemoved += UltraTileEx_ControlRemoved;
            this.HandleCreated += UltraTileEx_HandleCreated;

            Settings.ShowCloseButton = DefaultableBoolean.False;
            Settings.ShowStateChangeButton = DefaultableBoolean.False;
        }

        void UltraTileEx_HandleCreated(object sender, EventArgs e)
        {
            DrawHeader(this);
            // Every tile in Owner is cast to UltraTileEx here, so this check expects the owner to
            // hold only UltraTileEx tiles.
            if (!Owner.Tiles.Any(x => (x as UltraTileEx).IsActive))
            {
                SetActive(this);
            }
        }
        #endregion

        #region Method

        private void DrawHeader(UltraTile tile)
        {
            if (tile.Settings.HeaderAppearance.ImageBackground != null)
            {
                (tile.Settings.HeaderAppearance.ImageBackground as Bitmap).Dispose();
                tile.Settings.HeaderAppearance.ImageBackground = null;
            }

            var context = Tag as ChannelContext;

            // Attenuations stay None when the context is missing or not loaded, so no filter icons
            // are drawn.
            var HPF = Attenuation.None;
            var LPF = Attenuation.None;
            this.Text = " ";
            if (context != null && context.IsLoaded)
            {
                // Ch is zero-based in the header, so Ch 0 shows as "CH1".
                this.Text = context.Parameter.GraphName + "  " + context.Parameter.Name + ".wav" + "  CH" + (context.Parameter.Ch + 1);
                // GvAnalysis, when enabled, supplies the attenuations instead of Analysis.
                if (!context.Parameter.GvAnalysis.IsEnabled)
                {
                    HPF = context.Parameter.Analysis.HPFAttenuation;
                    LPF = context.Parameter.Analysis.LPFAttenuation;
                }
                else
                {
                    HPF = context.Parameter.GvAnalysis.HPFAttenuation;
                    LPF = context.Parameter.GvAnalysis.LPFAttenuation;
                }
            }
            var res1 = IsSync ? resource.GetIconImage("sync") : resource.GetIconImage("sync2");
            var res2 = resource.GetIconImage("HPF");
            var res3 = resource.GetIconImage("LPF");
            // The width leaves room for all three icons plus 5-pixel gaps. With 16-pixel icons the
            // bitmap is 63 wide, HPF sits at x=21 and LPF at x=42. The LPF slot stays fixed even
            // when HPF is not drawn.
            Bitmap img = new Bitmap(res1.Width + res2.Width + res3.Width +15, res1.Height);
            using (var g = Graphics.FromImage(img))
            {
                g.DrawImage(res1, new Point(0, 0));
                if (HPF != Attenuation.None)
                {
                    g.DrawImage(res2, new Point(res1.Width + 5, 0));
                }
                if (LPF != Attenuation.None)
                {
                    g.DrawImage(res3, new Point(res3.Width + res1.Width + 10, 0));
                }
            }
            tile.Settings.HeaderAppearance.ImageHAlign = HAlign.Right;
            tile.Settings.HeaderAppearance.ImageVAlign = VAlign.Middle;
            tile.Settings.HeaderAppearance.Image = img;
            // The resource icons are released once drawn; only the composed bitmap stays on the
            // header.
            res1.Dispose();
            res2.Dispose();
            res3.Dispose();
        }

        void UltraTileEx_ControlRemoved(object sender, ControlEventArgs e)
        {
            e.Control.Click -= Control_Click;
        }

        void UltraTileEx_ControlAdded(object sender, ControlEventArgs e)
        {
            // A click on a child control would not reach the tile's own Click, so each added child
            // is hooked here and unhooked when it is removed.
            e.Control.Click += Control_Click;
        }

        void Control_Click(object sender, EventArgs e)
        {
            SetActive(this);
        }

        void UltraTileEx_Click(object sender, EventArgs e)
        {
            SetActive(sender as UltraTile);
        }

        private void UltraTileEx_Enter(object sender, EventArgs e)
        {
            SetActive(sender as UltraTile);
        }

        private void SetActive(UltraTile tile)
        {
            tile.Select();
            // The placeholder starts as a tile outside the owner, so if no tile was active before,
            // it never equals tile and the event still fires.
            var bkup = new UltraTileEx();
            for (int i = 0; i < tile.Owner.Tiles.Count; i++)
            {
                var its = tile.Owner.Tiles[i] as UltraTileEx;
                if (its != null)
                {
                    if (its.IsActive)
                    {
                        bkup = its;
                    }
                    // Only the requested tile ends up active, with a blue header; every other
                    // UltraTileEx sibling turns white. Tiles of other types are skipped.
                    its.IsActive = its == tile;
                    its.Settings.HeaderAppearance.BackColor = its.IsActive ? Color.CornflowerBlue : Color.White;
                }
            }
            if (bkup != tile)
            {
                if (ChangeActive != null)
                {
                    ChangeActive(this, new ChangeActiveEventArgs(tile));
                }
            }
        }
        #endregion

        private XMLFileRead resource;
        private bool isSync = false;

        #region Property
        /// <summary>
        /// イメージをセットするタグ<para />
        /// (元クラスではイメージは更新できない)
        /// </summary>
        public new object Tag
        {
            get { return base.Tag; }
            set
            {
                base.Tag = value;
                // The redraw runs only when Tag is set through an UltraTileEx reference, because
                // `new` hides the base property rather than overriding it.
                DrawHeader(this);
            }
        }

        public bool IsActive { get; private set; }
        public bool IsSync
        {
            get { return isSync; }
            set
            {
                isSync = value;
                // The sync state picks between the "sync" and "sync2" icons, so the header must be
                // redrawn.
                DrawHeader(this);
            }
        }

        #endregion
    }
}
