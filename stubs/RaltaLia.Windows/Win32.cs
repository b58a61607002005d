// Stand-in for the maker's GUI components library (RaltaLia.Windows.GuiComponents), written from
// the program's calls: its Win32 helpers. Mono has no user32, so each does the managed equivalent
// on the program's own forms (a foreign or zero handle is left alone) and never throws.
using System;
using System.Windows.Forms;

namespace RaltaLia.Windows.GuiComponents
{
    public static class Win32
    {
        public const int GWW_HWNDPARENT = -8;
        const int HWND_TOPMOST = -1, HWND_NOTOPMOST = -2;
        const uint SWP_NOSIZE = 0x1, SWP_NOMOVE = 0x2, SWP_SHOWWINDOW = 0x40;

        static Control Find(IntPtr handle)
        {
            try { return handle == IntPtr.Zero ? null : Control.FromHandle(handle); }
            catch { return null; }
        }

        /// <summary>GWW_HWNDPARENT: makes newLong's form the owner of hWnd's form (none for 0 or a foreign window).
        /// Returns the previous owner's handle.</summary>
        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr newLong)
        {
            try
            {
                Form form = Find(hWnd) as Form;
                if (form == null || nIndex != GWW_HWNDPARENT) return IntPtr.Zero;
                IntPtr previous = form.Owner != null ? form.Owner.Handle : IntPtr.Zero;
                Form owner = Find(newLong) as Form;
                if (owner != form) form.Owner = owner;
                return previous;
            }
            catch { return IntPtr.Zero; }
        }

        /// <summary>HWND_TOPMOST / HWND_NOTOPMOST set TopMost; the position and size are applied unless
        /// SWP_NOMOVE / SWP_NOSIZE; SWP_SHOWWINDOW shows the form.</summary>
        public static bool SetWindowPos(uint hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags)
        {
            try
            {
                Form form = Find(new IntPtr(hWnd)) as Form;
                if (form == null) return false;
                if (hWndInsertAfter == HWND_TOPMOST || hWndInsertAfter == HWND_NOTOPMOST)
                {
                    bool top = hWndInsertAfter == HWND_TOPMOST;
                    if (form.TopMost != top) form.TopMost = top;
                }
                if ((uFlags & SWP_NOMOVE) == 0) form.Location = new System.Drawing.Point(x, y);
                if ((uFlags & SWP_NOSIZE) == 0) form.Size = new System.Drawing.Size(cx, cy);
                if ((uFlags & SWP_SHOWWINDOW) != 0 && !form.Visible) form.Show();
                return true;
            }
            catch { return false; }
        }

        /// <summary>Activates the form of hWnd; returns 0 (the previous active window is not tracked).</summary>
        public static int SetActiveWindow(int hWnd)
        {
            try { Form f = Find(new IntPtr(hWnd)) as Form; if (f != null) f.Activate(); }
            catch { }
            return 0;
        }

        /// <summary>Gives the focus to the control of hWnd; returns 0.</summary>
        public static int SetFocus(int hWnd)
        {
            try { Control c = Find(new IntPtr(hWnd)); if (c != null) c.Focus(); }
            catch { }
            return 0;
        }
    }
}
