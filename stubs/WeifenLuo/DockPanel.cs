// Stand-in for the docking library WeifenLuo.WinFormsUI.Docking (DockPanel Suite): the program
// uses a variant of it (DockPanel with a settable Skin and DockTabStatusDocument/ToolWindow),
// while DockPanelSuite 3.1.1 on NuGet lacks those members and cannot show a panel without a theme
// package that is not served. Here a DockPanel is a plain Panel and each DockContent is docked in
// it as a child control: Document fills, the edge states take that edge, the auto-hide states
// leave a tab on a thin strip at their edge that shows or collapses the content when clicked.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public enum DockState
    {
        Unknown, Float, DockTopAutoHide, DockLeftAutoHide, DockBottomAutoHide, DockRightAutoHide,
        Document, DockTop, DockLeft, DockBottom, DockRight, Hidden
    }

    [Flags]
    public enum DockAreas { Float = 1, DockLeft = 2, DockRight = 4, DockTop = 8, DockBottom = 16, Document = 32 }

    public enum DocumentStyle { DockingMdi, DockingWindow, DockingSdi, SystemMdi }

    public class DockPanel : Panel
    {
        const int StripSize = 22;
        const double DefaultPortion = 0.25;
        readonly Dictionary<DockStyle, Panel> strips = new Dictionary<DockStyle, Panel>();
        double dockRightPortion = DefaultPortion;
        DockContent activeAutoHideContent;

        public DockPanelSkin Skin { get; set; }
        public bool DockTabStatusDocument { get; set; }
        public bool DockTabStatusToolWindow { get; set; }
        public DocumentStyle DocumentStyle { get; set; } = DocumentStyle.DockingMdi;
        public Color DockBackColor { get { return BackColor; } set { BackColor = value; } }

        /// <summary>Width of the right dock area: pixels when above 1, else a fraction of the width.</summary>
        public double DockRightPortion
        {
            get { return dockRightPortion; }
            set
            {
                if (value <= 0) throw new ArgumentOutOfRangeException(nameof(value));
                dockRightPortion = value;
                UpdateSizes();
            }
        }

        /// <summary>The auto-hide content shown expanded at its edge (null: all collapsed to tabs).</summary>
        public DockContent ActiveAutoHideContent
        {
            get { return activeAutoHideContent; }
            set
            {
                if (value != null && (value.Parent != this || !IsAutoHide(value.DockState))) value = null;
                DockContent old = activeAutoHideContent;
                activeAutoHideContent = value;
                if (old != null && old != value && IsAutoHide(old.DockState)) old.Visible = false;
                if (value != null) { value.Visible = true; Arrange(); }
            }
        }

        internal static bool IsAutoHide(DockState s)
        {
            return s >= DockState.DockTopAutoHide && s <= DockState.DockRightAutoHide;
        }

        static DockStyle Edge(DockState s)
        {
            switch (s)
            {
                case DockState.Document: return DockStyle.Fill;
                case DockState.DockTop: case DockState.DockTopAutoHide: return DockStyle.Top;
                case DockState.DockLeft: case DockState.DockLeftAutoHide: return DockStyle.Left;
                case DockState.DockBottom: case DockState.DockBottomAutoHide: return DockStyle.Bottom;
                case DockState.DockRight: case DockState.DockRightAutoHide: return DockStyle.Right;
                default: return DockStyle.None;
            }
        }

        /// <summary>Docks the content in the given (visible) state and shows it.</summary>
        internal void Place(DockContent c, DockState s)
        {
            RemoveTab(c);
            if (s == DockState.Float)
            {
                if (c.Parent != null) c.Parent.Controls.Remove(c);
                c.Dock = DockStyle.None;
                c.TopLevel = true;
                c.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                c.Visible = true;
                return;
            }
            SuspendLayout();
            if (c.TopLevel) { c.Visible = false; c.TopLevel = false; }
            c.FormBorderStyle = FormBorderStyle.None;
            if (c.Parent != this) Controls.Add(c);
            c.Dock = Edge(s);
            if (s == DockState.Document) c.BringToFront(); else c.SendToBack();
            if (IsAutoHide(s)) { AddTab(c, c.Dock); c.Visible = false; }
            else c.Visible = true;
            UpdateSizes();
            Arrange();
            ResumeLayout(true);
        }

        /// <summary>
        /// Docking lays controls out from the back of the z-order to the front, so the order is:
        /// auto-hide strips (outermost), expanded auto-hide contents, edge-docked contents, and the
        /// Fill (Document) contents last, so that they take only the space left.
        /// </summary>
        void Arrange()
        {
            List<Control> order = Controls.Cast<Control>()
                .Select((c, i) => new { c, i })
                .OrderBy(x => Priority(x.c)).ThenByDescending(x => x.i)
                .Select(x => x.c).ToList();
            foreach (Control c in order) c.BringToFront();
        }

        int Priority(Control c)
        {
            if (c is Panel && strips.ContainsValue((Panel)c)) return 0;
            DockContent dc = c as DockContent;
            if (dc != null && IsAutoHide(dc.DockState)) return 1;
            return c.Dock == DockStyle.Fill || c.Dock == DockStyle.None ? 3 : 2;
        }

        void UpdateSizes()
        {
            foreach (Control c in Controls)
            {
                if (!(c is DockContent)) continue;
                double p = c.Dock == DockStyle.Right ? dockRightPortion : DefaultPortion;
                if (c.Dock == DockStyle.Left || c.Dock == DockStyle.Right)
                    c.Width = (int)(p > 1 ? p : p * Width);
                else if (c.Dock == DockStyle.Top || c.Dock == DockStyle.Bottom)
                    c.Height = (int)(p > 1 ? p : p * Height);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            UpdateSizes();
            base.OnResize(e);
        }

        void AddTab(DockContent c, DockStyle edge)
        {
            AutoHideStripSkin skin = Skin == null ? null : Skin.AutoHideStripSkin;
            Panel strip;
            if (!strips.TryGetValue(edge, out strip))
            {
                strips[edge] = strip = new Panel { Dock = edge, Width = StripSize, Height = StripSize };
                if (skin != null && skin.DockStripGradient != null && !skin.DockStripGradient.StartColor.IsEmpty)
                    strip.BackColor = skin.DockStripGradient.StartColor;
                Controls.Add(strip);
            }
            bool vertical = edge == DockStyle.Left || edge == DockStyle.Right;
            TabGradient g = skin == null ? null : skin.TabGradient;
            Control tab = new Control { Text = c.TabText, Dock = vertical ? DockStyle.Top : DockStyle.Left, Cursor = Cursors.Hand };
            if (g != null && !g.StartColor.IsEmpty) tab.BackColor = g.StartColor;
            Color textColor = g != null && !g.TextColor.IsEmpty ? g.TextColor : SystemColors.ControlText;
            Action fit = () =>
            {
                int length = TextRenderer.MeasureText(tab.Text, tab.Font).Width + 12;
                if (vertical) tab.Height = length; else tab.Width = length;
                tab.Invalidate();
            };
            fit();
            tab.TextChanged += (s, e) => fit();
            tab.Paint += (s, e) =>
            {
                ControlPaint.DrawBorder(e.Graphics, tab.ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
                if (vertical) { e.Graphics.TranslateTransform(tab.Width, 0); e.Graphics.RotateTransform(90); }
                using (Brush b = new SolidBrush(textColor)) e.Graphics.DrawString(tab.Text, tab.Font, b, 6, 4);
            };
            tab.Click += (s, e) => ActiveAutoHideContent = activeAutoHideContent == c ? null : c;
            strip.Controls.Add(tab);
            tab.BringToFront();
            strip.Visible = true;
            c.Tab = tab;
        }

        internal void RemoveTab(DockContent c)
        {
            if (activeAutoHideContent == c) activeAutoHideContent = null;
            if (c.Tab == null) return;
            Control strip = c.Tab.Parent;
            c.Tab.Dispose();
            c.Tab = null;
            if (strip != null && strip.Controls.Count == 0) strip.Visible = false;
        }
    }
}
