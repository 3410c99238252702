using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using InstrumentStandIn;
using Xunit;

namespace NameThisTool.Tests
{
    /// <summary>
    /// The jobs that read and set the instrument's values, from the window, with the stand-in.
    /// </summary>
    public class InstrumentJobTests
    {
        [Theory]
        [InlineData("PCA3")]
        [InlineData("InsightPlus")]
        public void WithAnInstrumentTheWindowShowsItsPictureAndTheMenusItsCommandsAllow(string sModel)
        {
            using (StandIn standIn = Helpers.StartStandIn(sModel))
            {
                // The commands are removed before the window is created; with them gone the
                // calibration-password and customer-logo menus are expected to be withheld while
                // the others are offered.
                standIn.state.normalCommands.Remove(USBMessage.CommandType.CalPassword);
                standIn.state.normalCommands.Remove(USBMessage.CommandType.FproUserLogo);
                using (FormMain form = Helpers.ShowForm())
                {
                    // Each model has its own picture, compared by one pixel in Helpers.Shows.
                    System.Drawing.Bitmap picture = sModel == "PCA3" ? Properties.Resources.PCA3Small_132x132 : Properties.Resources.INSIGHTPlus_132x132;
                    Assert.True(Helpers.Shows(Helpers.Get<PictureBox>(form, "pictureBoxInstrumentPict"), picture));
                    foreach (string sMenu in new[] { "setInstrumentTime", "timeMeters", "bSmart", "loggedData", "savedMeasurements", "testIDs",
                        "userCustomerID", "settings", "customFuel", "updateInstrumentSoftware" })
                    {
                        // The menu name is passed as the message, so a failure names the item.
                        Assert.True(Helpers.Offered(Helpers.Get<ToolStripMenuItem>(form, sMenu + "ToolStripMenuItem")), sMenu);
                    }
                    Assert.False(Helpers.Offered(Helpers.Get<ToolStripMenuItem>(form, "calibrationPasswordToolStripMenuItem")));
                    Assert.False(Helpers.Offered(Helpers.Get<ToolStripMenuItem>(form, "customerLogoSetupToolStripMenuItem")));
                }
            }
        }

        [Fact]
        public void TheTimePanelShowsBothClocksAndSetMovesTheInstrumentToThePCsTime()
        {
            using (StandIn standIn = Helpers.StartStandIn("PCA3"))
            using (FormMain form = Helpers.ShowForm())
            {
                // The labels are parsed with fr-FR rules, day before month.
                CultureInfo european = new CultureInfo("fr-FR");
                Helpers.Click(form, "setInstrumentTimeToolStripMenuItem_Click");
                DateTime shown = DateTime.Parse(Helpers.Get<Label>(form, "labelInstrumentTime").Text, european);
                Assert.InRange((DateTime.Now.AddSeconds(standIn.state.nClockOffsetSeconds) - shown).TotalSeconds, -1, 3);
                Assert.InRange((DateTime.Now - DateTime.Parse(Helpers.Get<Label>(form, "labelSystemTime").Text, european)).TotalSeconds, -1, 3);

                Helpers.Click(form, "buttonCancelInstrumentTime_Click");
                Assert.Equal(-3725, standIn.state.nClockOffsetSeconds);

                Helpers.Click(form, "setInstrumentTimeToolStripMenuItem_Click");
                Helpers.Click(form, "buttonSetInstrumentTime_Click");
                Assert.True(Helpers.Get<Panel>(form, "panelDefault").Visible);
                // After Set the offset is at most two seconds behind, zero when the clocks match.
                Assert.InRange(standIn.state.nClockOffsetSeconds, -2, 0);
            }
        }

        [Fact]
        public void TheCalibrationPasswordIsShownAndANewOneIsSet()
        {
            using (StandIn standIn = Helpers.StartStandIn("InsightPlus"))
            using (FormMain form = Helpers.ShowForm())
            {
                Helpers.Click(form, "calibrationPasswordToolStripMenuItem_Click");
                Assert.Equal("1111", Helpers.Get<Label>(form, "labelNewCalPass").Text);
                Helpers.Get<MaskedTextBox>(form, "textBoxNewCalPass").Text = "2468";
                Helpers.Click(form, "buttonSetCalibrationPassword_Click");

                // Reopening the panel reads the password back from the instrument, so "2468" here
                // proves the set reached it.
                Helpers.Click(form, "calibrationPasswordToolStripMenuItem_Click");
                Assert.Equal("2468", Helpers.Get<Label>(form, "labelNewCalPass").Text);
            }
        }

        [Fact]
        public void TheTimeMetersAreShownInHours()
        {
            using (StandIn standIn = Helpers.StartStandIn("PCA3"))
            using (FormMain form = Helpers.ShowForm())
            {
                Helpers.Click(form, "timeMetersToolStripMenuItem_Click");
                string sHours = " " + Properties.NameThisToolResources.HoursString;
                // Each meter is the current culture's ToString of its hours, then a space and the
                // hours word, e.g. 1234.5 under en-US gives "1234.5 " followed by that word.
                Assert.Equal((1234.5).ToString() + sHours, Helpers.Get<Label>(form, "labelInstrTime").Text);
                Assert.Equal((678.9).ToString() + sHours, Helpers.Get<Label>(form, "labelPumpTime").Text);
                Assert.Equal((32.1).ToString() + sHours, Helpers.Get<Label>(form, "labelPurgeTime").Text);
            }
        }

