// Stand-in for the docking library WeifenLuo.WinFormsUI.Docking (DockPanel Suite): the program
// uses a variant of it (DockContent with a virtual OnTranslate and a protected mHelpProvider),
// while DockPanelSuite 3.1.1 on NuGet lacks those members and cannot show a panel without a theme
// package that is not served. Here a DockContent is a Form that Show(panel, state) docks inside
// the DockPanel as a borderless child control (see DockPanel.cs).
using System;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class DockContent : Form
    {
        protected HelpProvider mHelpProvider = new HelpProvider();
        DockPanel dockPanel;
        DockState state = DockState.Unknown;   // last visible state
        bool hidden = true;
        string tabText;
        internal Control Tab;                  // its tab on an auto-hide strip, if any

        public DockAreas DockAreas { get; set; } = DockAreas.DockLeft | DockAreas.DockRight
            | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document | DockAreas.Float;
        public DockState ShowHint { get; set; }
        public bool AllowEndUserDocking { get; set; } = true;
        public bool CloseButton { get; set; } = true;
        /// <summary>Closing the content hides it instead of disposing it.</summary>
        public bool HideOnClose { get; set; }

        public string TabText
        {
            get { return tabText ?? Text; }
            set { tabText = value; if (Tab != null) Tab.Text = TabText; }
        }

        public bool IsHidden { get { return hidden; } }

        /// <summary>Unknown before it is shown in a DockPanel, Hidden while hidden; setting it re-docks it.</summary>
        public DockState DockState
        {
            get { return dockPanel == null ? DockState.Unknown : hidden ? DockState.Hidden : state; }
            set
            {
                if (value == DockState.Hidden) Hide();
                else if (value == DockState.Unknown) throw new ArgumentException("DockState.Unknown");
                else if (dockPanel == null) state = value;
                else Show(dockPanel, value);
            }
        }

        /// <summary>Called when the language changes; derived forms override it and call the base.</summary>
        public virtual void OnTranslate(object sender, EventArgs e) { }

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            if (dockPanel == null) throw new ArgumentNullException(nameof(dockPanel));
            if (dockState == DockState.Unknown) throw new ArgumentException("DockState.Unknown");
            if (this.dockPanel != null && this.dockPanel != dockPanel) this.dockPanel.RemoveTab(this);
            this.dockPanel = dockPanel;
            if (dockState == DockState.Hidden) { Hide(); return; }
            state = dockState;
            hidden = false;
            dockPanel.Place(this, dockState);
        }

        /// <summary>Shows it again in its last dock state (as a plain form if never docked).</summary>
        public new void Show()
        {
            if (dockPanel == null) base.Show();
            else Show(dockPanel, state != DockState.Unknown ? state
                : ShowHint != DockState.Unknown && ShowHint != DockState.Hidden ? ShowHint : DockState.Document);
        }

        public new void Hide()
        {
            hidden = true;
            if (dockPanel != null) dockPanel.RemoveTab(this);
            base.Hide();
        }

        public new void Activate()
        {
            if (TopLevel) base.Activate();
            else if (dockPanel != null && !hidden)
            {
                if (DockPanel.IsAutoHide(state)) dockPanel.ActiveAutoHideContent = this;
                else if (Dock == DockStyle.Fill) BringToFront();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (Tab != null) Tab.Text = TabText;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (HideOnClose && !e.Cancel && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && dockPanel != null) dockPanel.RemoveTab(this);
            base.Dispose(disposing);
        }
    }
}
