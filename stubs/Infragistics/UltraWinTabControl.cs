// Stand-in for the Infragistics control library (Infragistics.Win.UltraWinTabControl): a tab
// control showing the selected tab's page, into which the shared controls are moved.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlStyle { Default, Wizard }

    public class UltraTabPageControl : Panel
    {
        public UltraTab Tab { get; internal set; }
    }

    public class UltraTabSharedControlsPage : Panel
    {
    }

    public class UltraTab
    {
        private UltraTabPageControl tabPage;
        public string Text { get; set; }
        public UltraTabPageControl TabPage
        {
            get { return tabPage; }
            set { tabPage = value; value.Tab = this; }
        }
    }

    public class UltraTabsCollection : IEnumerable<UltraTab>
    {
        private readonly UltraTabControl owner;
        private readonly List<UltraTab> list = new List<UltraTab>();
        internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }

        public void AddRange(UltraTab[] tabs)
        {
            list.AddRange(tabs);
            if (owner.SelectedTab == null && list.Count > 0) owner.SelectedTab = list[0];
        }

        public IEnumerator<UltraTab> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>In Wizard style there are no tab headers: the code moves between pages by SelectedTab.</summary>
    public class UltraTabControl : Panel, System.ComponentModel.ISupportInitialize
    {
        private UltraTab selectedTab;

        public UltraTabControl()
        {
            Tabs = new UltraTabsCollection(this);
            SharedControls = new List<Control>();
        }

        public UltraTabsCollection Tabs { get; private set; }
        public List<Control> SharedControls { get; private set; }
        public UltraTabSharedControlsPage SharedControlsPage { get; set; }
        public UltraTabControlStyle Style { get; set; }

        public UltraTab SelectedTab
        {
            get { return selectedTab; }
            set { selectedTab = value; ShowSelected(); }
        }

        /// <summary>
        /// Each selection hides the shared controls page and moves every shared control into the
        /// selected tab's page; Infragistics instead keeps them on the SharedControlsPage, which is
        /// shown on every tab.
        /// </summary>
        private void ShowSelected()
        {
            if (SharedControlsPage != null) SharedControlsPage.Visible = false;
            foreach (var tab in Tabs.Where(t => t.TabPage != null))
            {
                tab.TabPage.Dock = DockStyle.Fill;
                tab.TabPage.Visible = tab == selectedTab;
            }
            if (selectedTab == null || selectedTab.TabPage == null) return;
            foreach (var control in SharedControls) selectedTab.TabPage.Controls.Add(control);
            selectedTab.TabPage.BringToFront();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ShowSelected();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
