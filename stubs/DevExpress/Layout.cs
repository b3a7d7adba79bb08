// Stand-in for the DevExpress WinForms suite (not DevExpress code): LayoutControl, which places its items' controls at their designed bounds, scaled to its size, with draggable splitters.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        internal int Left, Right, Top, Bottom;
    }
}

namespace DevExpress.XtraLayout
{
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Utils.Padding Spacing { get; set; }
        public Size TextSize { get; set; }
        public int TextToControlDistance { get; set; }
        public bool TextVisible { get; set; }
        internal Rectangle Bounds { get { return new Rectangle(Location, Size); } set { Location = value.Location; Size = value.Size; } }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
    }

    public class SplitterItem : BaseLayoutItem
    {
        /// <summary>
        /// AllowHotTrack is stored but never read, so splitters get no hover highlight, unlike in
        /// DevExpress.
        /// </summary>
        public bool AllowHotTrack { get; set; }
    }

    public class LayoutGroupItemCollection
    {
        internal readonly List<BaseLayoutItem> List = new List<BaseLayoutItem>();
        public void AddRange(BaseLayoutItem[] items) { List.AddRange(items); }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        readonly LayoutGroupItemCollection items = new LayoutGroupItemCollection();
        public LayoutGroupItemCollection Items { get { return items; } }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; }
    }

    /// <summary>
    /// Unlike the DevExpress LayoutControl, which computes its own layout and draws item captions,
    /// this stub only scales each item's stored bounds to its client size, ignoring Spacing,
    /// TextSize, TextVisible, TextToControlDistance, group borders and AllowCustomizationMenu.
    /// </summary>
    public class LayoutControl : Panel, ISupportInitialize
    {
        LayoutControlGroup root;
        readonly List<Control> splitters = new List<Control>();

        public bool AllowCustomizationMenu { get; set; }
        public LayoutControlGroup Root { get { return root; } set { root = value; PerformLayout(); } }

        /// <summary>
        /// BeginInit does nothing here, so layout is not held back during initialization as it is
        /// in DevExpress.
        /// </summary>
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { PerformLayout(); }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (root == null || root.Size.Width <= 0 || root.Size.Height <= 0) return;
            List<BaseLayoutItem> list = root.Items.List;
            float sx = (float)ClientSize.Width / root.Size.Width, sy = (float)ClientSize.Height / root.Size.Height;
            int splitter = 0;
            foreach (BaseLayoutItem item in list)
            {
                Rectangle r = item.Bounds;
                Rectangle b = Rectangle.FromLTRB((int)(r.Left * sx), (int)(r.Top * sy), (int)(r.Right * sx), (int)(r.Bottom * sy));
                LayoutControlItem ci = item as LayoutControlItem;
                if (ci != null && ci.Control != null)
                {
                    if (ci.Control.Parent != this) Controls.Add(ci.Control);
                    ci.Control.Dock = DockStyle.None;
                    ci.Control.Bounds = b;
                }
                else if (item is SplitterItem)
                {
                    if (splitter == splitters.Count) splitters.Add(MakeSplitter((SplitterItem)item));
                    bool vertical = r.Width <= r.Height;
                    splitters[splitter++].Bounds = vertical ? new Rectangle(b.X, b.Y, Math.Max(r.Width, 4), b.Height) : new Rectangle(b.X, b.Y, b.Width, Math.Max(r.Height, 4));
                }
            }
        }

        // Dragging a splitter moves the edges of the items that touch it, in designed (unscaled) units.
        Control MakeSplitter(SplitterItem item)
        {
            Panel p = new Panel { Cursor = item.Size.Width <= item.Size.Height ? Cursors.VSplit : Cursors.HSplit };
            Point start = Point.Empty;
            bool drag = false;
            p.MouseDown += (s, e) => { drag = true; start = e.Location; };
            p.MouseUp += (s, e) => drag = false;
            p.MouseMove += (s, e) =>
            {
                if (!drag) return;
                bool vertical = item.Size.Width <= item.Size.Height;
                float scale = vertical ? (float)root.Size.Width / Math.Max(1, ClientSize.Width) : (float)root.Size.Height / Math.Max(1, ClientSize.Height);
                int d = (int)((vertical ? e.X - start.X : e.Y - start.Y) * scale);
                if (d == 0) return;
                Rectangle sr = item.Bounds;
                foreach (BaseLayoutItem other in root.Items.List)
                {
                    if (other == item) continue;
                    Rectangle r = other.Bounds;
                    if (vertical && r.Right == sr.Left && r.Width + d > 10) other.Bounds = new Rectangle(r.X, r.Y, r.Width + d, r.Height);
                    else if (vertical && r.Left == sr.Right && r.Width - d > 10) other.Bounds = new Rectangle(r.X + d, r.Y, r.Width - d, r.Height);
                    else if (!vertical && r.Bottom == sr.Top && r.Height + d > 10) other.Bounds = new Rectangle(r.X, r.Y, r.Width, r.Height + d);
                    else if (!vertical && r.Top == sr.Bottom && r.Height - d > 10) other.Bounds = new Rectangle(r.X, r.Y + d, r.Width, r.Height - d);
                    else continue;
                }
                item.Bounds = vertical ? new Rectangle(sr.X + d, sr.Y, sr.Width, sr.Height) : new Rectangle(sr.X, sr.Y + d, sr.Width, sr.Height);
                PerformLayout();
            };
            Controls.Add(p);
            return p;
        }
    }
}
