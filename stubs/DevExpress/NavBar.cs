// Stand-in for the DevExpress WinForms suite (not DevExpress code): NavBarControl, a Panel that stacks group headers, clickable item links and group control containers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class BaseViewInfoRegistrator { }
    public class AdvExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator { }
    public class XPExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator { }
    public class NavigationPaneViewInfoRegistrator : BaseViewInfoRegistrator { }
}

namespace DevExpress.XtraNavBar
{
    /// <summary>
    /// Every style except ControlContainer is laid out the same way here, as a top-down list of
    /// text links that shows only SmallImage; unlike DevExpress, LargeImage and the icon-only list
    /// styles are never drawn.
    /// </summary>
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }
    public enum NavPaneState { Expanded, Collapsed }

    /// <summary>
    /// These arguments carry nothing, unlike DevExpress, where the link event arguments expose the
    /// clicked link.
    /// </summary>
    public class NavBarLinkEventArgs : EventArgs
    {
        internal NavBarLinkEventArgs() { }
    }
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavElement : Component
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        string caption, name;
        bool visible = true;
        Bitmap smallImage, largeImage;
        internal NavBarControl NavBar;

        /// <summary>
        /// Item appearance is ignored in this stub; only a group's Back and Fore colours reach its
        /// header button, whereas DevExpress applies appearance settings to items as well.
        /// </summary>
        public AppearanceObject Appearance { get { return appearance; } }
        public string Caption { get { return caption ?? string.Empty; } set { caption = value; Changed(); } }
        public string Name { get { return name; } set { name = value; } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public Bitmap SmallImage { get { return smallImage; } set { smallImage = value; Changed(); } }
        public Bitmap LargeImage { get { return largeImage; } set { largeImage = value; Changed(); } }

        internal string Text { get { return string.IsNullOrEmpty(caption) ? (name ?? string.Empty) : caption; } }
        internal virtual void Changed() { if (NavBar != null) NavBar.Rebuild(); }
    }

    public class NavBarItem : NavElement
    {
        bool enabled = true;
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public event NavBarLinkEventHandler LinkClicked;
        internal void RaiseLinkClicked() { if (enabled && LinkClicked != null) LinkClicked(this, new NavBarLinkEventArgs()); }
        protected override void Dispose(bool disposing)
        {
            if (disposing && NavBar != null)
            {
                NavBarControl bar = NavBar;
                bar.Items.List.Remove(this);
                foreach (NavBarGroup g in bar.Groups.List) g.ItemLinks.List.RemoveAll(l => l.Item == this);
                NavBar = null;
                bar.Rebuild();
            }
            base.Dispose(disposing);
        }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        internal NavBarItem Item;
    }

    public class NavLinkCollection
    {
        internal readonly List<NavBarItemLink> List = new List<NavBarItemLink>();
        readonly NavBarGroup group;
        internal NavLinkCollection(NavBarGroup group) { this.group = group; }
        public void AddRange(NavBarItemLink[] links) { List.AddRange(links.Where(l => l != null && l.Item != null)); group.LinksChanged(); }
    }

    public class NavItemCollection : IEnumerable
    {
        internal readonly List<NavBarItem> List = new List<NavBarItem>();
        readonly NavBarControl owner;
        internal NavItemCollection(NavBarControl owner) { this.owner = owner; }
        public void AddRange(NavBarItem[] items)
        {
            foreach (NavBarItem i in items) if (i != null && !List.Contains(i)) { i.NavBar = owner; List.Add(i); }
            owner.Rebuild();
        }
        public IEnumerator GetEnumerator() { return List.ToList().GetEnumerator(); }
    }

    public class NavBarGroupCollection
    {
        internal readonly List<NavBarGroup> List = new List<NavBarGroup>();
        readonly NavBarControl owner;
        internal NavBarGroupCollection(NavBarControl owner) { this.owner = owner; }
        public NavBarGroup Add(NavBarGroup group)
        {
            if (group != null && !List.Contains(group))
            {
                List.Add(group);
                group.NavBar = owner;
                foreach (NavBarItemLink l in group.ItemLinks.List) if (!owner.Items.List.Contains(l.Item)) owner.Items.AddRange(new[] { l.Item });
                owner.Rebuild();
            }
            return group;
        }
        public void AddRange(NavBarGroup[] groups) { foreach (NavBarGroup g in groups) Add(g); }
    }

    public class NavBarGroupControlContainer : Panel
    {
        public NavBarGroupControlContainer() { BackColor = SystemColors.Window; }
    }

    public class NavBarGroup : NavElement
    {
        readonly NavLinkCollection itemLinks;
        NavBarGroupControlContainer container;
        NavBarGroupStyle groupStyle;
        bool expanded;
        int clientHeight = 80;

        public NavBarGroup() { itemLinks = new NavLinkCollection(this); }

        public NavLinkCollection ItemLinks { get { return itemLinks; } }
        public bool Expanded { get { return expanded; } set { expanded = value; Changed(); } }
        public NavBarGroupStyle GroupStyle { get { return groupStyle; } set { groupStyle = value; Changed(); } }
        public event EventHandler ItemChanged;

        public NavBarGroupControlContainer ControlContainer
        {
            get
            {
                if (container == null && groupStyle == NavBarGroupStyle.ControlContainer)
                {
                    ControlContainer = new NavBarGroupControlContainer { Height = clientHeight };
                    if (NavBar != null) NavBar.Controls.Add(container);
                }
                return container;
            }
            set
            {
                if (container != null) container.SizeChanged -= ContainerSized;
                container = value;
                if (container != null) { container.SizeChanged += ContainerSized; clientHeight = container.Height > 0 ? container.Height : clientHeight; container.Height = clientHeight; }
                Changed();
            }
        }

        public int GroupClientHeight
        {
            get { return clientHeight; }
            set { clientHeight = value; if (container != null) container.Height = value; Changed(); }
        }

        void ContainerSized(object sender, EventArgs e)
        {
            if (container.Height == clientHeight || (NavBar != null && NavBar.Arranging)) return;
            clientHeight = container.Height;
            Changed();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && NavBar != null)
            {
                NavBarControl bar = NavBar;
                bar.Groups.List.Remove(this);
                NavBar = null;
                if (container != null && container.Parent == bar) bar.Controls.Remove(container);
                bar.Rebuild();
            }
            base.Dispose(disposing);
        }

        internal void LinksChanged()
        {
            foreach (NavBarItemLink l in itemLinks.List) if (NavBar != null && !NavBar.Items.List.Contains(l.Item)) NavBar.Items.AddRange(new[] { l.Item });
            if (ItemChanged != null) ItemChanged(this, EventArgs.Empty);
            Changed();
        }
    }

    public class OptionsNavPane
    {
        readonly NavBarControl owner;
        NavPaneState state;
        internal OptionsNavPane(NavBarControl owner) { this.owner = owner; }
        public int ExpandedWidth { get; set; }
        /// <summary>
        /// Only stored; this stub draws no overflow panel, while DevExpress shows one at the foot
        /// of the navigation pane when it is set.
        /// </summary>
        public bool ShowOverflowPanel { get; set; }
        public NavPaneState NavPaneState
        {
            get { return state; }
            set { if (state == value) return; state = value; owner.StateChanged(); }
        }
    }

    public class NavBarControl : Panel, ISupportInitialize
    {
        const int HeaderHeight = 24;
        readonly NavBarGroupCollection groups;
        readonly NavItemCollection items;
        readonly OptionsNavPane optionsNavPane;
        readonly List<Control> built = new List<Control>();
        readonly ToolTip hint = new ToolTip();
        NavBarGroup activeGroup;
        bool dirty = true, building;
        internal bool Arranging { get { return building; } }
        int expandedWidth;

        public NavBarControl()
        {
            groups = new NavBarGroupCollection(this);
            items = new NavItemCollection(this);
            optionsNavPane = new OptionsNavPane(this);
            AutoScroll = true;
            BackColor = SystemColors.Control;
            Size = new Size(160, 300);
        }

        public NavBarGroupCollection Groups { get { return groups; } }
        public NavItemCollection Items { get { return items; } }
        public OptionsNavPane OptionsNavPane { get { return optionsNavPane; } }
        public string ContentButtonHint { get; set; }
        /// <summary>
        /// Only the navigation pane registrator changes anything here (through IsPane), so both
        /// explorer bar views lay out identically, whereas DevExpress paints each view differently.
        /// </summary>
        public BaseViewInfoRegistrator View { get; set; }

        public NavBarGroup ActiveGroup
        {
            get { return activeGroup ?? groups.List.FirstOrDefault(g => g.Visible); }
            set { activeGroup = value; if (value != null && !IsPane) value.Expanded = true; Rebuild(); }
        }

        bool IsPane { get { return View is NavigationPaneViewInfoRegistrator; } }

        /// <summary>
        /// BeginInit does nothing here, so property changes made during initialization still mark
        /// the layout for rebuilding one by one; DevExpress holds updates back until EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { Rebuild(); }

        internal void Rebuild()
        {
            dirty = true;
            if (IsHandleCreated) BeginInvoke((Action)(() => PerformLayout()));
        }

        internal void StateChanged()
        {
            // Collapsing works in any view in this stub and leaves a single toggle button 32
            // pixels wide; DevExpress collapses only the navigation pane view and keeps its group
            // buttons visible.
            if (optionsNavPane.NavPaneState == NavPaneState.Collapsed)
            {
                expandedWidth = Width;
                Width = HeaderHeight + 8;
            }
            else Width = optionsNavPane.ExpandedWidth > 0 ? optionsNavPane.ExpandedWidth : Math.Max(expandedWidth, 120);
            Rebuild();
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (building) return;
            building = true;
            SuspendLayout();
            try { Arrange(); }
            finally { ResumeLayout(false); building = false; }
        }

        void Arrange()
        {
            if (dirty)
            {
                foreach (Control c in built) { Controls.Remove(c); c.Dispose(); }
                built.Clear();
            }
            List<NavBarGroup> visible = groups.List.Where(g => g.Visible).ToList();
            HashSet<Control> containers = new HashSet<Control>(groups.List.Where(g => g.GroupStyle == NavBarGroupStyle.ControlContainer && g.ControlContainer != null).Select(g => (Control)g.ControlContainer));
            foreach (Control c in Controls.OfType<NavBarGroupControlContainer>()) if (!containers.Contains(c)) c.Visible = false;
            int width = ClientSize.Width, y = AutoScrollPosition.Y, index = 0;
            bool collapsed = optionsNavPane.NavPaneState == NavPaneState.Collapsed;

            if (collapsed)
            {
                foreach (Control c in containers) c.Visible = false;
                Control toggle = Built(index++, () => MakeHeader(null, "\u00BB"));
                toggle.SetBounds(0, 0, width, HeaderHeight);
                dirty = false;
                return;
            }
            if (IsPane)
            {
                // Navigation pane: the active group's content fills the space above the group buttons.
                NavBarGroup active = ActiveGroup;
                int buttons = visible.Count * HeaderHeight;
                Control title = Built(index++, () => MakeHeader(null, (active == null ? string.Empty : active.Text) + "  \u00AB"));
                title.SetBounds(0, 0, width, HeaderHeight);
                int top = HeaderHeight, bottom = Math.Max(top, ClientSize.Height - buttons);
                foreach (NavBarGroup g in visible)
                {
                    Control body = Body(g, ref index);
                    if (body != null) { body.Visible = g == active; if (g == active) body.SetBounds(0, top, width, bottom - top); }
                }
                foreach (NavBarGroup g in visible)
                {
                    NavBarGroup group = g;
                    Control h = Built(index++, () => MakeHeader(group, group.Text));
                    h.SetBounds(0, bottom, width, HeaderHeight);
                    bottom += HeaderHeight;
                }
                dirty = false;
                return;
            }
            foreach (NavBarGroup g in visible)
            {
                NavBarGroup group = g;
                Control h = Built(index++, () => MakeHeader(group, group.Text));
                h.SetBounds(0, y, width, HeaderHeight);
                y += HeaderHeight + 1;
                Control body = Body(g, ref index);
                if (body == null) continue;
                body.Visible = g.Expanded;
                if (!g.Expanded) continue;
                int height = g.GroupStyle == NavBarGroupStyle.ControlContainer ? g.GroupClientHeight : body.Height;
                body.SetBounds(0, y, width, height);
                y += height + 2;
            }
            AutoScrollMinSize = new Size(0, y - AutoScrollPosition.Y);
            dirty = false;
        }

        Control Built(int index, Func<Control> make)
        {
            if (!dirty && index < built.Count) return built[index];
            Control c = make();
            built.Add(c);
            Controls.Add(c);
            return c;
        }

        Control Body(NavBarGroup g, ref int index)
        {
            if (g.GroupStyle == NavBarGroupStyle.ControlContainer) return g.ControlContainer;
            NavBarGroup group = g;
            return Built(index++, () => MakeLinks(group));
        }

        Control MakeHeader(NavBarGroup group, string text)
        {
            Button b = new Button { Text = text, TextAlign = ContentAlignment.MiddleLeft, FlatStyle = FlatStyle.Flat, TabStop = false, Tag = group };
            b.Font = new Font(Font, FontStyle.Bold);
            Color back = group == null ? Color.Empty : group.Appearance.Back;
            b.BackColor = back.IsEmpty ? SystemColors.ControlDark : back;
            b.ForeColor = group == null || group.Appearance.Fore.IsEmpty ? SystemColors.ControlLightLight : group.Appearance.Fore;
            if (group == null && !string.IsNullOrEmpty(ContentButtonHint)) hint.SetToolTip(b, ContentButtonHint);
            b.Click += (s, e) =>
            {
                if (group == null)
                {
                    if (IsPane || optionsNavPane.NavPaneState == NavPaneState.Collapsed)
                        OptionsNavPane.NavPaneState = optionsNavPane.NavPaneState == NavPaneState.Collapsed ? NavPaneState.Expanded : NavPaneState.Collapsed;
                }
                else if (IsPane) ActiveGroup = group;
                else group.Expanded = !group.Expanded;
            };
            return b;
        }

        Control MakeLinks(NavBarGroup group)
        {
            FlowLayoutPanel p = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, BackColor = SystemColors.Window, Padding = new Padding(4) };
            foreach (NavBarItemLink l in group.ItemLinks.List)
            {
                NavBarItem item = l.Item;
                if (!item.Visible) continue;
                LinkLabel link = new LinkLabel { Text = item.Text, AutoSize = true, Enabled = item.Enabled, Tag = item, Margin = new Padding(2), LinkBehavior = LinkBehavior.HoverUnderline };
                link.LinkClicked += (s, e) => item.RaiseLinkClicked();
                if (item.SmallImage == null)
                {
                    p.Controls.Add(link);
                    continue;
                }
                // The image goes before the text (Mono's LinkLabel draws its text over the image, whatever its padding).
                FlowLayoutPanel row = new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight, WrapContents = false, AutoSize = true, Margin = new Padding(0) };
                row.Controls.Add(new PictureBox { Image = item.SmallImage, Size = item.SmallImage.Size, Margin = new Padding(2, 2, 0, 2) });
                row.Controls.Add(link);
                p.Controls.Add(row);
            }
            p.Size = p.PreferredSize;
            return p;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) hint.Dispose();
            base.Dispose(disposing);
        }
    }
}
