// Stand-in for the Infragistics control library (Infragistics.Win.UltraWinDock): a dock manager
// holding its dock areas and panes as plain objects; the docking areas are ordinary docked panels,
// shown or hidden together with the manager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
    public enum DockedLocation { DockedLeft, DockedRight, DockedTop, DockedBottom, Floating }
    public enum DockAreaLayoutStyle { Default, FillContainer }
    public enum CaptionStyle { Default, VisualStudio, VisualStudio2008 }
    public enum WindowStyle { Default, VisualStudio, VisualStudio2008 }
    public enum DragIndicatorStyle { Default, VisualStudio, VisualStudio2008 }

    public class PaneSettings
    {
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean ShowCaption { get; set; }
    }

    public abstract class DockablePaneBase
    {
        protected DockablePaneBase() { Settings = new PaneSettings(); }
        public string Text { get; set; }
        public Size Size { get; set; }
        public PaneSettings Settings { get; private set; }
    }

    public class DockableControlPane : DockablePaneBase
    {
        /// <summary>
        /// All five arguments are ignored in this stub, so the pane gets no id and no Control.
        /// Infragistics instead records the id and the floating and docked parents and indexes,
        /// which it uses to restore where the pane sits.
        /// </summary>
        public DockableControlPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex) { }
        public DockableControlPane(Control control) { Control = control; }
        public Control Control { get; set; }
        public Rectangle OriginalControlBounds { get; set; }
    }

    public class DockablePanesCollection : IEnumerable<DockablePaneBase>
    {
        private readonly List<DockablePaneBase> list = new List<DockablePaneBase>();
        public DockablePaneBase this[int index] { get { return list[index]; } }
        public void Add(DockablePaneBase pane) { list.Add(pane); }
        public void AddRange(DockablePaneBase[] panes) { list.AddRange(panes); }
        public IEnumerator<DockablePaneBase> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class DockableGroupPane : DockablePaneBase
    {
        public DockableGroupPane() { Panes = new DockablePanesCollection(); }
        public DockablePanesCollection Panes { get; private set; }
    }

    public class DockAreaPane : DockableGroupPane
    {
        public DockAreaPane(DockedLocation location) { DockedLocation = location; }
        /// <summary>
        /// The id is ignored in this stub, unlike Infragistics, which keeps it as the dock area's
        /// identity.
        /// </summary>
        public DockAreaPane(DockedLocation location, Guid id) : this(location) { }
        public DockedLocation DockedLocation { get; private set; }
    }

    public class DockAreasCollection : IEnumerable<DockAreaPane>
    {
        private readonly List<DockAreaPane> list = new List<DockAreaPane>();
        public DockAreaPane this[int index] { get { return list[index]; } }
        public void Add(DockAreaPane area) { list.Add(area); }
        public void AddRange(DockAreaPane[] areas) { list.AddRange(areas); }
        public IEnumerator<DockAreaPane> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraDockManager : Component, ISupportInitialize
    {
        private readonly List<WindowDockingArea> areas = new List<WindowDockingArea>();
        private bool visible = true;

        public UltraDockManager() { DockAreas = new DockAreasCollection(); }
        public UltraDockManager(IContainer container) : this() { container.Add(this); }

        public DockAreasCollection DockAreas { get; private set; }
        /// <summary>
        /// These options are only stored in this stub and change nothing on screen, unlike
        /// Infragistics, which applies them to its panes, captions, tabs and drag indicators.
        /// </summary>
        public bool AllowDrop { get; set; }
        public AlphaBlendMode AlphaBlendMode { get; set; }
        public CaptionStyle CaptionStyle { get; set; }
        public DragIndicatorStyle DragIndicatorStyle { get; set; }
        public bool HideFloatingPanesWhenDeactivated { get; set; }
        public Control HostControl { get; set; }
        public DockAreaLayoutStyle LayoutStyle { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowDisabledButtons { get; set; }
        public DefaultableBoolean ShowMenuButton { get; set; }
        public bool ShowToolTips { get; set; }
        public Infragistics.Win.UltraWinTabs.TabStyle UnpinnedTabStyle { get; set; }
        public bool UseDefaultContextMenus { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public WindowStyle WindowStyle { get; set; }

        /// <summary>Shows or hides the docking areas this manager owns and the controls of its panes.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                foreach (var area in areas) area.Visible = value;
                foreach (var pane in DockAreas) Show(pane, value);
            }
        }

        private static void Show(DockablePaneBase pane, bool value)
        {
            var controlPane = pane as DockableControlPane;
            if (controlPane != null && controlPane.Control != null) controlPane.Control.Visible = value;
            var group = pane as DockableGroupPane;
            if (group != null) foreach (var child in group.Panes) Show(child, value);
        }

        internal void Register(WindowDockingArea area) { if (!areas.Contains(area)) areas.Add(area); }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// A docked area of the host holding dockable windows. Docked to an edge it keeps the size it is
    /// given, but at most half of its host, so that the host's filled part keeps the rest.
    /// </summary>
    public class WindowDockingArea : Panel
    {
        private UltraDockManager owner;
        private Control host;
        private Size extent;
        private bool fitting;

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (!fitting && (specified & BoundsSpecified.Size) != 0) extent = new Size(width, height);
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (host != null) host.Layout -= HostLayout;
            host = Parent;
            if (host != null) host.Layout += HostLayout;
        }

        private void HostLayout(object sender, LayoutEventArgs e)
        {
            fitting = true;
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) Height = Math.Min(extent.Height, host.ClientSize.Height / 2);
            if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = Math.Min(extent.Width, host.ClientSize.Width / 2);
            fitting = false;
        }

        public UltraDockManager Owner
        {
            get { return owner; }
            set { owner = value; if (value != null) value.Register(this); }
        }
    }

    public class DockableWindow : Panel
    {
        public UltraDockManager Owner { get; set; }
    }

    /// <summary>Edge strip for unpinned panes' tabs; nothing is unpinned here, so it stays empty.</summary>
    public class UnpinnedTabArea : Panel
    {
        public UltraDockManager Owner { get; set; }
    }

    /// <summary>Holder of a flown-out unpinned pane; hidden, as nothing is unpinned here.</summary>
    public class AutoHideControl : Panel
    {
        public AutoHideControl() { Visible = false; }
        public UltraDockManager Owner { get; set; }
    }
}
