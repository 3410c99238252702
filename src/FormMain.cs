/*
 * Runs the main window of a desktop tool that reads and configures a connected instrument through
 * the shared Instrument object cInstrument. The constructor applies the saved language, builds the
 * controls, registers for USB device notifications and detects the instrument.
 * InitInstrumentAndWindow then decides, by model class and by the commands the instrument reports
 * it supports, which menu items are shown. Each menu item shows exactly one panel through
 * ShowAPanel. The panel's VisibleChanged handler reads current values from the instrument, and the
 * panel's Set, Apply or OK buttons write them back. Record retrieval, firmware update and logo
 * transfer run on BackgroundWorkers that disable the menu until they complete, and WndProc
 * re-detects the instrument on device arrival or removal only while none of those workers is busy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Fuel = NameThisTool.USBCommand.Fuel;

namespace NameThisTool
{
    public partial class FormMain : Form
    {
        //--------------------------------------------------------------------------------------------
        public class Native
        {
            /// <summary>
            /// WM_DEVICECHANGE is the message Windows sends for device changes, and the DBT_ codes
            /// arrive in its wParam; WndProc acts on just the arrival and removal-complete codes.
            /// </summary>
            public const int WM_DEVICECHANGE = 0x219;
            public const int DBT_DEVICEARRIVAL = 0x8000;
            public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
            public const int DBT_DEVNODES_CHANGED = 0x7;

            /// <summary>
            /// Device-type codes for the header of a device broadcast; DBT_DEVTYPE_INTERFACE is the
            /// one written into the notification filter by RegisterUSBDeviceNotifications.
            /// </summary>
            public const int DBT_DEVTYP_VOLUME = 2;
            public const int DBT_DEVTYPE_INTERFACE = 5;

            /// <summary>
            /// Returns a registration handle that is kept in mDeviceNotifyHandle and must later be
            /// passed to UnregisterDeviceNotification; a zero return means registration failed.
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, IntPtr NotificationFilter, UInt32 Flags);

            /// <summary>
            /// Releases the handle from RegisterDeviceNotification; FormMain_FormClosing calls it
            /// once, as the window closes.
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            public static extern UInt32 UnregisterDeviceNotification(IntPtr hHandle);
        }

        // For UnregisterDeviceNotification
        //
        private IntPtr mDeviceNotifyHandle;

        /// <summary>
        /// Reported to the caller after the form closes; it stays NormalExit (the enum's zero
        /// value) unless the language control asks for a relaunch.
        /// </summary>
        public ExitCodes ExitCode { get { return exitCode; } set { exitCode = value; } }

        //--------------------------------------------------------------------------------------------
        public enum ExitCodes
        {
            /// <summary>
            /// NormalExit is pinned to 0, which is also the default of an uninitialised exitCode
            /// field; ExitWithRelaunch follows as 1.
            /// </summary>
            NormalExit = 0,
            ExitWithRelaunch,
        };

        /// <summary>
        /// Managed mirror of the Win32 device-interface filter; C# structs default to sequential
        /// layout, so the fields are marshalled in the order declared.
        /// </summary>
        public struct DEV_BROADCAST_DEVICEINTERFACE
        {
            /// <summary>
            /// Must hold the marshalled size of the whole structure, name buffer included;
            /// RegisterUSBDeviceNotifications fills it from Marshal.SizeOf.
            /// </summary>
            public Int32 dbcc_size;
            public Int32 dbcc_devicetype;
            public Int32 dbcc_reserved;
            /// <summary>
            /// Only interfaces of this class raise notifications for this window.
            /// </summary>
            public Guid dbcc_classguid;

            /// <summary>
            /// ByValTStr embeds a fixed 260-character buffer inline, so the name occupies space in
            /// the structure itself instead of being a pointer, and Marshal.SizeOf counts it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string dbcc_name;
        };

        // DEV_BROADCAST streucture
        //
        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_HDR
        {
            /// <summary>
            /// The three fields every DEV_BROADCAST structure starts with; dbch_devicetype tells
            /// which larger structure the rest of the message uses.
            /// </summary>
            public int dbch_size;
            public int dbch_devicetype;
            public int dbch_reserved;
        }

        /// <summary>
        /// Pack = 8 lets the IntPtr and Guid fields sit on their natural boundaries, so the layout
        /// matches the native one on 64-bit processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
        public struct DEV_BROADCAST_HANDLE
        {
            public int dbch_size;
            public int dbch_devicetype;
            public int dbch_reserved;
            public IntPtr dbch_handle;
            public IntPtr dbch_hdevnotify;
            public Guid dbch_eventguid;
            public long dbch_nameoffset;
            public byte dbch_data;
            public byte dbch_data1;
        }

        // DEV_BROADCAST streucture
        //
        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_VOLUME
        {
            /// <summary>
            /// Volume broadcasts share the common three-field header and then add a drive mask.
            /// </summary>
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            /// <summary>
            /// One bit per drive letter, with bit 0 standing for A, bit 1 for B, and so on.
            /// </summary>
            public int dbcv_unitmask;
        }

        /// <summary>
        /// Matches the four per-sensor label rows (BSmart1..4, CalDate1..4 and the rest) that
        /// GrabPCA3BSmartInfo can show.
        /// </summary>
        const int MAX_BSMART_SENSORS = 4;

        /// <summary>
        /// Slot count used when the instrument cannot supply its own setting lists; it equals the
        /// sixteen slot entries the designer puts in comboBoxSettingsRunHoldFormatSlot.
        /// </summary>
        const uint DEFAULT_RUN_HOLD_SLOTS_INS = 16;


        /// <summary>
        /// True until the first GrabPCA3BSmartInfo call has recorded the table's full designer
        /// height; it is set only once so that later shrinking never changes that base height.
        /// </summary>
        bool bFirstInit = true;

        /// <summary>
        /// Created once in the constructor and re-initialised by InitInstrumentAndWindow whenever
        /// the instrument is re-detected; the worker threads call into the same object.
        /// </summary>
        Instrument cInstrument;
        /// <summary>
        /// The culture chosen at start-up; each DoWork handler copies it onto its pool thread so
        /// that resource strings such as the update error messages come out in the chosen language.
        /// </summary>
        CultureInfo presentCultureInfo;
        /// <summary>
        /// Backing field for ExitCode.
        /// </summary>
        private ExitCodes exitCode;

        /// <summary>
        /// True for saved measurements and false for logged data; set by the menu click before the
        /// panel opens, and read by the panel text, the save dialog title and bwSavedLogged_DoWork.
        /// </summary>
        bool m_bSavedInPlay;

        /// <summary>
        /// Number of sensors reported by the last GetPCA3BSmartInfo call; the per-sensor arrays
        /// below hold that many entries.
        /// </summary>
        private int nNumSensors;
        /// <summary>
        /// When false, the instrument has not finished listing its sensors, so GrabPCA3BSmartInfo
        /// shows placeholder text in place of dates, statuses and codes.
        /// </summary>
        private bool m_bEnumComplete;
        /// <summary>
        /// Instrument sensor numbers by table position; the same index selects the name, date,
        /// status, source and 14-digit flag of that sensor in the neighbouring arrays.
        /// </summary>
        private int[] m_aSensorNums;
        private string[] m_aSensorNames;
        private DateTime[] m_aCalDates;
        private PCA3BSmartData.MeasCalStatus[] m_aCalStatus;
        private PCA3BSmartData.CalSource[] m_aCalSource;
        /// <summary>
        /// Per sensor, whether its code takes seven character pairs instead of five;
        /// SensorNames_SelectedIndexChanged uses it to pick the input mask.
        /// </summary>
        private bool[] m_a14DigitsRequired;
        /// <summary>
        /// Designer height of BSmartInfoTable with its header plus four sensor rows, that is five
        /// rows; each row is given a fifth of it.
        /// </summary>
        private int nTableMaxHeight;

        /// <summary>
        /// Zero-based index of the test ID being edited; the panel label shows it plus one.
        /// </summary>
        private byte m_nCurrentTestID;
        /// <summary>
        /// Upper bound for navigation, taken from the maximum count the instrument reports.
        /// </summary>
        private byte m_nNumberOfTestIDs;
        /// <summary>
        /// The three lines last read from or written to the instrument for the current ID;
        /// didTestIDChange compares the text boxes with them to detect unsaved edits.
        /// </summary>
        private string[] m_aTestIDOriginal;

        /// <summary>
        /// m_CurrentLogo is read back from the instrument; m_NewLoadedLogo is the file picked by
        /// the user, already converted to monochrome, and is null whenever the file was rejected.
        /// </summary>
        private Bitmap m_CurrentLogo, m_NewLoadedLogo;
        /// <summary>
        /// Chooses the branch bwCustomerLogo_DoWork takes: true sends the default logo, false sends
        /// m_NewLoadedLogo.
        /// </summary>
        private bool m_bDefaultLogo;

        /// <summary>
        /// One run-hold item index per slot, edited locally by the two combo handlers and sent to
        /// the instrument only by SaveInstrumentSettings.
        /// </summary>
        private int[] m_aRunHoldFormatItems;
        /// <summary>
        /// Slot count, taken from the instrument or from DEFAULT_RUN_HOLD_SLOTS_INS; it sizes
        /// m_aRunHoldFormatItems and the slot combo.
        /// </summary>
        private uint nRunHoldSlots;
        /// <summary>
        /// Maps a fuel combo position to the instrument's fuel index, because empty fuel names are
        /// left out of the list; for example, names Gas, empty, Oil give the list Gas, Oil and the
        /// map 0, 2.
        /// </summary>
        private int[] m_aFuelEnum;

        /// <summary>
        /// Loaded when the file text changes, to show the package version, and loaded again from
        /// the path in bwSoftwareUpdate_DoWork before flashing.
        /// </summary>
        private FirmwarePackage m_SoftwarePackage;

        //--------------------------------------------------------------------------------------------
        public FormMain()
        {
            // The culture has to be set before InitializeComponent, because ApplyResources picks
            // the localised texts for the current UI culture at the moment it runs.
            readAndSetLanguageSettings(out LanguageSettings.SupportedLanguages readLanguage);

            // Creates every control from the designer file; nothing below may touch a control
            // before this call.
            InitializeComponent();

            // Tells the language control which language is currently in force, so it can show it
            // as selected.
            userControlLanguageSettings.InitialLanguage = readLanguage;

            // The language names are added as plain text entries; the language is actually chosen
            // in the user control on panelLanguage.
            foreach (string languageString in LanguageSettings.GetEnumLanguageStrings())
            {
                languageToolStripMenuItem.DropDownItems.Add(languageString);
            }


            // Reading this.Handle inside the registration forces the window handle to be created,
            // so notifications can be registered before the form is shown.
            RegisterUSBDeviceNotifications();

            // Created before InitInstrumentAndWindow runs at the end of the constructor, which is
            // the first use of it.
            cInstrument = new Instrument();
            m_SoftwarePackage = new FirmwarePackage();

            // Sizes the window to fit the wider of the two picture boxes side by side and the
            // settings panel. The height adds the caption and three frame borders. MaximumSize
            // then stops the user from enlarging it. Panel2 spans the split container's whole width;
            // the container's own width is read because Mono reports a panel's width as 0 until
            // the window shows.
            int winWidth = Width - (splitContainer1.Width - (Math.Max(pictureBoxLogo.Width + pictureBoxInstrumentPict.Width, panelInstrumentSettings.Width)));
            int leftRightBorderSize = System.Windows.Forms.SystemInformation.FrameBorderSize.Width;
            int bottomBorderSize = SystemInformation.CaptionHeight + leftRightBorderSize;

            // Worked example: settings panel 400 px high, logo 100 px, caption 23 px and frame 4
            // px give bottomBorderSize 27 and a height of 400 + 100 + 27 + 12 = 539.
            int winHeight = panelInstrumentSettings.Height + pictureBoxLogo.Height + bottomBorderSize + leftRightBorderSize * 3;
            Size = new System.Drawing.Size(winWidth, winHeight);
            // Setting MaximumSize to the computed size means the window can be made smaller but
            // never larger.
            MaximumSize = Size;
            // Also docks every panel to fill Panel2, so whichever panel is shown later takes the
            // full right-hand area.
            HideAllPanels();
            // Detects the instrument and leaves panelDefault showing with a matching set of menu
            // items.
            InitInstrumentAndWindow();
        }

        //-------------------------------------------------------------------------------------------------------------------
        private void readAndSetLanguageSettings(out LanguageSettings.SupportedLanguages readLanguage)
        {
            // Kept so that every failure path can restore the culture the thread started with.
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                // Any failure to read the saved settings throws and lands in the catch below,
                // which falls back to English and the current culture.
                LanguageSettingsFile settings = LanguageSettings.ReadLanguageSettings();

                // An unknown culture name throws here, which also leads to the English fallback.
                CultureInfo newCulture = new CultureInfo(settings.CultureString);
                // Both conditions must hold: the stored language must be a defined enum value, and
                // the culture must be specific (a language with a region), since a neutral culture
                // name is refused here.
                if (Enum.IsDefined(typeof(LanguageSettings.SupportedLanguages), settings.Language) && !newCulture.IsNeutralCulture)
                {
                    // Culture and UI culture are set together, so number and date formatting agree
                    // with the resource texts.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(settings.CultureString);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(settings.CultureString);

                    readLanguage = (LanguageSettings.SupportedLanguages)settings.Language;
                }
                else
                {
                    // Restores the starting culture when the stored language or culture is
                    // refused.
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                    Thread.CurrentThread.CurrentUICulture = currentCulture;
                    // English is reported to the language control whenever the stored choice is
                    // not used.
                    readLanguage = LanguageSettings.SupportedLanguages.English;
                }
            }
            catch // Not too worried about exceptions, if an exception occurs just store current culture
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentCulture;
                readLanguage = LanguageSettings.SupportedLanguages.English;
            }

            // Stored so the BackgroundWorker threads, which do not inherit this thread's culture,
            // can apply it.
            presentCultureInfo = Thread.CurrentThread.CurrentCulture;
        }

        //--------------------------------------------------------------------------------------------
        private void SetPanelState(ref Panel o, bool bVisible)
        {
            // Visibility change raises the panel's VisibleChanged, which is where most panels load
            // their data.
            o.Visible = bVisible;
            // Re-applied each time so a panel always fills Panel2 however it was laid out in the
            // designer.
            o.Dock = DockStyle.Fill;
        }

        //--------------------------------------------------------------------------------------------
        private void HideAllPanels()
        {
            // Lists all fourteen panels placed in Panel2; a new panel must be added here, or it
            // would stay visible alongside the next panel shown.
            SetPanelState(ref panelBSmartManual, false);
            SetPanelState(ref panelInstrumentSettings, false);
            SetPanelState(ref panelCalPass, false);
            SetPanelState(ref panelCustomerID, false);
            SetPanelState(ref panelTestIDs, false);
            SetPanelState(ref panelCustomFuel, false);
            SetPanelState(ref panelSoftwareUpdate, false);
            SetPanelState(ref panelCustomerLogo, false);
            SetPanelState(ref panelSavedLogged, false);
            SetPanelState(ref panelTimeMeters, false);
            SetPanelState(ref panelDefault, false);
            SetPanelState(ref panelTime, false);
            SetPanelState(ref panelPCA3BSmart, false);
            SetPanelState(ref panelLanguage, false);
        }

        //--------------------------------------------------------------------------------------------
        private void ShowAPanel(ref Panel o)
        {
            // Hiding everything first means that reopening the panel already on screen raises its
            // VisibleChanged twice (false then true), so its data is reloaded from the instrument.
            HideAllPanels();
            // Shows the requested panel only after every other panel is hidden, so at most one
            // panel is visible at any time.
            SetPanelState(ref o, true);
        }

        //--------------------------------------------------------------------------------------------
        private void SetMenuItem(ref ToolStripMenuItem o, bool bState)
        {
            // Hides and disables together; EnableMenu later toggles only Enabled, so an item
            // hidden here stays hidden while workers run and after they finish.
            o.Visible = bState;
            o.Enabled = bState;
        }

        //--------------------------------------------------------------------------------------------
        private void EnableMenu(bool bState)
        {
            // Covers the thirteen instrument items, language included; Exit and About are left
            // alone, so the window can always be closed or queried during a transfer.
            setInstrumentTimeToolStripMenuItem.Enabled = bState;
            bSmartToolStripMenuItem.Enabled = bState;
            settingsToolStripMenuItem.Enabled = bState;
            calibrationPasswordToolStripMenuItem.Enabled = bState;
            userCustomerIDToolStripMenuItem.Enabled = bState;
            testIDsToolStripMenuItem.Enabled = bState;
            customFuelToolStripMenuItem.Enabled = bState;
            updateInstrumentSoftwareToolStripMenuItem.Enabled = bState;
            customerLogoSetupToolStripMenuItem.Enabled = bState;
            savedMeasurementsToolStripMenuItem.Enabled = bState;
            loggedDataToolStripMenuItem.Enabled = bState;
            timeMetersToolStripMenuItem.Enabled = bState;
            languageToolStripMenuItem.Enabled = bState;
        }

        //--------------------------------------------------------------------------------------------
        private void InitializeForNoInstrument()
        {
            // With no instrument every instrument item is hidden; the language item is not
            // touched, so the language can still be changed.
            SetMenuItem(ref setInstrumentTimeToolStripMenuItem, false);
            SetMenuItem(ref calibrationPasswordToolStripMenuItem, false);
            SetMenuItem(ref timeMetersToolStripMenuItem, false);
            SetMenuItem(ref bSmartToolStripMenuItem, false);
            SetMenuItem(ref loggedDataToolStripMenuItem, false);
            SetMenuItem(ref savedMeasurementsToolStripMenuItem, false);
            SetMenuItem(ref testIDsToolStripMenuItem, false);
            SetMenuItem(ref userCustomerIDToolStripMenuItem, false);
            SetMenuItem(ref settingsToolStripMenuItem, false);
            SetMenuItem(ref customerLogoSetupToolStripMenuItem, false);
            SetMenuItem(ref customFuelToolStripMenuItem, false);
            SetMenuItem(ref updateInstrumentSoftwareToolStripMenuItem, false);

            // Picture shown when no instrument was found.
            pictureBoxInstrumentPict.Image = Properties.Resources.NoInstrumentSmall_132x132;

            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private void InitializeForPCA2_8Bit()
        {
            // This model class offers only logged and saved data retrieval; every other instrument
            // item is hidden.
            SetMenuItem(ref setInstrumentTimeToolStripMenuItem, false);
            SetMenuItem(ref calibrationPasswordToolStripMenuItem, false);
            SetMenuItem(ref timeMetersToolStripMenuItem, false);
            SetMenuItem(ref bSmartToolStripMenuItem, false);
            SetMenuItem(ref loggedDataToolStripMenuItem, true);
            SetMenuItem(ref savedMeasurementsToolStripMenuItem, true);
            SetMenuItem(ref testIDsToolStripMenuItem, false);
            SetMenuItem(ref userCustomerIDToolStripMenuItem, false);
            SetMenuItem(ref settingsToolStripMenuItem, false);
            SetMenuItem(ref customerLogoSetupToolStripMenuItem, false);
            SetMenuItem(ref customFuelToolStripMenuItem, false);
            SetMenuItem(ref updateInstrumentSoftwareToolStripMenuItem, false);

            pictureBoxInstrumentPict.Image = Properties.Resources.PCA2FinalSmall_8bit_132x132;

            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private void InitializeFor32Bit()
        {
            // Each argument-less call asks whether the instrument supports that command; the item
            // is shown and enabled only on true, and the overloads that take arguments do the
            // actual work elsewhere in this form.
            SetMenuItem(ref setInstrumentTimeToolStripMenuItem,
                cInstrument.SetClock());
            SetMenuItem(ref calibrationPasswordToolStripMenuItem,
                cInstrument.SetCalibrationPassword());
            SetMenuItem(ref timeMetersToolStripMenuItem,
                cInstrument.GetOnTimeMeter());
            // B-Smart is offered when either the single-code interface or the multi-sensor
            // interface is supported; bSmartToolStripMenuItem_Click chooses between them by model
            // class.
            SetMenuItem(ref bSmartToolStripMenuItem,
                cInstrument.GetBSmartStrings() || cInstrument.IsPCA3BSmartSupported());
            // false asks about logged records and true about saved measurements, matching the
            // m_bSavedInPlay convention.
            SetMenuItem(ref loggedDataToolStripMenuItem,
                cInstrument.GetSavedLoggedRecordCount(false));
            SetMenuItem(ref savedMeasurementsToolStripMenuItem,
                cInstrument.GetSavedLoggedRecordCount(true));
            SetMenuItem(ref testIDsToolStripMenuItem,
                cInstrument.GetTestID());
            SetMenuItem(ref userCustomerIDToolStripMenuItem,
                cInstrument.GetUsername());
            // Settings are only offered while the instrument reports the Normal operating mode.
            SetMenuItem(ref settingsToolStripMenuItem,
                cInstrument.eOperatingMode == InstrumentTypeStatus.OperatingMode.Normal);
            SetMenuItem(ref customerLogoSetupToolStripMenuItem,
                cInstrument.GetPrintLogo());
            SetMenuItem(ref customFuelToolStripMenuItem,
                cInstrument.SetCustomFuel());
            SetMenuItem(ref updateInstrumentSoftwareToolStripMenuItem,
                cInstrument.FlashApplication());

            // Picks the picture by model class; any class not listed falls through with None to
            // the unknown-instrument picture.
            switch (cInstrument.ModelClass)
            {
                case InstrumentTypeStatus.ModelClass.MidanoInsight:
                    pictureBoxInstrumentPict.Image = Properties.Resources.MidanoInsightSmall_132x132;
                    break;
                case InstrumentTypeStatus.ModelClass.PCA2:
                    pictureBoxInstrumentPict.Image = Properties.Resources.PCA2FinalSmall_132x132;
                    break;
                case InstrumentTypeStatus.ModelClass.PCA3:
                    pictureBoxInstrumentPict.Image = Properties.Resources.PCA3Small_132x132;
                    break;
                case InstrumentTypeStatus.ModelClass.InsightTech:
                    pictureBoxInstrumentPict.Image = Properties.Resources.INTECH_132x132;
                    break;
                case InstrumentTypeStatus.ModelClass.InsightPlus:
                    pictureBoxInstrumentPict.Image = Properties.Resources.INSIGHTPlus_132x132;
                    break;
                case InstrumentTypeStatus.ModelClass.MonoxorPlus:
                    pictureBoxInstrumentPict.Image = Properties.Resources.Monoxor_132x132;
                    break;
                default:
                case InstrumentTypeStatus.ModelClass.None:
                    pictureBoxInstrumentPict.Image = Properties.Resources.UnknownInstrumentSmall_132x132;
                    break;
            }

            // Every initialisation ends on the default panel, so a re-detection also closes
            // whatever panel was open.
            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private void panelDefault_VisibleChanged(object sender, EventArgs e)
        {

        }

        //--------------------------------------------------------------------------------------------
        private void setInstrumentTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelTime);
        }

        //--------------------------------------------------------------------------------------------
        private void panelTime_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged also fires when the panel is hidden, so the instrument is read only
            // on show.
            if (panelTime.Visible)
            {
                UpdateTime();
            }
        }

        //--------------------------------------------------------------------------------------------
        private void UpdateTime()
        {
            // Starts false, so if GetEquationType leaves it that way, both clocks use the fixed
            // fr-FR format.
            bool equationType = false;
            cInstrument.GetEquationType(out equationType);

            // When the equation type is false, both clocks are printed with the fr-FR short date
            // and long time patterns, giving dd/MM/yyyy HH:mm:ss regardless of the PC's culture.
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("fr-FR");

            DateTime dateTime;
            // When the clock cannot be read, a fixed placeholder made of X characters is shown in
            // place of the instrument time.
            if (cInstrument.GetClock(out dateTime))
            {
                if (equationType)
                {
                    labelInstrumentTime.Text = dateTime.ToString();
                }
                else
                {
                    labelInstrumentTime.Text = dateTime.ToString("d", cultureInfo) + " " + dateTime.ToString("T", cultureInfo);
                }
            }
            else
            {
                // Placeholder text that keeps the label's shape when the instrument time is
                // unavailable.
                labelInstrumentTime.Text = "XX/XX/XXXX XX:XX XX";
            }

            // The PC time uses the same format choice as the instrument time, so the two lines can
            // be compared directly.
            if (equationType)
            {
                labelSystemTime.Text = DateTime.Now.ToString();
            }
            else
            {
                labelSystemTime.Text = DateTime.Now.ToString("d", cultureInfo) + " " + DateTime.Now.ToString("T", cultureInfo);
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSetInstrumentTime_Click(object sender, EventArgs e)
        {
            // Sends the PC time at the moment of the click, not the time displayed when the panel
            // opened, then closes the panel without checking the result.
            cInstrument.SetClock(DateTime.Now);
            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private void buttonCancelInstrumentTime_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelDefault);
        }


        //--------------------------------------------------------------------------------------------
        private void calibrationPasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelCalPass);
        }

        //--------------------------------------------------------------------------------------------
        private void panelCalPass_VisibleChanged(object sender, EventArgs e)
        {
            if (panelCalPass.Visible)
            {
                UpdateCalPassword();
            }
        }

        //--------------------------------------------------------------------------------------------
        private void UpdateCalPassword()
        {
            // Shows the password the instrument currently holds; a failed read shows an empty
            // label.
            string calPass;
            if (cInstrument.GetCalibrationPassword(out calPass))
            {
                labelNewCalPass.Text = calPass;
            }
            else
            {
                // Empty text marks an unreadable password.
                labelNewCalPass.Text = "";
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSetCalibrationPassword_Click(object sender, EventArgs e)
        {
            // The masked box's text is sent as it stands and the panel closes; no confirmation of
            // the result is shown.
            cInstrument.SetCalibrationPassword(textBoxNewCalPass.Text);
            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private void buttonCancelCalibrationPassword_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private void timeMetersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelTimeMeters);
        }

        //--------------------------------------------------------------------------------------------
        private void panelTimeMeters_VisibleChanged(object sender, EventArgs e)
        {
            if (panelTimeMeters.Visible)
            {
                UpdateTimeMeters();
            }
        }

        //--------------------------------------------------------------------------------------------
        private void UpdateTimeMeters()
        {
            // Meters are kept in tenths of an hour; for example, 12345 is shown as 1234.5 followed
            // by the hours text, with the decimal separator of the current culture.
            uint instrTime = 0;
            uint pumpTime = 0;
            uint purgeTime = 0;

            // Each meter is read and shown only when the instrument supports it; otherwise its tag
            // and its value are both hidden.
            if (cInstrument.GetOnTimeMeter())
            {
                cInstrument.GetOnTimeMeter(ref instrTime);
                // Division by 10.0 turns tenths into hours.
                labelInstrTime.Text = ((double)instrTime / (double)10.0).ToString() + " " + Properties.NameThisToolResources.HoursString;
                labelInstrTimeTag.Visible = true;
                labelInstrTime.Visible = true;
            }
            else
            {
                labelInstrTimeTag.Visible = false;
                labelInstrTime.Visible = false;
            }

            // Same pattern for the sample pump meter.
            if (cInstrument.GetSamplePumpTimeMeter())
            {
                cInstrument.GetSamplePumpTimeMeter(ref pumpTime);
                labelPumpTime.Text = ((double)pumpTime / (double)10.0).ToString() + " " + Properties.NameThisToolResources.HoursString;
                labelPumpTimeTag.Visible = true;
                labelPumpTime.Visible = true;
            }
            else
            {
                labelPumpTimeTag.Visible = false;
                labelPumpTime.Visible = false;
            }

            if (cInstrument.GetPurgePumpTimeMeter())
            {
                cInstrument.GetPurgePumpTimeMeter(ref purgeTime);
                labelPurgeTime.Text = ((double)purgeTime / (double)10.0).ToString() + " " + Properties.NameThisToolResources.HoursString;
                labelPurgeTimeTag.Visible = true;
                labelPurgeTime.Visible = true;
            }
            else
            {
                labelPurgeTimeTag.Visible = false;
                labelPurgeTime.Visible = false;
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonOkTimeMeters_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private void bSmartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Four model classes use the single-code manual panel and PCA3 uses the multi-sensor
            // panel; for any other class the click leaves the current panel unchanged.
            if (cInstrument.ModelClass == InstrumentTypeStatus.ModelClass.MidanoInsight ||
                cInstrument.ModelClass == InstrumentTypeStatus.ModelClass.InsightTech ||
                cInstrument.ModelClass == InstrumentTypeStatus.ModelClass.InsightPlus ||
                cInstrument.ModelClass == InstrumentTypeStatus.ModelClass.MonoxorPlus)
            {
                ShowAPanel(ref panelBSmartManual);
            }
            else if (cInstrument.ModelClass == InstrumentTypeStatus.ModelClass.PCA3)
            {
                // The screen is cleared before the instrument is queried, so a failed query leaves
                // no stale sensor entries behind.
                InitPCA3BSmartScreen();
                if (GrabPCA3BSmartInfo())
                {
                    ShowAPanel(ref panelPCA3BSmart);
                }
                else
                {
                    // On a failed query the user is told, and the default panel is shown in place
                    // of a half-filled table.
                    MessageBox.Show(Properties.NameThisToolResources.PCA3InformationGatheringErrorString, Properties.NameThisToolResources.BSmartString);
                    ShowAPanel(ref panelDefault);
                }
            }
        }

        //--------------------------------------------------------------------------------------------
        private void panelBSmartManual_VisibleChanged(object sender, EventArgs e)
        {
            // Loads the instrument's current code each time the panel opens.
            if (panelBSmartManual.Visible)
            {
                string loadedCode;
                string empty;

                // Only the second string is used; it becomes the box's starting text.
                cInstrument.GetBSmartStrings(out empty, out loadedCode);
                maskedTextBoxBSmartCode.Text = loadedCode;
                // Validates the loaded code at once, so the status label is correct as soon as the
                // panel is shown.
                CheckManualBSmartCode();
            }
        }

        //--------------------------------------------------------------------------------------------
        private void CheckManualBSmartCode()
        {
            // Strips the dashes added by the input mask before the check; for example, AB-CD-EF
            // becomes ABCDEF.
            string checkCode = maskedTextBoxBSmartCode.Text.Replace("-", "");

            if (cInstrument.SetBSmartString(checkCode, true)) // True means check only.
            {
                labelBSmartCodeStatus.Text = Properties.NameThisToolResources.BSmartCodeValidString;
            }
            else
            {
                labelBSmartCodeStatus.Text = Properties.NameThisToolResources.BSmartCodeInvalidString;
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonBSmartCheck_Click(object sender, EventArgs e)
        {
            CheckManualBSmartCode();
        }

        //--------------------------------------------------------------------------------------------
        private void buttonBSmartSet_Click(object sender, EventArgs e)
        {
            // The same dash stripping as the check; false here makes the instrument store the
            // code, not just validate it.
            string setCode = maskedTextBoxBSmartCode.Text.Replace("-", "");
            // On success the panel closes; on failure it stays open so the code can be corrected.
            if (cInstrument.SetBSmartString(setCode, false))
            {
                MessageBox.Show(Properties.NameThisToolResources.CalibrationCodeAcceptedString, Properties.NameThisToolResources.BSmartEntryString);
                ShowAPanel(ref panelDefault);
            }
            else
            {
                MessageBox.Show(Properties.NameThisToolResources.CalibrationCodeInvalidString, Properties.NameThisToolResources.BSmartEntryString);
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonBSmartCancel_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private bool GrabPCA3BSmartInfo()
        {
            // Reads the sensor list from the instrument, resizes the table to one row per sensor,
            // fills every label and refills SensorNames; it returns false only when
            // GetPCA3BSmartInfo fails.
            InitPCA3BSmartScreen();

            // The height is captured before any row is removed, because later calls shrink the
            // table and would otherwise record a smaller base.
            if (bFirstInit)
            {
                nTableMaxHeight = BSmartInfoTable.Size.Height;
                bFirstInit = false;
            }


            // Fills every per-sensor field at once; all of the arrays share the same sensor order.
            if (cInstrument.GetPCA3BSmartInfo(out nNumSensors, out m_aSensorNums, out m_aSensorNames, out m_aCalDates,
                out m_aCalStatus, out m_aCalSource, out m_a14DigitsRequired, out m_bEnumComplete))
            {
                // With no sensors the table and entry box are hidden, yet true is returned so the
                // panel still opens to show the not-installed message.
                if (nNumSensors == 0)
                {
                    BSmartInfoTable.Visible = false;
                    PCA3BSmartGroupBox.Visible = false;
                    BSmartSensorsPresent.Text = Properties.NameThisToolResources.BSmartSensorsNotInstalledString;
                    return true;
                }

                // Index i in these arrays is sensor i, which sits in table row i + 1 because row 0
                // holds the headings.
                Label[] BSmartCode = { BSmart1, BSmart2, BSmart3, BSmart4 };
                Label[] CalDate = { CalDate1, CalDate2, CalDate3, CalDate4 };
                Label[] CalStatus = { CalStatus1, CalStatus2, CalStatus3, CalStatus4 };
                Label[] CalType = { CalType1, CalType2, CalType3, CalType4 };
                Label[] PreviousBSmart = { BSmartCode1, BSmartCode2, BSmartCode3, BSmartCode4 };

                BSmartInfoTable.Visible = true;
                PCA3BSmartGroupBox.Visible = true;
                BSmartSensorsPresent.Text = Properties.NameThisToolResources.BSmartSensorsInstalledString;

                // Removes surplus sensor rows from the bottom up; for example, RowCount 5 with 2
                // sensors runs i = 3 then i = 2, leaving RowCount 3 (headings plus two sensors).
                for (int i = BSmartInfoTable.RowCount - 2; i >= nNumSensors; i--)
                {
                    BSmartInfoTable.RowCount--;
                    BSmartInfoTable.RowStyles.RemoveAt(i);
                    BSmartInfoTable.Controls.Remove(BSmartCode[i]);
                    BSmartInfoTable.Controls.Remove(CalDate[i]);
                    BSmartInfoTable.Controls.Remove(CalStatus[i]);
                    BSmartInfoTable.Controls.Remove(CalType[i]);
                    // Height scales by row count; with a base height of 200 it becomes 160 after
                    // the first removal and 120 after the second.
                    BSmartInfoTable.Size = new System.Drawing.Size(BSmartInfoTable.Size.Width, nTableMaxHeight * BSmartInfoTable.RowCount / 5);
                }
                // Adds rows back when more sensors are present than rows; for example, RowCount 3
                // with 4 sensors runs i = 2 and i = 3, returning to RowCount 5 and the full
                // height.
                for (int i = BSmartInfoTable.RowCount - 1; i < nNumSensors; i++)
                {
                    BSmartInfoTable.RowCount++;
                    // New rows copy the heading row's size type and height, so every row keeps the
                    // same size.
                    RowStyle rowStyle = new System.Windows.Forms.RowStyle(BSmartInfoTable.RowStyles[0].SizeType, BSmartInfoTable.RowStyles[0].Height);
                    BSmartInfoTable.RowStyles.Add(rowStyle);
                    BSmartInfoTable.Controls.Add(BSmartCode[i], 0, i + 1);
                    BSmartInfoTable.Controls.Add(CalDate[i], 1, i + 1);
                    BSmartInfoTable.Controls.Add(CalStatus[i], 2, i + 1);
                    BSmartInfoTable.Controls.Add(CalType[i], 3, i + 1);
                    BSmartInfoTable.Size = new System.Drawing.Size(BSmartInfoTable.Size.Width, nTableMaxHeight * BSmartInfoTable.RowCount / 5);
                }

                // Fills one table row per sensor.
                for (int i = 0; i < nNumSensors; i++)
                {
                    BSmartCode[i].Text = m_aSensorNames[i];
                    // Until enumeration is complete, the instrument's dates, statuses and codes
                    // are not used.
                    if (m_bEnumComplete)
                    {
                        // These sources have no calibration date, so a dash is shown in its place.
                        if (m_aCalSource[i] == PCA3BSmartData.CalSource.CS_UNCAL || m_aCalSource[i] == PCA3BSmartData.CalSource.CS_DEFAULT || m_aCalSource[i] == PCA3BSmartData.CalSource.NUM_CALSOURCES)
                        {
                            CalDate[i].Text = "-";
                        }
                        else
                        {
                            CalDate[i].Text = m_aCalDates[i].ToString();
                        }
                        CalStatus[i].Text = PCA3BSmartData.GetStatusString(m_aCalStatus[i]);
                        CalType[i].Text = PCA3BSmartData.GetSourceString(m_aCalSource[i]);
                        string sCode;
                        // Asks for the sensor's existing code for its current source, so the last
                        // column shows the code in force.
                        cInstrument.GetPCA3BSmartString(m_aSensorNums[i], m_aCalSource[i], out sCode);
                        PreviousBSmart[i].Text = sCode;
                    }
                    else
                    {
                        // Placeholders come from the enum's boundary values, so the texts still
                        // come from PCA3BSmartData.
                        CalDate[i].Text = PCA3BSmartData.GetStatusString(PCA3BSmartData.MeasCalStatus.COUNT);
                        CalStatus[i].Text = PCA3BSmartData.GetStatusString(PCA3BSmartData.MeasCalStatus.MCS_TBD);
                        CalType[i].Text = PCA3BSmartData.GetSourceString(PCA3BSmartData.CalSource.NUM_CALSOURCES);
                        PreviousBSmart[i].Text = "-";
                    }
                    // Names are added in sensor order, so SensorNames.SelectedIndex can index
                    // every m_a array directly.
                    SensorNames.Items.Add(m_aSensorNames[i]);
                }
                return true;
            }
            return false;
        }

        //--------------------------------------------------------------------------------------------
        private void panelPCA3BSmart_VisibleChanged(object sender, EventArgs e)
        {
        }

        //--------------------------------------------------------------------------------------------
        private void InitPCA3BSmartScreen()
        {
            // Clears the sensor choice and the code entry; with SelectedIndex at -1,
            // PCA3BSmartSet_Click refuses to send anything until a sensor is picked.
            SensorNames.Items.Clear();
            SensorNames.Text = "";
            SensorNames.SelectedIndex = -1;
            // Each A requires one alphanumeric character, so this mask takes ten characters in
            // five dashed pairs.
            PCA3BSmartCode.Mask = "AA-AA-AA-AA-AA";
            PCA3BSmartCode.Clear();
        }

        //--------------------------------------------------------------------------------------------
        private void PCA3BSmartSet_Click(object sender, EventArgs e)
        {
            // Without a selected sensor there is no sensor number to send the code to.
            if (SensorNames.SelectedIndex == -1)
            {
                MessageBox.Show(Properties.NameThisToolResources.BSmartSensorNotSelectedSelectString, Properties.NameThisToolResources.BSmartString);
                return;
            }

            int sensorPosition = SensorNames.SelectedIndex;
            int sensorEnum;
            PCA3BSmart.BSmartCalReturn_T calResult;
            // Dashes from the mask are removed; the instrument receives the bare characters only.
            string newBSmartCode = PCA3BSmartCode.Text.Replace("-", "");

            // The method's false return is reported as a communication error; on true, calResult
            // tells how the code was judged.
            if (cInstrument.SetPCA3BSmartString(m_aSensorNums[sensorPosition], newBSmartCode, false, out calResult, out sensorEnum))
            {
                switch (calResult)
                {
                    // A bad-gain code is reported and the table is not refreshed.
                    case PCA3BSmart.BSmartCalReturn_T.BCR_BAD_GAIN:
                        MessageBox.Show(Properties.NameThisToolResources.BadGainBSmartCodeContactString,
                            Properties.NameThisToolResources.BSmartString);
                        break;

                    // The table is reloaded so the new calibration shows at once; a failed reload
                    // is reported as a communication error even though the code was accepted.
                    case PCA3BSmart.BSmartCalReturn_T.BCR_GOOD:
                        if (GrabPCA3BSmartInfo())
                        {
                            MessageBox.Show(Properties.NameThisToolResources.BSmartCalibrationAcceptedString,
                                Properties.NameThisToolResources.BSmartString);
                        }
                        else
                        {
                            MessageBox.Show(Properties.NameThisToolResources.ErrorCommunicatingPCA3String,
                                Properties.NameThisToolResources.BSmartString);
                        }
                        break;

                    // The code was refused as malformed.
                    case PCA3BSmart.BSmartCalReturn_T.BCR_INVALID:
                        MessageBox.Show(Properties.NameThisToolResources.BSmartCodeInvalidWasItEnteredCorrectlyString,
                           Properties.NameThisToolResources.BSmartString);
                        break;

                    // Low-gain codes are still stored, so the table is refreshed as for a good
                    // code.
                    case PCA3BSmart.BSmartCalReturn_T.BCR_LOW:
                        if (GrabPCA3BSmartInfo())
                        {
                            MessageBox.Show(Properties.NameThisToolResources.LowGainBSmartCodeAcceptedAnywaysString,
                                Properties.NameThisToolResources.BSmartString);
                        }
                        else
                        {
                            MessageBox.Show(Properties.NameThisToolResources.ErrorCommunicatingPCA3String,
                                Properties.NameThisToolResources.BSmartString);
                        }
                        break;

                    // sensorEnum names the sensor the code actually belongs to; it is searched for
                    // among the installed sensors so the message can name it.
                    case PCA3BSmart.BSmartCalReturn_T.BCR_STRING_ENUM_MISMATCH:
                        int i = 0;
                        bool found = false;
                        // For example, installed sensor numbers 3 and 7 with a code belonging to 7
                        // end with i = 1, and the message names m_aSensorNames[1].
                        for (i = 0; i < m_aSensorNums.Length; i++)
                        {
                            if (m_aSensorNums[i] == sensorEnum)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found)
                        {
                            MessageBox.Show(Properties.NameThisToolResources.CalibrationUnsuccessfulKnownSensorString +
                                m_aSensorNames[i], Properties.NameThisToolResources.BSmartString);
                        }
                        else
                        {
                            MessageBox.Show(Properties.NameThisToolResources.CalibrationUnsuccessfulUnknownSensorString, Properties.NameThisToolResources.BSmartString);
                        }
                        break;

                    // Any result code not listed is treated as an unknown failure.
                    case PCA3BSmart.BSmartCalReturn_T.BCR_UNKNOWN:
                    default:
                        MessageBox.Show(Properties.NameThisToolResources.UnknownErrorCalibrationUnsuccessfulString, Properties.NameThisToolResources.BSmartString);
                        break;
                }
            }
            else
            {
                MessageBox.Show(Properties.NameThisToolResources.ErrorCommunicatingPCA3String, Properties.NameThisToolResources.BSmartString);
            }
        }

        //--------------------------------------------------------------------------------------------
        private void SensorNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 occurs when InitPCA3BSmartScreen empties the list; nothing is loaded in that
            // case.
            int sensorPosition = SensorNames.SelectedIndex;
            if (sensorPosition < 0)
            {
                return;
            }
            // The mask is switched before the text is set, so a 14-character code is not cut down
            // to the 10-character mask.
            if (m_a14DigitsRequired[sensorPosition])
            {
                PCA3BSmartCode.Mask = "AA-AA-AA-AA-AA-AA-AA";
            }
            else
            {
                PCA3BSmartCode.Mask = "AA-AA-AA-AA-AA";
            }
            string sCode;
            // Prefills the box with the selected sensor's current code, or clears it when that
            // code cannot be read.
            if (cInstrument.GetPCA3BSmartString(m_aSensorNums[sensorPosition], m_aCalSource[sensorPosition], out sCode))
            {
                PCA3BSmartCode.Text = sCode;
            }
            else
            {
                PCA3BSmartCode.Clear();
            }
        }

        //--------------------------------------------------------------------------------------------
        private void PCA3BSmartClear_Click(object sender, EventArgs e)
        {
            PCA3BSmartCode.Clear();
        }

        //--------------------------------------------------------------------------------------------
        private void loggedDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opening is refused while a retrieval runs, because the running worker reads
            // m_bSavedInPlay and would change mode mid-transfer.
            if (!bwSavedLogged.IsBusy)
            {
                m_bSavedInPlay = false;
                ShowAPanel(ref panelSavedLogged);
            }
        }

        //--------------------------------------------------------------------------------------------
        private void savedMeasurementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same guard as for logged data, here with saved-measurement mode.
            if (!bwSavedLogged.IsBusy)
            {
                m_bSavedInPlay = true;
                ShowAPanel(ref panelSavedLogged);
            }
        }

        //--------------------------------------------------------------------------------------------
        private void panelSavedLogged_VisibleChanged(object sender, EventArgs e)
        {
            if (panelSavedLogged.Visible)
            {
                // Refreshes the title and record count, then resets the buttons and the bar that a
                // previous run may have left changed.
                UpdateSavedLoggedText();

                buttonSavedLoggedRetrieve.Enabled = true;
                buttonSavedLoggedCancel.Enabled = true;

                // The bar starts empty on every visit.
                pbarSavedLogged.Value = 0;
            }
        }

        //--------------------------------------------------------------------------------------------
        private void UpdateSavedLoggedText()
        {
            uint numSavedLogged = 0;

            // The same panel serves both modes; only the texts and the flag passed to the
            // instrument change.
            labelSavedOrLoggedTag.Text = m_bSavedInPlay ? Properties.NameThisToolResources.SavedDataRetrievalString : Properties.NameThisToolResources.LoggedDataRetrievalString;
            cInstrument.GetSavedLoggedRecordCount(m_bSavedInPlay, out numSavedLogged);

            labelSaveLogCountTag.Text = Properties.NameThisToolResources.NumberOfRecordsInInstrumentString + "  " + numSavedLogged.ToString();
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSavedLoggedRetrieve_Click(object sender, EventArgs e)
        {
            // An empty path does nothing; no message is shown.
            if (textBoxSavedLoggedFile.Text.Length > 0)
            {
                bool bRun = false;
                bool bDirExists = false;
                // A bare file name has no directory part; for example, data.csv gives an empty
                // string, which is mapped to the current directory.
                string sPath = Path.GetDirectoryName(textBoxSavedLoggedFile.Text);
                if (sPath == "")
                {
                    sPath = @".\";
                }

                // A missing directory is created before writing rather than reported.
                if (Directory.Exists(sPath))
                {
                    bDirExists = true;
                }
                else if (Directory.CreateDirectory(sPath).Exists)
                {
                    bDirExists = true;
                }

                if (bDirExists)
                {
                    bRun = true;

                    // The overwrite question is asked here because the save dialog is set not to
                    // ask it and the path may also have been typed by hand.
                    if (File.Exists(textBoxSavedLoggedFile.Text))
                    {
                        System.Windows.Forms.DialogResult res = MessageBox.Show(
                            Properties.NameThisToolResources.FileAlreadyExistsWantToOverwriteString,
                            m_bSavedInPlay ? Properties.NameThisToolResources.SavedDataRetrievalString : Properties.NameThisToolResources.LoggedDataRetrievalString,
                            MessageBoxButtons.YesNo);

                        bRun = (res == System.Windows.Forms.DialogResult.Yes);
                    }

                    // Checked again after the dialog, so a second retrieval cannot start on the
                    // same worker.
                    if (!bwSavedLogged.IsBusy)
                    {
                        if (bRun)
                        {
                            buttonSavedLoggedRetrieve.Enabled = false;
                            // For this model class the transfer cannot be cancelled, so Cancel is
                            // disabled; buttonSavedLoggedCancel_Click also ignores it for the same
                            // class.
                            if (cInstrument.ModelClass == InstrumentTypeStatus.ModelClass.PCA2_8bit)
                            {
                                buttonSavedLoggedCancel.Enabled = false;
                            }
                            // The menu stays disabled until bwSavedLogged_RunWorkerCompleted
                            // re-enables it, so no other panel can use the instrument during the
                            // transfer.
                            EnableMenu(false);
                            // The path travels as the worker argument; DoWork reads it from
                            // e.Argument.
                            bwSavedLogged.RunWorkerAsync(textBoxSavedLoggedFile.Text);
                        }
                    }
                }
            }
        }

        //--------------------------------------------------------------------------------------------
        private void bwSavedLogged_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker is handed to the instrument so the download can report progress through
            // it.
            BackgroundWorker worker = sender as BackgroundWorker;
            Thread.CurrentThread.CurrentCulture = presentCultureInfo;
            Thread.CurrentThread.CurrentUICulture = presentCultureInfo;

            // Capability check first; when it fails the worker ends without writing a file and
            // without an error.
            if (cInstrument.GetSavedLoggedRecords())
            {
                TestRecord[] TestArray;
                // Downloads every record of the chosen kind before any file is written.
                cInstrument.GetSavedLoggedRecords(out TestArray, m_bSavedInPlay, ref worker);

                // With no records nothing is written and no file is created.
                if (TestArray.Length > 0)
                {
                    // Defaults to true, which is kept when the instrument cannot report its
                    // equation type.
                    bool instrumentEquationUnitsSelection = true;
                    bool bStartedFile = false;

                    if (cInstrument.GetEquationType())
                    {
                        cInstrument.GetEquationType(out instrumentEquationUnitsSelection);
                    }

                    // Cancellation is checked once, after the download; once writing has begun it
                    // runs to the end.
                    if (!worker.CancellationPending)
                    {
                        foreach (TestRecord record in TestArray)
                        {
                            // Null entries and records whose equation flag differs from the
                            // instrument's setting are skipped, so a file holds one kind of record
                            // only.
                            if (record != null && record.JalnolixEquations == instrumentEquationUnitsSelection)
                            {
                                // The header is written just before the first kept record, so no
                                // file is created when every record is skipped.
                                if (!bStartedFile)
                                {
                                    record.SaveHeader((string)e.Argument);
                                    bStartedFile = true;
                                }

                                record.Save((string)e.Argument);
                            }
                        }
                    }
                    else
                    {
                        // Marks the run as cancelled, so RunWorkerCompleted shows the cancelled
                        // message instead of treating the run as finished.
                        e.Cancel = true;
                    }
                }
            }
        }

        //--------------------------------------------------------------------------------------------
        private void bwSavedLogged_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Percentages from the instrument must stay within the bar's range, 0 to 100 by
            // default, or the assignment throws.
            pbarSavedLogged.Value = e.ProgressPercentage;
        }

        //--------------------------------------------------------------------------------------------
        private void bwSavedLogged_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only cancellation and errors are reported; a successful run ends silently with the
            // file written.
            if (e.Cancelled)
            {
                MessageBox.Show(Properties.NameThisToolResources.OperationWasCancelledString, Properties.NameThisToolResources.CancelledString, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (e.Error != null)
            {
                MessageBox.Show(Properties.NameThisToolResources.AnErrorOccurredString + " " + string.Format("{0}", e.Error.Message), Properties.NameThisToolResources.ErrorString, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Restores both buttons and the menu whatever the outcome, including cancellation.
            buttonSavedLoggedCancel.Enabled = true;
            buttonSavedLoggedRetrieve.Enabled = true;
            EnableMenu(true);

            pbarSavedLogged.Value = 0;
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSavedLoggedBrowse_Click(object sender, EventArgs e)
        {
            // The dialog only picks a name; the retrieve handler does the directory and overwrite
            // checks.
            System.Windows.Forms.SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.Title = m_bSavedInPlay ? Properties.NameThisToolResources.SaveSavedRecordsString : Properties.NameThisToolResources.SaveLoggedRecordsString;
            saveFileDialog.Filter = Properties.NameThisToolResources.CommaSeparatedValuesString + " (*.csv)|*.csv";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.CheckFileExists = false;
            saveFileDialog.CheckPathExists = false;
            // Overwrite is asked by buttonSavedLoggedRetrieve_Click instead, which also covers
            // typed paths.
            saveFileDialog.OverwritePrompt = false;

            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxSavedLoggedFile.Text = saveFileDialog.FileName;
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSavedLoggedCancel_Click(object sender, EventArgs e)
        {
            // For the 8-bit model class the click does nothing; otherwise it requests cancellation
            // and returns to the default panel while the worker finishes on its own.
            if (cInstrument.ModelClass != InstrumentTypeStatus.ModelClass.PCA2_8bit)
            {
                bwSavedLogged.CancelAsync();
                ShowAPanel(ref panelDefault);
            }
        }

        //--------------------------------------------------------------------------------------------
        private void testIDsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each opening starts again at the first test ID.
            m_nCurrentTestID = 0;

            ShowAPanel(ref panelTestIDs);
        }

        //--------------------------------------------------------------------------------------------
        private bool didTestIDChange()
        {
            // A difference in any of the three lines counts as an unsaved change.
            return (m_aTestIDOriginal[0] != textBoxTestID1.Text ||
                m_aTestIDOriginal[1] != textBoxTestID2.Text ||
                m_aTestIDOriginal[2] != textBoxTestID3.Text);
        }

        //--------------------------------------------------------------------------------------------
        private void displayCurrentTestID()
        {
            string[] aTestIDText;
            // Fills the boxes from the instrument for the current index and enables navigation
            // only where a neighbour exists.
            if (cInstrument.GetTestID(m_nCurrentTestID, out aTestIDText))
            {
                // The array from the instrument becomes the baseline for change detection.
                m_aTestIDOriginal = aTestIDText;
                textBoxTestID1.Text = aTestIDText[0];
                textBoxTestID2.Text = aTestIDText[1];
                textBoxTestID3.Text = aTestIDText[2];

                buttonPreviousTestID.Enabled = (m_nCurrentTestID > 0);
                // Next stays enabled while another index exists; with 10 IDs the last index
                // reachable is 9.
                buttonNextTestID.Enabled = (m_nCurrentTestID + 1 < m_nNumberOfTestIDs);
                // For example, index 2 of 10 shows the ID text followed by 3/10.
                labelTestIDListPosition.Text = Properties.NameThisToolResources.IDNumberString + (m_nCurrentTestID + 1).ToString() + @"/" + m_nNumberOfTestIDs.ToString();
            }
            else
            {
                textBoxTestID1.Text = "";
                textBoxTestID2.Text = "";
                textBoxTestID3.Text = "";
                // After a failed read the baseline is blank, so leaving prompts only if something
                // was typed.
                m_aTestIDOriginal = new string[3];
                m_aTestIDOriginal[0] = "";
                m_aTestIDOriginal[1] = "";
                m_aTestIDOriginal[2] = "";

                buttonPreviousTestID.Enabled = (m_nCurrentTestID > 0);
                buttonNextTestID.Enabled = (m_nCurrentTestID + 1 < m_nNumberOfTestIDs);
            }
        }

        //--------------------------------------------------------------------------------------------
        private void panelTestIDs_VisibleChanged(object sender, EventArgs e)
        {
            if (panelTestIDs.Visible)
            {
                byte maxTestIDs;
                byte storedTestIDs;
                uint testIDSetIdx;

                // Only the maximum count is used to bound navigation.
                cInstrument.GetTestIDLimits(out maxTestIDs, out storedTestIDs, out testIDSetIdx);
                // Navigation covers every slot the instrument can hold, not only those already
                // stored.
                m_nNumberOfTestIDs = maxTestIDs;

                displayCurrentTestID();
            }
        }

        //--------------------------------------------------------------------------------------------
        private void saveThisTestID()
        {
            // Writes the three boxes to the current index.
            string[] aNewTestIDData = new string[3];
            aNewTestIDData[0] = textBoxTestID1.Text;
            aNewTestIDData[1] = textBoxTestID2.Text;
            aNewTestIDData[2] = textBoxTestID3.Text;
            cInstrument.SetTestID(m_nCurrentTestID, aNewTestIDData);
            // The baseline is updated so the values just sent no longer count as unsaved.
            m_aTestIDOriginal = aNewTestIDData;
        }

        //--------------------------------------------------------------------------------------------
        private bool checkTestIDsForChangesAndSave()
        {
            // Yes saves then continues, No discards and continues, Cancel stays; only Cancel
            // returns false.
            if (didTestIDChange())
            {
                DialogResult result = MessageBox.Show(Properties.NameThisToolResources.TestIDHasUnsavedChangesSaveThemString, Properties.NameThisToolResources.TestIDString, MessageBoxButtons.YesNoCancel);
                // Three-way question; the caller moves on only when true is returned.
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                if (result == DialogResult.Yes)
                {
                    saveThisTestID();
                }
            }

            return true;
        }

        //--------------------------------------------------------------------------------------------
        private void buttonPreviousTestID_Click(object sender, EventArgs e)
        {
            // Bounds are checked again before asking about changes, so a disabled edge never
            // prompts.
            if ((m_nCurrentTestID > 0) && checkTestIDsForChangesAndSave())
            {
                m_nCurrentTestID--;
                displayCurrentTestID();
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonNextTestID_Click(object sender, EventArgs e)
        {
            if ((m_nCurrentTestID + 1 < m_nNumberOfTestIDs) && checkTestIDsForChangesAndSave())
            {
                m_nCurrentTestID++;
                displayCurrentTestID();
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSetTestID_Click(object sender, EventArgs e)
        {
            // Saves without leaving the panel or moving to another ID.
            saveThisTestID();
        }

        //--------------------------------------------------------------------------------------------
        private void buttonCloseTestID_Click(object sender, EventArgs e)
        {
            // Closes only if unsaved edits were saved or discarded.
            if (checkTestIDsForChangesAndSave())
            {
                ShowAPanel(ref panelDefault);
            }
        }

        //--------------------------------------------------------------------------------------------
        private void userCustomerIDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelCustomerID);
        }

        //--------------------------------------------------------------------------------------------
        private void panelCustomerID_VisibleChanged(object sender, EventArgs e)
        {
            // Fills the three customer-ID lines from the instrument; a failed read clears them.
            string[] aCustID;
            if (cInstrument.GetUsername(out aCustID))
            {
                textBoxCustID1.Text = aCustID[0];
                textBoxCustID2.Text = aCustID[1];
                textBoxCustID3.Text = aCustID[2];
            }
            else
            {
                textBoxCustID1.Text = "";
                textBoxCustID2.Text = "";
                textBoxCustID3.Text = "";
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSetCustomerID_Click(object sender, EventArgs e)
        {
            // Sends all three lines as a unit and returns to the default panel without checking
            // the result.
            string[] aCustID = new string[3];
            aCustID[0] = textBoxCustID1.Text;
            aCustID[1] = textBoxCustID2.Text;
            aCustID[2] = textBoxCustID3.Text;
            cInstrument.SetUsername(aCustID);

            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private void buttonCancelCustomerID_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelDefault);
        }


        //--------------------------------------------------------------------------------------------
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts true; only the fallback branch reads the real value from the instrument.
            bool equationType = true;
            string[] zoomIndexList, langIndexList, fuelIndexList, runHoldForm, pressureIndexList,
                calRemPeriodIndexList, tempIndexList, pollutionIndexList, postPurgePeriodIndexList, inactivityTimeoutIndexList;

            // When the instrument supplies its own setting lists, they are used directly;
            // otherwise built-in lists are chosen by equation type and model, then trimmed to the
            // instrument's counts.
            if (cInstrument.SettingListSupported())
            {
                cInstrument.SettingList(SettingCount.Enum.Zoom, out zoomIndexList);

                uint totalFuelsAvailable = 0;

                // For PCA3 the fuel list is built from names queried one by one instead of the
                // instrument's list.
                if (cInstrument.eModelClass == InstrumentTypeStatus.ModelClass.PCA3 &&
                    cInstrument.GetSettingIndexCount(SettingCount.Enum.Fuel, ref totalFuelsAvailable) &&
                    cInstrument.GetFuelName())
                {
                    fuelIndexList = new string[totalFuelsAvailable];
                    m_aFuelEnum = new int[totalFuelsAvailable];

                    // queryCount keeps rising until enough non-empty names are found; for example,
                    // count 3 with names Gas, empty, Oil, Coal gives the list Gas, Oil, Coal and
                    // the map 0, 2, 3.
                    for (int fuelCounter = 0, queryCount = 0; fuelCounter < totalFuelsAvailable; queryCount++)
                    {
                        string fuelName = "";
                        cInstrument.GetFuelName((byte)queryCount, ref fuelName);
                        if (fuelName.Length > 1)
                        {
                            fuelIndexList[fuelCounter] = fuelName;
                            m_aFuelEnum[fuelCounter] = queryCount;
                            fuelCounter++;
                        }
                    }
                }
                else
                {
                    // Here list positions equal instrument indices, so the map is the identity.
                    cInstrument.SettingList(SettingCount.Enum.Fuel, out fuelIndexList);

                    m_aFuelEnum = new int[fuelIndexList.Length];
                    for (int tempCounter = 0; tempCounter < m_aFuelEnum.Length; tempCounter++)
                    {
                        m_aFuelEnum[tempCounter] = tempCounter;
                    }
                }
                cInstrument.SettingList(SettingCount.Enum.Language, out langIndexList);
                cInstrument.SettingList(SettingCount.Enum.RunHoldFormat, out runHoldForm);
                cInstrument.SettingList(SettingCount.Enum.PressureUnits, out pressureIndexList);
                cInstrument.SettingList(SettingCount.Enum.CalRemPeriod, out calRemPeriodIndexList);
                cInstrument.SettingList(SettingCount.Enum.TempUnits, out tempIndexList);
                cInstrument.SettingList(SettingCount.Enum.PollUnits, out pollutionIndexList);
                // Slot count comes from the instrument in this branch.
                cInstrument.GetSettingIndexCount(SettingCount.Enum.RunHoldSlots, ref nRunHoldSlots);
                cInstrument.SettingList(SettingCount.Enum.PostPurgePeriod, out postPurgePeriodIndexList);
                cInstrument.SettingList(SettingCount.Enum.InactivityPeriod, out inactivityTimeoutIndexList);
            }
            else
            {
                // Decides which set of built-in lists below is used.
                cInstrument.GetEquationType(out equationType);

                calRemPeriodIndexList = new string[] { Properties.NameThisToolResources.NeverString,
                    Properties.NameThisToolResources.SixMonthsString,
                    Properties.NameThisToolResources.EightMonthsString,
                    Properties.NameThisToolResources.TenMonthsString,
                    Properties.NameThisToolResources.TwelveMonthsString,
                    Properties.NameThisToolResources.FifteenMonthsString };

                // Fixed unit lists whose order must match the instrument's enum numbering, because
                // SaveInstrumentSettings sends combo positions as enum values.
                tempIndexList = new string[] { "°C", "°F" };
                pollutionIndexList = new string[] { "ppm", "lb/Mbtu", "mg/m³", "g/GJ" };
                // Without an instrument count, the default of 16 slots is used.
                nRunHoldSlots = DEFAULT_RUN_HOLD_SLOTS_INS;
                zoomIndexList = new string[]{Properties.NameThisToolResources.StandardString,
                    Properties.NameThisToolResources.TwoTimesString,
                    Properties.NameThisToolResources.ThreeTimesString};

                inactivityTimeoutIndexList = new string[]{"Never",
                    "30 minutes",
                    "60 minutes"};

                postPurgePeriodIndexList = new string[]{"None",
                    "5 seconds",
                    "1 minute",
                    "5 minutes",
                    "10 minutes"};

                // True selects 11 fuels, 10 run-hold items and 3 languages; false selects 8 fuels,
                // 17 items and 8 languages. Order matters, as positions are sent as indices.
                if (equationType)
                {
                    fuelIndexList = new string[]
                    {   Properties.NameThisToolResources.NaturalGasString,
                        Properties.NameThisToolResources.OilNumber2String,
                        Properties.NameThisToolResources.OilNumber4String,
                        Properties.NameThisToolResources.OilNumber6String,
                        Properties.NameThisToolResources.PropaneString,
                        Properties.NameThisToolResources.CoalString,
                        Properties.NameThisToolResources.WoodString,
                        Properties.NameThisToolResources.KeroseneString,
                        Properties.NameThisToolResources.BagasseString,
                        Properties.NameThisToolResources.DigesterGasString,
                        Properties.NameThisToolResources.B5String,
                    };

                    runHoldForm = new string[]
                    {   Properties.NameThisToolResources.NoneString,
                        Properties.NameThisToolResources.O2String,
                        Properties.NameThisToolResources.COString,
                        Properties.NameThisToolResources.CO2String,
                        Properties.NameThisToolResources.TStackString,
                        Properties.NameThisToolResources.TAirString,
                        Properties.NameThisToolResources.COO2String,
                        Properties.NameThisToolResources.PressureString,
                        Properties.NameThisToolResources.EfficiencyString,
                        Properties.NameThisToolResources.ExcessAirString,
                    };
                    langIndexList = new string[]
                    {   Properties.NameThisToolResources.EnglishString,
                        Properties.NameThisToolResources.FrenchString,
                        Properties.NameThisToolResources.SpanishString,
                    };
                }
                else
                {
                    // Fuel set for the other equation type; the positions differ from the list
                    // above, so the same index means a different fuel.
                    fuelIndexList = new string[]
                    {   Properties.NameThisToolResources.NaturalGasString,
                        Properties.NameThisToolResources.KOKSString,
                        Properties.NameThisToolResources.LEGString,
                        Properties.NameThisToolResources.PropaneString,
                        Properties.NameThisToolResources.OilNumber2String,
                        Properties.NameThisToolResources.OilNumber6String,
                        Properties.NameThisToolResources.CoalString,
                        Properties.NameThisToolResources.BiofuelString,
                    };

                    runHoldForm = new string[]
                    {   Properties.NameThisToolResources.NoneString,
                        Properties.NameThisToolResources.O2String,
                        Properties.NameThisToolResources.COString,
                        Properties.NameThisToolResources.CO2String,
                        Properties.NameThisToolResources.TStackString,
                        Properties.NameThisToolResources.TAirString,
                        Properties.NameThisToolResources.COO2String,
                        Properties.NameThisToolResources.PressureString,
                        Properties.NameThisToolResources.LambdaString,
                        Properties.NameThisToolResources.COSlashO2String,
                        Properties.NameThisToolResources.QAString,
                        Properties.NameThisToolResources.ETAString,
                        Properties.NameThisToolResources.AverageSmokeString,
                        Properties.NameThisToolResources.OilDerivativeString,
                        Properties.NameThisToolResources.BoilerTempString,
                        Properties.NameThisToolResources.CO2MaxString,
                        Properties.NameThisToolResources.EfficiencyString,
                    };
                    langIndexList = new string[]
                    {   Properties.NameThisToolResources.EnglishString,
                        Properties.NameThisToolResources.FrenchString,
                        Properties.NameThisToolResources.SpanishString,
                        Properties.NameThisToolResources.GermanString,
                        Properties.NameThisToolResources.ItalianString,
                        Properties.NameThisToolResources.DanishString,
                        Properties.NameThisToolResources.PolishString,
                        Properties.NameThisToolResources.DutchString,
                    };
                }

                // When the instrument can report counts and fuel names, the built-in fuel list is
                // replaced by its names, and the language and zoom lists are trimmed.
                if (cInstrument.GetSettingIndexCount() &&
                    cInstrument.GetFuelName())
                {
                    uint numFuels = 0;
                    if (cInstrument.GetSettingIndexCount(SettingCount.Enum.Fuel, ref numFuels))
                    {
                        fuelIndexList = new string[numFuels];
                        m_aFuelEnum = new int[numFuels];

                        int listCount = 0;
                        // Unlike the PCA3 loop, this one queries exactly numFuels indices and
                        // keeps the non-empty names; for example, numFuels 4 with Gas, empty, Oil,
                        // LPG gives listCount 3 and the map 0, 2, 3.
                        for (int selectedCount = 0; selectedCount < numFuels; selectedCount++)
                        {
                            string fuelName = "";
                            cInstrument.GetFuelName((byte)selectedCount, ref fuelName);
                            if (fuelName.Length > 1)
                            {
                                fuelIndexList[listCount] = fuelName;
                                m_aFuelEnum[listCount] = selectedCount;
                                listCount++;
                            }
                        }

                        // Arrays are cut to listCount so no null entries reach Items.AddRange,
                        // which refuses null items.
                        int[] tmpArray = new int[listCount];
                        string[] tmpFuel = new string[listCount];

                        for (int k = 0; k < listCount; k++)
                        {
                            tmpFuel[k] = fuelIndexList[k];
                            tmpArray[k] = m_aFuelEnum[k];
                        }
                        fuelIndexList = tmpFuel;
                        m_aFuelEnum = tmpArray;
                    }
                    // numFuels is reused for the language count; the list is only shortened, never
                    // lengthened.
                    if (cInstrument.GetSettingIndexCount(SettingCount.Enum.Language, ref numFuels))
                    {
                        if (numFuels < langIndexList.Length)
                        {
                            Array.Resize(ref langIndexList, (int)numFuels);
                        }
                    }
                    if (cInstrument.GetSettingIndexCount(SettingCount.Enum.Zoom, ref numFuels))
                    {
                        if (numFuels < zoomIndexList.Length)
                        {
                            Array.Resize(ref zoomIndexList, (int)numFuels);
                        }
                    }
                }

                // Pressure units depend on the model: four for PCA2 and PCA3, five for
                // MidanoInsight.
                if (cInstrument.eModelClass == InstrumentTypeStatus.ModelClass.PCA2 ||
                    cInstrument.eModelClass == InstrumentTypeStatus.ModelClass.PCA3)
                {
                    pressureIndexList = new string[]
                    {   Properties.NameThisToolResources.InchesWaterString,
                        Properties.NameThisToolResources.MilliBarString,
                        Properties.NameThisToolResources.PascalsString,
                        Properties.NameThisToolResources.HectoPascalsString,
                    };
                }
                else if (cInstrument.eModelClass == InstrumentTypeStatus.ModelClass.MidanoInsight)
                {
                    pressureIndexList = new string[]
                    {   Properties.NameThisToolResources.InchesWaterString,
                        Properties.NameThisToolResources.MilliBarString,
                        Properties.NameThisToolResources.PascalsString,
                        Properties.NameThisToolResources.HectoPascalsString,
                        Properties.NameThisToolResources.MillimeterH2OString,
                    };
                }
                else
                {
                    // Any other model class in this branch raises an exception out of the click
                    // handler, and the settings panel does not open.
                    throw new Exception("Pressure units for this instrument not designated.  Please fix this, Mr. Engineer.");
                }
            }

            // Every combo is refilled on each opening, which also clears any earlier selection.
            comboBoxSettingsZoom.Items.Clear();
            comboBoxSettingsZoom.Items.AddRange(zoomIndexList);

            comboBoxSettingsLanguage.Items.Clear();
            comboBoxSettingsLanguage.Items.AddRange(langIndexList);

            comboBoxFuelSetting.Items.Clear();
            comboBoxFuelSetting.Items.AddRange(fuelIndexList);

            comboBoxSettingsRunHoldFormatItem.Items.Clear();
            comboBoxSettingsRunHoldFormatItem.Items.AddRange(runHoldForm);

            comboBoxSettingsPressUnits.Items.Clear();
            comboBoxSettingsPressUnits.Items.AddRange(pressureIndexList);

            comboBoxCalRemPeriod.Items.Clear();
            comboBoxCalRemPeriod.Items.AddRange(calRemPeriodIndexList);

            comboBoxSettingsTempUnits.Items.Clear();
            comboBoxSettingsTempUnits.Items.AddRange(tempIndexList);

            comboBoxSettingsPollutionUnits.Items.Clear();
            comboBoxSettingsPollutionUnits.Items.AddRange(pollutionIndexList);

            comboBoxSettingsInactivityTimeout.Items.Clear();
            comboBoxSettingsInactivityTimeout.Items.AddRange(inactivityTimeoutIndexList);

            comboBoxSettingsPostPurgePeriod.Items.Clear();
            comboBoxSettingsPostPurgePeriod.Items.AddRange(postPurgePeriodIndexList);

            // A fresh zero-filled array for the slot count; LoadInstrumentSettings fills it from
            // the instrument.
            m_aRunHoldFormatItems = new int[nRunHoldSlots];
            comboBoxSettingsRunHoldFormatSlot.Items.Clear();

            // Slot entries are labelled from 1, while their indices start at 0.
            for (uint i = 0; i < nRunHoldSlots; i++)
            {
                comboBoxSettingsRunHoldFormatSlot.Items.Add((i + 1).ToString());
            }

            // Loaded after the lists are filled, so each SelectedIndex lands on an existing entry.
            LoadInstrumentSettings();

            // On PCA2 the date-format box moves into the space left by a hidden group, or to a
            // fixed point when both groups are visible.
            if (cInstrument.ModelClass == InstrumentTypeStatus.ModelClass.PCA2 && checkBoxSettingsDateFormat.Enabled)
            {
                Point newCheckBoxLocation = new Point(406, 173);
                if (!groupBoxSettingsO2Reference.Visible)
                {
                    // Offset adds the label's position inside the group to the group's position;
                    // for example, group (300,150) and label (10,20) give (310,170), where the
                    // label would appear.
                    newCheckBoxLocation = groupBoxSettingsO2Reference.Location;
                    newCheckBoxLocation.Offset(labelSettingsO2RefCOTag.Location);
                }
                else if (!groupBoxSettingsRunHoldFormat.Visible)
                {
                    newCheckBoxLocation = groupBoxSettingsRunHoldFormat.Location;
                    newCheckBoxLocation.Offset(labelSettingsRunHoldFormatSlotTag.Location);
                }

                checkBoxSettingsDateFormat.Location = newCheckBoxLocation;
            }

            // Shown last, so the panel appears already filled.
            ShowAPanel(ref panelInstrumentSettings);
        }

        //--------------------------------------------------------------------------------------------
        private void LoadInstrumentSettings()
        {
            // Every setting follows one pattern: on a successful read the combo index is set to
            // the enum value and shown; on failure it is cleared and hidden with its tag. The
            // value must be below the list's item count.
            TemperatureUnits.Enum temperatureUnits = TemperatureUnits.Enum.Count;
            if (cInstrument.GetTemperatureUnits(ref temperatureUnits))
            {
                comboBoxSettingsTempUnits.SelectedIndex = (int)temperatureUnits;
                comboBoxSettingsTempUnits.Enabled = true;
                comboBoxSettingsTempUnits.Visible = true;
                labelSettingsTempUnitsTag.Visible = true;
            }
            else
            {
                comboBoxSettingsTempUnits.SelectedIndex = -1;
                comboBoxSettingsTempUnits.Enabled = false;
                comboBoxSettingsTempUnits.Visible = false;
                labelSettingsTempUnitsTag.Visible = false;
            }

            PressureUnits.Enum pressureUnits = PressureUnits.Enum.Count;
            if (cInstrument.GetPressureUnits(ref pressureUnits))
            {
                comboBoxSettingsPressUnits.SelectedIndex = (int)pressureUnits;
                comboBoxSettingsPressUnits.Enabled = true;
                comboBoxSettingsPressUnits.Visible = true;
                labelSettingsPressUnitsTag.Visible = true;
            }
            else
            {
                comboBoxSettingsPressUnits.SelectedIndex = -1;
                comboBoxSettingsPressUnits.Enabled = false;
                comboBoxSettingsPressUnits.Visible = false;
                labelSettingsPressUnitsTag.Visible = false;
            }

            PollutionUnits.Enum pollutionUnits = PollutionUnits.Enum.Count;
            if (cInstrument.GetPollutionUnits(ref pollutionUnits))
            {
                // Goes through byte before int, matching the byte cast used when the value is
                // saved.
                comboBoxSettingsPollutionUnits.SelectedIndex = (int)((byte)pollutionUnits);
                comboBoxSettingsPollutionUnits.Enabled = true;
                comboBoxSettingsPollutionUnits.Visible = true;
                labelSettingsPollutionUnitsTag.Visible = true;
            }
            else
            {
                comboBoxSettingsPollutionUnits.SelectedIndex = -1;
                comboBoxSettingsPollutionUnits.Enabled = false;
                comboBoxSettingsPollutionUnits.Visible = false;
                labelSettingsPollutionUnitsTag.Visible = false;
            }

            // Searches the map for the instrument's fuel index; for example, map 0, 2, 3 and index
            // 2 select position 1.
            byte currFuelIndex = 0xFF;
            if (cInstrument.GetFuelIndex(ref currFuelIndex))
            {
                int tempCounter;
                for (tempCounter = 0; tempCounter < m_aFuelEnum.Length; tempCounter++)
                {
                    if (currFuelIndex == m_aFuelEnum[tempCounter])
                    {
                        break;
                    }
                }
                // An index missing from the map selects the last entry; with an empty map this
                // gives -1, which means no selection.
                if (tempCounter == m_aFuelEnum.Length)
                {
                    tempCounter = m_aFuelEnum.Length - 1;
                }
                comboBoxFuelSetting.SelectedIndex = tempCounter;
                comboBoxFuelSetting.Enabled = true;
                comboBoxFuelSetting.Visible = true;
                labelSettingsFuelTag.Visible = true;
            }
            else
            {
                comboBoxFuelSetting.SelectedIndex = -1;
                comboBoxFuelSetting.Enabled = false;
                comboBoxFuelSetting.Visible = false;
                labelSettingsFuelTag.Visible = false;
            }

            Zoom.Enum zoomUnits = Zoom.Enum.Count;
            if (cInstrument.GetZoom(ref zoomUnits))
            {
                comboBoxSettingsZoom.SelectedIndex = (int)zoomUnits;
                comboBoxSettingsZoom.Enabled = true;
                comboBoxSettingsZoom.Visible = true;
                labelSettingsZoomTag.Visible = true;
            }
            else
            {
                comboBoxSettingsZoom.SelectedIndex = -1;
                comboBoxSettingsZoom.Enabled = false;
                comboBoxSettingsZoom.Visible = false;
                labelSettingsZoomTag.Visible = false;
            }

            Language.Enum currentLanguage = Language.Enum.Count;
            if (cInstrument.GetLanguage(ref currentLanguage))
            {
                comboBoxSettingsLanguage.SelectedIndex = (int)currentLanguage;
                comboBoxSettingsLanguage.Enabled = true;
                comboBoxSettingsLanguage.Visible = true;
                labelSettingsLanguageTag.Visible = true;
            }
            else
            {
                comboBoxSettingsLanguage.SelectedIndex = -1;
                comboBoxSettingsLanguage.Enabled = false;
                comboBoxSettingsLanguage.Visible = false;
                labelSettingsLanguageTag.Visible = false;
            }

            CalibrationReminderPeriod.Enum calRemPeriodEnum = CalibrationReminderPeriod.Enum.Count;
            if (cInstrument.GetCalibrationReminderPeriod(ref calRemPeriodEnum))
            {
                comboBoxCalRemPeriod.SelectedIndex = (int)calRemPeriodEnum;
                comboBoxCalRemPeriod.Enabled = true;
                comboBoxCalRemPeriod.Visible = true;
                labelSettingsCalRemPeriodTag.Visible = true;
            }
            else
            {
                comboBoxCalRemPeriod.SelectedIndex = -1;
                comboBoxCalRemPeriod.Enabled = false;
                comboBoxCalRemPeriod.Visible = false;
                labelSettingsCalRemPeriodTag.Visible = false;
            }

            InactivityTimeoutPeriod.Enum inactivityTimeoutEnum = InactivityTimeoutPeriod.Enum.Count;
            if (cInstrument.GetInactivityTimeoutPeriod(ref inactivityTimeoutEnum))
            {
                comboBoxSettingsInactivityTimeout.SelectedIndex = (int)inactivityTimeoutEnum;
                comboBoxSettingsInactivityTimeout.Enabled = true;
                comboBoxSettingsInactivityTimeout.Visible = true;
                labelSettingsInactivityTimeoutTag.Visible = true;
            }
            else
            {
                comboBoxSettingsInactivityTimeout.SelectedIndex = -1;
                comboBoxSettingsInactivityTimeout.Enabled = false;
                comboBoxSettingsInactivityTimeout.Visible = false;
                labelSettingsInactivityTimeoutTag.Visible = false;
            }

            PostPurgePeriod.Enum postPurgePeriodEnum = PostPurgePeriod.Enum.Count;
            if (cInstrument.GetPostPurgePeriod(ref postPurgePeriodEnum))
            {
                comboBoxSettingsPostPurgePeriod.SelectedIndex = (int)postPurgePeriodEnum;
                comboBoxSettingsPostPurgePeriod.Enabled = true;
                comboBoxSettingsPostPurgePeriod.Visible = true;
                labelSettingsPostPurgePeriodTag.Visible = true;
            }
            else
            {
                comboBoxSettingsPostPurgePeriod.SelectedIndex = -1;
                comboBoxSettingsPostPurgePeriod.Enabled = false;
                comboBoxSettingsPostPurgePeriod.Visible = false;
                labelSettingsPostPurgePeriodTag.Visible = false;
            }

            // 0xFF is only a starting value; it is never shown, because failed reads hide the
            // control.
            byte currCOO2Ref = 0xFF;
            byte currNOxRef = 0xFF;
            byte currSO2Ref = 0xFF;
            // The group box is shown when at least one of the three pollutant references is
            // supported.
            bool areSettingsVisible = false;

            if (cInstrument.GetO2Reference(O2Reference.Pollutant.CO, ref currCOO2Ref))
            {
                // Values above the control's Maximum of 15 would throw here, so the instrument is
                // expected to report 0 to 15.
                numericUpDownSettingsO2RefCO.Value = currCOO2Ref;
                numericUpDownSettingsO2RefCO.Enabled = true;
                numericUpDownSettingsO2RefCO.Visible = true;
                labelSettingsO2RefCOTag.Visible = true;
                areSettingsVisible = true;
            }
            else
            {
                // Unsupported references fall back to Minimum, which is what
                // SaveInstrumentSettings then sends for them.
                numericUpDownSettingsO2RefCO.Value = numericUpDownSettingsO2RefCO.Minimum;
                numericUpDownSettingsO2RefCO.Enabled = false;
                numericUpDownSettingsO2RefCO.Visible = false;
                labelSettingsO2RefCOTag.Visible = false;
            }

            if (cInstrument.GetO2Reference(O2Reference.Pollutant.NOx, ref currNOxRef))
            {
                numericUpDownSettingsO2RefNOx.Value = currNOxRef;
                numericUpDownSettingsO2RefNOx.Enabled = true;
                numericUpDownSettingsO2RefNOx.Visible = true;
                labelSettingsO2RefNOxTag.Visible = true;
                areSettingsVisible = true;
            }
            else
            {
                numericUpDownSettingsO2RefNOx.Value = numericUpDownSettingsO2RefNOx.Minimum;
                numericUpDownSettingsO2RefNOx.Enabled = false;
                numericUpDownSettingsO2RefNOx.Visible = false;
                labelSettingsO2RefNOxTag.Visible = false;
            }

            if (cInstrument.GetO2Reference(O2Reference.Pollutant.SO2, ref currSO2Ref))
            {
                numericUpDownSettingsO2RefSO2.Value = currSO2Ref;
                numericUpDownSettingsO2RefSO2.Enabled = true;
                numericUpDownSettingsO2RefSO2.Visible = true;
                labelSettingsO2RefSO2Tag.Visible = true;
                areSettingsVisible = true;
            }
            else
            {
                numericUpDownSettingsO2RefSO2.Value = numericUpDownSettingsO2RefSO2.Minimum;
                numericUpDownSettingsO2RefSO2.Enabled = false;
                numericUpDownSettingsO2RefSO2.Visible = false;
                labelSettingsO2RefSO2Tag.Visible = false;
            }

            // The group box is hidden only when all three controls are hidden.
            if (areSettingsVisible)
            {
                groupBoxSettingsO2Reference.Visible = true;
            }
            else
            {
                groupBoxSettingsO2Reference.Visible = false;
            }

            // Check boxes follow the same pattern: on a failed read they are unchecked, disabled
            // and hidden.
            bool printPressure = false;
            if (cInstrument.GetPrintPressure(ref printPressure))
            {
                checkBoxSettingsPrintPressure.Checked = printPressure;
                checkBoxSettingsPrintPressure.Enabled = true;
                checkBoxSettingsPrintPressure.Visible = true;
            }
            else
            {
                checkBoxSettingsPrintPressure.Checked = false;
                checkBoxSettingsPrintPressure.Enabled = false;
                checkBoxSettingsPrintPressure.Visible = false;
            }

            bool buttonSound = false;
            if (cInstrument.GetButtonSound(ref buttonSound))
            {
                checkBoxSettingsButtonSound.Checked = buttonSound;
                checkBoxSettingsButtonSound.Enabled = true;
                checkBoxSettingsButtonSound.Visible = true;
            }
            else
            {
                checkBoxSettingsButtonSound.Checked = false;
                checkBoxSettingsButtonSound.Enabled = false;
                checkBoxSettingsButtonSound.Visible = false;
            }

            // When checked, this box shows the instrument's exclusive NOx method as on.
            bool exclusiveNOxMethod = false;
            if (cInstrument.GetNOxMethod(ref exclusiveNOxMethod))
            {
                checkBoxSettingsNOxMethod.Checked = exclusiveNOxMethod;
                checkBoxSettingsNOxMethod.Enabled = true;
                checkBoxSettingsNOxMethod.Visible = true;
            }
            else
            {
                checkBoxSettingsNOxMethod.Checked = false;
                checkBoxSettingsNOxMethod.Enabled = false;
                checkBoxSettingsNOxMethod.Visible = false;
            }

            // Checked means the instrument uses day-month-year dates.
            bool ddmmyy = false;
            if (cInstrument.GetDateFormat(ref ddmmyy))
            {
                checkBoxSettingsDateFormat.Checked = ddmmyy;
                checkBoxSettingsDateFormat.Enabled = true;
                checkBoxSettingsDateFormat.Visible = true;
            }
            else
            {
                checkBoxSettingsDateFormat.Checked = false;
                checkBoxSettingsDateFormat.Enabled = false;
                checkBoxSettingsDateFormat.Visible = false;
            }

            // Reads every slot's item; a slot that cannot be read keeps 0 from the freshly created
            // array.
            if (cInstrument.GetRunHoldFormat())
            {
                byte instrumentRunHoldValue = 0xFF;
                for (byte i = 0; i < nRunHoldSlots; i++)
                {
                    // Slot indices are sent as bytes, starting at 0.
                    if (cInstrument.GetRunHoldFormat(i, ref instrumentRunHoldValue))
                    {
                        m_aRunHoldFormatItems[i] = instrumentRunHoldValue;
                    }
                }

                comboBoxSettingsRunHoldFormatItem.Enabled = true;
                comboBoxSettingsRunHoldFormatSlot.Enabled = true;
                groupBoxSettingsRunHoldFormat.Visible = true;
                // Selecting slot 0 raises the slot handler, which already shows its item; the next
                // line sets the same value again, so it holds even if that handler did not run.
                comboBoxSettingsRunHoldFormatSlot.SelectedIndex = 0;
                comboBoxSettingsRunHoldFormatItem.SelectedIndex = m_aRunHoldFormatItems[comboBoxSettingsRunHoldFormatSlot.SelectedIndex];
            }
            else
            {
                comboBoxSettingsRunHoldFormatItem.Enabled = false;
                comboBoxSettingsRunHoldFormatSlot.Enabled = false;
                groupBoxSettingsRunHoldFormat.Visible = false;
                comboBoxSettingsRunHoldFormatSlot.SelectedIndex = -1;
                comboBoxSettingsRunHoldFormatItem.SelectedIndex = -1;
            }
        }

        //--------------------------------------------------------------------------------------------
        private void SaveInstrumentSettings()
        {
            // Sends every setting in one pass, whether or not its control is visible; hidden
            // combos send -1 cast to their enum, and what happens then depends on Instrument's
            // setters.
            cInstrument.SetTemperatureUnits((TemperatureUnits.Enum)comboBoxSettingsTempUnits.SelectedIndex);
            cInstrument.SetPressureUnits((PressureUnits.Enum)comboBoxSettingsPressUnits.SelectedIndex);
            cInstrument.SetPollutionUnits((PollutionUnits.Enum)((byte)(comboBoxSettingsPollutionUnits.SelectedIndex)));
            // The fuel index goes through the enum map, so the instrument receives its own index
            // and not the combo position. With no fuel chosen, none is sent.
            if (cInstrument.SetFuelIndex() && comboBoxFuelSetting.SelectedIndex != -1)
            {
                cInstrument.SetFuelIndex((byte)m_aFuelEnum[comboBoxFuelSetting.SelectedIndex]);
            }
            // Positions are cast straight to enum values, so list order must follow the
            // instrument's numbering.
            cInstrument.SetZoom((Zoom.Enum)comboBoxSettingsZoom.SelectedIndex);
            cInstrument.SetLanguage((Language.Enum)comboBoxSettingsLanguage.SelectedIndex);
            cInstrument.SetCalibrationReminderPeriod((CalibrationReminderPeriod.Enum)comboBoxCalRemPeriod.SelectedIndex);
            cInstrument.SetInactivityTimeoutPeriod((InactivityTimeoutPeriod.Enum)comboBoxSettingsInactivityTimeout.SelectedIndex);
            cInstrument.SetPostPurgePeriod((PostPurgePeriod.Enum)comboBoxSettingsPostPurgePeriod.SelectedIndex);
            // Decimal values are cast to byte; the controls already keep them within 0 to 15.
            cInstrument.SetO2Reference(O2Reference.Pollutant.CO, (byte)numericUpDownSettingsO2RefCO.Value);
            cInstrument.SetO2Reference(O2Reference.Pollutant.NOx, (byte)numericUpDownSettingsO2RefNOx.Value);
            cInstrument.SetO2Reference(O2Reference.Pollutant.SO2, (byte)numericUpDownSettingsO2RefSO2.Value);
            cInstrument.SetPrintPressure(checkBoxSettingsPrintPressure.Checked);
            cInstrument.SetButtonSound(checkBoxSettingsButtonSound.Checked);
            cInstrument.SetNOxMethod(checkBoxSettingsNOxMethod.Checked);
            cInstrument.SetDateFormat(checkBoxSettingsDateFormat.Checked);
            // Sends every slot, including ones that were not edited.
            for (byte i = 0; i < nRunHoldSlots; i++)
            {
                cInstrument.SetRunHoldFormat(i, (byte)m_aRunHoldFormatItems[i]);
            }
        }

        //--------------------------------------------------------------------------------------------
        private void comboBoxSettingsRunHoldFormatSlot_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the slot shows the item stored for it.
            int index = comboBoxSettingsRunHoldFormatSlot.SelectedIndex;
            if (index >= 0 && index < m_aRunHoldFormatItems.Length)
            {
                comboBoxSettingsRunHoldFormatItem.SelectedIndex = m_aRunHoldFormatItems[comboBoxSettingsRunHoldFormatSlot.SelectedIndex];
            }
        }

        //--------------------------------------------------------------------------------------------
        private void comboBoxSettingsRunHoldFormatItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the item stores it for the current slot; the range check skips the -1 a
            // cleared slot combo has.
            int index = comboBoxSettingsRunHoldFormatSlot.SelectedIndex;
            if (index >= 0 && index < m_aRunHoldFormatItems.Length)
            {
                m_aRunHoldFormatItems[comboBoxSettingsRunHoldFormatSlot.SelectedIndex] = comboBoxSettingsRunHoldFormatItem.SelectedIndex;
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSettingsReload_Click(object sender, EventArgs e)
        {
            // Reloads from the instrument and discards unsent edits, the run-hold slots included.
            LoadInstrumentSettings();
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSettingsCancel_Click(object sender, EventArgs e)
        {
            // Leaves without sending anything; edits are lost.
            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSettingsApply_Click(object sender, EventArgs e)
        {
            // Sends the settings and stays on the panel, so further changes can be made.
            SaveInstrumentSettings();
        }

        //--------------------------------------------------------------------------------------------
        private void customerLogoSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the logo now in the instrument for the Current preview.
            if (cInstrument.GetPrintLogo(out m_CurrentLogo))
            {
                // The preview gets a clone, so the box owns an image separate from m_CurrentLogo.
                pictureBoxCustomerLogoCurrent.Image = (Image)m_CurrentLogo.Clone();
                Instrument.ScaleImageToFit(pictureBoxCustomerLogoCurrent);
            }
            else
            {
                m_CurrentLogo = null;
                pictureBoxCustomerLogoCurrent.Image = null;
            }

            // The bar starts empty each time the panel opens.
            pbarCustomerLogo.Value = pbarCustomerLogo.Minimum;

            ShowAPanel(ref panelCustomerLogo);
        }

        //--------------------------------------------------------------------------------------------
        private void buttonCustomerLogoBrowse_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Title = Properties.NameThisToolResources.OpenCustomLogoString;
            // The filter's extension list matches the one textBoxCustomerLogoFile_TextChanged
            // accepts.
            openFileDialog.Filter = Properties.NameThisToolResources.ImageFilesString + " (*.bmp;*.exig;*.jpg;*.png;*.tiff)|*.bmp;*.exig;*.jpg;*.png;*.tiff";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxCustomerLogoFile.Text = openFileDialog.FileName;
            }
        }

        //--------------------------------------------------------------------------------------------
        private void textBoxCustomerLogoFile_TextChanged(object sender, EventArgs e)
        {
            // Runs on every text change, including each typed character; the preview and
            // m_NewLoadedLogo are set only when the file exists, has an accepted extension and
            // fits the size limit.
            bool errorLoadingFile = true;

            if (File.Exists(textBoxCustomerLogoFile.Text))
            {
                // The extension is compared without its dot and in lower case, so .PNG and .png
                // are both accepted.
                string sFileExt = Path.GetExtension(textBoxCustomerLogoFile.Text).TrimStart(new char[] { '.' });
                if (sFileExt.ToLower() == @"bmp" ||
                    sFileExt.ToLower() == @"exig" ||
                    sFileExt.ToLower() == @"jpg" ||
                    sFileExt.ToLower() == @"png" ||
                    sFileExt.ToLower() == @"tiff")
                {
                    // Loaded from disk on each valid change.
                    m_NewLoadedLogo = new Bitmap(textBoxCustomerLogoFile.Text);
                    // Images up to 384 by 192 pixels are accepted; for example, 400 by 100 is
                    // rejected because of its width.
                    if ((m_NewLoadedLogo.Width <= 384) && (m_NewLoadedLogo.Height <= 192))
                    {
                        // Converted before the preview, so the preview shows what will actually be
                        // sent.
                        Instrument.BitmapToMonochrome(ref m_NewLoadedLogo);
                        pictureBoxCustomerLogoNew.Image = (Image)m_NewLoadedLogo.Clone();
                        Instrument.ScaleImageToFit(pictureBoxCustomerLogoNew);
                        errorLoadingFile = false;
                    }
                }
            }

            // Any rejection clears both the preview and m_NewLoadedLogo, so Set does nothing until
            // a valid file is chosen.
            if (errorLoadingFile)
            {
                m_NewLoadedLogo = null;
                pictureBoxCustomerLogoNew.Image = null;
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSetNewCustomerLogo_Click(object sender, EventArgs e)
        {
            // Needs a loaded logo and an idle worker; the menu stays disabled until the worker
            // completes.
            if (m_NewLoadedLogo != null)
            {
                if (!bwCustomerLogo.IsBusy)
                {
                    EnableMenu(false);
                    m_bDefaultLogo = false;
                    bwCustomerLogo.RunWorkerAsync();
                }
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonDefaultCustomerLogo_Click(object sender, EventArgs e)
        {
            // Needs no file; the worker sends null, which selects the default logo.
            if (!bwCustomerLogo.IsBusy)
            {
                m_bDefaultLogo = true;
                pbarCustomerLogo.Value = pbarCustomerLogo.Minimum;
                EnableMenu(false);
                bwCustomerLogo.RunWorkerAsync();
            }
        }

        //--------------------------------------------------------------------------------------------
        private void bwCustomerLogo_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = presentCultureInfo;
            Thread.CurrentThread.CurrentUICulture = presentCultureInfo;

            // Capability check; when it fails the worker ends at once and the completion handler
            // still refreshes the preview.
            if (cInstrument.SetPrintLogo())
            {
                if (!m_bDefaultLogo)
                {
                    bool bSent = cInstrument.SetPrintLogo(m_NewLoadedLogo, bwCustomerLogo);

                    // Waits until ProgressChanged has driven the bar to its maximum, so that the
                    // completion handler reads the logo back only after the transfer has been
                    // reported finished. A transfer that failed never reports it.
                    do
                    {
                        // Don't let the booting of the form happen untill the progress bar update new picture transfer is complete
                    }
                    while (bSent && pbarCustomerLogo.Value < pbarCustomerLogo.Maximum);
                }
                else
                {
                    // Passing null selects the instrument's default logo. The bar is reported full
                    // at once, because no progress is tracked for this case.
                    cInstrument.SetPrintLogo(null, bwCustomerLogo);
                    bwCustomerLogo.ReportProgress(pbarCustomerLogo.Maximum);
                }
                // Short pause before the worker returns and completion reads the logo back.
                System.Threading.Thread.Sleep(2);
            }
        }

        //--------------------------------------------------------------------------------------------
        private void bwCustomerLogo_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The bar follows the progress reported by the instrument's logo transfer or by the
            // default branch.
            pbarCustomerLogo.Value = e.ProgressPercentage;
        }

        //--------------------------------------------------------------------------------------------
        private void bwCustomerLogo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Brief pause, then the logo is read back from the instrument, so the Current preview
            // shows what it now holds.
            Thread.Sleep(10);

            // A failed read clears the preview.
            if (cInstrument.GetPrintLogo(out m_CurrentLogo))
            {
                pictureBoxCustomerLogoCurrent.Image = (Image)m_CurrentLogo.Clone();
                Instrument.ScaleImageToFit(pictureBoxCustomerLogoCurrent);
            }
            else
            {
                pictureBoxCustomerLogoCurrent.Image = null;
            }

            pbarCustomerLogo.Value = pbarCustomerLogo.Minimum;

            // The menu is re-enabled only here, after the read-back.
            EnableMenu(true);
        }

        //--------------------------------------------------------------------------------------------
        private void buttonCancelSetCustomerLogo_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private void customFuelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelCustomFuel);
        }

        //--------------------------------------------------------------------------------------------
        private void panelCustomFuel_VisibleChanged(object sender, EventArgs e)
        {
            if (panelCustomFuel.Visible)
            {
                updateCustFuelNames();
            }
        }

        //--------------------------------------------------------------------------------------------
        private void updateCustFuelNames()
        {
            // Reads both custom fuel slots; the equation type decides which member of Fuel carries
            // the name.
            string fuelName1, fuelName2;
            Fuel fuel;
            bool equationType;

            // Decides which coefficient set, Zaltero or Sieg, is read.
            cInstrument.GetEquationType(out equationType);
            if (equationType)
            {
                cInstrument.GetCustomFuelZaltero(0, out fuel);
                fuelName1 = fuel.Zaltero.sName;
                cInstrument.GetCustomFuelZaltero(1, out fuel);
                fuelName2 = fuel.Zaltero.sName;
            }
            else
            {
                cInstrument.GetCustomFuelSieg(0, out fuel);
                fuelName1 = fuel.Sieg.sName;
                cInstrument.GetCustomFuelSieg(1, out fuel);
                fuelName2 = fuel.Sieg.sName;
            }

            // An empty name is shown as a placeholder, so a cleared slot is visible as such.
            if (fuelName1 == "")
            {
                fuelName1 = Properties.NameThisToolResources.StarEmptyStarString;
            }
            labelFuelName1.Text = fuelName1;

            if (fuelName2 == "")
            {
                fuelName2 = Properties.NameThisToolResources.StarEmptyStarString;
            }
            labelFuelName2.Text = fuelName2;
        }

        //--------------------------------------------------------------------------------------------
        private void downloadCustFuelX(byte nIndex)
        {
            // nIndex is zero-based; dialog titles and prompts show it plus one.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            FuelCoef fuelCoef;

            openFileDialog.Title = Properties.NameThisToolResources.OpenCustomFuelNumberString + (nIndex + 1).ToString();
            openFileDialog.Filter = Properties.NameThisToolResources.CustomFuelFilesString + " (*.fc)|*.fc";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;

            // After Cancel nothing is sent, but the names are still refreshed below.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fuelCoef = new FuelCoef();
                // Loads the coefficient file chosen in the dialog.
                fuelCoef.FileLoad(openFileDialog.FileName);

                bool equationType;
                cInstrument.GetEquationType(out equationType);
                // The file's coefficient flag must match the instrument's equation type; otherwise
                // nothing is sent and the message names the kind the instrument needs.
                if (equationType == fuelCoef.m_FuelData.bJalnolixCoefficients)
                {
                    if (equationType)
                    {
                        cInstrument.SetCustomFuelZaltero(nIndex, fuelCoef.m_FuelData.CustFuel);
                    }
                    else
                    {
                        cInstrument.SetCustomFuelSieg(nIndex, fuelCoef.m_FuelData.CustFuel);
                    }
                }
                else
                {
                    // Message text depends on which kind the instrument expects.
                    string errorMsg = equationType ? Properties.NameThisToolResources.CoefficientsIncompatibleWithInstrumentJalnolixUSAString :
                        Properties.NameThisToolResources.CoefficientsIncompatibleWithInstrumentSiegertEuropeanString;
                    MessageBox.Show(errorMsg, Properties.NameThisToolResources.CustomFuelString);
                }
            }

            // Refreshes the names whether or not anything was sent.
            updateCustFuelNames();
        }

        //--------------------------------------------------------------------------------------------
        private void clearCustFuelX(byte nIndex)
        {
            // Asks for confirmation, naming the one-based slot.
            DialogResult result = MessageBox.Show(Properties.NameThisToolResources.AreYouSureClearCustomFuelSlotQuestionString + (nIndex + 1).ToString() + @"?", Properties.NameThisToolResources.CustomFuelString, MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                // Only the coefficient set matching the instrument's equation type is zeroed and
                // sent.
                Fuel emptyCust = new Fuel();
                bool equationField;
                cInstrument.GetEquationType(out equationField);
                if (equationField)
                {
                    emptyCust.Zaltero.fDK1 = 0.0f;
                    emptyCust.Zaltero.fDK2 = 0.0f;
                    emptyCust.Zaltero.fDK3 = 0.0f;
                    emptyCust.Zaltero.fDK4 = 0.0f;
                    emptyCust.Zaltero.fDK5 = 0.0f;
                    emptyCust.Zaltero.fDK6 = 0.0f;
                    emptyCust.Zaltero.fDK7 = 0.0f;
                    emptyCust.Zaltero.fDK10 = 0.0f;
                    emptyCust.Zaltero.fDK11 = 0.0f;
                    emptyCust.Zaltero.fDK12 = 0.0f;
                    emptyCust.Zaltero.fMBTU = 0.0f;
                    emptyCust.Zaltero.fGJ = 0.0f;
                    emptyCust.Zaltero.sName = "";
                    // The empty name makes updateCustFuelNames show the placeholder for this slot.
                    cInstrument.SetCustomFuelZaltero(nIndex, emptyCust);
                }
                else
                {
                    emptyCust.Sieg.fA2 = 0.0f;
                    emptyCust.Sieg.fB = 0.0f;
                    emptyCust.Sieg.fCO2Max = 0.0f;
                    emptyCust.Sieg.fLH = 0.0f;
                    emptyCust.Sieg.fT0 = 0.0f;
                    emptyCust.Sieg.fGJ = 0.0f;
                    emptyCust.Sieg.fMBTU = 0.0f;
                    emptyCust.Sieg.sName = "";
                    cInstrument.SetCustomFuelSieg(nIndex, emptyCust);
                }
                updateCustFuelNames();
            }
        }

        //--------------------------------------------------------------------------------------------
        private void buttonSetCustFuel1_Click(object sender, EventArgs e)
        {
            // Slot 0 is the one labelled 1.
            downloadCustFuelX(0);
        }


        //--------------------------------------------------------------------------------------------
        private void buttonSetCustFuel2_Click(object sender, EventArgs e)
        {
            downloadCustFuelX(1);
        }


        //--------------------------------------------------------------------------------------------
        private void buttonClearCustFuel1_Click(object sender, EventArgs e)
        {
            clearCustFuelX(0);
        }

        //--------------------------------------------------------------------------------------------
        private void buttonClearCustFuel2_Click(object sender, EventArgs e)
        {
            clearCustFuelX(1);
        }

        //--------------------------------------------------------------------------------------------
        private void buttonCancelCustomFuel_Click(object sender, EventArgs e)
        {
            ShowAPanel(ref panelDefault);
        }

        //--------------------------------------------------------------------------------------------
        private void updateInstrumentSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The panel is shown first, which triggers the version read, and then the status text
            // and bar are reset.
            ShowAPanel(ref panelSoftwareUpdate);
            labelSoftwareUpdateMessage.Text = Properties.NameThisToolResources.IdleString;
            pbarSoftwareUpdate.Value = pbarSoftwareUpdate.Minimum;
        }

        //--------------------------------------------------------------------------------------------
        private void panelSoftwareUpdate_VisibleChanged(object sender, EventArgs e)
        {
            // Runs on show and on hide; on both it just reads the instrument's version string.
            labelInstrumentVersion.Text = cInstrument.Version;
        }

        //--------------------------------------------------------------------------------------------
        private void buttonPerformUpdate_Click(object sender, EventArgs e)
        {
            // The loading text is set even when the worker is already busy.
            labelSoftwareUpdateMessage.Text = Properties.NameThisToolResources.LoadingPackageString;
            if (!bwSoftwareUpdate.IsBusy)
            {
                EnableMenu(false);
                // The path goes to the worker as typed; an empty path is reported by DoWork.
                bwSoftwareUpdate.RunWorkerAsync(textBoxSoftwareUpdateFile.Text);
            }
        }

        //--------------------------------------------------------------------------------------------
        private void bwSoftwareUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            // Gives this pool thread the chosen culture, so the messages placed in e.Result are
            // localised.
            Thread.CurrentThread.CurrentCulture = presentCultureInfo;
            Thread.CurrentThread.CurrentUICulture = presentCultureInfo;

            // The package is loaded again from the text box's file at run time. The TextChanged
            // load serves only to show the file's version.
            if (m_SoftwarePackage.Load((string)e.Argument))
            {
                // Result stays null on success, so the completion handler shows no message.
                ProgramFlash.ResponseCode nProgResp;
                InstrumentTypeStatus.ModelClass ePkgWithStatus;

                // The worker is handed in so flashing can report progress through it.
                if (!cInstrument.FlashApplication(ref m_SoftwarePackage, ref bwSoftwareUpdate, out nProgResp, out ePkgWithStatus))
                {
                    // Each failure code is turned into a message; codes with the same meaning
                    // share one.
                    switch (nProgResp)
                    {
                        case ProgramFlash.ResponseCode.AddressOutOfRange:
                        case ProgramFlash.ResponseCode.BadSize:
                            e.Result = Properties.NameThisToolResources.PackageCorruptUnableToUpdateInstrumentString;
                            break;
                        case ProgramFlash.ResponseCode.NoPrepare:
                        case ProgramFlash.ResponseCode.PrepareTwice:
                            e.Result = Properties.NameThisToolResources.ProgrammingInterruptedRestartInstrumentString;
                            break;
                        case ProgramFlash.ResponseCode.IncompatiblePkg:
                            e.Result = Properties.NameThisToolResources.ProgrammingFailedPackageFileNotMeantForInstrumentString;
                            break;
                        case ProgramFlash.ResponseCode.IncompatibleCPU:
                            e.Result = Properties.NameThisToolResources.PackageFileIncompatibleWithThisInstrumentString;
                            break;
                        case ProgramFlash.ResponseCode.CommFailed:
                            e.Result = Properties.NameThisToolResources.CommunicationFailedProgrammingFailedString;
                            break;
                        case ProgramFlash.ResponseCode.CannotProgram:
                            e.Result = Properties.NameThisToolResources.InstrumentCannotBeProgrammedString;
                            break;
                        case ProgramFlash.ResponseCode.ModeChangeFailed:
                            e.Result = Properties.NameThisToolResources.InstrumentFailedToProgramProperlyString;
                            break;
                        default:
                        case ProgramFlash.ResponseCode.Invalid:
                        case ProgramFlash.ResponseCode.Failure:
                            e.Result = Properties.NameThisToolResources.ProgrammingFailedUnexpectantlyString;
                            break;
                    }
                }
            }
            else
            {
                // A non-empty path that failed to load means a bad package; an empty path means
                // none was chosen.
                if ((string)e.Argument != "")
                {
                    e.Result = Properties.NameThisToolResources.InvalidPackageSelectedString;
                }
                else
                {
                    e.Result = Properties.NameThisToolResources.NoPackageFileSelectedString;
                }
            }
        }

        //--------------------------------------------------------------------------------------------
        private void bwSoftwareUpdate_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The label reflects the instrument's command type when the report is handled:
            // ProgWrite shows programming, anything else shows verifying.
            if (cInstrument.CurrentCommandType == USBMessage.CommandType.ProgWrite)
            {
                labelSoftwareUpdateMessage.Text = Properties.NameThisToolResources.ProgrammingString;
            }
            else
            {
                labelSoftwareUpdateMessage.Text = Properties.NameThisToolResources.VerifyingString;
            }
            // Progress must stay within the bar's range.
            pbarSoftwareUpdate.Value = e.ProgressPercentage;
        }

        //--------------------------------------------------------------------------------------------
        private void bwSoftwareUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A thrown exception takes priority; otherwise a string result is a failure message to
            // show.
            if (e.Error != null)
            {
                MessageBox.Show(Properties.NameThisToolResources.AnErrorOccurredString + " " + e.Error.Message, Properties.NameThisToolResources.ErrorUpdateInstrumentString);
            }
            else if ((e.Result != null) && (e.Result.GetType() == typeof(System.String)))
            {
                MessageBox.Show((string)e.Result, Properties.NameThisToolResources.ErrorUpdateInstrumentString);
            }

            // The instrument is re-detected after flashing, so its menus and version reflect the
            // new state.
            InitInstrumentAndWindow();
            if (cInstrument.ModelClass != InstrumentTypeStatus.ModelClass.None)
            {
                // When an instrument is still present, the update panel is reopened with the new
                // version; the handler ignores its null arguments.
                updateInstrumentSoftwareToolStripMenuItem_Click(null, null);
            }

            // Enabled after re-detection, so items hidden by the new detection remain hidden.
            EnableMenu(true);
        }

        //--------------------------------------------------------------------------------------------
        private void buttonUpdateFileBrowse_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Title = Properties.NameThisToolResources.OpenFirmwarePackageString;
            openFileDialog.Filter = Properties.NameThisToolResources.PackageFilesString + " (*.pkg)|*.pkg";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textBoxSoftwareUpdateFile.Text = openFileDialog.FileName;
            }
        }

        //--------------------------------------------------------------------------------------------
        private void textBoxSoftwareUpdateFile_TextChanged(object sender, EventArgs e)
        {
            // Loads the package only to show its version; any failure shows the prompt text.
            // DoWork reloads from the path before flashing.
            bool errorLoadingFile = true;
            if (File.Exists(textBoxSoftwareUpdateFile.Text))
            {
                if (m_SoftwarePackage.Load(textBoxSoftwareUpdateFile.Text))
                {
                    errorLoadingFile = false;
                    // Version read from the freshly loaded package.
                    labelFileVersion.Text = m_SoftwarePackage.sVersion;
                }
            }
            if (errorLoadingFile)
            {
                labelFileVersion.Text = Properties.NameThisToolResources.LoadSoftwarePackageString;
            }
        }

        private void languageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Show language selection panel
            ShowAPanel(ref panelLanguage);
        }

        //--------------------------------------------------------------------------------------------
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which releases the device notification.
            Close();
        }

        //--------------------------------------------------------------------------------------------
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object[] copyrightAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);


            MessageBox.Show(Properties.NameThisToolResources.AboutMessageBoxDescriptionString + "\n" +
                Properties.NameThisToolResources.VersionString + @": " + System.Windows.Forms.Application.ProductVersion + "\n" +
                ((AssemblyCopyrightAttribute)copyrightAttributes[0]).Copyright + @"  " + Properties.NameThisToolResources.AllRightsReservedString,
                Properties.NameThisToolResources.AboutMessageBoxTitleString, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        //--------------------------------------------------------------------------------------------
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Releases the registration made in the constructor.
                Native.UnregisterDeviceNotification(mDeviceNotifyHandle);
            }
            catch (EntryPointNotFoundException)
            {
                // Where user32 lacks device notifications there is nothing to release.
            }
        }

        //--------------------------------------------------------------------------------------------
        private void RegisterUSBDeviceNotifications()
        {
            // Builds the filter: device-interface notifications for a single interface class.
            DEV_BROADCAST_DEVICEINTERFACE dbd = new DEV_BROADCAST_DEVICEINTERFACE();

            dbd.dbcc_devicetype = Native.DBT_DEVTYPE_INTERFACE;
            dbd.dbcc_reserved = 0;
            // Only devices exposing this interface class are reported.
            dbd.dbcc_classguid = new Guid("{ed4ea6d9-413f-49c7-a16f-6553e312eadc}");

            // Counts the whole structure including the 260-character name buffer, then stores it
            // in dbcc_size as Windows requires.
            Int32 size = Marshal.SizeOf(dbd);
            dbd.dbcc_size = size;

            // An unmanaged copy is needed because the call takes a pointer to the filter.
            IntPtr pDbd = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(dbd, pDbd, true);

            try
            {
                // Flags 0 sends the notifications to this window, where WndProc receives them as
                // WM_DEVICECHANGE.
                mDeviceNotifyHandle = Native.RegisterDeviceNotification(
                    this.Handle,
                    pDbd,
                    0);
            }
            catch (EntryPointNotFoundException)
            {
                // Device arrival messages are a Windows service; without it the window still opens,
                // and the instrument is found when the window starts.
            }
            // Freed right after the call, since the filter is only read during registration.
            Marshal.FreeHGlobal(pDbd);
        }

        //--------------------------------------------------------------------------------------------
        private void InitInstrumentAndWindow()
        {
            // Init true means an instrument answered; the 8-bit model class gets the reduced menu
            // set.
            if (cInstrument.Init())
            {
                // Only this model class uses the reduced set; every other detected class goes
                // through the capability checks.
                if (cInstrument.ModelClass == InstrumentTypeStatus.ModelClass.PCA2_8bit)
                {
                    InitializeForPCA2_8Bit();
                }
                else
                {
                    InitializeFor32Bit();
                }
            }
            else
            {
                // No instrument answered, so the instrument menus are hidden.
                InitializeForNoInstrument();
            }
        }

        //--------------------------------------------------------------------------------------------
        protected override void WndProc(ref Message m)
        {
            // Every device arrival or removal re-detects the instrument and rebuilds the menus.
            // This is skipped while a worker uses the instrument (firmware update, record retrieval
            // or logo transfer), because re-detecting it would reset the link under the worker.
            if (m.Msg == Native.WM_DEVICECHANGE)
            {
                // wParam carries the event code; events other than arrival and removal-complete
                // are passed on untouched.
                int wParam = m.WParam.ToInt32();
                switch (wParam)
                {
                    case Native.DBT_DEVICEARRIVAL:
                    case Native.DBT_DEVICEREMOVECOMPLETE:
                        if (!bwSoftwareUpdate.IsBusy && !bwSavedLogged.IsBusy && !bwCustomerLogo.IsBusy)
                        {
                            InitInstrumentAndWindow();
                        }
                        break;
                }
            }
            // Always called, so the window's normal message handling continues.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Records the relaunch request before closing, so the caller can read it from ExitCode.
        /// </summary>
        private void userControlLanguageSettings_RelaunchApplication(object sender, EventArgs e)
        {
            // Set before Close, so it is already in place when the form finishes closing.
            exitCode = ExitCodes.ExitWithRelaunch;
            Close();
        }
    }
}
