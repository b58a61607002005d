using System;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEmsAcq;
using RaltaLia.Settings;
using Xunit;

namespace RaltaLia.Instruments.LVChopperCTRL.Tests
{
    /// <summary>Live meters, refresh and the caution dialog, with chopper records delivered by the
    /// acquisition stand-in to the program's acquisition threads.</summary>
    [Collection("app")]
    public class MeterTests : IDisposable
    {
        readonly App app = App.Instance;
        LVChopperCTRLSettings Settings { get { return app.Settings; } }
        LVChopperCTRLGraphicPanel Panel { get { return app.Form.ChopperCTRLGraphicPanel; } }

        /// <summary>
        /// Installs a filler that writes each value as a 4-byte float at offset 4*i of every
        /// LVChopperData record's mData. Deliver(3000, 3700) puts 3000 in bytes 0-3 and 3700 in
        /// bytes 4-7, and other record types are left as delivered.
        /// </summary>
        static void Deliver(params float[] values)
        {
            LVBasicAcqDataProvider.Filler = (record, instance) =>
            {
                if (record is LVChopperData)
                    for (int i = 0; i < values.Length; i++) BitConverter.GetBytes(values[i]).CopyTo(record.mData, 4 * i);
            };
        }

        /// <summary>
        /// Runs after every test, and xUnit runs the tests of one collection one at a time.
        /// Resetting the filler, the E4 range and start/stop here keeps one test's records and
        /// running state out of the next.
        /// </summary>
        public void Dispose()
        {
            LVBasicAcqDataProvider.Filler = null;
            DaiController.RangeE = LVEmsGlobal.InputRangeE.Low;
            app.Ui(() => Settings["StartStop"].Value = StartStopStatus.Stop);
        }

        [Fact]
        public void AChopperRecordReachesTheMetersOfItsFunctionScaled()
        {
            app.Ui(() => Settings["ChopperType"].Value = LVEmsChopper.FunctionType.FourQuadrantsChopperFacade);
            app.Ui(() => Settings["ReferenceInput"].Value = LVEmsChopper.ReferenceInputEnum.Bus);
            app.Ui(() => Settings["FeedbackRange"].Value = LVEmsChopper.FeedbackRange.F6_7A);
            app.Ui(() => Settings["PulleyRatio"].Value = LVEmsChopper.PulleyRatio.N505);
            // Traced: 3000 - 2500 = 500 and 3700 - 2500 = 1200 r/min. 49151.25 / 65535 = 0.75,
            // times 80 less 40, gives 20 A, and 16383.75 gives 0.25 and -20 A. The third value,
            // 500 / 10, gives the 50 % on Meter5.
            Deliver(3000, 3700, 500, 49151.25f, 16383.75f);

            // Speeds are (data - 2500) r/min, currents data/65535*80 - 40 A, the duty cycle data/10 %.
            App.Until(() => app.Ui(() => Panel.Meter1.Value) == 500);
            // Rounded to two places because the current formula works in floats.
            Assert.Equal(new[] { 500, 1200, 20, -20, 50.0 }, app.Ui(() => new[] { Panel.Meter1, Panel.Meter2, Panel.Meter3, Panel.Meter4, Panel.Meter5 }.Select(m => Math.Round(m.Value, 2)).ToArray()));
            Assert.Equal(new[] { "nRef", "nRefLimited", "IRef", "IRefLimited", "DutyCycle" }, app.Ui(() => new[] { Panel.Meter1, Panel.Meter2, Panel.Meter3, Panel.Meter4, Panel.Meter5 }.Select(m => m.MeterName).ToArray()));
            Assert.Equal("A", app.Ui(() => Panel.Meter3.Modes.CurrentUnits.CurrentSingleUnit));

            // A 1:1 pulley doubles the speeds.
            app.Ui(() => Settings["PulleyRatio"].Value = LVEmsChopper.PulleyRatio.r1Over1);
            App.Until(() => app.Ui(() => Panel.Meter1.Value) == 1000);
        }

