/*
 * Calls the program as a host would, through the IWindowsFormProxy that the program's factory
 * creates, and checks the effects on the shared App: settings, window place, translated texts,
 * allowed functions, logged controller calls and the status bar. Reads and writes go through
 * app.Ui onto the window's thread, and waits use App.Until where a host call takes effect later.
 * Tests that change the language, the allowed functions or the E4 range put them back in finally
 * blocks, because all tests in the "app" collection share one program.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEmsAcq;
using RaltaLia.Settings;
using Xunit;

namespace RaltaLia.Instruments.LVChopperCTRL.Tests
{
    /// <summary>A host's calls, through the form proxy the program's remote factory creates.</summary>
    [Collection("app")]
    public class ProxyTests
    {
        readonly App app = App.Instance;
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so each test gets its own proxy
        /// while the program behind it stays the one App started.
        /// </summary>
        readonly IWindowsFormProxy proxy = (IWindowsFormProxy)new LVChopperCTRLFactory().CreateInstance(typeof(IWindowsFormProxy), null);
        LVChopperCTRLSettings Settings { get { return app.Settings; } }

        [Fact]
        public void TheDataTableGivesOneUnitRowAndOneValueRowPerVisibleMeterAndSetting()
        {
            int changed = 0;
            // Each of the two setting changes below is expected to raise the event at least once.
            app.Instrument.SettingsForDataTableChanged += () => changed++;
            app.Ui(() => Settings["ChopperType"].Value = LVEmsChopper.FunctionType.FourQuadrantsChopperFacade);
            app.Ui(() => Settings["ReferenceInput"].Value = LVEmsChopper.ReferenceInputEnum.Bus);
            Assert.True(changed >= 2);

            string instrument = null, name = null;
            ArrayList rows = new ArrayList(), values = new ArrayList();
            // GetTableSetting fills the instrument name and the rows, and GetTableData fills the
            // values; the name comparison below checks that both come in the same order.
            proxy.GetTableSetting(ref instrument, ref name, ref rows);
            proxy.GetTableData(ref values);

            Assert.Equal("LVChopperCTRL", instrument);
            Assert.Equal(rows.Cast<LVRecordSetting>().Select(r => r.Name), values.Cast<LVRecordData>().Select(v => v.Name));
            // Five meter rows, as the meter test shows for this function with the Bus reference,
            // plus nine setting rows.
            Assert.Equal(5 + 9, rows.Count);
            Assert.Contains(rows.Cast<LVRecordSetting>(), r => r.Name.StartsWith("nRef:") && r.Unit == "r/min");
            // Values are looked up by the setting's display name, which is the name the data rows
            // carry.
            Assert.Equal(60f, values.Cast<LVRecordData>().First(v => v.Name == Settings["Kp"].DisplayName).Value);
        }

        [Fact]
        public void SavedSettingsAndWindowPlaceAreRestored()
        {
            app.Ui(() => Settings["ChopperType"].Value = LVEmsChopper.FunctionType.BuckChopperHS);
            app.Ui(() => Settings["DutyCycle"].Value = 30);
            app.Ui(() => app.Form.Location = new Point(40, 30));
            // Captures BuckChopperHS, 30 % and the window at (40, 30); the three changes after it
            // are what SetSettings must undo.
            var saved = (LVChopperCtrlSerializable)proxy.GetSettings();
            Assert.Equal(30, saved.DutyCycle);

            app.Ui(() => Settings["ChopperType"].Value = LVEmsChopper.FunctionType.BoostChopper);
            app.Ui(() => Settings["DutyCycle"].Value = 70);
            app.Ui(() => app.Form.Location = new Point(90, 80));
            // The wait for a duty cycle of 30 sits inside Calls, so the SetChopperDutyCycle sent
            // while the settings are applied is caught.
            string[] calls = app.Calls(() => { proxy.SetSettings(saved, ""); App.Until(() => app.Ui(() => Settings["DutyCycle"].Value).Equals(30)); });

            Assert.Equal(LVEmsChopper.FunctionType.BuckChopperHS, app.Ui(() => Settings["ChopperType"].Value));
            Assert.Equal(new Point(40, 30), app.Ui(() => app.Form.Location));
            Assert.Contains("9063[0] SetChopperDutyCycle 30", calls);
            // The module hands on the settings panel that report settings are applied to.
            Assert.Same(app.Form.ChopperCTRLSettingsPanel, app.Instrument.Module.SettingsPanel);
        }

        [Fact]
        public void SetLanguageTranslatesTheWindowsAndKeepsTheLanguage()
        {
            try
            {
                proxy.SetLanguage("fr");
                // The instrument's first setting holds the language.
                Assert.Equal("fr", app.Instrument.Settings[0].Value);
                Assert.Equal("Commande de hacheur/onduleur", app.Ui(() => app.Form.Text));
                Assert.Equal("&Fichier", app.Ui(() => app.FormField<MenuItem>("fileMenu").Text));
            }
            finally
            {
                // English is restored even when an assert fails, since other tests compare English
                // texts such as the serial number and the connection label.
                proxy.SetLanguage("en");
            }
            Assert.Equal("&File", app.Ui(() => app.FormField<MenuItem>("fileMenu").Text));
        }

        [Fact]
        public void TheActivePackagesGiveTheFunctionChoices()
        {
            try
            {
                // Active package 1 narrows the function choices to BasePackChopper. With package 0
                // the list is empty, and in both cases the current function stays BuckChopperHS.
                proxy.AvailablePackages(new[] { 1 }, 0);
                Assert.Equal(Module9063Packages.BasePackChopper, app.Ui(() => Settings["ChopperType"].AllowedEnumValues));
                Assert.Equal(LVEmsChopper.FunctionType.BuckChopperHS, app.Ui(() => Settings["ChopperType"].Value));

                proxy.AvailablePackages(new[] { 0 }, 0);
                Assert.Empty(app.Ui(() => Settings["ChopperType"].AllowedEnumValues));
                Assert.Equal(LVEmsChopper.FunctionType.BuckChopperHS, app.Ui(() => Settings["ChopperType"].Value));
            }
            finally
            {
                // Clears the list set above so that it does not carry into other tests.
                app.Ui(() => Settings["ChopperType"].AllowedEnumValues = null);
            }
        }

        [Fact]
        public void StopAndReconnectStopTheChopper()
        {
            app.Ui(() => Settings["StartStop"].Value = StartStopStatus.Start);
            // Each call is made with the chopper started, and each must send SetChopperPower
            // False.
            Assert.Contains("9063[0] SetChopperPower False", app.Calls(() => proxy.StopChopper()));

            app.Ui(() => Settings["StartStop"].Value = StartStopStatus.Start);
            Assert.Contains("9063[0] SetChopperPower False", app.Calls(() => proxy.ReconnectChopper()));
        }

        [Fact]
        public void TheScadaRefreshUsesTheBaseFrequencyOfTheNetwork()
        {
            proxy.SetACNetwork(LVEmsGlobal.ACNetwork.Net50);
            Assert.Equal(LVEmsGlobal.ACNetwork.Net50, Settings.GetACNetwork());
            // Writing the SCADA refresh setting sends the base frequency of the network the host
            // last gave: 50 for Net50, 60 for j60Hz.
            Assert.Contains("9063[0] SetBaseFrequency 0 50", app.Calls(() => app.Ui(() => Settings.WriteSetting("RefreshScadaMeters"))));

            proxy.SetACNetwork(LVEmsGlobal.ACNetwork.j60Hz);
            Assert.Contains("9063[0] SetBaseFrequency 0 60", app.Calls(() => app.Ui(() => Settings.WriteSetting("RefreshScadaMeters"))));
        }

        [Fact]
        public void TheConnectionStateOfThisModuleIsShownAndAnotherModulesIsIgnored()
        {
            var label = (ToolStripStatusLabel)app.FormField<ToolStripStatusLabel>("toolStripStatusLabelConnectState");
            Assert.Equal("Serial number: 9063-00001", app.Ui(() => app.FormField<ToolStripStatusLabel>("toolStripStatusLabelSerialNumber").Text));

            // Only this module's serial, 9063-00001, changes the label. The state sent for
            // 9063-00002 leaves both the label and GetConnectionState at Unconnected.
            proxy.SetConnectionState("9063-00001", LVEmsGlobal.ConnectionState.Unconnected);
            Assert.Equal(new object[] { "Unconnected", Color.Red }, app.Ui(() => new object[] { label.Text, label.ForeColor }));
            proxy.SetConnectionState("9063-00002", LVEmsGlobal.ConnectionState.Connected);
            Assert.Equal("Unconnected", app.Ui(() => label.Text));
            Assert.Equal(LVEmsGlobal.ConnectionState.Unconnected, proxy.GetConnectionState());

            proxy.SetConnectionState("9063-00001", LVEmsGlobal.ConnectionState.Connected);
            Assert.Equal(new object[] { "Connected", Color.Black }, app.Ui(() => new object[] { label.Text, label.ForeColor }));
            Assert.Equal(LVEmsGlobal.ConnectionState.Connected, proxy.GetConnectionState());
        }

        [Fact]
        public void WithTheE4RangeLowABilateralChopperCannotStartAndTheHostIsAskedForARange()
        {
            int asked = -1;
            bool onUiThread = false;
            // Records which range the program asks for and whether it asked from the window's
            // thread.
            app.Instrument.RangeUpdateNeeded += (range, module) => { onUiThread = !app.Form.InvokeRequired; asked = range; };
            proxy.SetDAIClosed();
            try
            {
                app.Ui(() => Settings["ChopperType"].Value = LVEmsChopper.FunctionType.DCToDCConverter);
                // With E4 on its low range, choosing DCToDCConverter asks the host for Range_125_V
                // and makes start/stop read-only and its button disabled.
                App.Until(() => asked == (int)LVEmsGlobal.RangeSelection.Range_125_V);
                Assert.True(app.Ui(() => Settings["StartStop"].ReadOnly && !app.Form.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled));
                Assert.True(onUiThread, "the range rule ran off the window's thread");

                // Raising E4 to High lifts the lock; the fault test in the meter tests relies on
                // this to run the same function.
                DaiController.RangeE = LVEmsGlobal.InputRangeE.High;
                App.Until(() => app.Ui(() => app.Form.ChopperCTRLGraphicPanel.ButtonStartStop.Enabled));
                Assert.False(app.Ui(() => Settings["StartStop"].ReadOnly));
            }
            finally
            {
                // Puts back the low E4 range and BuckChopperHS for the tests that follow.
                DaiController.RangeE = LVEmsGlobal.InputRangeE.Low;
                app.Ui(() => Settings["ChopperType"].Value = LVEmsChopper.FunctionType.BuckChopperHS);
            }
        }
    }
}
