/*
 * Drives the main window against a StandIn instrument through three features: loading a customer
 * logo, loading custom fuel coefficient files into slots, and programming a firmware package.
 * Helper methods write temporary input files: a striped PNG, a saved FuelCoef and a saved
 * FirmwarePackage. The tests hand these to the window by setting a file text box or by answering a
 * file dialog. Each test starts the StandIn before showing the form, opens the feature through its
 * menu click handler, then checks both what the window shows and what the StandIn state recorded.
 * Background work is awaited by polling until a menu item is enabled again.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using InstrumentStandIn;
using Xunit;
using R = NameThisTool.Properties.NameThisToolResources;

namespace NameThisTool.Tests
{
    /// <summary>
    /// Customer logo, custom fuels and firmware update from the window, with the stand-in.
    /// </summary>
    public class LogoFuelFirmwareTests
    {
        /// <summary>
        /// Writes a picture of the given size with an 8-pixel black stripe on the left and white
        /// elsewhere, always encoded as PNG whatever the extension, so a ".gif" path still holds
        /// PNG data; the extension is appended to a fresh temporary name, so the returned path is
        /// not the empty file GetTempFileName created.
        /// </summary>
        private static string Picture(int nWidth, int nHeight, string sExtension)
        {
            string sFile = Path.GetTempFileName() + sExtension;
            using (Bitmap picture = new Bitmap(nWidth, nHeight))
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.Clear(Color.White);
                // Columns 0 to 7 are black and column 8 onward white; the logo test reads pixels
                // (7, 49) and (8, 0) on this boundary to check the stored image keeps the stripe
                // in place.
                g.FillRectangle(Brushes.Black, 0, 0, 8, nHeight);
                picture.Save(sFile, ImageFormat.Png);
            }
            return sFile;
        }

        [Fact]
        public void ALogoIsSentAndReadBackTheDefaultRestoredAndAWrongFileRefused()
        {
            using (StandIn standIn = Helpers.StartStandIn("PCA3"))
            using (FormMain form = Helpers.ShowForm())
            {
                TextBox file = Helpers.Get<TextBox>(form, "textBoxCustomerLogoFile");
                PictureBox current = Helpers.Get<PictureBox>(form, "pictureBoxCustomerLogoCurrent");
                PictureBox loaded = Helpers.Get<PictureBox>(form, "pictureBoxCustomerLogoNew");
                Helpers.Click(form, "customerLogoSetupToolStripMenuItem_Click");
                // Opening the logo page loads the instrument's current logo; this 192-pixel width
                // is also what the test expects after restoring the default.
                Assert.Equal(192, Helpers.Get<Bitmap>(form, "m_CurrentLogo").Width);

                // Setting the file text alone is expected to load the preview: a 400 by 100
                // picture and a .gif path both leave it empty, while a 100 by 50 PNG is accepted.
                file.Text = Picture(400, 100, ".png");
                Assert.Null(loaded.Image);
                file.Text = Picture(100, 50, ".gif");
                Assert.Null(loaded.Image);

                file.Text = Picture(100, 50, ".png");
                Assert.NotNull(loaded.Image);
                Helpers.Click(form, "buttonSetNewCustomerLogo_Click");
                // The settings menu is enabled again once the transfer is over, so the test waits
                // on it before reading any state.
                Helpers.RunUntil(() => Helpers.Get<ToolStripMenuItem>(form, "settingsToolStripMenuItem").Enabled);
                Bitmap logo = Helpers.Get<Bitmap>(form, "m_CurrentLogo");
                Assert.Equal(new Size(100, 50), logo.Size);
                // The logo read back from the instrument still has its black stripe ending at
                // column 7.
                Assert.Equal(Color.Black.ToArgb(), logo.GetPixel(7, 49).ToArgb());
                Assert.Equal(Color.White.ToArgb(), logo.GetPixel(8, 0).ToArgb());
                // Checks the first six bytes the StandIn stored for the logo.
                Assert.Equal(new byte[] { 100, 0, 50, 0, 0xFF, 0 }, standIn.state.aLogo.Take(6));
                Assert.NotNull(current.Image);

                Helpers.Click(form, "buttonDefaultCustomerLogo_Click");
                Helpers.RunUntil(() => Helpers.Get<ToolStripMenuItem>(form, "settingsToolStripMenuItem").Enabled);
                // Restoring the default clears the logo held by the StandIn, and the window reads
                // back the 192-pixel default.
                Assert.Null(standIn.state.aLogo);
                Assert.Equal(192, Helpers.Get<Bitmap>(form, "m_CurrentLogo").Width);

                // With the logo command removed from the commands the StandIn handles, the send
                // cannot complete, and the test expects the current-logo box to end up empty.
                standIn.state.normalCommands.Remove(USBMessage.CommandType.FproUserLogo);
                Helpers.Click(form, "buttonSetNewCustomerLogo_Click");
                Helpers.RunUntil(() => Helpers.Get<ToolStripMenuItem>(form, "settingsToolStripMenuItem").Enabled);
                Assert.Null(current.Image);

                // Cancelling leaves the logo page for the default panel.
                Helpers.Click(form, "buttonCancelSetCustomerLogo_Click");
                Assert.True(Helpers.Get<Panel>(form, "panelDefault").Visible);
            }
        }

        /// <summary>
        /// Saves a FuelCoef file for one equation family: the US flag selects the Zaltero block
        /// with DK1 of 1.5, otherwise the Sieg block with A2 of 0.68. The fuel test later reads
        /// these two values back from the first four bytes of a slot.
        /// </summary>
        private static string FuelFile(bool bUS, string sName)
        {
            FuelCoef coefficients = new FuelCoef();
            coefficients.m_FuelData.bJalnolixCoefficients = bUS;
            if (bUS)
            {
                coefficients.m_FuelData.CustFuel.Zaltero.sName = sName;
                coefficients.m_FuelData.CustFuel.Zaltero.fDK1 = 1.5f;
            }
            else
            {
                coefficients.m_FuelData.CustFuel.Sieg.sName = sName;
                coefficients.m_FuelData.CustFuel.Sieg.fA2 = 0.68f;
            }
            string sFile = Path.GetTempFileName() + ".fc";
            Assert.True(coefficients.FileSave(sFile));
            return sFile;
        }

        /// <summary>
        /// Runs once per equation set: nEquation 0 is treated as the US (Zaltero) instrument and 1
        /// as the European (Sieg) one. Each run also loads a file of the other family to see it
        /// refused.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(0)]
        public void AFuelFileIsLoadedIntoASlotOfItsEquationsAndASlotCleared(byte nEquation)
        {
            using (StandIn standIn = Helpers.StartStandIn("PCA3"))
            {
                standIn.state.nEquation = nEquation;
                bool bUS = nEquation == 0;
                using (FormMain form = Helpers.ShowForm())
                {
                    Label slot2 = Helpers.Get<Label>(form, "labelFuelName2");
                    Helpers.Click(form, "customFuelToolStripMenuItem_Click");
                    // Slots start empty, and an empty slot's label holds the resource string for
                    // an empty entry.
                    Assert.Equal(R.StarEmptyStarString, slot2.Text);

                    // AnswerDialogs confirms the file dialog with the given path and returns the
                    // texts of any messages shown; an empty result means the load went through
                    // without a message.
                    Assert.Empty(Helpers.AnswerDialogs(DialogResult.OK, FuelFile(bUS, "Bio oil"), () => Helpers.Click(form, "buttonSetCustFuel2_Click")));
                    Assert.Equal("Bio oil", slot2.Text);
                    // Slot 2 in the window is index 1 of the StandIn's fuel array; its first four
                    // bytes, read as a float, give the coefficient that FuelFile wrote.
                    Assert.Equal(bUS ? 1.5f : 0.68f, System.BitConverter.ToSingle(standIn.state.aCustomFuels[1], 0));

                    string sMismatch = bUS ? R.CoefficientsIncompatibleWithInstrumentJalnolixUSAString : R.CoefficientsIncompatibleWithInstrumentSiegertEuropeanString;
                    // A file from the other family raises exactly one message, chosen by the
                    // instrument's family, and leaves slot 1 empty.
                    Assert.Equal(new[] { sMismatch }, Helpers.AnswerDialogs(DialogResult.OK, FuelFile(!bUS, "Wrong"), () => Helpers.Click(form, "buttonSetCustFuel1_Click")));
                    Assert.Equal(R.StarEmptyStarString, Helpers.Get<Label>(form, "labelFuelName1").Text);

                    // Answering No to the confirmation keeps the slot, and answering Yes clears
                    // it.
                    Helpers.AnswerMessageBoxes(DialogResult.No, () => Helpers.Click(form, "buttonClearCustFuel2_Click"));
                    Assert.Equal("Bio oil", slot2.Text);
                    Helpers.AnswerMessageBoxes(DialogResult.Yes, () => Helpers.Click(form, "buttonClearCustFuel2_Click"));
                    Assert.Equal(R.StarEmptyStarString, slot2.Text);

                    // A Get after a Set on the same command reads the slot back.
                    CustomFuel command = new CustomFuel();
                    USBInterface link = Helpers.Get<Instrument>(form, "cInstrument").cUSBInterface;
                    USBCommand.Fuel fuel = new USBCommand.Fuel();
                    fuel.Zaltero.sName = "Peat";
                    fuel.Sieg.sName = "Peat";
                    // Both name fields are set so that whichever branch runs has a name to send.
                    // The && runs Get only after a successful Set, and Get overwrites fuel with
                    // what slot 0 holds.
                    Assert.True(bUS ? command.SetZaltero(link, 0, fuel) && command.GetZaltero(link, 0, out fuel) : command.SetSieg(link, 0, fuel) && command.GetSieg(link, 0, out fuel));
                    Assert.Equal("Peat", bUS ? fuel.Zaltero.sName : fuel.Sieg.sName);
                }
            }
        }

        /// <summary>
        /// Saves a FirmwarePackage whose data byte i is i times 7 truncated to a byte; for example,
        /// i = 37 gives 259, stored as 3. The tests compare flash against this same sequence.
        /// </summary>
        private static string Package(InstrumentTypeStatus.ModelClass eModel, byte nCPU, uint nAddress, int nBytes)
        {
            FirmwarePackage package = new FirmwarePackage();
            package.sVersion = "V3.10";
            package.eInstrumentModel = eModel;
            package.nProcessorClass = nCPU;
            package.nStartAddress = nAddress;
            package.aProgramData = Enumerable.Range(0, nBytes).Select(x => (byte)(x * 7)).ToArray();
            string sFile = Path.GetTempFileName() + ".pkg";
            Assert.True(package.Save(sFile));
            return sFile;
        }

        /// <summary>
        /// Puts the path in the update box, starts the update and waits for the language menu to be
        /// enabled again. Every message box is answered with OK, and their texts are returned
        /// joined together; an empty string means the update raised no message.
        /// </summary>
        private static string Update(FormMain form, string sFile)
        {
            Helpers.Get<TextBox>(form, "textBoxSoftwareUpdateFile").Text = sFile;
            return string.Join("", Helpers.AnswerMessageBoxes(DialogResult.OK, () =>
            {
                Helpers.Click(form, "buttonPerformUpdate_Click");
                Helpers.RunUntil(() => Helpers.Get<ToolStripMenuItem>(form, "languageToolStripMenuItem").Enabled);
            }));
        }

        [Fact]
        public void APackageIsProgrammedAndVerifiedAndEachFailureHasItsMessage()
        {
            using (StandIn standIn = Helpers.StartStandIn("PCA3"))
            using (FormMain form = Helpers.ShowForm())
            {
                Helpers.Click(form, "updateInstrumentSoftwareToolStripMenuItem_Click");
                // The StandIn reports V3.02, and the file label picks up V3.10 from the package as
                // soon as the path is set.
                Assert.Equal("V3.02", Helpers.Get<Label>(form, "labelInstrumentVersion").Text);
                Helpers.Get<TextBox>(form, "textBoxSoftwareUpdateFile").Text = Package(InstrumentTypeStatus.ModelClass.PCA3, 3, 0x8000, 1000);
                Assert.StartsWith("V3.10", Helpers.Get<Label>(form, "labelFileVersion").Text);

                // The failing cases are: no path, a 10-byte file that is not a package, a path in
                // a folder that does not exist, a package for another model, a different processor
                // class, and a start address of 0x9000 instead of 0x8000.
                Assert.Equal(R.NoPackageFileSelectedString, Update(form, ""));
                string sBroken = Path.GetTempFileName();
                File.WriteAllBytes(sBroken, new byte[10]);
                Assert.Equal(R.InvalidPackageSelectedString, Update(form, sBroken));
                Assert.StartsWith(R.AnErrorOccurredString, Update(form, Path.Combine(Path.GetTempPath(), "no such folder", "V3.10.pkg")));
                Assert.Equal(R.ProgrammingFailedPackageFileNotMeantForInstrumentString, Update(form, Package(InstrumentTypeStatus.ModelClass.InsightPlus, 3, 0x8000, 1000)));
                // After the model mismatch the StandIn is left in boot mode, so the following
                // attempts start from there.
                Assert.Equal(InstrumentTypeStatus.OperatingMode.Boot, standIn.state.eMode);
                Assert.Equal(R.PackageFileIncompatibleWithThisInstrumentString, Update(form, Package(InstrumentTypeStatus.ModelClass.PCA3, 4, 0x8000, 1000)));
                Assert.Equal(R.PackageCorruptUnableToUpdateInstrumentString, Update(form, Package(InstrumentTypeStatus.ModelClass.PCA3, 3, 0x9000, 1000)));

                // The accepted package returns the StandIn to normal mode. Its 1000 bytes sit at
                // the start of flash, and the rest of flash is still 0xFF.
                Assert.Equal("", Update(form, Package(InstrumentTypeStatus.ModelClass.PCA3, 3, 0x8000, 1000)));
                Assert.Equal(InstrumentTypeStatus.OperatingMode.Normal, standIn.state.eMode);
                Assert.Equal(Enumerable.Range(0, 1000).Select(x => (byte)(x * 7)), standIn.state.aFlash.Take(1000));
                Assert.All(standIn.state.aFlash.Skip(1000), x => Assert.Equal(0xFF, x));
                Assert.Equal(R.IdleString, Helpers.Get<Label>(form, "labelSoftwareUpdateMessage").Text);
                Assert.True(Helpers.Offered(Helpers.Get<ToolStripMenuItem>(form, "settingsToolStripMenuItem")));
            }
        }

        [Fact]
        public void ABootLoaderThatListsItsRangesGetsThePackageProgrammed()
        {
            using (StandIn standIn = Helpers.StartStandIn("InsightPlus"))
            using (FormMain form = Helpers.ShowForm())
            {
                Helpers.Click(form, "updateInstrumentSoftwareToolStripMenuItem_Click");
                // For this model the package uses processor class 5 at 0x4000. After programming,
                // the first 384 bytes of flash hold the 300 data bytes followed by 84 zero bytes.
                Assert.Equal("", Update(form, Package(InstrumentTypeStatus.ModelClass.InsightPlus, 5, 0x4000, 300)));
                Assert.Equal(InstrumentTypeStatus.OperatingMode.Normal, standIn.state.eMode);
                Assert.Equal(Enumerable.Range(0, 300).Select(x => (byte)(x * 7)).Concat(Enumerable.Repeat((byte)0, 84)), standIn.state.aFlash.Take(384));
            }
        }
    }
}
