// Stand-in for the Infragistics control library (Infragistics.Win.UltraWinExplorerBar): a bar of
// groups showing the selected group's container above a button per group; clicking a button
// selects its group.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum UltraExplorerBarStyle { ExplorerBar, Listbar, OutlookNavigationPane, Toolbox, VisualStudio2005Toolbox }
    public enum GroupStyle { Default, LargeImagesWithText, SmallImagesWithText, ControlContainer }

    public class GroupSettings
    {
        public GroupStyle Style { get; set; }
    }

    public class UltraExplorerBarContainerControl : Panel
    {
    }

    public class UltraExplorerBarGroup
    {
        public string Key { get; set; }
        public string Text { get { return Button.Text; } set { Button.Text = value; } }
        public UltraExplorerBarContainerControl Container { get; set; }
        public GroupSettings Settings { get { return settings; } }
        private readonly GroupSettings settings = new GroupSettings();
        internal readonly Button Button = new Button { Dock = DockStyle.Bottom, Height = 28 };
    }

    public class GroupEventArgs : EventArgs
    {
        public GroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
        public UltraExplorerBarGroup Group { get; private set; }
    }

    public delegate void GroupEventHandler(object sender, GroupEventArgs e);

    public class GroupsCollection : IEnumerable<UltraExplorerBarGroup>
    {
        private readonly UltraExplorerBar owner;
        private readonly List<UltraExplorerBarGroup> list = new List<UltraExplorerBarGroup>();
        internal GroupsCollection(UltraExplorerBar owner) { this.owner = owner; }

        public int Count { get { return list.Count; } }
        public UltraExplorerBarGroup this[int index] { get { return list[index]; } }
        public UltraExplorerBarGroup this[string key] { get { return list.First(g => g.Key == key); } }

        public void AddRange(UltraExplorerBarGroup[] groups)
        {
            foreach (var group in groups)
            {
                list.Add(group);
                owner.Attach(group);
            }
        }

        public IEnumerator<UltraExplorerBarGroup> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraExplorerBar : Panel, System.ComponentModel.ISupportInitialize
    {
        private UltraExplorerBarGroup selectedGroup;

        public UltraExplorerBar() { Groups = new GroupsCollection(this); }

        public GroupsCollection Groups { get; private set; }
        public UltraExplorerBarStyle Style { get; set; }
        public event GroupEventHandler SelectedGroupChanged;

        public UltraExplorerBarGroup SelectedGroup
        {
            get { return selectedGroup; }
            set
            {
                selectedGroup = value;
                foreach (var group in Groups.Where(g => g.Container != null))
                {
                    group.Container.Dock = DockStyle.Fill;
                    group.Container.Visible = group == value;
                }
                if (SelectedGroupChanged != null) SelectedGroupChanged(this, new GroupEventArgs(value));
            }
        }

        internal void Attach(UltraExplorerBarGroup group)
        {
            if (group.Container != null)
            {
                Controls.Add(group.Container);
                group.Container.Visible = false;
            }
            Controls.Add(group.Button);
            group.Button.Click += (s, e) => SelectedGroup = group;
            if (selectedGroup == null)
            {
                selectedGroup = group;
                if (group.Container != null) group.Container.Visible = true;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
