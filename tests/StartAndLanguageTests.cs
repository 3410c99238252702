/*
 * Covers the main window's start with and without an instrument, the saved language taking effect
 * on relaunch, the About box and Exit. The twelve names in instrumentMenus are menu items that
 * need a connected instrument: they must not be offered without one and must all be offered once a
 * PCA3 is connected.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using InstrumentStandIn;
using Xunit;

namespace NameThisTool.Tests
{
    public class StartAndLanguageTests
    {
        private static readonly string[] instrumentMenus =
        {
            "setInstrumentTimeToolStripMenuItem", "calibrationPasswordToolStripMenuItem", "timeMetersToolStripMenuItem",
            "bSmartToolStripMenuItem", "loggedDataToolStripMenuItem", "savedMeasurementsToolStripMenuItem", "testIDsToolStripMenuItem",
            "userCustomerIDToolStripMenuItem", "settingsToolStripMenuItem", "customerLogoSetupToolStripMenuItem",
            "customFuelToolStripMenuItem", "updateInstrumentSoftwareToolStripMenuItem"
        };

        [Fact]
        public void WithoutAnInstrumentTheWindowShowsNoInstrumentAndOnlyTheProgramsMenus()
        {
            // With nothing to connect to, the window shows the no-instrument picture and offers
            // none of the instrument menus, while the language menu and the default panel remain.
            Helpers.PointAtNothing();
            using (FormMain form = Helpers.ShowForm())
            {
                Assert.True(Helpers.Shows(Helpers.Get<PictureBox>(form, "pictureBoxInstrumentPict"), Properties.Resources.NoInstrumentSmall_132x132));
                foreach (string sMenu in instrumentMenus)
                {
                    Assert.False(Helpers.Offered(Helpers.Get<ToolStripMenuItem>(form, sMenu)), sMenu);
                }
                Assert.True(Helpers.Offered(Helpers.Get<ToolStripMenuItem>(form, "languageToolStripMenuItem")));
                Assert.True(Helpers.Get<Panel>(form, "panelDefault").Visible);
            }
        }

        [Fact]
        public void ASavedLanguageIsTheCultureOfTheRelaunchedWindow()
        {
            // The culture is saved here and restored in finally, because the relaunched form
            // switches the thread to French and later tests would otherwise run with it.
            CultureInfo original = Thread.CurrentThread.CurrentCulture;
            try
            {
                using (StandIn standIn = Helpers.StartStandIn("PCA3"))
                {
                    using (FormMain form = Helpers.ShowForm())
                    {
                        Helpers.Click(form, "languageToolStripMenuItem_Click");
                        UserControlLanguageSettings languagePanel = Helpers.Get<UserControlLanguageSettings>(form, "userControlLanguageSettings");
                        // Choosing French and saving reveals the relaunch button, and clicking it
                        // closes the form with ExitWithRelaunch as its exit code.
                        Helpers.Get<ComboBox>(languagePanel, "comboBoxLanguages").SelectedIndex = (int)LanguageSettings.SupportedLanguages.French;
                        Helpers.Click(languagePanel, "buttonSaveSetting_Click");
                        Assert.True(Helpers.Get<Button>(languagePanel, "buttonRelaunchApplication").Visible);
                        Helpers.Click(languagePanel, "buttonRelaunchApplication_Click");
                        Assert.Equal(FormMain.ExitCodes.ExitWithRelaunch, form.ExitCode);
                    }

                    // The next form reads the saved language when it starts, so its thread culture
                    // is fr-FR and the time label's date uses the French short date pattern.
                    using (FormMain relaunched = Helpers.ShowForm())
                    {
                        Assert.Equal("fr-FR", Thread.CurrentThread.CurrentCulture.Name);
                        foreach (string sMenu in instrumentMenus)
                        {
                            Assert.True(Helpers.Offered(Helpers.Get<ToolStripMenuItem>(relaunched, sMenu)), sMenu);
                        }
                        Helpers.Click(relaunched, "setInstrumentTimeToolStripMenuItem_Click");
                        string sShown = Helpers.Get<Label>(relaunched, "labelSystemTime").Text;
                        // Only the first space-separated word of the label, the date part, is
                        // compared.
                        Assert.Equal(DateTime.Now.ToString("d", new CultureInfo("fr-FR")), sShown.Split(' ')[0]);
                    }
                }
            }
            finally
            {
                // Writing English back keeps the saved choice from carrying into other tests.
                LanguageSettings.WriteLanguageSettings(LanguageSettings.SupportedLanguages.English);
                Thread.CurrentThread.CurrentCulture = original;
                Thread.CurrentThread.CurrentUICulture = original;
            }
        }

        [Fact]
        public void AboutShowsDescriptionVersionAndCopyrightAndExitCloses()
        {
            Helpers.PointAtNothing();
            // There is no using block here because Exit is expected to dispose the form itself,
            // which the test then checks.
            FormMain form = Helpers.ShowForm();
            string sAbout = Assert.Single(Helpers.AnswerMessageBoxes(DialogResult.OK, () => Helpers.Click(form, "aboutToolStripMenuItem_Click")));
            Assert.Contains(Properties.NameThisToolResources.AboutMessageBoxDescriptionString, sAbout);
            // The expected text is built from the assembly version, the same source the About box
            // is checked against.
            Assert.Contains(Properties.NameThisToolResources.VersionString + ": " + typeof(FormMain).Assembly.GetName().Version, sAbout);
            Assert.Contains("Copyright © 2026", sAbout);

            Helpers.Click(form, "exitToolStripMenuItem_Click");
            Assert.True(form.IsDisposed);
            Assert.Equal(FormMain.ExitCodes.NormalExit, form.ExitCode);
        }
    }
}