        [Fact]
        public void RefreshSendsOneRefreshAndContinuousRefreshRepeatsItEvery500Ms()
        {
            app.Ui(() => Settings["ChopperType"].Value = LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation);
            var continuous = app.FormField<MenuItem>("viewContinuousRefreshMenu");
            Assert.True(app.Ui(() => continuous.Checked && Panel.ContRefreshButton.Checked));

            int mark = app.Mark;
            // A single refresh from the menu logs one RefreshChopper and turns continuous refresh
            // off in both the menu and the panel button.
            app.Ui(() => app.FormField<MenuItem>("viewRefreshMenu").PerformClick());
            Assert.Contains("9063[0] RefreshChopper", app.Since(mark));
            Assert.False(app.Ui(() => continuous.Checked || Panel.ContRefreshButton.Checked));

            mark = app.Mark;
            DateTime start = DateTime.Now;
            app.Click(Panel.ContRefreshButton);
            Assert.True(app.Ui(() => continuous.Checked));
            App.Until(() => app.Since(mark).Count(c => c == "9063[0] RefreshChopper") >= 3);
            // Three calls plus the floor on elapsed time show that the refreshes repeat over time
            // rather than arriving all at once.
            Assert.True(DateTime.Now - start > TimeSpan.FromMilliseconds(1400));

            app.Ui(() => continuous.PerformClick());
            Assert.False(app.Ui(() => continuous.Checked || Panel.ContRefreshButton.Checked));
            // The first sleep lets a tick already under way be logged before the mark. The 700 ms
            // window after it is longer than one 500 ms period, so any further tick would show.
            System.Threading.Thread.Sleep(200);
            mark = app.Mark;
            System.Threading.Thread.Sleep(700);
            Assert.DoesNotContain("9063[0] RefreshChopper", app.Since(mark));

            // Closing the window ends continuous refresh.
            app.Click(Panel.ContRefreshButton);
            // Calling OnClosing runs the form's closing handling without closing the form that the
            // other tests still use.
            app.Ui(() => typeof(Form).GetMethod("OnClosing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(app.Form, new object[] { new System.ComponentModel.CancelEventArgs() }));
            System.Threading.Thread.Sleep(200);
            mark = app.Mark;
            System.Threading.Thread.Sleep(700);
            Assert.DoesNotContain("9063[0] RefreshChopper", app.Since(mark));

            app.Ui(() => Settings["ChopperType"].Value = LVEmsChopper.FunctionType.BuckChopperHS);
            Assert.False(app.Ui(() => continuous.Enabled || app.FormField<MenuItem>("viewRefreshMenu").Enabled));
        }

        [Fact]
        public void AFaultReportedByTheRunningTwoQuadrantChopperStopsItAndShowsTheCaution()
        {
            // With the E4 input on its high range, the range rule lets this function run.
            DaiController.RangeE = LVEmsGlobal.InputRangeE.High;
            app.Ui(() => Settings["ChopperType"].Value = LVEmsChopper.FunctionType.DCToDCConverter);
            app.Ui(() => Settings["StartStop"].Value = StartStopStatus.Start);
            lock (app.Dialogs) app.Dialogs.Clear();

            // Deliver(1) writes 1 into the first field of the chopper records. Waiting for
            // StartStop to fall back to Stop inside Calls keeps the calls the program made in
            // reaction.
            string[] calls = app.Calls(() => { Deliver(1); App.Until(() => app.Ui(() => Settings["StartStop"].Value).Equals(StartStopStatus.Stop)); });

            Assert.Contains("9063[0] SetChopperPower False", calls);
            // App's timer records modal dialogs every 100 ms and answers them OK, so the caution
            // reaches Dialogs only some time after it is shown.
            App.Until(() => { lock (app.Dialogs) return app.Dialogs.Any(d => d.Contains("Caution")); });
        }
    }
}
