using System.Linq;
using RaltaLia.LVDacEms.LVEmsCommon;
using Xunit;

namespace RaltaLia.Instruments.LVChopperCTRL.Tests
{
    /// <summary>The settings' own rules, through the merged settings class as the program joins it.</summary>
    [Collection("app")]
    public class SettingsTests
    {
        readonly App app = App.Instance;

        [Fact]
        public void AQSwitchThatConductsWithItsLegPartnerTurnsThePartnerOff()
        {
            var settings = app.Settings;
            app.Ui(() => { settings["Q1"].Value = LVEmsChopper.QState.Off; settings["Q4"].Value = LVEmsChopper.QState.On; });
            app.Dialogs.Clear();

            string[] calls = app.Calls(() => app.Ui(() => settings["Q1"].Value = LVEmsChopper.QState.On));

            Assert.Equal(LVEmsChopper.QState.Off, (LVEmsChopper.QState)app.Ui(() => settings["Q4"].Value));
            Assert.Contains("9063[0] SetChopperOutput1P On", calls);
            Assert.Single(app.Dialogs);
        }

        [Fact]
        public void AFeedbackMaximumIsSentAsTheFractionOfItsRange()
        {
            string[] calls = app.Calls(() => app.Ui(() => app.Settings["FeedbackMaxI4Low"].Value = 2f));

            Assert.Contains("9063[0] SetChopperFeedbackMax 0.5", calls);
        }
    }
}
