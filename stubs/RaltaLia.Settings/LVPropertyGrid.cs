// Stand-in for the maker's GUI library (RaltaLia.Windows.Forms) as the settings panels call it,
// kept with the settings stand-in (RaltaLia.Settings) it shows: LVPropertyGrid (a PropertyGrid
// with a settable splitter, one MouseWheel event per wheel notch and a Refresh that keeps the
// selected item) and PropertyBag.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Settings;

namespace RaltaLia.Windows.Forms
{
    public class LVPropertyGrid : PropertyGrid
    {
        const int WM_MOUSEWHEEL = 0x020A;
        bool refreshPending;

        /// <summary>Puts the splitter between names and values x pixels from the left (through the
        /// grid's internal view: MoveSplitterTo on .NET, SplitterPercent on Mono; otherwise nothing).</summary>
        public void SetSpitterTo(int x)
        {
            try
            {
                foreach (FieldInfo f in typeof(PropertyGrid).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    if (f.FieldType.Name != "PropertyGridView") continue;
                    Control view = f.GetValue(this) as Control;
                    if (view == null) return;
                    MethodInfo move = view.GetType().GetMethod("MoveSplitterTo", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(int) }, null);
                    PropertyInfo percent = view.GetType().GetProperty("SplitterPercent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (move != null) move.Invoke(view, new object[] { x });
                    else if (percent != null && percent.CanWrite && view.Width > 0)
                        percent.SetValue(view, Math.Min(0.95, Math.Max(0.05, x / (double)view.Width)), null);
                    view.Invalidate();
                    return;
                }
            }
            catch (Exception) { }
        }

        /// <summary>A wheel turned over the grid or one of its parts reaches the grid (the child passes
        /// it on): raise MouseWheel here once and keep it from going on to the parent form, which
        /// listens to the wheel as well.</summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_MOUSEWHEEL)
            {
                long w = m.WParam.ToInt64(), l = m.LParam.ToInt64();
                Point p = PointToClient(new Point((short)(l & 0xFFFF), (short)((l >> 16) & 0xFFFF)));
                OnMouseWheel(new HandledMouseEventArgs(MouseButtons.None, 0, p.X, p.Y, (short)((w >> 16) & 0xFFFF)));
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>Re-reads the items (which are visible, their names and values) and selects again the
        /// item that was selected. Asked while the grid itself is writing an item (a message box shown by
        /// the write included), it runs once after the write is over.</summary>
        public override void Refresh()
        {
            if (SettingPropertyDescriptor.GridWriteDepth > 0 && IsHandleCreated)
            {
                if (!refreshPending)
                {
                    refreshPending = true;
                    SettingPropertyDescriptor.WriteOver += RefreshAfterWrite;
                }
                return;
            }
            GridItem selected = SelectedGridItem;
            string name = selected != null && selected.PropertyDescriptor != null ? selected.PropertyDescriptor.Name : null;
            base.Refresh();
            if (name == null || SelectedGridItem == null) return;
            GridItem root = SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            GridItem again = Find(root, name);
            if (again != null && again != SelectedGridItem)
            {
                try { SelectedGridItem = again; } catch (Exception) { }
            }
        }

        /// <summary>Posted when the grid's write is over, so that the refresh runs after the grid's own
        /// handling of that write.</summary>
        void RefreshAfterWrite()
        {
            if (IsDisposed) return;
            BeginInvoke(new MethodInvoker(delegate { refreshPending = false; Refresh(); }));
        }

        static GridItem Find(GridItem item, string name)
        {
            foreach (GridItem child in item.GridItems)
            {
                if (child.PropertyDescriptor != null && child.PropertyDescriptor.Name == name) return child;
                GridItem found = child.GridItemType == GridItemType.Category ? Find(child, name) : null;
                if (found != null) return found;
            }
            return null;
        }
    }

    /// <summary>The settings panel keeps one (unused) instance; nothing else is called on it.</summary>
    public class PropertyBag
    {
    }
}
