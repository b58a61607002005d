/*
 * Drives the settings grid, the panel's knobs, the mouse wheel and the Start/Stop button on the
 * shared running program, and checks the module writes each one causes. Every step runs on the UI
 * thread through app.Ui. app.Calls, app.Mark and app.Since return the module call lines logged
 * during a step or after a mark. The tests share one program through the "app" collection, so each
 * one first sets the function it needs instead of relying on an earlier test. The expected lines
 * read "9063[0] Set... value", with the value as the module receives it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Settings;
using Xunit;

namespace RaltaLia.Instruments.LVChopperCTRL.Tests
{
    /// <summary>The settings grid, the knobs and Start/Stop drive the module, through the program's own
    /// classes as its start joins them.</summary>
    [Collection("app")]
    public class SettingsTests
    {
        /// <summary>
        /// One shared instance for the whole collection; settings changed by one test stay for the
        /// next.
        /// </summary>
        readonly App app = App.Instance;
        LVChopperCTRLSettings Settings { get { return app.Settings; } }
        LVChopperCTRLGraphicPanel Panel { get { return app.Form.ChopperCTRLGraphicPanel; } }

        /// <summary>
        /// Sets an item on the UI thread and returns only the module calls logged while it was set.
        /// </summary>
        string[] Set(string name, object value) { return app.Calls(() => app.Ui(() => Settings[name].Value = value)); }

        /// <summary>
        /// Lists the property names the settings object exposes to the grid, which change with the
        /// chosen function.
        /// </summary>
        string[] GridItems() { return app.Ui(() => TypeDescriptor.GetProperties(Settings).Cast<PropertyDescriptor>().Select(p => p.Name).ToArray()); }

        [Fact]
        public void ChoosingAFunctionWritesItAndTheGridShowsTheItemsItUses()
        {
            // BuckChopperHS shows SwitchingFrequency but not Kp; the four-quadrant facade function
            // shows Kp and writes its value of 60, and hides Q1.
            string[] calls = Set("ChopperType", LVEmsChopper.FunctionType.BuckChopperHS);
            Assert.Contains("9063[0] SetChopperType BuckChopperHS", calls);
            Assert.Contains("SwitchingFrequency", GridItems());
            Assert.DoesNotContain("Kp", GridItems());

            calls = Set("ChopperType", LVEmsChopper.FunctionType.FourQuadrantsChopperFacade);
            Assert.Contains("9063[0] SetChopperType FourQuadrantsChopperFacade", calls);
            Assert.Contains("9063[0] SetChopperKp 60", calls);
            Assert.Contains("Kp", GridItems());
            Assert.DoesNotContain("Q1", GridItems());
        }

        [Fact]
        public void AValueOutsideItsLimitsIsRefusedByTheGridAndNothingIsWritten()
        {
            Set("ChopperType", LVEmsChopper.FunctionType.BuckChopperHS);
            // The descriptor is fetched after the function is chosen, because the items the grid
            // shows depend on it.
            PropertyDescriptor item = app.Ui(() => TypeDescriptor.GetProperties(Settings)["SwitchingFrequency"]);

            // Converting the text goes through the item's converter as the grid does, so 30000 is
            // rejected above the upper limit of 20000 before any value is set or written.
            string[] calls = app.Calls(() => Assert.ThrowsAny<Exception>(() => app.Ui(() => item.Converter.ConvertFrom(null, null, "30000"))));

            Assert.Empty(calls);
            Assert.Equal(20000, app.Ui(() => (int)Settings["SwitchingFrequency"].Up));
        }

        [Fact]
        public void AMouseWheelNotchOnAGridItemStepsItByItsStep()
        {
            Set("ChopperType", LVEmsChopper.FunctionType.BuckChopperLS);
            Set("SwitchingFrequency", 1000);
            var panel = app.Form.ChopperCTRLSettingsPanel;
            PropertyGrid grid = Grid;
            // The wheel handler acts on the selected grid item, so SwitchingFrequency is selected
            // first.
            app.Ui(() => grid.SelectedGridItem = ItemOfGrid("SwitchingFrequency"));

            // OnMouseWheel is private, so it is found by name and signature and invoked with the
            // grid as sender.
            string[] calls = app.Calls(() => app.Ui(() => typeof(LVChopperCTRLSettingsPanel).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(MouseEventArgs) }, null)
                .Invoke(panel, new object[] { grid, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 240) })));

            // A delta of 240 is two standard notches of 120; from 1000 the single expected write
            // is 1002.
            Assert.Equal(new[] { "9063[0] SetChopperSwitchingFrequency 1002" }, calls);
        }

        /// <summary>
        /// The panel keeps its grid in a private field, which is read by reflection.
        /// </summary>
        PropertyGrid Grid { get { return (PropertyGrid)typeof(LVChopperCTRLSettingsPanel).GetField("propertyGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.Form.ChopperCTRLSettingsPanel); } }

        GridItem ItemOfGrid(string name)
        {
            // Any item can be the starting point: the loop climbs its parents to the root before
            // searching.
            GridItem root = Grid.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            // First throws when no item has that name, which fails the test.
            return Descendants(root).First(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == name);
        }

        static IEnumerable<GridItem> Descendants(GridItem item)
        {
            // Depth-first, each child before its own children, so nested items are found too.
            foreach (GridItem child in item.GridItems)
            {
                yield return child;
                foreach (GridItem d in Descendants(child)) yield return d;
            }
        }

        [Fact]
        public void AQSwitchThatConductsWithItsLegPartnerTurnsThePartnerOff()
        {
            // Q1 Off and Q4 On are set up first, so the later write turns Q1 on while its leg
            // partner Q4 conducts.
            Set("ChopperType", LVEmsChopper.FunctionType.BuckChopperHS);
            Set("Q1", LVEmsChopper.QState.Off);
            Set("Q4", LVEmsChopper.QState.On);
            // Dialogs is also filled from other threads, hence the lock; clearing it lets the one
            // expected warning be counted.
            lock (app.Dialogs) app.Dialogs.Clear();

            // Written as the grid writes it; the warning is answered while the write goes on.
            int mark = app.Mark;
            PropertyDescriptor q1 = app.Ui(() => ItemOfGrid("Q1").PropertyDescriptor);
            // BeginInvoke queues the write on the form's thread and returns at once, so the test
            // thread can wait with a timeout instead of blocking if the warning is never answered.
            IAsyncResult write = app.Form.BeginInvoke(new Action(() => q1.SetValue(Settings, LVEmsChopper.QState.On)));
            Assert.True(write.AsyncWaitHandle.WaitOne(10000), "the program stopped answering");

            // After the write Q4 is Off, Q1 is written On, and exactly one warning was shown.
            Assert.Equal(LVEmsChopper.QState.Off, app.Ui(() => Settings["Q4"].Value));
            Assert.Contains("9063[0] SetChopperOutput1P On", app.Since(mark));
            Assert.Single(app.Dialogs);
        }

        [Fact]
        public void AFeedbackMaximumIsSentAsTheFractionOfItsRange()
        {
            // The start writes the E4 feedback's maximum, 75 of the low E4 range's 80.
            Assert.Contains("9063[0] SetChopperFeedbackMax 0.9375", app.Since(0).TakeWhile(l => l != "9063[0] OpenChoppers"));
            // 2 of the low I4 range's 4 is written as 0.5; 200 of the high E4 range's 800 is
            // written as 0.25.
            Assert.Contains("9063[0] SetChopperFeedbackMax 0.5", Set("FeedbackMaxI4Low", 2f));
            Assert.Contains("9063[0] SetChopperFeedbackMax 0.25", Set("FeedbackMaxE4High", 200f));
            // Each maximum keeps its own value.
            Set("FeedbackMaxSpeed", 2500f);
            // Setting the speed maximum leaves the two maxima set before it unchanged.
            Assert.Equal(new object[] { 2f, 200f }, app.Ui(() => new[] { Settings["FeedbackMaxI4Low"].Value, Settings["FeedbackMaxE4High"].Value }));
        }

        [Fact]
        public void TheFeedbackRangeSetsTheCurrentLimitsAndAsksTheHostForARange()
        {
            int asked = -1;
            // The handler records the range the program asks the host for; -1 stays if no request
            // is made.
            app.Instrument.RangeUpdateNeeded += (range, module) => asked = range;

            // F4A writes the range, writes a current limit of 2 and raises the limit's upper bound
            // to 4; F6_7A raises it to 40.
            string[] calls = Set("FeedbackRange", LVEmsChopper.FeedbackRange.F4A);

            Assert.Contains("9063[0] SetChopperFeedbackRange F4A", calls);
            Assert.Contains("9063[0] SetChopperCurrentLimit 2", calls);
            Assert.Equal(4f, app.Ui(() => Settings["CurrentLimit"].Up));
            Assert.Equal((int)LVEmsGlobal.RangeSelection.rangeFeedback4A, asked);

            Set("FeedbackRange", LVEmsChopper.FeedbackRange.F6_7A);
            Assert.Equal(40f, app.Ui(() => Settings["CurrentLimit"].Up));
            Assert.Equal((int)LVEmsGlobal.RangeSelection.rangeFeedback6_7A, asked);
        }

        [Fact]
        public void TheStartStopButtonAndTheStartStopItemSwitchTheChopperAndFollowEachOther()
        {
            // Stop is set first so the click always starts the chopper, whatever state an earlier
            // test left.
            Set("StartStop", StartStopStatus.Stop);

            string[] calls = app.Calls(() => app.Click(Panel.ButtonStartStop));
            Assert.Contains("9063[0] SetChopperPower True", calls);
            Assert.Equal(StartStopStatus.Start, app.Ui(() => Settings["StartStop"].Value));

            // Setting Stop through the grid also clears the button's check, so the two stay in
            // step both ways.
            calls = Set("StartStop", StartStopStatus.Stop);
            Assert.Contains("9063[0] SetChopperPower False", calls);
            Assert.False(app.Ui(() => Panel.ButtonStartStop.Checked));
        }

        [Fact]
        public void TheKnobsSetTheFunctionsValuesAndFollowTheGrid()
        {
            Set("ChopperType", LVEmsChopper.FunctionType.BuckChopperHS);

            // With BuckChopperHS the first knob sets the duty cycle and the second the switching
            // frequency; each turn writes one call and the grid follows.
            Assert.Equal(new[] { "9063[0] SetChopperDutyCycle 40" }, app.Calls(() => app.Ui(() => Panel.FirstKnobButton.Value = 40)));
            Assert.Equal(new[] { "9063[0] SetChopperSwitchingFrequency 5000" }, app.Calls(() => app.Ui(() => Panel.SecondKnobButton.Value = 5000)));
            Assert.Equal(40, app.Ui(() => Settings["DutyCycle"].Value));

            // A grid write moves the knob too: DutyCycle 25 reads back as 25f on the first knob.
            Assert.Equal(new[] { "9063[0] SetChopperDutyCycle 25" }, Set("DutyCycle", 25));
            Assert.Equal(25f, app.Ui(() => Panel.FirstKnobButton.Value));

            Set("ChopperType", LVEmsChopper.FunctionType.FourQuadrantsChopperWithoutModulation);
            // After the function changes, the first knob writes a speed command, which takes -300.
            Assert.Equal(new[] { "9063[0] SetChopperSpeedCommand -300" }, app.Calls(() => app.Ui(() => Panel.FirstKnobButton.Value = -300)));
        }

        [Fact]
        public void The8960SettingsWriteToTheModuleAndTheTorqueStaysWithinThePulleyRatioLimit()
        {
            var s8960 = app.Form.Settings8960;
            // A 24:24 ratio is set first so the 2.5 torque is accepted before the ratio changes.
            app.Ui(() => s8960["PRatio"].Value = LVEms8960.PulleyRatio.MoverToLoad_24_24);
            app.Ui(() => s8960["TqCTPrimeMoverCW"].Value = 2.5f);

            // Changing to 24:12 writes the ratio as 0 and lowers the prime mover's torque from 2.5
            // to 1.5, both in the grid and on the module.
            string[] calls = app.Calls(() => app.Ui(() => s8960["PRatio"].Value = LVEms8960.PulleyRatio.MoverToLoad_24_12));

            Assert.Contains("9063[0] Set8960PulleyRatio 0", calls);
            Assert.Contains("9063[0] Set8960TqCTPrimeMoverCW 1.5", calls);
            Assert.Equal(1.5f, app.Ui(() => s8960["TqCTPrimeMoverCW"].Value));
            Assert.Contains("9063[0] SetThermistorType Type_10K", app.Calls(() => app.Ui(() => s8960["ThermistorType"].Value = LVEms8960.ThermistorType.Type_10K)));
        }
    }
}