        [Fact]
        public void TestIDsAreBrowsedEditedAndSavedAndUnsavedEditsAsk()
        {
            using (StandIn standIn = Helpers.StartStandIn("PCA3"))
            using (FormMain form = Helpers.ShowForm())
            {
                TextBox line1 = Helpers.Get<TextBox>(form, "textBoxTestID1");
                Label position = Helpers.Get<Label>(form, "labelTestIDListPosition");
                Helpers.Click(form, "testIDsToolStripMenuItem_Click");
                Assert.Equal("Boiler room", line1.Text);
                // The position label ends in the record number over the count; at the first record
                // Previous is disabled.
                Assert.EndsWith("1/5", position.Text);
                Assert.False(Helpers.Get<Button>(form, "buttonPreviousTestID").Enabled);

                Helpers.Click(form, "buttonNextTestID_Click");
                Assert.Equal("Kitchen", line1.Text);

                line1.Text = "Garage";
                // Moving with an unsaved edit asks once; Cancel stays on record 2 and keeps the
                // edit.
                Assert.Single(Helpers.AnswerMessageBoxes(DialogResult.Cancel, () => Helpers.Click(form, "buttonNextTestID_Click")));
                Assert.EndsWith("2/5", position.Text);
                Assert.Equal("Garage", line1.Text);

                Helpers.AnswerMessageBoxes(DialogResult.No, () => Helpers.Click(form, "buttonPreviousTestID_Click"));
                Assert.EndsWith("1/5", position.Text);
                Assert.Equal("Kitchen", standIn.state.aTestIDs[1][0]);

                line1.Text = "Loft";
                // Yes saves the edit into the record being left before moving, here record 1.
                Helpers.AnswerMessageBoxes(DialogResult.Yes, () => Helpers.Click(form, "buttonNextTestID_Click"));
                Assert.Equal("Loft", standIn.state.aTestIDs[0][0]);

                // Five clicks from record 2 go past the end; the position stops at 5/5 and Next is
                // disabled there.
                for (int i = 0; i < 5; i++)
                {
                    Helpers.Click(form, "buttonNextTestID_Click");
                }
                Assert.EndsWith("5/5", position.Text);
                Assert.False(Helpers.Get<Button>(form, "buttonNextTestID").Enabled);

                Helpers.Get<TextBox>(form, "textBoxTestID3").Text = "Roof";
                Helpers.Click(form, "buttonSetTestID_Click");
                Assert.Equal("Roof", standIn.state.aTestIDs[4][2]);

                line1.Text = "Shed";
                // Closing with an unsaved edit asks too; Cancel keeps the panel open and the edit
                // in place.
                Assert.Single(Helpers.AnswerMessageBoxes(DialogResult.Cancel, () => Helpers.Click(form, "buttonCloseTestID_Click")));
                Assert.True(Helpers.Get<Panel>(form, "panelTestIDs").Visible);
                Assert.Equal("Shed", line1.Text);
            }
        }

        [Fact]
        public void TheThreeUserLinesAreReadAndSet()
        {
            using (StandIn standIn = Helpers.StartStandIn("InsightPlus"))
            using (FormMain form = Helpers.ShowForm())
            {
                TextBox[] lines = { Helpers.Get<TextBox>(form, "textBoxCustID1"), Helpers.Get<TextBox>(form, "textBoxCustID2"), Helpers.Get<TextBox>(form, "textBoxCustID3") };
                Helpers.Click(form, "userCustomerIDToolStripMenuItem_Click");
                // Lines are compared after TrimEnd, so trailing spaces in the boxes are ignored.
                Assert.Equal(new[] { "Bright Boilers Inc", "400 Main Street", "555-0199" }, lines.Select(x => x.Text.TrimEnd()));

                lines[0].Text = "Cancelled edit";
                Helpers.Click(form, "buttonCancelCustomerID_Click");
                Helpers.Click(form, "userCustomerIDToolStripMenuItem_Click");
                // Cancel drops the edit; reopening reads the stored line again.
                Assert.Equal("Bright Boilers Inc", lines[0].Text.TrimEnd());

                lines[1].Text = "9 Elm Road";
                Helpers.Click(form, "buttonSetCustomerID_Click");
                Helpers.Click(form, "userCustomerIDToolStripMenuItem_Click");
                Assert.Equal(new[] { "Bright Boilers Inc", "9 Elm Road", "555-0199" }, lines.Select(x => x.Text.TrimEnd()));

                lines[2].Text = "Service 555-0199 ext 42";
                Helpers.Click(form, "buttonSetCustomerID_Click");
                // The 23-character text is stored cut to its first 20 characters, "Service
                // 555-0199 ext".
                Assert.Equal("Service 555-0199 ext", standIn.state.aUserLines[2]);
            }
        }
    }
}
