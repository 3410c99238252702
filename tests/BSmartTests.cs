using System.Windows.Forms;
using InstrumentStandIn;
using Xunit;
using R = NameThisTool.Properties.NameThisToolResources;

namespace NameThisTool.Tests
{
    /// <summary>
    /// B-Smart calibration codes from the window, with the stand-in's rules (its README section).
    /// </summary>
    public class BSmartTests
    {
        [Fact]
        public void TheSingleCodeIsShownCheckedAndSet()
        {
            using (StandIn standIn = Helpers.StartStandIn("InsightPlus"))
            using (FormMain form = Helpers.ShowForm())
            {
                MaskedTextBox code = Helpers.Get<MaskedTextBox>(form, "maskedTextBoxBSmartCode");
                Label status = Helpers.Get<Label>(form, "labelBSmartCodeStatus");
                Helpers.Click(form, "bSmartToolStripMenuItem_Click");
                // Opening the screen reads the instrument's stored code "4711000003" and shows it
                // split into pairs as "47-11-00-00-03", already marked valid.
                Assert.Equal("47-11-00-00-03", code.Text);
                Assert.Equal(R.BSmartCodeValidString, status.Text);

                // This code and the next differ only in the last digit and only the second passes,
                // so the check covers the whole code.
                code.Text = "1234567896";
                Helpers.Click(form, "buttonBSmartCheck_Click");
                Assert.Equal(R.BSmartCodeInvalidString, status.Text);
                Assert.Equal(new[] { R.CalibrationCodeInvalidString }, Helpers.AnswerMessageBoxes(DialogResult.OK, () => Helpers.Click(form, "buttonBSmartSet_Click")));

                code.Text = "1234567895";
                Helpers.Click(form, "buttonBSmartCheck_Click");
                Assert.Equal(R.BSmartCodeValidString, status.Text);
                Assert.Equal("4711000003", standIn.state.Text("bsmart_code"));
                Assert.Equal(new[] { R.CalibrationCodeAcceptedString }, Helpers.AnswerMessageBoxes(DialogResult.OK, () => Helpers.Click(form, "buttonBSmartSet_Click")));
                Assert.Equal("1234567895", standIn.state.Text("bsmart_code"));
                Assert.True(Helpers.Get<Panel>(form, "panelDefault").Visible);
            }
        }

        [Fact]
        public void EachSensorsCodeIsSetAndEveryResultHasItsMessage()
        {
            using (StandIn standIn = Helpers.StartStandIn("PCA3"))
            using (FormMain form = Helpers.ShowForm())
            {
                ComboBox sensors = Helpers.Get<ComboBox>(form, "SensorNames");
                MaskedTextBox code = Helpers.Get<MaskedTextBox>(form, "PCA3BSmartCode");
                // A date whose low byte is a space (0x69F87120 s), and a sensor named "CO" alone
                // whose code the instrument cannot give.
                standIn.state.sensors[0].calDate = new System.DateTime(2026, 5, 4, 10, 12, 48);
                standIn.state.sensors.Add(new Sensor { nNumber = 2, sName = "CO", calDate = new System.DateTime(2026, 3, 1), eSource = PCA3BSmartData.CalSource.CS_BSMART, sCode = "" });
                Assert.Empty(Helpers.AnswerMessageBoxes(DialogResult.OK, () => Helpers.Click(form, "bSmartToolStripMenuItem_Click")));
                Assert.True(Helpers.Get<Panel>(form, "panelPCA3BSmart").Visible);
                Assert.Equal(5, Helpers.Get<TableLayoutPanel>(form, "BSmartInfoTable").RowCount);
                Assert.Equal("CO H2", Helpers.Get<Label>(form, "BSmart2").Text);
                Assert.Equal(standIn.state.sensors[0].calDate.ToString(), Helpers.Get<Label>(form, "CalDate1").Text);
                // The added sensor shows in row 4, with "-" where its code would be.
                Assert.Equal("CO", Helpers.Get<Label>(form, "BSmart4").Text);
                Assert.Equal("-", Helpers.Get<Label>(form, "BSmartCode4").Text);
                Assert.Equal(R.CalSourceBSmartString, Helpers.Get<Label>(form, "CalType1").Text);
                Assert.Equal("11-95-00-00-06", Helpers.Get<Label>(form, "BSmartCode1").Text);
                Assert.Equal("-", Helpers.Get<Label>(form, "CalDate3").Text);
                Assert.Equal("-", Helpers.Get<Label>(form, "BSmartCode3").Text);

                Assert.Equal(new[] { R.BSmartSensorNotSelectedSelectString }, Helpers.AnswerMessageBoxes(DialogResult.OK, () => Helpers.Click(form, "PCA3BSmartSet_Click")));

                // The mask follows the chosen sensor: index 1 takes seven pairs, index 2 five.
                sensors.SelectedIndex = 1;
                Assert.Equal("AA-AA-AA-AA-AA-AA-AA", code.Mask);
                sensors.SelectedIndex = 2;
                Assert.Equal("AA-AA-AA-AA-AA", code.Mask);

                // Types a code, clicks Set, requires exactly one message box and returns its text,
                // so each refused or accepted code can be matched to its message.
                string SetCode(string sCode)
                {
                    code.Text = sCode;
                    return Assert.Single(Helpers.AnswerMessageBoxes(DialogResult.OK, () => Helpers.Click(form, "PCA3BSmartSet_Click")));
                }
                Assert.Equal(R.BSmartCodeInvalidWasItEnteredCorrectlyString, SetCode("0390000003"));
                Assert.Equal(R.BadGainBSmartCodeContactString, SetCode("0340000007"));
                // This result message is followed by the sensor name, here "O2".
                Assert.Equal(R.CalibrationUnsuccessfulKnownSensorString + "O2", SetCode("1190000001"));
                Assert.Equal(R.CalibrationUnsuccessfulUnknownSensorString, SetCode("0790000006"));
                Assert.Equal(PCA3BSmartData.CalSource.CS_DEFAULT, standIn.state.sensors[2].eSource);

                Assert.Equal(R.LowGainBSmartCodeAcceptedAnywaysString, SetCode("0370000000"));
                Assert.Equal(R.MeasCalLowString, Helpers.Get<Label>(form, "CalStatus3").Text);
                // After a set the sensor list is cleared, so the sensor is chosen again before the
                // box is read; the box then shows the last code set, "0370000000" as
                // "03-70-00-00-00".
                Assert.Equal(-1, sensors.SelectedIndex);
                sensors.SelectedIndex = 2;
                Assert.Equal("03-70-00-00-00", code.Text);
                Assert.Equal(R.BSmartCalibrationAcceptedString, SetCode("0395000007"));
                Assert.Equal(R.MeasCalGoodString, Helpers.Get<Label>(form, "CalStatus3").Text);
                Assert.Equal(R.CalSourceBSmartString, Helpers.Get<Label>(form, "CalType3").Text);
                Assert.Equal("03-95-00-00-07", Helpers.Get<Label>(form, "BSmartCode3").Text);
                Assert.Equal(standIn.state.sensors[2].calDate.ToString(), Helpers.Get<Label>(form, "CalDate3").Text);
            }
        }
    }
}
