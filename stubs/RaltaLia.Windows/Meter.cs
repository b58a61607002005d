// Stand-in for the maker's GUI library (RaltaLia.Windows.Forms), written from the program's
// calls: the Meter control and the meter type / function / mode / unit classes the program's
// MeterMode* , MeterUnits* and LV*Function classes derive from.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    /// <summary>Meter: the digital display; Static: a unit read on the digital display; Graphic: the
    /// full scale of the analog bar.</summary>
    public enum DeviceType { Meter, Static, Graphic }

    /// <summary>Normal shows the value; Overload is set when a value falls outside DigitalValMin..Max
    /// without Clipping, and shows "OL".</summary>
    public enum DisplayState { Normal, Overload }

    public class MeterEventArgs : EventArgs
    {
        public MeterEventArgs(int modeIndex) { ModeIndex = modeIndex; }
        public int ModeIndex { get; }
    }

    /// <summary>The units of a measured quantity: AddUnit(scale, unit, device, enabled). The Static unit is
    /// the one shown with the value; the Graphic unit's scale is the analog bar's full scale.</summary>
    public class MeterUnits
    {
        class Unit { public string Scale, Name; public DeviceType Device; public bool Enabled; }
        readonly List<Unit> units = new List<Unit>();

        protected void AddUnit(string scale, string unit, DeviceType device, bool enabled)
        {
            units.Add(new Unit { Scale = scale, Name = unit, Device = device, Enabled = enabled });
        }

        /// <summary>The unit shown with the digital value.</summary>
        public string CurrentSingleUnit
        {
            get
            {
                Unit u = units.Find(x => x.Device == DeviceType.Static && x.Enabled) ?? (units.Count > 0 ? units[0] : null);
                return u == null ? "" : u.Name;
            }
        }

        /// <summary>Full scale of the analog bar (0 when there is no Graphic unit).</summary>
        internal double GraphicScale
        {
            get
            {
                double s;
                Unit u = units.Find(x => x.Device == DeviceType.Graphic && x.Enabled);
                return u != null && double.TryParse(u.Scale, NumberStyles.Float, CultureInfo.InvariantCulture, out s) ? s : 0;
            }
        }

        /// <summary>Converts val between two of the units (indexes in AddUnit order).</summary>
        public virtual double Convert(double val, int unitFrom, int unitTo)
        {
            if (unitFrom == unitTo) return val;
            throw new NotSupportedException("No conversion between these units.");
        }
    }

    /// <summary>The modes of a meter (AC, DC, Q1, ...), each with its units; derived classes add them in
    /// InitMode. The current mode's index is what GetCurrentModeInt returns.</summary>
    public class MeterMode
    {
        class Mode { public string Name; public MeterUnits Units; public bool Enabled; }
        readonly List<Mode> modes = new List<Mode>();
        int current;

        protected virtual void InitMode() { }

        protected void AddMode(string name, MeterUnits units, bool enabled)
        {
            modes.Add(new Mode { Name = name ?? "", Units = units, Enabled = enabled });
        }

        internal int Count { get { return modes.Count; } }
        internal string GetModeName(int i) { return modes[i].Name; }
        internal bool IsModeEnabled(int i) { return modes[i].Enabled; }

        /// <summary>Index of the current mode; out-of-range values are brought into range.</summary>
        public int CurrentModeIndex
        {
            get { return current; }
            set { current = Math.Max(0, Math.Min(value, modes.Count - 1)); }
        }

        public int GetCurrentModeInt() { return current; }

        internal string CurrentModeName { get { return modes.Count == 0 ? "" : modes[current].Name; } }

        public MeterUnits CurrentUnits
        {
            get { return modes.Count == 0 || modes[current].Units == null ? new MeterUnits() : modes[current].Units; }
        }
    }

    /// <summary>The functions a meter can measure (AddFunction(name, default mode, modes)); the current one's
    /// modes are the meter's Modes.</summary>
    public class LVMeterFunction
    {
        class Function { public string Name; public int Value; public MeterMode Modes; }
        readonly List<Function> functions = new List<Function>();
        int current;

        protected void AddFunction(string name, int value, MeterMode modes)
        {
            modes.CurrentModeIndex = value;
            functions.Add(new Function { Name = name, Value = value, Modes = modes });
        }

        public int CurrentFunctionIndex
        {
            get { return current; }
            set { current = Math.Max(0, Math.Min(value, functions.Count - 1)); }
        }

        internal string CurrentFunctionName { get { return functions.Count == 0 ? "" : functions[current].Name; } }
        internal MeterMode CurrentModes { get { return functions.Count == 0 ? null : functions[current].Modes; } }
    }

    /// <summary>What a meter measures: a name (shown as the meter's name), a number and its function.</summary>
    public class LVMeterType
    {
        public LVMeterType(string name, int number, LVMeterFunction function)
        {
            Name = name; Number = number; Function = function;
        }

        public string Name { get; }
        public int Number { get; }
        public LVMeterFunction Function { get; }
    }

    /// <summary>A digital meter: name, mode, description, the value formatted with Precision and its unit,
    /// and an analog bar. Right-click lists the modes; choosing one raises MeterSettingChanged.</summary>
    public class Meter : UserControl
    {
        public enum Range { System, User }
        public delegate void MeterSettingChangedHandler(object sender, MeterEventArgs e);
        public event MeterSettingChangedHandler MeterSettingChanged;

        readonly MeterMode noModes = new MeterMode();
        LVMeterType meterType;
        string meterName = "", description = "", precision = "#0.0";
        double value, analogValue;
        bool active = true;
        DisplayState displayState = DisplayState.Normal;

        public Meter()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Window;
            Size = new Size(117, 109);
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Opening += OnMenuOpening;
        }

        public bool Active { get { return active; } set { active = value; Invalidate(); } }
        public Range AnalogRange { get; set; }
        public double AnalogValue { get { return analogValue; } set { analogValue = value; Invalidate(); } }
        public bool Clipping { get; set; }
        public double DigitalValMax { get; set; } = 9999.0;
        public double DigitalValMin { get; set; } = -9999.0;
        public DisplayState DisplayState { get { return displayState; } set { displayState = value; Invalidate(); } }
        public DeviceType DisplayType { get; set; }
        public bool IsEditable { get; set; } = true;
        public bool IsMeteringEms { get; set; }
        public string MeterFunction { get; set; }

        public string MeterName { get { return meterName; } set { meterName = value ?? ""; Invalidate(); } }
        public string Description { get { return description; } set { description = value ?? ""; Invalidate(); } }
        /// <summary>A .NET numeric format ("#0.0").</summary>
        public string Precision { get { return precision; } set { precision = value; Invalidate(); } }

        /// <summary>Setting a type makes its name the meter's name and its current function's modes the meter's modes.</summary>
        public LVMeterType MeterType
        {
            get { return meterType; }
            set
            {
                meterType = value;
                if (value != null) meterName = value.Name;
                Invalidate();
            }
        }

        public MeterMode Modes
        {
            get
            {
                MeterMode m = meterType == null || meterType.Function == null ? null : meterType.Function.CurrentModes;
                return m ?? noModes;
            }
        }

        /// <summary>The value shown; outside DigitalValMin..Max it is clamped (Clipping) or shown as overload.</summary>
        public double Value
        {
            get { return value; }
            set
            {
                bool outside = value > DigitalValMax || value < DigitalValMin;
                this.value = outside && Clipping ? Math.Max(DigitalValMin, Math.Min(DigitalValMax, value)) : value;
                displayState = outside && !Clipping ? DisplayState.Overload : DisplayState.Normal;
                analogValue = this.value;
                Invalidate();
            }
        }

        /// <summary>Shows the current mode and its unit again (after Modes.CurrentModeIndex changed).</summary>
        public void UpdateMode() { Invalidate(); }

        void OnMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip menu = ContextMenuStrip;
            menu.Items.Clear();
            MeterMode modes = Modes;
            if (!IsEditable || !active || modes.Count == 0) { e.Cancel = true; return; }
            for (int i = 0; i < modes.Count; i++)
            {
                int index = i;
                ToolStripMenuItem item = new ToolStripMenuItem(modes.GetModeName(i));
                item.Checked = i == modes.CurrentModeIndex;
                item.Enabled = modes.IsModeEnabled(i);
                item.Click += (s, a) => ChangeMode(index);
                menu.Items.Add(item);
            }
        }

        void ChangeMode(int index)
        {
            Modes.CurrentModeIndex = index;
            UpdateMode();
            if (MeterSettingChanged != null) MeterSettingChanged(this, new MeterEventArgs(Modes.CurrentModeIndex));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            int w = r.Width - 8, x = 4;
            MeterMode modes = Modes;
            Color fore = active ? ForeColor : SystemColors.GrayText;
            using (Font bold = new Font(Font.FontFamily, 9f, FontStyle.Bold))
            using (Font small = new Font(Font.FontFamily, 7.5f))
            using (Font big = new Font(FontFamily.GenericSansSerif, 15f, FontStyle.Bold))
            using (Brush brush = new SolidBrush(fore))
            {
                StringFormat near = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
                StringFormat far = new StringFormat(near) { Alignment = StringAlignment.Far };
                float nameWidth = Math.Min(w, g.MeasureString(meterName, bold).Width + 2);
                g.DrawString(meterName, bold, brush, new RectangleF(x, 3, nameWidth, 16), near);
                g.DrawString(modes.CurrentModeName, bold, brush, new RectangleF(x + nameWidth, 3, w - nameWidth, 16), far);
                g.DrawString(description, small, brush, new RectangleF(x, 20, w, 26),
                             new StringFormat { Trimming = StringTrimming.EllipsisWord });

                Rectangle box = new Rectangle(x, 46, w, 30);
                g.FillRectangle(Brushes.Black, box);
                string text = displayState == DisplayState.Overload ? "OL" : value.ToString(precision, CultureInfo.CurrentCulture);
                using (Brush digits = new SolidBrush(active ? Color.Lime : Color.DarkGreen))
                    g.DrawString(text, big, digits, new RectangleF(box.X, box.Y + 3, box.Width - 2, box.Height - 3), far);
                g.DrawString(modes.CurrentUnits.CurrentSingleUnit, bold, brush, new RectangleF(x, 78, w, 16), far);

                double scale = AnalogRange == Range.System ? modes.CurrentUnits.GraphicScale : Math.Max(Math.Abs(DigitalValMax), Math.Abs(DigitalValMin));
                Rectangle bar = new Rectangle(x, r.Height - 10, w, 6);
                g.DrawRectangle(SystemPens.ControlDark, bar);
                if (scale > 0)
                {
                    double f = Math.Max(0, Math.Min(1, Math.Abs(analogValue) / scale));
                    g.FillRectangle(analogValue < 0 ? Brushes.OrangeRed : Brushes.SteelBlue, bar.X + 1, bar.Y + 1, (int)((bar.Width - 1) * f), bar.Height - 1);
                }
            }
        }
    }
}
