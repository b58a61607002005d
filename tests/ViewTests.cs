/*
 * Works the form's menu commands and buttons on the shared running program and checks the panels,
 * pictures and windows they change. Private menu items and controls are reached by reflection, and
 * each action runs on the UI thread through app.Ui. Dispose runs after every test: it removes the
 * data filler and leaves the SCADA view if a test left it on, so the next test in the collection
 * starts from the normal view.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.LVDacEms.LVEmsCommon;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace RaltaLia.Instruments.LVChopperCTRL.Tests
{
    /// <summary>The views, through the form's menu commands as the program builds them.</summary>
    [Collection("app")]
    public class ViewTests : IDisposable
    {
        readonly App app = App.Instance;
        LVChopperCTRLModuleForm Form { get { return app.Form; } }

        /// <summary>
        /// Reads a private instance field by name; a missing field or a wrong type throws and fails
        /// the test.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        void Menu(string field) { app.Ui(() => app.FormField<MenuItem>(field).PerformClick()); }

        void OpenViewMenu()
        {
            var view = app.FormField<MenuItem>("viewMenu");
            // OnPopup is protected, so it is invoked by reflection; the tests read the view menu's
            // check marks only after raising it.
            app.Ui(() => typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { EventArgs.Empty }));
        }

        public void Dispose()
        {
            LVBasicAcqDataProvider.Filler = null;
            // Clicking the SCADA menu item again leaves that view.
            if (app.FormField<bool>("scadaView")) Menu("viewScadaMenu");
        }

        [Fact]
        public void ViewSettingsHidesAndShowsTheSettingsPanelWithItsCheckMark()
        {
            OpenViewMenu();
            Menu("settingsMenu");
            // The first click hides the settings panel and clears its check mark; the second click
            // shows it and checks it again.
            Assert.True(app.Ui(() => Form.ChopperCTRLSettingsPanel.IsHidden));
            OpenViewMenu();
            Assert.False(app.Ui(() => app.FormField<MenuItem>("settingsMenu").Checked));

            Menu("settingsMenu");
            Assert.False(app.Ui(() => Form.ChopperCTRLSettingsPanel.IsHidden));
            OpenViewMenu();
            Assert.True(app.Ui(() => app.FormField<MenuItem>("settingsMenu").Checked));
        }

        [Fact]
        public void HelpContentsShowsItsMessage()
        {
            // The dialog list is cleared so the help message is the one found.
            lock (app.Dialogs) app.Dialogs.Clear();
            Menu("contentsMenu");
            lock (app.Dialogs) Assert.Contains(app.Dialogs, d => d.StartsWith(Resources.Translation.Strings.LKEY_130));
        }

        [Fact]
        public void ZoomEnlargesAndShrinksTheDiagramOfTheFunction()
        {
            var picture = Field<PictureBox>(Form.DiagramPanel, "pictureDiagram");
            app.Ui(() => Form.SettingsChopper["ChopperType"].Value = LVEmsChopper.FunctionType.BuckChopperHS);
            Image buck = app.Ui(() => picture.Image);
            Assert.NotNull(buck);
            Size fitted = app.Ui(() => picture.Size);

            // One zoom-in enlarges the picture and two zoom-outs make it smaller than fitted; the
            // last zoom-in leaves the zoom one step down from where it began.
            Menu("menuZoomIn");
            Size larger = app.Ui(() => picture.Size);
            Assert.True(larger.Width > fitted.Width && larger.Height > fitted.Height);
            Menu("menuZoomOut");
            Menu("menuZoomOut");
            Assert.True(app.Ui(() => picture.Size.Width) < fitted.Width);
            Menu("menuZoomIn");

            // Changing the function replaces the diagram's image.
            app.Ui(() => Form.SettingsChopper["ChopperType"].Value = LVEmsChopper.FunctionType.BoostChopper);
            Assert.NotSame(buck, app.Ui(() => picture.Image));
        }

        [Fact]
        public void TheScadaViewShowsTheScadaValuesAndLeavingItPutsThePanelsBack()
        {
            // E1/I1 and E2/I2 at 100 V, 2 A, 60 degrees apart, E3/I3 at 50 V, 2 A in phase.
            LVBasicAcqDataProvider.Filler = (record, instance) =>
            {
                // Only SCADA records are filled; any other record is left as acquired.
                if (!(record is LVChopperCTRLDataScada)) return;
                // Rows are E1, I1, E2, I2, E3, I3, each as a peak amplitude and a phase in
                // degrees.
                double[,] inputs = { { 100, 60 }, { 2, 0 }, { 100, 60 }, { 2, 0 }, { 50, 0 }, { 2, 0 } };
                // Each channel holds 2048 samples of 8 full cycles, stored as 4-byte floats one
                // channel after another: sample n of channel c starts at byte 4 × (2048 × c + n).
                for (int channel = 0; channel < 6; channel++)
                    for (int n = 0; n < 2048; n++)
                        BitConverter.GetBytes((float)(inputs[channel, 0] * Math.Sin(2 * Math.PI * 8 * n / 2048 + inputs[channel, 1] * Math.PI / 180))).CopyTo(record.mData, 4 * (2048 * channel + n));
            };
            int mark = app.Mark;
            Menu("viewScadaMenu");
            // Entering the view writes the metering inputs after other setup, so the test waits
            // for that call before taking the calls made since the mark.
            App.Until(() => app.Since(mark).Any(c => c.StartsWith("9063[0] SetMeteringInputs")));
            string[] calls = app.Since(mark);

            // In the SCADA view the diagram is replaced, the schematic window opens, the settings
            // panel auto-hides on the right and the 8960 panel shows.
            Assert.True(app.Ui(() => Form.ScadaPanel.Visible && !Form.DiagramPanel.Visible && Form.SchematicForm.Visible));
            Assert.Equal(DockState.DockRightAutoHide, app.Ui(() => Form.ChopperCTRLSettingsPanel.DockState));
            Assert.False(app.Ui(() => Form.ChopperCTRLSettingsPanel8960.IsHidden));
            Assert.Contains("9063[0] Start8960", calls);
            var values = Field<Label[]>(Form.ScadaPanel, "scadaValues");
            // P = 2 x 100 x 2 / 2 x cos 60 = 100 W, Q = 2 x 100 sin 60 = 173.21 var, P3 = 50 W.
            App.Until(() => app.Ui(() => values[1].Text) == 100.ToString("F2"));
            // Labels 2 to 4 are checked once label 1 shows 100, so all of them come from the
            // filled data.
            Assert.Equal(new[] { 173.21.ToString("F2"), 50.ToString("F2"), 50.ToString("F2") }, app.Ui(() => new[] { values[2].Text, values[3].Text, values[4].Text }));

            // Leaving the view undoes each of those changes and closes the 8960.
            calls = app.Calls(() => Menu("viewScadaMenu"));
            Assert.True(app.Ui(() => !Form.ScadaPanel.Visible && Form.DiagramPanel.Visible && !Form.SchematicForm.Visible));
            Assert.Equal(DockState.DockRight, app.Ui(() => Form.ChopperCTRLSettingsPanel.DockState));
            Assert.True(app.Ui(() => Form.ChopperCTRLSettingsPanel8960.IsHidden));
            Assert.Contains("9063[0] Close8960", calls);

            // Only a close by the user is turned into hiding; an application exit goes on.
            var exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
            // OnFormClosing is protected and is called on the Form type, so the schematic window
            // gets exactly this reason.
            app.Ui(() => typeof(Form).GetMethod("OnFormClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form.SchematicForm, new object[] { exit }));
            Assert.False(exit.Cancel);
        }

        [Fact]
        public void TheConnectionsWindowShowsThePictureOfTheFunctionAndHidesOnClose()
        {
            app.Ui(() => Form.SettingsChopper["ChopperType"].Value = LVEmsChopper.FunctionType.BuckChopperHS);
            // The connections button is private in the graphic panel, so it is read by reflection
            // and clicked.
            app.Click(Field<Button>(Form.ChopperCTRLGraphicPanel, "connectionsButton"));
            Assert.True(app.Ui(() => Form.ConnectionsForm.Visible));
            Image buck = app.Ui(() => Form.ConnectionsForm.Picture);

            // Changing the function while the window is open replaces its picture.
            app.Ui(() => Form.SettingsChopper["ChopperType"].Value = LVEmsChopper.FunctionType.BuckBoost);
            Assert.NotSame(buck, app.Ui(() => Form.ConnectionsForm.Picture));

            app.Ui(() => Form.ConnectionsForm.Close());
            // Closing only hides the window: it is neither visible nor disposed, so it can be
            // opened again.
            Assert.False(app.Ui(() => Form.ConnectionsForm.Visible || Form.ConnectionsForm.IsDisposed));
        }
    }
}
