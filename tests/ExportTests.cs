/*
 * Exports saved measurements and logged data to CSV through the window and checks the files cell
 * by cell. Retrieve opens a menu's panel, types the file name, starts the retrieval and waits for
 * the Retrieve button to be enabled again, which marks the end of the background work; it then
 * reads the file, splits each line on commas and deletes it. Cell finds a column by its header in
 * row 0, so data rows start at 1. One test calls the record readers directly, and one checks the
 * answer to an existing file and cancelling a running retrieval.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using InstrumentStandIn;
using Xunit;

namespace NameThisTool.Tests
{
    /// <summary>
    /// Logged data and saved measurements exported to CSV from the window, with the stand-in.
    /// </summary>
    public class ExportTests
    {
        private static string[][] Retrieve(FormMain form, string sMenu, string sFile)
        {
            Helpers.Click(form, sMenu);
            Helpers.Get<TextBox>(form, "textBoxSavedLoggedFile").Text = sFile;
            Helpers.Click(form, "buttonSavedLoggedRetrieve_Click");
            // RunUntil pumps window messages so the worker's completion can be handled on this
            // thread; it fails the test after 60 seconds.
            Helpers.RunUntil(() => Helpers.Get<Button>(form, "buttonSavedLoggedRetrieve").Enabled);
            string[][] aRows = File.ReadAllLines(sFile, Encoding.Default).Select(x => x.Split(',')).ToArray();
            File.Delete(sFile);
            return aRows;
        }

        private static string Cell(string[][] aRows, int nRow, string sColumn)
        {
            // A header missing from row 0 gives index -1, which throws IndexOutOfRangeException
            // rather than returning an empty cell; Trim drops padding around values.
            return aRows[nRow][System.Array.IndexOf(aRows[0], sColumn)].Trim();
        }

        [Fact]
        public void SavedTestsOfTheInstrumentsEquationsAreWrittenWithAHeader()
        {
            using (StandIn standIn = Helpers.StartStandIn("PCA3"))
            using (FormMain form = Helpers.ShowForm())
            {
                Helpers.Click(form, "savedMeasurementsToolStripMenuItem_Click");
                Assert.EndsWith("  3", Helpers.Get<Label>(form, "labelSaveLogCountTag").Text);
                string[][] aRows = Retrieve(form, "savedMeasurementsToolStripMenuItem_Click", Path.GetTempFileName() + ".csv");

                // Three lines: the header and two records.
                Assert.Equal(3, aRows.Length);
                Assert.Equal("02/11/2026", Cell(aRows, 1, "Date"));
                Assert.Equal("Oil 2", Cell(aRows, 1, "Fuel"));
                Assert.Equal("4.2", Cell(aRows, 1, "% O2"));
                Assert.Equal("mB", Cell(aRows, 1, "Pressure Units"));
                Assert.Equal("15.4", Cell(aRows, 1, "CO2 Max (%)"));
                Assert.Equal("Kitchen", Cell(aRows, 2, "Test ID 1"));
                Assert.Equal("***", Cell(aRows, 2, "Fuel"));
                Assert.Equal("0.80", Cell(aRows, 2, "Pressure"));
            }
        }

        [Fact]
        public void InsightPlusRowsCarryTheSerialNumberAndTheFirstUserLine()
        {
            using (StandIn standIn = Helpers.StartStandIn("InsightPlus"))
            using (FormMain form = Helpers.ShowForm())
            {
                string[][] aRows = Retrieve(form, "savedMeasurementsToolStripMenuItem_Click", Path.GetTempFileName() + ".csv");

                // Four lines: the header and three records.
                Assert.Equal(4, aRows.Length);
                Assert.Equal("IP-558810", Cell(aRows, 1, "Serial"));
                Assert.Equal("Bright Boilers Inc", Cell(aRows, 1, "Username"));
                Assert.Equal("Oil 2", Cell(aRows, 1, "Fuel"));
                Assert.Equal("Let By", Cell(aRows, 2, "Leak Test Type"));
                Assert.Equal("3.00", Cell(aRows, 2, "Change Press"));
                Assert.Equal("9", Cell(aRows, 3, "Ambient CO Max"));
                Assert.Equal("", Cell(aRows, 3, "Test ID 1"));
            }
        }

        [Fact]
        public void RecordsWithNoLayoutOrNoCommandAreNotReportedRead()
        {
            using (StandIn standIn = Helpers.StartStandIn("InsightPlus"))
            {
                object record;
                // For this model class and version, Get reports failure and sets the out record to
                // null.
                Assert.False(new SavedLogged().Get(new Instrument().cUSBInterface, InstrumentTypeStatus.ModelClass.InsightTech, "V1.00", true, 0, out record));
                Assert.Null(record);

                standIn.state.normalCommands.Remove(USBMessage.CommandType.SavedLogged);
                BackgroundWorker worker = new BackgroundWorker();
                TestRecord[] aTests;
                Assert.False(new Instrument().GetSavedLoggedRecords(out aTests, true, ref worker));
            }
        }

        [Fact]
        public void AnExistingFileIsKeptWhenTheUserSaysNoAndCancelStopsALongRetrieval()
        {
            using (StandIn standIn = Helpers.StartStandIn("PCA3"))
            using (FormMain form = Helpers.ShowForm())
            {
                string sFile = Path.GetTempFileName();
                File.WriteAllText(sFile, "keep");
                Helpers.Click(form, "loggedDataToolStripMenuItem_Click");
                Helpers.Get<TextBox>(form, "textBoxSavedLoggedFile").Text = sFile;
                // The file exists, so one question appears; answering No starts no worker and
                // leaves the file as written.
                Assert.Single(Helpers.AnswerMessageBoxes(DialogResult.No, () => Helpers.Click(form, "buttonSavedLoggedRetrieve_Click")));
                Assert.False(Helpers.Get<BackgroundWorker>(form, "bwSavedLogged").IsBusy);
                Assert.Equal("keep", File.ReadAllText(sFile));
                // Deleted first, so the later check shows the cancelled retrieval left no file at
                // this name.
                File.Delete(sFile);

                // The clicks run inside AnswerMessageBoxes so that the message raised during the
                // retrieval is answered and collected.
                System.Collections.Generic.List<string> messages = Helpers.AnswerMessageBoxes(DialogResult.OK, () =>
                {
                    Helpers.Click(form, "buttonSavedLoggedRetrieve_Click");
                    // Waiting for progress above 0 makes the cancel reach a worker that has
                    // already begun.
                    Helpers.RunUntil(() => Helpers.Get<ProgressBar>(form, "pbarSavedLogged").Value > 0);
                    Helpers.Click(form, "buttonSavedLoggedCancel_Click");
                    Helpers.RunUntil(() => Helpers.Get<Button>(form, "buttonSavedLoggedRetrieve").Enabled);
                });
                Assert.Equal(new[] { Properties.NameThisToolResources.OperationWasCancelledString }, messages);
                Assert.False(File.Exists(sFile));
            }
        }

        [Fact]
        public void An8BitPCA2OffersOnlyItsRecordsAndExportsThem()
        {
            using (StandIn standIn = Helpers.StartStandIn("PCA2_8bit"))
            using (FormMain form = Helpers.ShowForm())
            {
                // Compares one pixel with the 8-bit PCA2 picture.
                Assert.True(Helpers.Shows(Helpers.Get<PictureBox>(form, "pictureBoxInstrumentPict"), Properties.Resources.PCA2FinalSmall_8bit_132x132));
                Assert.True(Helpers.Offered(Helpers.Get<ToolStripMenuItem>(form, "loggedDataToolStripMenuItem")));
                Assert.False(Helpers.Offered(Helpers.Get<ToolStripMenuItem>(form, "settingsToolStripMenuItem")));
                string[][] aRows = Retrieve(form, "loggedDataToolStripMenuItem_Click", Path.GetTempFileName() + ".csv");
                // The header and a single record.
                Assert.Equal(2, aRows.Length);
                Assert.Equal("5.5", Cell(aRows, 1, "% O2"));
            }
        }
    }
}
