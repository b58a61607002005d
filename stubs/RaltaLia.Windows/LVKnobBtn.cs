// Stand-in for the maker's GUI library (RaltaLia.Windows.Forms), written from the program's
// calls: LVKnobBtn, a rotary knob. It is drawn as a circle with a pointer between MinAngle and
// MaxAngle (degrees clockwise from straight down), tick marks, the min/max texts and the value;
// dragging (horizontally or vertically) or clicking its arrows changes Value and raises ValueChanged.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    public enum DragType { Horizontal, Vertical }

    public class KnobButtonEventArgs : EventArgs
    {
        public KnobButtonEventArgs(float value) { Value = value; }
        public float Value { get; }
    }

    public delegate void KnobButtonChanged(KnobButtonEventArgs e);

    public class LVKnobBtn : UserControl
    {
        const int ARROW = 16;
        float minValue, maxValue = 100, value, fineStep = 1, minAngle = 30, maxAngle = 330, radius = 50, thickMarkDegre = 30;
        string minText = "0", maxText = "100";
        bool invert, showArrows = true, thickMarkVisible = true;
        Font textFont;
        Point dragStart;
        float dragStartValue;
        bool dragging;

        public event KnobButtonChanged ValueChanged;

        public LVKnobBtn()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Size = new Size(95, 136);
        }

        public DragType DragType { get; set; }
        public float FineStep { get { return fineStep; } set { fineStep = value; } }
        public bool Invert { get { return invert; } set { invert = value; Invalidate(); } }
        public float MinValue { get { return minValue; } set { minValue = value; Invalidate(); } }
        public float MaxValue { get { return maxValue; } set { maxValue = value; Invalidate(); } }
        public string MinText { get { return minText; } set { minText = value; Invalidate(); } }
        public string MaxText { get { return maxText; } set { maxText = value; Invalidate(); } }
        public float MinAngle { get { return minAngle; } set { minAngle = value; Invalidate(); } }
        public float MaxAngle { get { return maxAngle; } set { maxAngle = value; Invalidate(); } }
        /// <summary>Radius of the knob with its tick marks (limited by the control's size).</summary>
        public float Radius { get { return radius; } set { radius = value; Invalidate(); } }
        public bool ShowArrows { get { return showArrows; } set { showArrows = value; Invalidate(); } }
        public Font TextFont { get { return textFont ?? Font; } set { textFont = value; Invalidate(); } }
        public float ThickMarkDegre { get { return thickMarkDegre; } set { thickMarkDegre = value; Invalidate(); } }
        public bool ThickMarkVisible { get { return thickMarkVisible; } set { thickMarkVisible = value; Invalidate(); } }

        /// <summary>The value, kept within MinValue..MaxValue; a change raises ValueChanged.</summary>
        public float Value
        {
            get { return value; }
            set
            {
                float v = Clamp(value);
                if (v == this.value) return;
                this.value = v;
                Invalidate();
                if (ValueChanged != null) ValueChanged(new KnobButtonEventArgs(v));
            }
        }

        /// <summary>Sets the value without raising ValueChanged.</summary>
        public void SetValueNoEvent(float value)
        {
            this.value = Clamp(value);
            Invalidate();
        }

        float Clamp(float v)
        {
            float lo = Math.Min(minValue, maxValue), hi = Math.Max(minValue, maxValue);
            return Math.Max(lo, Math.Min(hi, v));
        }

        // Geometry: knob centre and radius, and the two arrow boxes under the value text.
        float KnobRadius { get { return Math.Max(8, Math.Min(radius, Math.Min(Width, Height - 48) / 2f - 2)) - 12; } }
        PointF Centre { get { return new PointF(Width / 2f, KnobRadius + 14); } }
        Rectangle LeftArrow { get { return new Rectangle(2, Height - ARROW - 2, ARROW, ARROW); } }
        Rectangle RightArrow { get { return new Rectangle(Width - ARROW - 2, Height - ARROW - 2, ARROW, ARROW); } }

        float AngleOf(float v)
        {
            float f = maxValue == minValue ? 0 : (v - minValue) / (maxValue - minValue);
            if (invert) f = 1 - f;
            return minAngle + f * (maxAngle - minAngle);
        }

        // Angle in degrees clockwise from straight down.
        static PointF OnCircle(PointF c, float r, float angle)
        {
            double a = angle * Math.PI / 180;
            return new PointF(c.X - (float)(Math.Sin(a) * r), c.Y + (float)(Math.Cos(a) * r));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            PointF c = Centre;
            float r = KnobRadius;
            Color fore = Enabled ? Color.Black : SystemColors.GrayText;
            using (Pen pen = new Pen(fore, 1.5f))
            using (Brush text = new SolidBrush(fore))
            {
                if (thickMarkVisible && thickMarkDegre > 0)
                    for (float a = minAngle; a <= maxAngle + 0.01f; a += thickMarkDegre)
                        g.DrawLine(pen, OnCircle(c, r + 3, a), OnCircle(c, r + 9, a));
                RectangleF disc = new RectangleF(c.X - r, c.Y - r, 2 * r, 2 * r);
                using (Brush fill = new LinearGradientBrush(disc, Color.WhiteSmoke, Color.DimGray, 45f))
                    g.FillEllipse(fill, disc);
                g.DrawEllipse(pen, disc);
                using (Pen pointer = new Pen(Enabled ? Color.Red : SystemColors.GrayText, 3f) { EndCap = LineCap.Round })
                    g.DrawLine(pointer, OnCircle(c, r * 0.15f, AngleOf(value)), OnCircle(c, r - 3, AngleOf(value)));

                Font f = TextFont;
                float y = c.Y + r + 4;
                g.DrawString(minText, Font, text, OnCircle(c, r + 2, minAngle).X - 6, y, new StringFormat { Alignment = StringAlignment.Center });
                g.DrawString(maxText, Font, text, OnCircle(c, r + 2, maxAngle).X + 6, y, new StringFormat { Alignment = StringAlignment.Center });
                g.DrawString(value.ToString("0.##", CultureInfo.CurrentCulture), f, text,
                             new RectangleF(ARROW + 2, Height - ARROW - 4, Width - 2 * ARROW - 4, ARROW + 2),
                             new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                if (showArrows)
                {
                    Rectangle la = LeftArrow, ra = RightArrow;
                    g.FillPolygon(text, new[] { new Point(la.Right - 3, la.Top + 3), new Point(la.Right - 3, la.Bottom - 3), new Point(la.Left + 3, la.Top + la.Height / 2) });
                    g.FillPolygon(text, new[] { new Point(ra.Left + 3, ra.Top + 3), new Point(ra.Left + 3, ra.Bottom - 3), new Point(ra.Right - 3, ra.Top + ra.Height / 2) });
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !Enabled) return;
            float step = fineStep > 0 ? fineStep : 1;
            if (showArrows && LeftArrow.Contains(e.Location)) { Value = value - (invert ? -step : step); return; }
            if (showArrows && RightArrow.Contains(e.Location)) { Value = value + (invert ? -step : step); return; }
            dragging = true;
            dragStart = e.Location;
            dragStartValue = value;
            Capture = true;
        }

        /// <summary>Each pixel dragged (right or up) adds FineStep.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragging) return;
            int pixels = DragType == DragType.Horizontal ? e.X - dragStart.X : dragStart.Y - e.Y;
            float step = fineStep > 0 ? fineStep : 1;
            Value = dragStartValue + (invert ? -pixels : pixels) * step;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
            Capture = false;
        }
    }
}
