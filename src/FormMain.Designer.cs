namespace NameThisTool
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pictureBoxInstrumentPict = new System.Windows.Forms.PictureBox();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.panelInstrumentSettings = new System.Windows.Forms.Panel();
            this.checkBoxSettingsNOxMethod = new System.Windows.Forms.CheckBox();
            this.groupBoxSettingsRunHoldFormat = new System.Windows.Forms.GroupBox();
            this.labelSettingsRunHoldFormatItemTag = new System.Windows.Forms.Label();
            this.comboBoxSettingsRunHoldFormatItem = new System.Windows.Forms.ComboBox();
            this.labelSettingsRunHoldFormatSlotTag = new System.Windows.Forms.Label();
            this.comboBoxSettingsRunHoldFormatSlot = new System.Windows.Forms.ComboBox();
            this.buttonSettingsReload = new System.Windows.Forms.Button();
            this.buttonSettingsCancel = new System.Windows.Forms.Button();
            this.buttonSettingsApply = new System.Windows.Forms.Button();
            this.checkBoxSettingsDateFormat = new System.Windows.Forms.CheckBox();
            this.labelSettingsPostPurgePeriodTag = new System.Windows.Forms.Label();
            this.comboBoxSettingsPostPurgePeriod = new System.Windows.Forms.ComboBox();
            this.labelSettingsInactivityTimeoutTag = new System.Windows.Forms.Label();
            this.comboBoxSettingsInactivityTimeout = new System.Windows.Forms.ComboBox();
            this.labelSettingsCalRemPeriodTag = new System.Windows.Forms.Label();
            this.comboBoxCalRemPeriod = new System.Windows.Forms.ComboBox();
            this.checkBoxSettingsButtonSound = new System.Windows.Forms.CheckBox();
            this.labelSettingsLanguageTag = new System.Windows.Forms.Label();
            this.comboBoxSettingsLanguage = new System.Windows.Forms.ComboBox();
            this.checkBoxSettingsPrintPressure = new System.Windows.Forms.CheckBox();
            this.labelSettingsZoomTag = new System.Windows.Forms.Label();
            this.comboBoxSettingsZoom = new System.Windows.Forms.ComboBox();
            this.labelSettingsFuelTag = new System.Windows.Forms.Label();
            this.comboBoxFuelSetting = new System.Windows.Forms.ComboBox();
            this.groupBoxSettingsO2Reference = new System.Windows.Forms.GroupBox();
            this.labelSettingsO2RefSO2Tag = new System.Windows.Forms.Label();
            this.numericUpDownSettingsO2RefSO2 = new System.Windows.Forms.NumericUpDown();
            this.labelSettingsO2RefNOxTag = new System.Windows.Forms.Label();
            this.numericUpDownSettingsO2RefNOx = new System.Windows.Forms.NumericUpDown();
            this.labelSettingsO2RefCOTag = new System.Windows.Forms.Label();
            this.numericUpDownSettingsO2RefCO = new System.Windows.Forms.NumericUpDown();
            this.groupBoxSettingsUnits = new System.Windows.Forms.GroupBox();
            this.labelSettingsPollutionUnitsTag = new System.Windows.Forms.Label();
            this.comboBoxSettingsPollutionUnits = new System.Windows.Forms.ComboBox();
            this.labelSettingsPressUnitsTag = new System.Windows.Forms.Label();
            this.labelSettingsTempUnitsTag = new System.Windows.Forms.Label();
            this.comboBoxSettingsPressUnits = new System.Windows.Forms.ComboBox();
            this.comboBoxSettingsTempUnits = new System.Windows.Forms.ComboBox();
            this.labelInstrumentSettingsTag = new System.Windows.Forms.Label();
            this.panelCustomerLogo = new System.Windows.Forms.Panel();
            this.pictureBoxCustomerLogoNew = new System.Windows.Forms.PictureBox();
            this.pictureBoxCustomerLogoCurrent = new System.Windows.Forms.PictureBox();
            this.labelCustomerLogoNewTag = new System.Windows.Forms.Label();
            this.labelCustomerLogoCurrentTag = new System.Windows.Forms.Label();
            this.buttonCustomerLogoBrowse = new System.Windows.Forms.Button();
            this.textBoxCustomerLogoFile = new System.Windows.Forms.TextBox();
            this.labelCustomerLogoFileTag = new System.Windows.Forms.Label();
            this.pbarCustomerLogo = new System.Windows.Forms.ProgressBar();
            this.buttonCancelSetCustomerLogo = new System.Windows.Forms.Button();
            this.buttonDefaultCustomerLogo = new System.Windows.Forms.Button();
            this.buttonSetNewCustomerLogo = new System.Windows.Forms.Button();
            this.labelCustLogoPanelTag = new System.Windows.Forms.Label();
            this.labelCustomerLogoProgress = new System.Windows.Forms.Label();
            this.panelCustomFuel = new System.Windows.Forms.Panel();
            this.labelFuelName2 = new System.Windows.Forms.Label();
            this.labelFuelNameTag2 = new System.Windows.Forms.Label();
            this.labelFuelName1 = new System.Windows.Forms.Label();
            this.labelFuelNameTag1 = new System.Windows.Forms.Label();
            this.buttonCancelCustomFuel = new System.Windows.Forms.Button();
            this.buttonClearCustFuel2 = new System.Windows.Forms.Button();
            this.buttonClearCustFuel1 = new System.Windows.Forms.Button();
            this.buttonSetCustFuel2 = new System.Windows.Forms.Button();
            this.buttonSetCustFuel1 = new System.Windows.Forms.Button();
            this.labelCustomFuelPanelTag = new System.Windows.Forms.Label();
            this.panelSoftwareUpdate = new System.Windows.Forms.Panel();
            this.labelSoftwareUpdatePanelTag = new System.Windows.Forms.Label();
            this.labelSoftwareUpdateMessage = new System.Windows.Forms.Label();
            this.buttonUpdateFileBrowse = new System.Windows.Forms.Button();
            this.pbarSoftwareUpdate = new System.Windows.Forms.ProgressBar();
            this.textBoxSoftwareUpdateFile = new System.Windows.Forms.TextBox();
            this.buttonPerformUpdate = new System.Windows.Forms.Button();
            this.labelSoftwareUpdateProgress = new System.Windows.Forms.Label();
            this.labelFileVersionTag = new System.Windows.Forms.Label();
            this.labelFileVersion = new System.Windows.Forms.Label();
            this.labelInstrumentVersion = new System.Windows.Forms.Label();
            this.labelInstrumentVersionTag = new System.Windows.Forms.Label();
            this.labelUpdateFilenameTag = new System.Windows.Forms.Label();
            this.panelSavedLogged = new System.Windows.Forms.Panel();
            this.buttonSavedLoggedBrowse = new System.Windows.Forms.Button();
            this.pbarSavedLogged = new System.Windows.Forms.ProgressBar();
            this.textBoxSavedLoggedFile = new System.Windows.Forms.TextBox();
            this.buttonSavedLoggedCancel = new System.Windows.Forms.Button();
            this.buttonSavedLoggedRetrieve = new System.Windows.Forms.Button();
            this.labelSavedOrLoggedTag = new System.Windows.Forms.Label();
            this.labelSaveLogCountTag = new System.Windows.Forms.Label();
            this.labelSavedLoggedProgressTag = new System.Windows.Forms.Label();
            this.labelSaveLogPathTag = new System.Windows.Forms.Label();
            this.panelPCA3BSmart = new System.Windows.Forms.Panel();
            this.PCA3BSmartGroupBox = new System.Windows.Forms.GroupBox();
            this.SensorNames = new System.Windows.Forms.ComboBox();
            this.CalibratedSensorText = new System.Windows.Forms.Label();
            this.PCA3BSmartSet = new System.Windows.Forms.Button();
            this.PCA3BSmartClear = new System.Windows.Forms.Button();
            this.BSmartCode = new System.Windows.Forms.Label();
            this.PCA3BSmartCode = new System.Windows.Forms.MaskedTextBox();
            this.BSmartInfoTable = new System.Windows.Forms.TableLayoutPanel();
            this.BSmartCode4 = new System.Windows.Forms.Label();
            this.BSmartCode3 = new System.Windows.Forms.Label();
            this.BSmartCode2 = new System.Windows.Forms.Label();
            this.CalStatus4 = new System.Windows.Forms.Label();
            this.CalStatus3 = new System.Windows.Forms.Label();
            this.CalStatus2 = new System.Windows.Forms.Label();
            this.CalStatus1 = new System.Windows.Forms.Label();
            this.CalDate4 = new System.Windows.Forms.Label();
            this.CalType4 = new System.Windows.Forms.Label();
            this.BSmart4 = new System.Windows.Forms.Label();
            this.CalType3 = new System.Windows.Forms.Label();
            this.CalDate3 = new System.Windows.Forms.Label();
            this.BSmart3 = new System.Windows.Forms.Label();
            this.CalType2 = new System.Windows.Forms.Label();
            this.CalDate2 = new System.Windows.Forms.Label();
            this.BSmart2 = new System.Windows.Forms.Label();
            this.CalType1 = new System.Windows.Forms.Label();
            this.CalDate1 = new System.Windows.Forms.Label();
            this.BSmart1 = new System.Windows.Forms.Label();
            this.LastCalibration = new System.Windows.Forms.Label();
            this.SensorText = new System.Windows.Forms.Label();
            this.CalType = new System.Windows.Forms.Label();
            this.CalStatus = new System.Windows.Forms.Label();
            this.PreviousBSmartCode = new System.Windows.Forms.Label();
            this.BSmartCode1 = new System.Windows.Forms.Label();
            this.BSmartSensorsPresent = new System.Windows.Forms.Label();
            this.panelBSmartManual = new System.Windows.Forms.Panel();
            this.maskedTextBoxBSmartCode = new System.Windows.Forms.MaskedTextBox();
            this.labelBSmartCodeStatus = new System.Windows.Forms.Label();
            this.labelBSmartManualTag = new System.Windows.Forms.Label();
            this.labelBSmartCodeTag = new System.Windows.Forms.Label();
            this.buttonBSmartCancel = new System.Windows.Forms.Button();
            this.buttonBSmartSet = new System.Windows.Forms.Button();
            this.buttonBSmartCheck = new System.Windows.Forms.Button();
            this.panelTime = new System.Windows.Forms.Panel();
            this.buttonCancelInstrumentTime = new System.Windows.Forms.Button();
            this.buttonSetInstrumentTime = new System.Windows.Forms.Button();
            this.labelSystemTime = new System.Windows.Forms.Label();
            this.labelSystemTimeTag = new System.Windows.Forms.Label();
            this.labelInstrumentTime = new System.Windows.Forms.Label();
            this.labelInstrumentTimeTag = new System.Windows.Forms.Label();
            this.panelCalPass = new System.Windows.Forms.Panel();
            this.textBoxNewCalPass = new System.Windows.Forms.MaskedTextBox();
            this.buttonCancelCalibrationPassword = new System.Windows.Forms.Button();
            this.buttonSetCalibrationPassword = new System.Windows.Forms.Button();
            this.labelExistingCalPassTag = new System.Windows.Forms.Label();
            this.labelNewCalPassTag = new System.Windows.Forms.Label();
            this.labelNewCalPass = new System.Windows.Forms.Label();
            this.panelLanguage = new System.Windows.Forms.Panel();
            this.userControlLanguageSettings = new NameThisTool.UserControlLanguageSettings();
            this.panelCustomerID = new System.Windows.Forms.Panel();
            this.buttonSetCustomerID = new System.Windows.Forms.Button();
            this.labelCustomerIDPanelLabelTag = new System.Windows.Forms.Label();
            this.textBoxCustID1 = new System.Windows.Forms.TextBox();
            this.buttonCancelCustomerID = new System.Windows.Forms.Button();
            this.textBoxCustID2 = new System.Windows.Forms.TextBox();
            this.textBoxCustID3 = new System.Windows.Forms.TextBox();
            this.panelTestIDs = new System.Windows.Forms.Panel();
            this.buttonNextTestID = new System.Windows.Forms.Button();
            this.buttonPreviousTestID = new System.Windows.Forms.Button();
            this.buttonSetTestID = new System.Windows.Forms.Button();
            this.labelTestIDListPosition = new System.Windows.Forms.Label();
            this.labelTestIDPanelLabelTag = new System.Windows.Forms.Label();
            this.textBoxTestID1 = new System.Windows.Forms.TextBox();
            this.buttonCloseTestID = new System.Windows.Forms.Button();
            this.textBoxTestID3 = new System.Windows.Forms.TextBox();
            this.textBoxTestID2 = new System.Windows.Forms.TextBox();
            this.panelTimeMeters = new System.Windows.Forms.Panel();
            this.labelTimeMeterPanelTag = new System.Windows.Forms.Label();
            this.labelPurgeTime = new System.Windows.Forms.Label();
            this.buttonOkTimeMeters = new System.Windows.Forms.Button();
            this.labelPurgeTimeTag = new System.Windows.Forms.Label();
            this.labelPumpTime = new System.Windows.Forms.Label();
            this.labelInstrTime = new System.Windows.Forms.Label();
            this.labelPumpTimeTag = new System.Windows.Forms.Label();
            this.labelInstrTimeTag = new System.Windows.Forms.Label();
            this.panelDefault = new System.Windows.Forms.Panel();
            this.labelDefaultPageMessage = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.setInstrumentTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calibrationPasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeMetersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bSmartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loggedDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.savedMeasurementsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testIDsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userCustomerIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customerLogoSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customFuelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateInstrumentSoftwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bwSoftwareUpdate = new System.ComponentModel.BackgroundWorker();
            this.bwSavedLogged = new System.ComponentModel.BackgroundWorker();
            this.bwCustomerLogo = new System.ComponentModel.BackgroundWorker();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInstrumentPict)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.panelInstrumentSettings.SuspendLayout();
            this.groupBoxSettingsRunHoldFormat.SuspendLayout();
            this.groupBoxSettingsO2Reference.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSettingsO2RefSO2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSettingsO2RefNOx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSettingsO2RefCO)).BeginInit();
            this.groupBoxSettingsUnits.SuspendLayout();
            this.panelCustomerLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCustomerLogoNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCustomerLogoCurrent)).BeginInit();
            this.panelCustomFuel.SuspendLayout();
            this.panelSoftwareUpdate.SuspendLayout();
            this.panelSavedLogged.SuspendLayout();
            this.panelPCA3BSmart.SuspendLayout();
            this.PCA3BSmartGroupBox.SuspendLayout();
            this.BSmartInfoTable.SuspendLayout();
            this.panelBSmartManual.SuspendLayout();
            this.panelTime.SuspendLayout();
            this.panelCalPass.SuspendLayout();
            this.panelLanguage.SuspendLayout();
            this.panelCustomerID.SuspendLayout();
            this.panelTestIDs.SuspendLayout();
            this.panelTimeMeters.SuspendLayout();
            this.panelDefault.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pictureBoxInstrumentPict);
            this.splitContainer1.Panel1.Controls.Add(this.pictureBoxLogo);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.panelInstrumentSettings);
            this.splitContainer1.Panel2.Controls.Add(this.panelCustomerLogo);
            this.splitContainer1.Panel2.Controls.Add(this.panelCustomFuel);
            this.splitContainer1.Panel2.Controls.Add(this.panelSoftwareUpdate);
            this.splitContainer1.Panel2.Controls.Add(this.panelSavedLogged);
            this.splitContainer1.Panel2.Controls.Add(this.panelPCA3BSmart);
            this.splitContainer1.Panel2.Controls.Add(this.panelBSmartManual);
            this.splitContainer1.Panel2.Controls.Add(this.panelTime);
            this.splitContainer1.Panel2.Controls.Add(this.panelCalPass);
            this.splitContainer1.Panel2.Controls.Add(this.panelLanguage);
            this.splitContainer1.Panel2.Controls.Add(this.panelCustomerID);
            this.splitContainer1.Panel2.Controls.Add(this.panelTestIDs);
            this.splitContainer1.Panel2.Controls.Add(this.panelTimeMeters);
            this.splitContainer1.Panel2.Controls.Add(this.panelDefault);
            // 
            // pictureBoxInstrumentPict
            // 
            resources.ApplyResources(this.pictureBoxInstrumentPict, "pictureBoxInstrumentPict");
            this.pictureBoxInstrumentPict.Name = "pictureBoxInstrumentPict";
            this.pictureBoxInstrumentPict.TabStop = false;
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = global::NameThisTool.Properties.Resources.jalnolixbackground;
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.TabStop = false;
            // 
            // panelInstrumentSettings
            // 
            this.panelInstrumentSettings.Controls.Add(this.checkBoxSettingsNOxMethod);
            this.panelInstrumentSettings.Controls.Add(this.groupBoxSettingsRunHoldFormat);
            this.panelInstrumentSettings.Controls.Add(this.buttonSettingsReload);
            this.panelInstrumentSettings.Controls.Add(this.buttonSettingsCancel);
            this.panelInstrumentSettings.Controls.Add(this.buttonSettingsApply);
            this.panelInstrumentSettings.Controls.Add(this.checkBoxSettingsDateFormat);
            this.panelInstrumentSettings.Controls.Add(this.labelSettingsPostPurgePeriodTag);
            this.panelInstrumentSettings.Controls.Add(this.comboBoxSettingsPostPurgePeriod);
            this.panelInstrumentSettings.Controls.Add(this.labelSettingsInactivityTimeoutTag);
            this.panelInstrumentSettings.Controls.Add(this.comboBoxSettingsInactivityTimeout);
            this.panelInstrumentSettings.Controls.Add(this.labelSettingsCalRemPeriodTag);
            this.panelInstrumentSettings.Controls.Add(this.comboBoxCalRemPeriod);
            this.panelInstrumentSettings.Controls.Add(this.checkBoxSettingsButtonSound);
            this.panelInstrumentSettings.Controls.Add(this.labelSettingsLanguageTag);
            this.panelInstrumentSettings.Controls.Add(this.comboBoxSettingsLanguage);
            this.panelInstrumentSettings.Controls.Add(this.checkBoxSettingsPrintPressure);
            this.panelInstrumentSettings.Controls.Add(this.labelSettingsZoomTag);
            this.panelInstrumentSettings.Controls.Add(this.comboBoxSettingsZoom);
            this.panelInstrumentSettings.Controls.Add(this.labelSettingsFuelTag);
            this.panelInstrumentSettings.Controls.Add(this.comboBoxFuelSetting);
            this.panelInstrumentSettings.Controls.Add(this.groupBoxSettingsO2Reference);
            this.panelInstrumentSettings.Controls.Add(this.groupBoxSettingsUnits);
            this.panelInstrumentSettings.Controls.Add(this.labelInstrumentSettingsTag);
            resources.ApplyResources(this.panelInstrumentSettings, "panelInstrumentSettings");
            this.panelInstrumentSettings.Name = "panelInstrumentSettings";
            // 
            // checkBoxSettingsNOxMethod
            // 
            resources.ApplyResources(this.checkBoxSettingsNOxMethod, "checkBoxSettingsNOxMethod");
            this.checkBoxSettingsNOxMethod.Name = "checkBoxSettingsNOxMethod";
            this.checkBoxSettingsNOxMethod.UseVisualStyleBackColor = true;
            // 
            // groupBoxSettingsRunHoldFormat
            // 
            this.groupBoxSettingsRunHoldFormat.Controls.Add(this.labelSettingsRunHoldFormatItemTag);
            this.groupBoxSettingsRunHoldFormat.Controls.Add(this.comboBoxSettingsRunHoldFormatItem);
            this.groupBoxSettingsRunHoldFormat.Controls.Add(this.labelSettingsRunHoldFormatSlotTag);
            this.groupBoxSettingsRunHoldFormat.Controls.Add(this.comboBoxSettingsRunHoldFormatSlot);
            resources.ApplyResources(this.groupBoxSettingsRunHoldFormat, "groupBoxSettingsRunHoldFormat");
            this.groupBoxSettingsRunHoldFormat.Name = "groupBoxSettingsRunHoldFormat";
            this.groupBoxSettingsRunHoldFormat.TabStop = false;
            // 
            // labelSettingsRunHoldFormatItemTag
            // 
            resources.ApplyResources(this.labelSettingsRunHoldFormatItemTag, "labelSettingsRunHoldFormatItemTag");
            this.labelSettingsRunHoldFormatItemTag.Name = "labelSettingsRunHoldFormatItemTag";
            // 
            // comboBoxSettingsRunHoldFormatItem
            // 
            this.comboBoxSettingsRunHoldFormatItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSettingsRunHoldFormatItem.FormattingEnabled = true;
            this.comboBoxSettingsRunHoldFormatItem.Items.AddRange(new object[] {
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items1"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items2"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items3"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items4"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items5"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items6"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items7"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items8"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items9"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items10"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items11"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items12"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items13"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items14"),
            resources.GetString("comboBoxSettingsRunHoldFormatItem.Items15")});
            resources.ApplyResources(this.comboBoxSettingsRunHoldFormatItem, "comboBoxSettingsRunHoldFormatItem");
            this.comboBoxSettingsRunHoldFormatItem.Name = "comboBoxSettingsRunHoldFormatItem";
            this.comboBoxSettingsRunHoldFormatItem.SelectedIndexChanged += new System.EventHandler(this.comboBoxSettingsRunHoldFormatItem_SelectedIndexChanged);
            // 
            // labelSettingsRunHoldFormatSlotTag
            // 
            resources.ApplyResources(this.labelSettingsRunHoldFormatSlotTag, "labelSettingsRunHoldFormatSlotTag");
            this.labelSettingsRunHoldFormatSlotTag.Name = "labelSettingsRunHoldFormatSlotTag";
            // 
            // comboBoxSettingsRunHoldFormatSlot
            // 
            this.comboBoxSettingsRunHoldFormatSlot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSettingsRunHoldFormatSlot.FormattingEnabled = true;
            this.comboBoxSettingsRunHoldFormatSlot.Items.AddRange(new object[] {
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items1"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items2"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items3"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items4"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items5"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items6"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items7"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items8"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items9"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items10"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items11"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items12"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items13"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items14"),
            resources.GetString("comboBoxSettingsRunHoldFormatSlot.Items15")});
            resources.ApplyResources(this.comboBoxSettingsRunHoldFormatSlot, "comboBoxSettingsRunHoldFormatSlot");
            this.comboBoxSettingsRunHoldFormatSlot.Name = "comboBoxSettingsRunHoldFormatSlot";
            this.comboBoxSettingsRunHoldFormatSlot.SelectedIndexChanged += new System.EventHandler(this.comboBoxSettingsRunHoldFormatSlot_SelectedIndexChanged);
            // 
            // buttonSettingsReload
            // 
            resources.ApplyResources(this.buttonSettingsReload, "buttonSettingsReload");
            this.buttonSettingsReload.Name = "buttonSettingsReload";
            this.buttonSettingsReload.UseVisualStyleBackColor = true;
            this.buttonSettingsReload.Click += new System.EventHandler(this.buttonSettingsReload_Click);
            // 
            // buttonSettingsCancel
            // 
            resources.ApplyResources(this.buttonSettingsCancel, "buttonSettingsCancel");
            this.buttonSettingsCancel.Name = "buttonSettingsCancel";
            this.buttonSettingsCancel.UseVisualStyleBackColor = true;
            this.buttonSettingsCancel.Click += new System.EventHandler(this.buttonSettingsCancel_Click);
            // 
            // buttonSettingsApply
            // 
            resources.ApplyResources(this.buttonSettingsApply, "buttonSettingsApply");
            this.buttonSettingsApply.Name = "buttonSettingsApply";
            this.buttonSettingsApply.UseVisualStyleBackColor = true;
            this.buttonSettingsApply.Click += new System.EventHandler(this.buttonSettingsApply_Click);
            // 
            // checkBoxSettingsDateFormat
            // 
            resources.ApplyResources(this.checkBoxSettingsDateFormat, "checkBoxSettingsDateFormat");
            this.checkBoxSettingsDateFormat.Name = "checkBoxSettingsDateFormat";
            this.checkBoxSettingsDateFormat.UseVisualStyleBackColor = true;
            // 
            // labelSettingsPostPurgePeriodTag
            // 
            resources.ApplyResources(this.labelSettingsPostPurgePeriodTag, "labelSettingsPostPurgePeriodTag");
            this.labelSettingsPostPurgePeriodTag.Name = "labelSettingsPostPurgePeriodTag";
            // 
            // comboBoxSettingsPostPurgePeriod
            // 
            this.comboBoxSettingsPostPurgePeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSettingsPostPurgePeriod.FormattingEnabled = true;
            this.comboBoxSettingsPostPurgePeriod.Items.AddRange(new object[] {
            resources.GetString("comboBoxSettingsPostPurgePeriod.Items"),
            resources.GetString("comboBoxSettingsPostPurgePeriod.Items1"),
            resources.GetString("comboBoxSettingsPostPurgePeriod.Items2"),
            resources.GetString("comboBoxSettingsPostPurgePeriod.Items3"),
            resources.GetString("comboBoxSettingsPostPurgePeriod.Items4")});
            resources.ApplyResources(this.comboBoxSettingsPostPurgePeriod, "comboBoxSettingsPostPurgePeriod");
            this.comboBoxSettingsPostPurgePeriod.Name = "comboBoxSettingsPostPurgePeriod";
            // 
            // labelSettingsInactivityTimeoutTag
            // 
            resources.ApplyResources(this.labelSettingsInactivityTimeoutTag, "labelSettingsInactivityTimeoutTag");
            this.labelSettingsInactivityTimeoutTag.Name = "labelSettingsInactivityTimeoutTag";
            // 
            // comboBoxSettingsInactivityTimeout
            // 
            this.comboBoxSettingsInactivityTimeout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSettingsInactivityTimeout.FormattingEnabled = true;
            this.comboBoxSettingsInactivityTimeout.Items.AddRange(new object[] {
            resources.GetString("comboBoxSettingsInactivityTimeout.Items"),
            resources.GetString("comboBoxSettingsInactivityTimeout.Items1"),
            resources.GetString("comboBoxSettingsInactivityTimeout.Items2")});
            resources.ApplyResources(this.comboBoxSettingsInactivityTimeout, "comboBoxSettingsInactivityTimeout");
            this.comboBoxSettingsInactivityTimeout.Name = "comboBoxSettingsInactivityTimeout";
            // 
            // labelSettingsCalRemPeriodTag
            // 
            resources.ApplyResources(this.labelSettingsCalRemPeriodTag, "labelSettingsCalRemPeriodTag");
            this.labelSettingsCalRemPeriodTag.Name = "labelSettingsCalRemPeriodTag";
            // 
            // comboBoxCalRemPeriod
            // 
            this.comboBoxCalRemPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCalRemPeriod.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxCalRemPeriod, "comboBoxCalRemPeriod");
            this.comboBoxCalRemPeriod.Name = "comboBoxCalRemPeriod";
            // 
            // checkBoxSettingsButtonSound
            // 
            resources.ApplyResources(this.checkBoxSettingsButtonSound, "checkBoxSettingsButtonSound");
            this.checkBoxSettingsButtonSound.Name = "checkBoxSettingsButtonSound";
            this.checkBoxSettingsButtonSound.UseVisualStyleBackColor = true;
            // 
            // labelSettingsLanguageTag
            // 
            resources.ApplyResources(this.labelSettingsLanguageTag, "labelSettingsLanguageTag");
            this.labelSettingsLanguageTag.Name = "labelSettingsLanguageTag";
            // 
            // comboBoxSettingsLanguage
            // 
            this.comboBoxSettingsLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSettingsLanguage.FormattingEnabled = true;
            this.comboBoxSettingsLanguage.Items.AddRange(new object[] {
            resources.GetString("comboBoxSettingsLanguage.Items"),
            resources.GetString("comboBoxSettingsLanguage.Items1"),
            resources.GetString("comboBoxSettingsLanguage.Items2"),
            resources.GetString("comboBoxSettingsLanguage.Items3"),
            resources.GetString("comboBoxSettingsLanguage.Items4"),
            resources.GetString("comboBoxSettingsLanguage.Items5"),
            resources.GetString("comboBoxSettingsLanguage.Items6")});
            resources.ApplyResources(this.comboBoxSettingsLanguage, "comboBoxSettingsLanguage");
            this.comboBoxSettingsLanguage.Name = "comboBoxSettingsLanguage";
            // 
            // checkBoxSettingsPrintPressure
            // 
            resources.ApplyResources(this.checkBoxSettingsPrintPressure, "checkBoxSettingsPrintPressure");
            this.checkBoxSettingsPrintPressure.Name = "checkBoxSettingsPrintPressure";
            this.checkBoxSettingsPrintPressure.UseVisualStyleBackColor = true;
            // 
            // labelSettingsZoomTag
            // 
            resources.ApplyResources(this.labelSettingsZoomTag, "labelSettingsZoomTag");
            this.labelSettingsZoomTag.Name = "labelSettingsZoomTag";
            // 
            // comboBoxSettingsZoom
            // 
            this.comboBoxSettingsZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSettingsZoom.FormattingEnabled = true;
            this.comboBoxSettingsZoom.Items.AddRange(new object[] {
            resources.GetString("comboBoxSettingsZoom.Items"),
            resources.GetString("comboBoxSettingsZoom.Items1"),
            resources.GetString("comboBoxSettingsZoom.Items2")});
            resources.ApplyResources(this.comboBoxSettingsZoom, "comboBoxSettingsZoom");
            this.comboBoxSettingsZoom.Name = "comboBoxSettingsZoom";
            // 
            // labelSettingsFuelTag
            // 
            resources.ApplyResources(this.labelSettingsFuelTag, "labelSettingsFuelTag");
            this.labelSettingsFuelTag.Name = "labelSettingsFuelTag";
            // 
            // comboBoxFuelSetting
            // 
            this.comboBoxFuelSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFuelSetting.FormattingEnabled = true;
            this.comboBoxFuelSetting.Items.AddRange(new object[] {
            resources.GetString("comboBoxFuelSetting.Items"),
            resources.GetString("comboBoxFuelSetting.Items1"),
            resources.GetString("comboBoxFuelSetting.Items2"),
            resources.GetString("comboBoxFuelSetting.Items3"),
            resources.GetString("comboBoxFuelSetting.Items4"),
            resources.GetString("comboBoxFuelSetting.Items5"),
            resources.GetString("comboBoxFuelSetting.Items6"),
            resources.GetString("comboBoxFuelSetting.Items7"),
            resources.GetString("comboBoxFuelSetting.Items8"),
            resources.GetString("comboBoxFuelSetting.Items9"),
            resources.GetString("comboBoxFuelSetting.Items10"),
            resources.GetString("comboBoxFuelSetting.Items11")});
            resources.ApplyResources(this.comboBoxFuelSetting, "comboBoxFuelSetting");
            this.comboBoxFuelSetting.Name = "comboBoxFuelSetting";
            // 
            // groupBoxSettingsO2Reference
            // 
            this.groupBoxSettingsO2Reference.Controls.Add(this.labelSettingsO2RefSO2Tag);
            this.groupBoxSettingsO2Reference.Controls.Add(this.numericUpDownSettingsO2RefSO2);
            this.groupBoxSettingsO2Reference.Controls.Add(this.labelSettingsO2RefNOxTag);
            this.groupBoxSettingsO2Reference.Controls.Add(this.numericUpDownSettingsO2RefNOx);
            this.groupBoxSettingsO2Reference.Controls.Add(this.labelSettingsO2RefCOTag);
            this.groupBoxSettingsO2Reference.Controls.Add(this.numericUpDownSettingsO2RefCO);
            resources.ApplyResources(this.groupBoxSettingsO2Reference, "groupBoxSettingsO2Reference");
            this.groupBoxSettingsO2Reference.Name = "groupBoxSettingsO2Reference";
            this.groupBoxSettingsO2Reference.TabStop = false;
            // 
            // labelSettingsO2RefSO2Tag
            // 
            resources.ApplyResources(this.labelSettingsO2RefSO2Tag, "labelSettingsO2RefSO2Tag");
            this.labelSettingsO2RefSO2Tag.Name = "labelSettingsO2RefSO2Tag";
            // 
            // numericUpDownSettingsO2RefSO2
            // 
            resources.ApplyResources(this.numericUpDownSettingsO2RefSO2, "numericUpDownSettingsO2RefSO2");
            this.numericUpDownSettingsO2RefSO2.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDownSettingsO2RefSO2.Name = "numericUpDownSettingsO2RefSO2";
            // 
            // labelSettingsO2RefNOxTag
            // 
            resources.ApplyResources(this.labelSettingsO2RefNOxTag, "labelSettingsO2RefNOxTag");
            this.labelSettingsO2RefNOxTag.Name = "labelSettingsO2RefNOxTag";
            // 
            // numericUpDownSettingsO2RefNOx
            // 
            resources.ApplyResources(this.numericUpDownSettingsO2RefNOx, "numericUpDownSettingsO2RefNOx");
            this.numericUpDownSettingsO2RefNOx.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDownSettingsO2RefNOx.Name = "numericUpDownSettingsO2RefNOx";
            // 
            // labelSettingsO2RefCOTag
            // 
            resources.ApplyResources(this.labelSettingsO2RefCOTag, "labelSettingsO2RefCOTag");
            this.labelSettingsO2RefCOTag.Name = "labelSettingsO2RefCOTag";
            // 
            // numericUpDownSettingsO2RefCO
            // 
            resources.ApplyResources(this.numericUpDownSettingsO2RefCO, "numericUpDownSettingsO2RefCO");
            this.numericUpDownSettingsO2RefCO.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDownSettingsO2RefCO.Name = "numericUpDownSettingsO2RefCO";
            // 
            // groupBoxSettingsUnits
            // 
            this.groupBoxSettingsUnits.Controls.Add(this.labelSettingsPollutionUnitsTag);
            this.groupBoxSettingsUnits.Controls.Add(this.comboBoxSettingsPollutionUnits);
            this.groupBoxSettingsUnits.Controls.Add(this.labelSettingsPressUnitsTag);
            this.groupBoxSettingsUnits.Controls.Add(this.labelSettingsTempUnitsTag);
            this.groupBoxSettingsUnits.Controls.Add(this.comboBoxSettingsPressUnits);
            this.groupBoxSettingsUnits.Controls.Add(this.comboBoxSettingsTempUnits);
            resources.ApplyResources(this.groupBoxSettingsUnits, "groupBoxSettingsUnits");
            this.groupBoxSettingsUnits.Name = "groupBoxSettingsUnits";
            this.groupBoxSettingsUnits.TabStop = false;
            // 
            // labelSettingsPollutionUnitsTag
            // 
            resources.ApplyResources(this.labelSettingsPollutionUnitsTag, "labelSettingsPollutionUnitsTag");
            this.labelSettingsPollutionUnitsTag.Name = "labelSettingsPollutionUnitsTag";
            // 
            // comboBoxSettingsPollutionUnits
            // 
            this.comboBoxSettingsPollutionUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSettingsPollutionUnits.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSettingsPollutionUnits, "comboBoxSettingsPollutionUnits");
            this.comboBoxSettingsPollutionUnits.Name = "comboBoxSettingsPollutionUnits";
            // 
            // labelSettingsPressUnitsTag
            // 
            resources.ApplyResources(this.labelSettingsPressUnitsTag, "labelSettingsPressUnitsTag");
            this.labelSettingsPressUnitsTag.Name = "labelSettingsPressUnitsTag";
            // 
            // labelSettingsTempUnitsTag
            // 
            resources.ApplyResources(this.labelSettingsTempUnitsTag, "labelSettingsTempUnitsTag");
            this.labelSettingsTempUnitsTag.Name = "labelSettingsTempUnitsTag";
            // 
            // comboBoxSettingsPressUnits
            // 
            this.comboBoxSettingsPressUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSettingsPressUnits.FormattingEnabled = true;
            this.comboBoxSettingsPressUnits.Items.AddRange(new object[] {
            resources.GetString("comboBoxSettingsPressUnits.Items"),
            resources.GetString("comboBoxSettingsPressUnits.Items1"),
            resources.GetString("comboBoxSettingsPressUnits.Items2"),
            resources.GetString("comboBoxSettingsPressUnits.Items3"),
            resources.GetString("comboBoxSettingsPressUnits.Items4")});
            resources.ApplyResources(this.comboBoxSettingsPressUnits, "comboBoxSettingsPressUnits");
            this.comboBoxSettingsPressUnits.Name = "comboBoxSettingsPressUnits";
            // 
            // comboBoxSettingsTempUnits
            // 
            this.comboBoxSettingsTempUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSettingsTempUnits.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSettingsTempUnits, "comboBoxSettingsTempUnits");
            this.comboBoxSettingsTempUnits.Name = "comboBoxSettingsTempUnits";
            // 
            // labelInstrumentSettingsTag
            // 
            resources.ApplyResources(this.labelInstrumentSettingsTag, "labelInstrumentSettingsTag");
            this.labelInstrumentSettingsTag.Name = "labelInstrumentSettingsTag";
            // 
            // panelCustomerLogo
            // 
            resources.ApplyResources(this.panelCustomerLogo, "panelCustomerLogo");
            this.panelCustomerLogo.Controls.Add(this.pictureBoxCustomerLogoNew);
            this.panelCustomerLogo.Controls.Add(this.pictureBoxCustomerLogoCurrent);
            this.panelCustomerLogo.Controls.Add(this.labelCustomerLogoNewTag);
            this.panelCustomerLogo.Controls.Add(this.labelCustomerLogoCurrentTag);
            this.panelCustomerLogo.Controls.Add(this.buttonCustomerLogoBrowse);
            this.panelCustomerLogo.Controls.Add(this.textBoxCustomerLogoFile);
            this.panelCustomerLogo.Controls.Add(this.labelCustomerLogoFileTag);
            this.panelCustomerLogo.Controls.Add(this.pbarCustomerLogo);
            this.panelCustomerLogo.Controls.Add(this.buttonCancelSetCustomerLogo);
            this.panelCustomerLogo.Controls.Add(this.buttonDefaultCustomerLogo);
            this.panelCustomerLogo.Controls.Add(this.buttonSetNewCustomerLogo);
            this.panelCustomerLogo.Controls.Add(this.labelCustLogoPanelTag);
            this.panelCustomerLogo.Controls.Add(this.labelCustomerLogoProgress);
            this.panelCustomerLogo.Name = "panelCustomerLogo";
            // 
            // pictureBoxCustomerLogoNew
            // 
            this.pictureBoxCustomerLogoNew.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.pictureBoxCustomerLogoNew, "pictureBoxCustomerLogoNew");
            this.pictureBoxCustomerLogoNew.Name = "pictureBoxCustomerLogoNew";
            this.pictureBoxCustomerLogoNew.TabStop = false;
            // 
            // pictureBoxCustomerLogoCurrent
            // 
            this.pictureBoxCustomerLogoCurrent.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.pictureBoxCustomerLogoCurrent, "pictureBoxCustomerLogoCurrent");
            this.pictureBoxCustomerLogoCurrent.Name = "pictureBoxCustomerLogoCurrent";
            this.pictureBoxCustomerLogoCurrent.TabStop = false;
            // 
            // labelCustomerLogoNewTag
            // 
            resources.ApplyResources(this.labelCustomerLogoNewTag, "labelCustomerLogoNewTag");
            this.labelCustomerLogoNewTag.Name = "labelCustomerLogoNewTag";
            // 
            // labelCustomerLogoCurrentTag
            // 
            resources.ApplyResources(this.labelCustomerLogoCurrentTag, "labelCustomerLogoCurrentTag");
            this.labelCustomerLogoCurrentTag.Name = "labelCustomerLogoCurrentTag";
            // 
            // buttonCustomerLogoBrowse
            // 
            resources.ApplyResources(this.buttonCustomerLogoBrowse, "buttonCustomerLogoBrowse");
            this.buttonCustomerLogoBrowse.Name = "buttonCustomerLogoBrowse";
            this.buttonCustomerLogoBrowse.UseVisualStyleBackColor = true;
            this.buttonCustomerLogoBrowse.Click += new System.EventHandler(this.buttonCustomerLogoBrowse_Click);
            // 
            // textBoxCustomerLogoFile
            // 
            resources.ApplyResources(this.textBoxCustomerLogoFile, "textBoxCustomerLogoFile");
            this.textBoxCustomerLogoFile.Name = "textBoxCustomerLogoFile";
            this.textBoxCustomerLogoFile.TextChanged += new System.EventHandler(this.textBoxCustomerLogoFile_TextChanged);
            // 
            // labelCustomerLogoFileTag
            // 
            resources.ApplyResources(this.labelCustomerLogoFileTag, "labelCustomerLogoFileTag");
            this.labelCustomerLogoFileTag.Name = "labelCustomerLogoFileTag";
            // 
            // pbarCustomerLogo
            // 
            resources.ApplyResources(this.pbarCustomerLogo, "pbarCustomerLogo");
            this.pbarCustomerLogo.Name = "pbarCustomerLogo";
            // 
            // buttonCancelSetCustomerLogo
            // 
            resources.ApplyResources(this.buttonCancelSetCustomerLogo, "buttonCancelSetCustomerLogo");
            this.buttonCancelSetCustomerLogo.Name = "buttonCancelSetCustomerLogo";
            this.buttonCancelSetCustomerLogo.UseVisualStyleBackColor = true;
            this.buttonCancelSetCustomerLogo.Click += new System.EventHandler(this.buttonCancelSetCustomerLogo_Click);
            // 
            // buttonDefaultCustomerLogo
            // 
            resources.ApplyResources(this.buttonDefaultCustomerLogo, "buttonDefaultCustomerLogo");
            this.buttonDefaultCustomerLogo.Name = "buttonDefaultCustomerLogo";
            this.buttonDefaultCustomerLogo.UseVisualStyleBackColor = true;
            this.buttonDefaultCustomerLogo.Click += new System.EventHandler(this.buttonDefaultCustomerLogo_Click);
            // 
            // buttonSetNewCustomerLogo
            // 
            resources.ApplyResources(this.buttonSetNewCustomerLogo, "buttonSetNewCustomerLogo");
            this.buttonSetNewCustomerLogo.Name = "buttonSetNewCustomerLogo";
            this.buttonSetNewCustomerLogo.UseVisualStyleBackColor = true;
            this.buttonSetNewCustomerLogo.Click += new System.EventHandler(this.buttonSetNewCustomerLogo_Click);
            // 
            // labelCustLogoPanelTag
            // 
            resources.ApplyResources(this.labelCustLogoPanelTag, "labelCustLogoPanelTag");
            this.labelCustLogoPanelTag.Name = "labelCustLogoPanelTag";
            // 
            // labelCustomerLogoProgress
            // 
            resources.ApplyResources(this.labelCustomerLogoProgress, "labelCustomerLogoProgress");
            this.labelCustomerLogoProgress.Name = "labelCustomerLogoProgress";
            // 
            // panelCustomFuel
            // 
            resources.ApplyResources(this.panelCustomFuel, "panelCustomFuel");
            this.panelCustomFuel.Controls.Add(this.labelFuelName2);
            this.panelCustomFuel.Controls.Add(this.labelFuelNameTag2);
            this.panelCustomFuel.Controls.Add(this.labelFuelName1);
            this.panelCustomFuel.Controls.Add(this.labelFuelNameTag1);
            this.panelCustomFuel.Controls.Add(this.buttonCancelCustomFuel);
            this.panelCustomFuel.Controls.Add(this.buttonClearCustFuel2);
            this.panelCustomFuel.Controls.Add(this.buttonClearCustFuel1);
            this.panelCustomFuel.Controls.Add(this.buttonSetCustFuel2);
            this.panelCustomFuel.Controls.Add(this.buttonSetCustFuel1);
            this.panelCustomFuel.Controls.Add(this.labelCustomFuelPanelTag);
            this.panelCustomFuel.Name = "panelCustomFuel";
            this.panelCustomFuel.VisibleChanged += new System.EventHandler(this.panelCustomFuel_VisibleChanged);
            // 
            // labelFuelName2
            // 
            resources.ApplyResources(this.labelFuelName2, "labelFuelName2");
            this.labelFuelName2.Name = "labelFuelName2";
            // 
            // labelFuelNameTag2
            // 
            resources.ApplyResources(this.labelFuelNameTag2, "labelFuelNameTag2");
            this.labelFuelNameTag2.Name = "labelFuelNameTag2";
            // 
            // labelFuelName1
            // 
            resources.ApplyResources(this.labelFuelName1, "labelFuelName1");
            this.labelFuelName1.Name = "labelFuelName1";
            // 
            // labelFuelNameTag1
            // 
            resources.ApplyResources(this.labelFuelNameTag1, "labelFuelNameTag1");
            this.labelFuelNameTag1.Name = "labelFuelNameTag1";
            // 
            // buttonCancelCustomFuel
            // 
            resources.ApplyResources(this.buttonCancelCustomFuel, "buttonCancelCustomFuel");
            this.buttonCancelCustomFuel.Name = "buttonCancelCustomFuel";
            this.buttonCancelCustomFuel.UseVisualStyleBackColor = true;
            this.buttonCancelCustomFuel.Click += new System.EventHandler(this.buttonCancelCustomFuel_Click);
            // 
            // buttonClearCustFuel2
            // 
            resources.ApplyResources(this.buttonClearCustFuel2, "buttonClearCustFuel2");
            this.buttonClearCustFuel2.Name = "buttonClearCustFuel2";
            this.buttonClearCustFuel2.UseVisualStyleBackColor = true;
            this.buttonClearCustFuel2.Click += new System.EventHandler(this.buttonClearCustFuel2_Click);
            // 
            // buttonClearCustFuel1
            // 
            resources.ApplyResources(this.buttonClearCustFuel1, "buttonClearCustFuel1");
            this.buttonClearCustFuel1.Name = "buttonClearCustFuel1";
            this.buttonClearCustFuel1.UseVisualStyleBackColor = true;
            this.buttonClearCustFuel1.Click += new System.EventHandler(this.buttonClearCustFuel1_Click);
            // 
            // buttonSetCustFuel2
            // 
            resources.ApplyResources(this.buttonSetCustFuel2, "buttonSetCustFuel2");
            this.buttonSetCustFuel2.Name = "buttonSetCustFuel2";
            this.buttonSetCustFuel2.UseVisualStyleBackColor = true;
            this.buttonSetCustFuel2.Click += new System.EventHandler(this.buttonSetCustFuel2_Click);
            // 
            // buttonSetCustFuel1
            // 
            resources.ApplyResources(this.buttonSetCustFuel1, "buttonSetCustFuel1");
            this.buttonSetCustFuel1.Name = "buttonSetCustFuel1";
            this.buttonSetCustFuel1.UseVisualStyleBackColor = true;
            this.buttonSetCustFuel1.Click += new System.EventHandler(this.buttonSetCustFuel1_Click);
            // 
            // labelCustomFuelPanelTag
            // 
            resources.ApplyResources(this.labelCustomFuelPanelTag, "labelCustomFuelPanelTag");
            this.labelCustomFuelPanelTag.Name = "labelCustomFuelPanelTag";
            // 
            // panelSoftwareUpdate
            // 
            resources.ApplyResources(this.panelSoftwareUpdate, "panelSoftwareUpdate");
            this.panelSoftwareUpdate.Controls.Add(this.labelSoftwareUpdatePanelTag);
            this.panelSoftwareUpdate.Controls.Add(this.labelSoftwareUpdateMessage);
            this.panelSoftwareUpdate.Controls.Add(this.buttonUpdateFileBrowse);
            this.panelSoftwareUpdate.Controls.Add(this.pbarSoftwareUpdate);
            this.panelSoftwareUpdate.Controls.Add(this.textBoxSoftwareUpdateFile);
            this.panelSoftwareUpdate.Controls.Add(this.buttonPerformUpdate);
            this.panelSoftwareUpdate.Controls.Add(this.labelSoftwareUpdateProgress);
            this.panelSoftwareUpdate.Controls.Add(this.labelFileVersionTag);
            this.panelSoftwareUpdate.Controls.Add(this.labelFileVersion);
            this.panelSoftwareUpdate.Controls.Add(this.labelInstrumentVersion);
            this.panelSoftwareUpdate.Controls.Add(this.labelInstrumentVersionTag);
            this.panelSoftwareUpdate.Controls.Add(this.labelUpdateFilenameTag);
            this.panelSoftwareUpdate.Name = "panelSoftwareUpdate";
            this.panelSoftwareUpdate.VisibleChanged += new System.EventHandler(this.panelSoftwareUpdate_VisibleChanged);
            // 
            // labelSoftwareUpdatePanelTag
            // 
            resources.ApplyResources(this.labelSoftwareUpdatePanelTag, "labelSoftwareUpdatePanelTag");
            this.labelSoftwareUpdatePanelTag.Name = "labelSoftwareUpdatePanelTag";
            // 
            // labelSoftwareUpdateMessage
            // 
            resources.ApplyResources(this.labelSoftwareUpdateMessage, "labelSoftwareUpdateMessage");
            this.labelSoftwareUpdateMessage.MinimumSize = new System.Drawing.Size(248, 0);
            this.labelSoftwareUpdateMessage.Name = "labelSoftwareUpdateMessage";
            // 
            // buttonUpdateFileBrowse
            // 
            resources.ApplyResources(this.buttonUpdateFileBrowse, "buttonUpdateFileBrowse");
            this.buttonUpdateFileBrowse.Name = "buttonUpdateFileBrowse";
            this.buttonUpdateFileBrowse.UseVisualStyleBackColor = true;
            this.buttonUpdateFileBrowse.Click += new System.EventHandler(this.buttonUpdateFileBrowse_Click);
            // 
            // pbarSoftwareUpdate
            // 
            resources.ApplyResources(this.pbarSoftwareUpdate, "pbarSoftwareUpdate");
            this.pbarSoftwareUpdate.Name = "pbarSoftwareUpdate";
            // 
            // textBoxSoftwareUpdateFile
            // 
            resources.ApplyResources(this.textBoxSoftwareUpdateFile, "textBoxSoftwareUpdateFile");
            this.textBoxSoftwareUpdateFile.Name = "textBoxSoftwareUpdateFile";
            this.textBoxSoftwareUpdateFile.TextChanged += new System.EventHandler(this.textBoxSoftwareUpdateFile_TextChanged);
            // 
            // buttonPerformUpdate
            // 
            resources.ApplyResources(this.buttonPerformUpdate, "buttonPerformUpdate");
            this.buttonPerformUpdate.Name = "buttonPerformUpdate";
            this.buttonPerformUpdate.UseVisualStyleBackColor = true;
            this.buttonPerformUpdate.Click += new System.EventHandler(this.buttonPerformUpdate_Click);
            // 
            // labelSoftwareUpdateProgress
            // 
            resources.ApplyResources(this.labelSoftwareUpdateProgress, "labelSoftwareUpdateProgress");
            this.labelSoftwareUpdateProgress.Name = "labelSoftwareUpdateProgress";
            // 
            // labelFileVersionTag
            // 
            resources.ApplyResources(this.labelFileVersionTag, "labelFileVersionTag");
            this.labelFileVersionTag.Name = "labelFileVersionTag";
            // 
            // labelFileVersion
            // 
            resources.ApplyResources(this.labelFileVersion, "labelFileVersion");
            this.labelFileVersion.Name = "labelFileVersion";
            // 
            // labelInstrumentVersion
            // 
            resources.ApplyResources(this.labelInstrumentVersion, "labelInstrumentVersion");
            this.labelInstrumentVersion.Name = "labelInstrumentVersion";
            // 
            // labelInstrumentVersionTag
            // 
            resources.ApplyResources(this.labelInstrumentVersionTag, "labelInstrumentVersionTag");
            this.labelInstrumentVersionTag.Name = "labelInstrumentVersionTag";
            // 
            // labelUpdateFilenameTag
            // 
            resources.ApplyResources(this.labelUpdateFilenameTag, "labelUpdateFilenameTag");
            this.labelUpdateFilenameTag.Name = "labelUpdateFilenameTag";
            // 
            // panelSavedLogged
            // 
            resources.ApplyResources(this.panelSavedLogged, "panelSavedLogged");
            this.panelSavedLogged.Controls.Add(this.buttonSavedLoggedBrowse);
            this.panelSavedLogged.Controls.Add(this.pbarSavedLogged);
            this.panelSavedLogged.Controls.Add(this.textBoxSavedLoggedFile);
            this.panelSavedLogged.Controls.Add(this.buttonSavedLoggedCancel);
            this.panelSavedLogged.Controls.Add(this.buttonSavedLoggedRetrieve);
            this.panelSavedLogged.Controls.Add(this.labelSavedOrLoggedTag);
            this.panelSavedLogged.Controls.Add(this.labelSaveLogCountTag);
            this.panelSavedLogged.Controls.Add(this.labelSavedLoggedProgressTag);
            this.panelSavedLogged.Controls.Add(this.labelSaveLogPathTag);
            this.panelSavedLogged.Name = "panelSavedLogged";
            this.panelSavedLogged.VisibleChanged += new System.EventHandler(this.panelSavedLogged_VisibleChanged);
            // 
            // buttonSavedLoggedBrowse
            // 
            resources.ApplyResources(this.buttonSavedLoggedBrowse, "buttonSavedLoggedBrowse");
            this.buttonSavedLoggedBrowse.Name = "buttonSavedLoggedBrowse";
            this.buttonSavedLoggedBrowse.UseVisualStyleBackColor = true;
            this.buttonSavedLoggedBrowse.Click += new System.EventHandler(this.buttonSavedLoggedBrowse_Click);
            // 
            // pbarSavedLogged
            // 
            resources.ApplyResources(this.pbarSavedLogged, "pbarSavedLogged");
            this.pbarSavedLogged.Name = "pbarSavedLogged";
            // 
            // textBoxSavedLoggedFile
            // 
            resources.ApplyResources(this.textBoxSavedLoggedFile, "textBoxSavedLoggedFile");
            this.textBoxSavedLoggedFile.Name = "textBoxSavedLoggedFile";
            // 
            // buttonSavedLoggedCancel
            // 
            resources.ApplyResources(this.buttonSavedLoggedCancel, "buttonSavedLoggedCancel");
            this.buttonSavedLoggedCancel.Name = "buttonSavedLoggedCancel";
            this.buttonSavedLoggedCancel.UseVisualStyleBackColor = true;
            this.buttonSavedLoggedCancel.Click += new System.EventHandler(this.buttonSavedLoggedCancel_Click);
            // 
            // buttonSavedLoggedRetrieve
            // 
            resources.ApplyResources(this.buttonSavedLoggedRetrieve, "buttonSavedLoggedRetrieve");
            this.buttonSavedLoggedRetrieve.Name = "buttonSavedLoggedRetrieve";
            this.buttonSavedLoggedRetrieve.UseVisualStyleBackColor = true;
            this.buttonSavedLoggedRetrieve.Click += new System.EventHandler(this.buttonSavedLoggedRetrieve_Click);
            // 
            // labelSavedOrLoggedTag
            // 
            resources.ApplyResources(this.labelSavedOrLoggedTag, "labelSavedOrLoggedTag");
            this.labelSavedOrLoggedTag.Name = "labelSavedOrLoggedTag";
            // 
            // labelSaveLogCountTag
            // 
            resources.ApplyResources(this.labelSaveLogCountTag, "labelSaveLogCountTag");
            this.labelSaveLogCountTag.Name = "labelSaveLogCountTag";
            // 
            // labelSavedLoggedProgressTag
            // 
            resources.ApplyResources(this.labelSavedLoggedProgressTag, "labelSavedLoggedProgressTag");
            this.labelSavedLoggedProgressTag.Name = "labelSavedLoggedProgressTag";
            // 
            // labelSaveLogPathTag
            // 
            resources.ApplyResources(this.labelSaveLogPathTag, "labelSaveLogPathTag");
            this.labelSaveLogPathTag.Name = "labelSaveLogPathTag";
            // 
            // panelPCA3BSmart
            // 
            this.panelPCA3BSmart.Controls.Add(this.PCA3BSmartGroupBox);
            this.panelPCA3BSmart.Controls.Add(this.BSmartInfoTable);
            this.panelPCA3BSmart.Controls.Add(this.BSmartSensorsPresent);
            resources.ApplyResources(this.panelPCA3BSmart, "panelPCA3BSmart");
            this.panelPCA3BSmart.Name = "panelPCA3BSmart";
            this.panelPCA3BSmart.VisibleChanged += new System.EventHandler(this.panelPCA3BSmart_VisibleChanged);
            // 
            // PCA3BSmartGroupBox
            // 
            this.PCA3BSmartGroupBox.Controls.Add(this.SensorNames);
            this.PCA3BSmartGroupBox.Controls.Add(this.CalibratedSensorText);
            this.PCA3BSmartGroupBox.Controls.Add(this.PCA3BSmartSet);
            this.PCA3BSmartGroupBox.Controls.Add(this.PCA3BSmartClear);
            this.PCA3BSmartGroupBox.Controls.Add(this.BSmartCode);
            this.PCA3BSmartGroupBox.Controls.Add(this.PCA3BSmartCode);
            resources.ApplyResources(this.PCA3BSmartGroupBox, "PCA3BSmartGroupBox");
            this.PCA3BSmartGroupBox.Name = "PCA3BSmartGroupBox";
            this.PCA3BSmartGroupBox.TabStop = false;
            // 
            // SensorNames
            // 
            this.SensorNames.FormattingEnabled = true;
            resources.ApplyResources(this.SensorNames, "SensorNames");
            this.SensorNames.Name = "SensorNames";
            this.SensorNames.SelectedIndexChanged += new System.EventHandler(this.SensorNames_SelectedIndexChanged);
            // 
            // CalibratedSensorText
            // 
            resources.ApplyResources(this.CalibratedSensorText, "CalibratedSensorText");
            this.CalibratedSensorText.Name = "CalibratedSensorText";
            // 
            // PCA3BSmartSet
            // 
            resources.ApplyResources(this.PCA3BSmartSet, "PCA3BSmartSet");
            this.PCA3BSmartSet.Name = "PCA3BSmartSet";
            this.PCA3BSmartSet.UseVisualStyleBackColor = true;
            this.PCA3BSmartSet.Click += new System.EventHandler(this.PCA3BSmartSet_Click);
            // 
            // PCA3BSmartClear
            // 
            resources.ApplyResources(this.PCA3BSmartClear, "PCA3BSmartClear");
            this.PCA3BSmartClear.Name = "PCA3BSmartClear";
            this.PCA3BSmartClear.UseVisualStyleBackColor = true;
            this.PCA3BSmartClear.Click += new System.EventHandler(this.PCA3BSmartClear_Click);
            // 
            // BSmartCode
            // 
            resources.ApplyResources(this.BSmartCode, "BSmartCode");
            this.BSmartCode.Name = "BSmartCode";
            // 
            // PCA3BSmartCode
            // 
            resources.ApplyResources(this.PCA3BSmartCode, "PCA3BSmartCode");
            this.PCA3BSmartCode.Name = "PCA3BSmartCode";
            // 
            // BSmartInfoTable
            // 
            this.BSmartInfoTable.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.BSmartInfoTable, "BSmartInfoTable");
            this.BSmartInfoTable.Controls.Add(this.BSmartCode4, 4, 4);
            this.BSmartInfoTable.Controls.Add(this.BSmartCode3, 4, 3);
            this.BSmartInfoTable.Controls.Add(this.BSmartCode2, 4, 2);
            this.BSmartInfoTable.Controls.Add(this.CalStatus4, 2, 4);
            this.BSmartInfoTable.Controls.Add(this.CalStatus3, 2, 3);
            this.BSmartInfoTable.Controls.Add(this.CalStatus2, 2, 2);
            this.BSmartInfoTable.Controls.Add(this.CalStatus1, 2, 1);
            this.BSmartInfoTable.Controls.Add(this.CalDate4, 1, 4);
            this.BSmartInfoTable.Controls.Add(this.CalType4, 3, 4);
            this.BSmartInfoTable.Controls.Add(this.BSmart4, 0, 4);
            this.BSmartInfoTable.Controls.Add(this.CalType3, 3, 3);
            this.BSmartInfoTable.Controls.Add(this.CalDate3, 1, 3);
            this.BSmartInfoTable.Controls.Add(this.BSmart3, 0, 3);
            this.BSmartInfoTable.Controls.Add(this.CalType2, 3, 2);
            this.BSmartInfoTable.Controls.Add(this.CalDate2, 1, 2);
            this.BSmartInfoTable.Controls.Add(this.BSmart2, 0, 2);
            this.BSmartInfoTable.Controls.Add(this.CalType1, 3, 1);
            this.BSmartInfoTable.Controls.Add(this.CalDate1, 1, 1);
            this.BSmartInfoTable.Controls.Add(this.BSmart1, 0, 1);
            this.BSmartInfoTable.Controls.Add(this.LastCalibration, 1, 0);
            this.BSmartInfoTable.Controls.Add(this.SensorText, 0, 0);
            this.BSmartInfoTable.Controls.Add(this.CalType, 3, 0);
            this.BSmartInfoTable.Controls.Add(this.CalStatus, 2, 0);
            this.BSmartInfoTable.Controls.Add(this.PreviousBSmartCode, 4, 0);
            this.BSmartInfoTable.Controls.Add(this.BSmartCode1, 4, 1);
            this.BSmartInfoTable.Name = "BSmartInfoTable";
            // 
            // BSmartCode4
            // 
            resources.ApplyResources(this.BSmartCode4, "BSmartCode4");
            this.BSmartCode4.Name = "BSmartCode4";
            // 
            // BSmartCode3
            // 
            resources.ApplyResources(this.BSmartCode3, "BSmartCode3");
            this.BSmartCode3.Name = "BSmartCode3";
            // 
            // BSmartCode2
            // 
            resources.ApplyResources(this.BSmartCode2, "BSmartCode2");
            this.BSmartCode2.Name = "BSmartCode2";
            // 
            // CalStatus4
            // 
            resources.ApplyResources(this.CalStatus4, "CalStatus4");
            this.CalStatus4.Name = "CalStatus4";
            // 
            // CalStatus3
            // 
            resources.ApplyResources(this.CalStatus3, "CalStatus3");
            this.CalStatus3.Name = "CalStatus3";
            // 
            // CalStatus2
            // 
            resources.ApplyResources(this.CalStatus2, "CalStatus2");
            this.CalStatus2.Name = "CalStatus2";
            // 
            // CalStatus1
            // 
            resources.ApplyResources(this.CalStatus1, "CalStatus1");
            this.CalStatus1.Name = "CalStatus1";
            // 
            // CalDate4
            // 
            resources.ApplyResources(this.CalDate4, "CalDate4");
            this.CalDate4.Name = "CalDate4";
            // 
            // CalType4
            // 
            resources.ApplyResources(this.CalType4, "CalType4");
            this.CalType4.Name = "CalType4";
            // 
            // BSmart4
            // 
            resources.ApplyResources(this.BSmart4, "BSmart4");
            this.BSmart4.Name = "BSmart4";
            // 
            // CalType3
            // 
            resources.ApplyResources(this.CalType3, "CalType3");
            this.CalType3.Name = "CalType3";
            // 
            // CalDate3
            // 
            resources.ApplyResources(this.CalDate3, "CalDate3");
            this.CalDate3.Name = "CalDate3";
            // 
            // BSmart3
            // 
            resources.ApplyResources(this.BSmart3, "BSmart3");
            this.BSmart3.Name = "BSmart3";
            // 
            // CalType2
            // 
            resources.ApplyResources(this.CalType2, "CalType2");
            this.CalType2.Name = "CalType2";
            // 
            // CalDate2
            // 
            resources.ApplyResources(this.CalDate2, "CalDate2");
            this.CalDate2.Name = "CalDate2";
            // 
            // BSmart2
            // 
            resources.ApplyResources(this.BSmart2, "BSmart2");
            this.BSmart2.Name = "BSmart2";
            // 
            // CalType1
            // 
            resources.ApplyResources(this.CalType1, "CalType1");
            this.CalType1.Name = "CalType1";
            // 
            // CalDate1
            // 
            resources.ApplyResources(this.CalDate1, "CalDate1");
            this.CalDate1.Name = "CalDate1";
            // 
            // BSmart1
            // 
            resources.ApplyResources(this.BSmart1, "BSmart1");
            this.BSmart1.Name = "BSmart1";
            // 
            // LastCalibration
            // 
            resources.ApplyResources(this.LastCalibration, "LastCalibration");
            this.LastCalibration.Name = "LastCalibration";
            // 
            // SensorText
            // 
            resources.ApplyResources(this.SensorText, "SensorText");
            this.SensorText.Name = "SensorText";
            // 
            // CalType
            // 
            resources.ApplyResources(this.CalType, "CalType");
            this.CalType.Name = "CalType";
            // 
            // CalStatus
            // 
            resources.ApplyResources(this.CalStatus, "CalStatus");
            this.CalStatus.Name = "CalStatus";
            // 
            // PreviousBSmartCode
            // 
            resources.ApplyResources(this.PreviousBSmartCode, "PreviousBSmartCode");
            this.PreviousBSmartCode.Name = "PreviousBSmartCode";
            // 
            // BSmartCode1
            // 
            resources.ApplyResources(this.BSmartCode1, "BSmartCode1");
            this.BSmartCode1.Name = "BSmartCode1";
            // 
            // BSmartSensorsPresent
            // 
            resources.ApplyResources(this.BSmartSensorsPresent, "BSmartSensorsPresent");
            this.BSmartSensorsPresent.Name = "BSmartSensorsPresent";
            // 
            // panelBSmartManual
            // 
            this.panelBSmartManual.Controls.Add(this.maskedTextBoxBSmartCode);
            this.panelBSmartManual.Controls.Add(this.labelBSmartCodeStatus);
            this.panelBSmartManual.Controls.Add(this.labelBSmartManualTag);
            this.panelBSmartManual.Controls.Add(this.labelBSmartCodeTag);
            this.panelBSmartManual.Controls.Add(this.buttonBSmartCancel);
            this.panelBSmartManual.Controls.Add(this.buttonBSmartSet);
            this.panelBSmartManual.Controls.Add(this.buttonBSmartCheck);
            resources.ApplyResources(this.panelBSmartManual, "panelBSmartManual");
            this.panelBSmartManual.Name = "panelBSmartManual";
            this.panelBSmartManual.VisibleChanged += new System.EventHandler(this.panelBSmartManual_VisibleChanged);
            // 
            // maskedTextBoxBSmartCode
            // 
            resources.ApplyResources(this.maskedTextBoxBSmartCode, "maskedTextBoxBSmartCode");
            this.maskedTextBoxBSmartCode.Name = "maskedTextBoxBSmartCode";
            // 
            // labelBSmartCodeStatus
            // 
            resources.ApplyResources(this.labelBSmartCodeStatus, "labelBSmartCodeStatus");
            this.labelBSmartCodeStatus.Name = "labelBSmartCodeStatus";
            // 
            // labelBSmartManualTag
            // 
            resources.ApplyResources(this.labelBSmartManualTag, "labelBSmartManualTag");
            this.labelBSmartManualTag.Name = "labelBSmartManualTag";
            // 
            // labelBSmartCodeTag
            // 
            resources.ApplyResources(this.labelBSmartCodeTag, "labelBSmartCodeTag");
            this.labelBSmartCodeTag.Name = "labelBSmartCodeTag";
            // 
            // buttonBSmartCancel
            // 
            resources.ApplyResources(this.buttonBSmartCancel, "buttonBSmartCancel");
            this.buttonBSmartCancel.Name = "buttonBSmartCancel";
            this.buttonBSmartCancel.UseVisualStyleBackColor = true;
            this.buttonBSmartCancel.Click += new System.EventHandler(this.buttonBSmartCancel_Click);
            // 
            // buttonBSmartSet
            // 
            resources.ApplyResources(this.buttonBSmartSet, "buttonBSmartSet");
            this.buttonBSmartSet.Name = "buttonBSmartSet";
            this.buttonBSmartSet.UseVisualStyleBackColor = true;
            this.buttonBSmartSet.Click += new System.EventHandler(this.buttonBSmartSet_Click);
            // 
            // buttonBSmartCheck
            // 
            resources.ApplyResources(this.buttonBSmartCheck, "buttonBSmartCheck");
            this.buttonBSmartCheck.Name = "buttonBSmartCheck";
            this.buttonBSmartCheck.UseVisualStyleBackColor = true;
            this.buttonBSmartCheck.Click += new System.EventHandler(this.buttonBSmartCheck_Click);
            // 
            // panelTime
            // 
            resources.ApplyResources(this.panelTime, "panelTime");
            this.panelTime.Controls.Add(this.buttonCancelInstrumentTime);
            this.panelTime.Controls.Add(this.buttonSetInstrumentTime);
            this.panelTime.Controls.Add(this.labelSystemTime);
            this.panelTime.Controls.Add(this.labelSystemTimeTag);
            this.panelTime.Controls.Add(this.labelInstrumentTime);
            this.panelTime.Controls.Add(this.labelInstrumentTimeTag);
            this.panelTime.Name = "panelTime";
            this.panelTime.VisibleChanged += new System.EventHandler(this.panelTime_VisibleChanged);
            // 
            // buttonCancelInstrumentTime
            // 
            resources.ApplyResources(this.buttonCancelInstrumentTime, "buttonCancelInstrumentTime");
            this.buttonCancelInstrumentTime.Name = "buttonCancelInstrumentTime";
            this.buttonCancelInstrumentTime.UseVisualStyleBackColor = true;
            this.buttonCancelInstrumentTime.Click += new System.EventHandler(this.buttonCancelInstrumentTime_Click);
            // 
            // buttonSetInstrumentTime
            // 
            resources.ApplyResources(this.buttonSetInstrumentTime, "buttonSetInstrumentTime");
            this.buttonSetInstrumentTime.Name = "buttonSetInstrumentTime";
            this.buttonSetInstrumentTime.UseVisualStyleBackColor = true;
            this.buttonSetInstrumentTime.Click += new System.EventHandler(this.buttonSetInstrumentTime_Click);
            // 
            // labelSystemTime
            // 
            resources.ApplyResources(this.labelSystemTime, "labelSystemTime");
            this.labelSystemTime.Name = "labelSystemTime";
            // 
            // labelSystemTimeTag
            // 
            resources.ApplyResources(this.labelSystemTimeTag, "labelSystemTimeTag");
            this.labelSystemTimeTag.Name = "labelSystemTimeTag";
            // 
            // labelInstrumentTime
            // 
            resources.ApplyResources(this.labelInstrumentTime, "labelInstrumentTime");
            this.labelInstrumentTime.Name = "labelInstrumentTime";
            // 
            // labelInstrumentTimeTag
            // 
            resources.ApplyResources(this.labelInstrumentTimeTag, "labelInstrumentTimeTag");
            this.labelInstrumentTimeTag.Name = "labelInstrumentTimeTag";
            // 
            // panelCalPass
            // 
            resources.ApplyResources(this.panelCalPass, "panelCalPass");
            this.panelCalPass.Controls.Add(this.textBoxNewCalPass);
            this.panelCalPass.Controls.Add(this.buttonCancelCalibrationPassword);
            this.panelCalPass.Controls.Add(this.buttonSetCalibrationPassword);
            this.panelCalPass.Controls.Add(this.labelExistingCalPassTag);
            this.panelCalPass.Controls.Add(this.labelNewCalPassTag);
            this.panelCalPass.Controls.Add(this.labelNewCalPass);
            this.panelCalPass.Name = "panelCalPass";
            this.panelCalPass.VisibleChanged += new System.EventHandler(this.panelCalPass_VisibleChanged);
            // 
            // textBoxNewCalPass
            // 
            resources.ApplyResources(this.textBoxNewCalPass, "textBoxNewCalPass");
            this.textBoxNewCalPass.Name = "textBoxNewCalPass";
            // 
            // buttonCancelCalibrationPassword
            // 
            resources.ApplyResources(this.buttonCancelCalibrationPassword, "buttonCancelCalibrationPassword");
            this.buttonCancelCalibrationPassword.Name = "buttonCancelCalibrationPassword";
            this.buttonCancelCalibrationPassword.UseVisualStyleBackColor = true;
            this.buttonCancelCalibrationPassword.Click += new System.EventHandler(this.buttonCancelCalibrationPassword_Click);
            // 
            // buttonSetCalibrationPassword
            // 
            resources.ApplyResources(this.buttonSetCalibrationPassword, "buttonSetCalibrationPassword");
            this.buttonSetCalibrationPassword.Name = "buttonSetCalibrationPassword";
            this.buttonSetCalibrationPassword.UseVisualStyleBackColor = true;
            this.buttonSetCalibrationPassword.Click += new System.EventHandler(this.buttonSetCalibrationPassword_Click);
            // 
            // labelExistingCalPassTag
            // 
            resources.ApplyResources(this.labelExistingCalPassTag, "labelExistingCalPassTag");
            this.labelExistingCalPassTag.Name = "labelExistingCalPassTag";
            // 
            // labelNewCalPassTag
            // 
            resources.ApplyResources(this.labelNewCalPassTag, "labelNewCalPassTag");
            this.labelNewCalPassTag.Name = "labelNewCalPassTag";
            // 
            // labelNewCalPass
            // 
            resources.ApplyResources(this.labelNewCalPass, "labelNewCalPass");
            this.labelNewCalPass.Name = "labelNewCalPass";
            // 
            // panelLanguage
            // 
            this.panelLanguage.Controls.Add(this.userControlLanguageSettings);
            resources.ApplyResources(this.panelLanguage, "panelLanguage");
            this.panelLanguage.Name = "panelLanguage";
            // 
            // userControlLanguageSettings
            // 
            resources.ApplyResources(this.userControlLanguageSettings, "userControlLanguageSettings");
            this.userControlLanguageSettings.Name = "userControlLanguageSettings";
            this.userControlLanguageSettings.RelaunchApplication += new System.EventHandler(this.userControlLanguageSettings_RelaunchApplication);
            // 
            // panelCustomerID
            // 
            resources.ApplyResources(this.panelCustomerID, "panelCustomerID");
            this.panelCustomerID.Controls.Add(this.buttonSetCustomerID);
            this.panelCustomerID.Controls.Add(this.labelCustomerIDPanelLabelTag);
            this.panelCustomerID.Controls.Add(this.textBoxCustID1);
            this.panelCustomerID.Controls.Add(this.buttonCancelCustomerID);
            this.panelCustomerID.Controls.Add(this.textBoxCustID2);
            this.panelCustomerID.Controls.Add(this.textBoxCustID3);
            this.panelCustomerID.Name = "panelCustomerID";
            this.panelCustomerID.VisibleChanged += new System.EventHandler(this.panelCustomerID_VisibleChanged);
            // 
            // buttonSetCustomerID
            // 
            resources.ApplyResources(this.buttonSetCustomerID, "buttonSetCustomerID");
            this.buttonSetCustomerID.Name = "buttonSetCustomerID";
            this.buttonSetCustomerID.UseVisualStyleBackColor = true;
            this.buttonSetCustomerID.Click += new System.EventHandler(this.buttonSetCustomerID_Click);
            // 
            // labelCustomerIDPanelLabelTag
            // 
            resources.ApplyResources(this.labelCustomerIDPanelLabelTag, "labelCustomerIDPanelLabelTag");
            this.labelCustomerIDPanelLabelTag.Name = "labelCustomerIDPanelLabelTag";
            // 
            // textBoxCustID1
            // 
            resources.ApplyResources(this.textBoxCustID1, "textBoxCustID1");
            this.textBoxCustID1.Name = "textBoxCustID1";
            // 
            // buttonCancelCustomerID
            // 
            resources.ApplyResources(this.buttonCancelCustomerID, "buttonCancelCustomerID");
            this.buttonCancelCustomerID.Name = "buttonCancelCustomerID";
            this.buttonCancelCustomerID.UseVisualStyleBackColor = true;
            this.buttonCancelCustomerID.Click += new System.EventHandler(this.buttonCancelCustomerID_Click);
            // 
            // textBoxCustID2
            // 
            resources.ApplyResources(this.textBoxCustID2, "textBoxCustID2");
            this.textBoxCustID2.Name = "textBoxCustID2";
            // 
            // textBoxCustID3
            // 
            resources.ApplyResources(this.textBoxCustID3, "textBoxCustID3");
            this.textBoxCustID3.Name = "textBoxCustID3";
            // 
            // panelTestIDs
            // 
            resources.ApplyResources(this.panelTestIDs, "panelTestIDs");
            this.panelTestIDs.Controls.Add(this.buttonNextTestID);
            this.panelTestIDs.Controls.Add(this.buttonPreviousTestID);
            this.panelTestIDs.Controls.Add(this.buttonSetTestID);
            this.panelTestIDs.Controls.Add(this.labelTestIDListPosition);
            this.panelTestIDs.Controls.Add(this.labelTestIDPanelLabelTag);
            this.panelTestIDs.Controls.Add(this.textBoxTestID1);
            this.panelTestIDs.Controls.Add(this.buttonCloseTestID);
            this.panelTestIDs.Controls.Add(this.textBoxTestID3);
            this.panelTestIDs.Controls.Add(this.textBoxTestID2);
            this.panelTestIDs.Name = "panelTestIDs";
            this.panelTestIDs.VisibleChanged += new System.EventHandler(this.panelTestIDs_VisibleChanged);
            // 
            // buttonNextTestID
            // 
            resources.ApplyResources(this.buttonNextTestID, "buttonNextTestID");
            this.buttonNextTestID.Name = "buttonNextTestID";
            this.buttonNextTestID.UseVisualStyleBackColor = true;
            this.buttonNextTestID.Click += new System.EventHandler(this.buttonNextTestID_Click);
            // 
            // buttonPreviousTestID
            // 
            resources.ApplyResources(this.buttonPreviousTestID, "buttonPreviousTestID");
            this.buttonPreviousTestID.Name = "buttonPreviousTestID";
            this.buttonPreviousTestID.UseVisualStyleBackColor = true;
            this.buttonPreviousTestID.Click += new System.EventHandler(this.buttonPreviousTestID_Click);
            // 
            // buttonSetTestID
            // 
            resources.ApplyResources(this.buttonSetTestID, "buttonSetTestID");
            this.buttonSetTestID.Name = "buttonSetTestID";
            this.buttonSetTestID.UseVisualStyleBackColor = true;
            this.buttonSetTestID.Click += new System.EventHandler(this.buttonSetTestID_Click);
            // 
            // labelTestIDListPosition
            // 
            resources.ApplyResources(this.labelTestIDListPosition, "labelTestIDListPosition");
            this.labelTestIDListPosition.Name = "labelTestIDListPosition";
            // 
            // labelTestIDPanelLabelTag
            // 
            resources.ApplyResources(this.labelTestIDPanelLabelTag, "labelTestIDPanelLabelTag");
            this.labelTestIDPanelLabelTag.Name = "labelTestIDPanelLabelTag";
            // 
            // textBoxTestID1
            // 
            resources.ApplyResources(this.textBoxTestID1, "textBoxTestID1");
            this.textBoxTestID1.Name = "textBoxTestID1";
            // 
            // buttonCloseTestID
            // 
            resources.ApplyResources(this.buttonCloseTestID, "buttonCloseTestID");
            this.buttonCloseTestID.Name = "buttonCloseTestID";
            this.buttonCloseTestID.UseVisualStyleBackColor = true;
            this.buttonCloseTestID.Click += new System.EventHandler(this.buttonCloseTestID_Click);
            // 
            // textBoxTestID3
            // 
            resources.ApplyResources(this.textBoxTestID3, "textBoxTestID3");
            this.textBoxTestID3.Name = "textBoxTestID3";
            // 
            // textBoxTestID2
            // 
            resources.ApplyResources(this.textBoxTestID2, "textBoxTestID2");
            this.textBoxTestID2.Name = "textBoxTestID2";
            // 
            // panelTimeMeters
            // 
            resources.ApplyResources(this.panelTimeMeters, "panelTimeMeters");
            this.panelTimeMeters.Controls.Add(this.labelTimeMeterPanelTag);
            this.panelTimeMeters.Controls.Add(this.labelPurgeTime);
            this.panelTimeMeters.Controls.Add(this.buttonOkTimeMeters);
            this.panelTimeMeters.Controls.Add(this.labelPurgeTimeTag);
            this.panelTimeMeters.Controls.Add(this.labelPumpTime);
            this.panelTimeMeters.Controls.Add(this.labelInstrTime);
            this.panelTimeMeters.Controls.Add(this.labelPumpTimeTag);
            this.panelTimeMeters.Controls.Add(this.labelInstrTimeTag);
            this.panelTimeMeters.Name = "panelTimeMeters";
            this.panelTimeMeters.VisibleChanged += new System.EventHandler(this.panelTimeMeters_VisibleChanged);
            // 
            // labelTimeMeterPanelTag
            // 
            resources.ApplyResources(this.labelTimeMeterPanelTag, "labelTimeMeterPanelTag");
            this.labelTimeMeterPanelTag.Name = "labelTimeMeterPanelTag";
            // 
            // labelPurgeTime
            // 
            resources.ApplyResources(this.labelPurgeTime, "labelPurgeTime");
            this.labelPurgeTime.Name = "labelPurgeTime";
            // 
            // buttonOkTimeMeters
            // 
            resources.ApplyResources(this.buttonOkTimeMeters, "buttonOkTimeMeters");
            this.buttonOkTimeMeters.Name = "buttonOkTimeMeters";
            this.buttonOkTimeMeters.UseVisualStyleBackColor = true;
            this.buttonOkTimeMeters.Click += new System.EventHandler(this.buttonOkTimeMeters_Click);
            // 
            // labelPurgeTimeTag
            // 
            resources.ApplyResources(this.labelPurgeTimeTag, "labelPurgeTimeTag");
            this.labelPurgeTimeTag.Name = "labelPurgeTimeTag";
            // 
            // labelPumpTime
            // 
            resources.ApplyResources(this.labelPumpTime, "labelPumpTime");
            this.labelPumpTime.Name = "labelPumpTime";
            // 
            // labelInstrTime
            // 
            resources.ApplyResources(this.labelInstrTime, "labelInstrTime");
            this.labelInstrTime.Name = "labelInstrTime";
            // 
            // labelPumpTimeTag
            // 
            resources.ApplyResources(this.labelPumpTimeTag, "labelPumpTimeTag");
            this.labelPumpTimeTag.Name = "labelPumpTimeTag";
            // 
            // labelInstrTimeTag
            // 
            resources.ApplyResources(this.labelInstrTimeTag, "labelInstrTimeTag");
            this.labelInstrTimeTag.Name = "labelInstrTimeTag";
            // 
            // panelDefault
            // 
            resources.ApplyResources(this.panelDefault, "panelDefault");
            this.panelDefault.Controls.Add(this.labelDefaultPageMessage);
            this.panelDefault.Name = "panelDefault";
            this.panelDefault.VisibleChanged += new System.EventHandler(this.panelDefault_VisibleChanged);
            // 
            // labelDefaultPageMessage
            // 
            resources.ApplyResources(this.labelDefaultPageMessage, "labelDefaultPageMessage");
            this.labelDefaultPageMessage.Name = "labelDefaultPageMessage";
            // 
            // menuStrip1
            // 
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setInstrumentTimeToolStripMenuItem,
            this.calibrationPasswordToolStripMenuItem,
            this.timeMetersToolStripMenuItem,
            this.bSmartToolStripMenuItem,
            this.loggedDataToolStripMenuItem,
            this.savedMeasurementsToolStripMenuItem,
            this.testIDsToolStripMenuItem,
            this.userCustomerIDToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.customerLogoSetupToolStripMenuItem,
            this.customFuelToolStripMenuItem,
            this.updateInstrumentSoftwareToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // setInstrumentTimeToolStripMenuItem
            // 
            this.setInstrumentTimeToolStripMenuItem.Name = "setInstrumentTimeToolStripMenuItem";
            resources.ApplyResources(this.setInstrumentTimeToolStripMenuItem, "setInstrumentTimeToolStripMenuItem");
            this.setInstrumentTimeToolStripMenuItem.Click += new System.EventHandler(this.setInstrumentTimeToolStripMenuItem_Click);
            // 
            // calibrationPasswordToolStripMenuItem
            // 
            this.calibrationPasswordToolStripMenuItem.Name = "calibrationPasswordToolStripMenuItem";
            resources.ApplyResources(this.calibrationPasswordToolStripMenuItem, "calibrationPasswordToolStripMenuItem");
            this.calibrationPasswordToolStripMenuItem.Click += new System.EventHandler(this.calibrationPasswordToolStripMenuItem_Click);
            // 
            // timeMetersToolStripMenuItem
            // 
            this.timeMetersToolStripMenuItem.Name = "timeMetersToolStripMenuItem";
            resources.ApplyResources(this.timeMetersToolStripMenuItem, "timeMetersToolStripMenuItem");
            this.timeMetersToolStripMenuItem.Click += new System.EventHandler(this.timeMetersToolStripMenuItem_Click);
            // 
            // bSmartToolStripMenuItem
            // 
            this.bSmartToolStripMenuItem.Name = "bSmartToolStripMenuItem";
            resources.ApplyResources(this.bSmartToolStripMenuItem, "bSmartToolStripMenuItem");
            this.bSmartToolStripMenuItem.Click += new System.EventHandler(this.bSmartToolStripMenuItem_Click);
            // 
            // loggedDataToolStripMenuItem
            // 
            this.loggedDataToolStripMenuItem.Name = "loggedDataToolStripMenuItem";
            resources.ApplyResources(this.loggedDataToolStripMenuItem, "loggedDataToolStripMenuItem");
            this.loggedDataToolStripMenuItem.Click += new System.EventHandler(this.loggedDataToolStripMenuItem_Click);
            // 
            // savedMeasurementsToolStripMenuItem
            // 
            this.savedMeasurementsToolStripMenuItem.Name = "savedMeasurementsToolStripMenuItem";
            resources.ApplyResources(this.savedMeasurementsToolStripMenuItem, "savedMeasurementsToolStripMenuItem");
            this.savedMeasurementsToolStripMenuItem.Click += new System.EventHandler(this.savedMeasurementsToolStripMenuItem_Click);
            // 
            // testIDsToolStripMenuItem
            // 
            this.testIDsToolStripMenuItem.Name = "testIDsToolStripMenuItem";
            resources.ApplyResources(this.testIDsToolStripMenuItem, "testIDsToolStripMenuItem");
            this.testIDsToolStripMenuItem.Click += new System.EventHandler(this.testIDsToolStripMenuItem_Click);
            // 
            // userCustomerIDToolStripMenuItem
            // 
            this.userCustomerIDToolStripMenuItem.Name = "userCustomerIDToolStripMenuItem";
            resources.ApplyResources(this.userCustomerIDToolStripMenuItem, "userCustomerIDToolStripMenuItem");
            this.userCustomerIDToolStripMenuItem.Click += new System.EventHandler(this.userCustomerIDToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // customerLogoSetupToolStripMenuItem
            // 
            this.customerLogoSetupToolStripMenuItem.Name = "customerLogoSetupToolStripMenuItem";
            resources.ApplyResources(this.customerLogoSetupToolStripMenuItem, "customerLogoSetupToolStripMenuItem");
            this.customerLogoSetupToolStripMenuItem.Click += new System.EventHandler(this.customerLogoSetupToolStripMenuItem_Click);
            // 
            // customFuelToolStripMenuItem
            // 
            this.customFuelToolStripMenuItem.Name = "customFuelToolStripMenuItem";
            resources.ApplyResources(this.customFuelToolStripMenuItem, "customFuelToolStripMenuItem");
            this.customFuelToolStripMenuItem.Click += new System.EventHandler(this.customFuelToolStripMenuItem_Click);
            // 
            // updateInstrumentSoftwareToolStripMenuItem
            // 
            this.updateInstrumentSoftwareToolStripMenuItem.Name = "updateInstrumentSoftwareToolStripMenuItem";
            resources.ApplyResources(this.updateInstrumentSoftwareToolStripMenuItem, "updateInstrumentSoftwareToolStripMenuItem");
            this.updateInstrumentSoftwareToolStripMenuItem.Click += new System.EventHandler(this.updateInstrumentSoftwareToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.AutoToolTip = true;
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            this.languageToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // bwSoftwareUpdate
            // 
            this.bwSoftwareUpdate.WorkerReportsProgress = true;
            this.bwSoftwareUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwSoftwareUpdate_DoWork);
            this.bwSoftwareUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwSoftwareUpdate_RunWorkerCompleted);
            this.bwSoftwareUpdate.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwSoftwareUpdate_ProgressChanged);
            // 
            // bwSavedLogged
            // 
            this.bwSavedLogged.WorkerReportsProgress = true;
            this.bwSavedLogged.WorkerSupportsCancellation = true;
            this.bwSavedLogged.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwSavedLogged_DoWork);
            this.bwSavedLogged.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwSavedLogged_RunWorkerCompleted);
            this.bwSavedLogged.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwSavedLogged_ProgressChanged);
            // 
            // bwCustomerLogo
            // 
            this.bwCustomerLogo.WorkerReportsProgress = true;
            this.bwCustomerLogo.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwCustomerLogo_DoWork);
            this.bwCustomerLogo.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwCustomerLogo_RunWorkerCompleted);
            this.bwCustomerLogo.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwCustomerLogo_ProgressChanged);
            // 
            // FormMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxInstrumentPict)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.panelInstrumentSettings.ResumeLayout(false);
            this.groupBoxSettingsRunHoldFormat.ResumeLayout(false);
            this.groupBoxSettingsO2Reference.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSettingsO2RefSO2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSettingsO2RefNOx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSettingsO2RefCO)).EndInit();
            this.groupBoxSettingsUnits.ResumeLayout(false);
            this.panelCustomerLogo.ResumeLayout(false);
            this.panelCustomerLogo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCustomerLogoNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCustomerLogoCurrent)).EndInit();
            this.panelCustomFuel.ResumeLayout(false);
            this.panelCustomFuel.PerformLayout();
            this.panelSoftwareUpdate.ResumeLayout(false);
            this.panelSoftwareUpdate.PerformLayout();
            this.panelSavedLogged.ResumeLayout(false);
            this.panelSavedLogged.PerformLayout();
            this.panelPCA3BSmart.ResumeLayout(false);
            this.panelPCA3BSmart.PerformLayout();
            this.PCA3BSmartGroupBox.ResumeLayout(false);
            this.PCA3BSmartGroupBox.PerformLayout();
            this.BSmartInfoTable.ResumeLayout(false);
            this.BSmartInfoTable.PerformLayout();
            this.panelBSmartManual.ResumeLayout(false);
            this.panelBSmartManual.PerformLayout();
            this.panelTime.ResumeLayout(false);
            this.panelTime.PerformLayout();
            this.panelCalPass.ResumeLayout(false);
            this.panelCalPass.PerformLayout();
            this.panelLanguage.ResumeLayout(false);
            this.panelCustomerID.ResumeLayout(false);
            this.panelCustomerID.PerformLayout();
            this.panelTestIDs.ResumeLayout(false);
            this.panelTestIDs.PerformLayout();
            this.panelTimeMeters.ResumeLayout(false);
            this.panelTimeMeters.PerformLayout();
            this.panelDefault.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem setInstrumentTimeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calibrationPasswordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timeMetersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bSmartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loggedDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem savedMeasurementsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testIDsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userCustomerIDToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customerLogoSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customFuelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateInstrumentSoftwareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.PictureBox pictureBoxInstrumentPict;
        private System.Windows.Forms.Panel panelTime;
        private System.Windows.Forms.Label labelSystemTimeTag;
        private System.Windows.Forms.Label labelInstrumentTimeTag;
        private System.Windows.Forms.Panel panelDefault;
        private System.Windows.Forms.Label labelDefaultPageMessage;
        private System.Windows.Forms.Button buttonCancelInstrumentTime;
        private System.Windows.Forms.Button buttonSetInstrumentTime;
        private System.Windows.Forms.Label labelSystemTime;
        private System.Windows.Forms.Label labelInstrumentTime;
        private System.Windows.Forms.Panel panelCalPass;
        private System.Windows.Forms.Label labelExistingCalPassTag;
        private System.Windows.Forms.Label labelNewCalPassTag;
        private System.Windows.Forms.Label labelNewCalPass;
        private System.Windows.Forms.Panel panelTimeMeters;
        private System.Windows.Forms.Label labelPurgeTime;
        private System.Windows.Forms.Label labelPurgeTimeTag;
        private System.Windows.Forms.Label labelPumpTime;
        private System.Windows.Forms.Label labelInstrTime;
        private System.Windows.Forms.Label labelPumpTimeTag;
        private System.Windows.Forms.Label labelInstrTimeTag;
        private System.Windows.Forms.Panel panelSavedLogged;
        private System.Windows.Forms.Label labelSaveLogPathTag;
        private System.Windows.Forms.TextBox textBoxSavedLoggedFile;
        private System.Windows.Forms.Button buttonSavedLoggedCancel;
        private System.Windows.Forms.Button buttonSavedLoggedRetrieve;
        private System.Windows.Forms.Label labelSavedOrLoggedTag;
        private System.Windows.Forms.Label labelSaveLogCountTag;
        private System.Windows.Forms.ProgressBar pbarSavedLogged;
        private System.Windows.Forms.Label labelSavedLoggedProgressTag;
        private System.Windows.Forms.Panel panelTestIDs;
        private System.Windows.Forms.Label labelTestIDPanelLabelTag;
        private System.Windows.Forms.Panel panelCustomerID;
        private System.Windows.Forms.Label labelCustomerIDPanelLabelTag;
        private System.Windows.Forms.Panel panelCustomerLogo;
        private System.Windows.Forms.ProgressBar pbarCustomerLogo;
        private System.Windows.Forms.Button buttonCancelSetCustomerLogo;
        private System.Windows.Forms.Button buttonSetNewCustomerLogo;
        private System.Windows.Forms.Label labelCustLogoPanelTag;
        private System.Windows.Forms.Label labelCustomerLogoProgress;
        private System.Windows.Forms.Button buttonSavedLoggedBrowse;
        private System.Windows.Forms.Button buttonDefaultCustomerLogo;
        private System.Windows.Forms.Panel panelCustomFuel;
        private System.Windows.Forms.Button buttonCancelCustomFuel;
        private System.Windows.Forms.Button buttonSetCustFuel2;
        private System.Windows.Forms.Button buttonSetCustFuel1;
        private System.Windows.Forms.Label labelCustomFuelPanelTag;
        private System.Windows.Forms.Panel panelSoftwareUpdate;
        private System.Windows.Forms.ProgressBar pbarSoftwareUpdate;
        private System.Windows.Forms.Button buttonPerformUpdate;
        private System.Windows.Forms.Label labelSoftwareUpdatePanelTag;
        private System.Windows.Forms.Label labelSoftwareUpdateProgress;
        private System.Windows.Forms.Button buttonUpdateFileBrowse;
        private System.Windows.Forms.TextBox textBoxSoftwareUpdateFile;
        private System.Windows.Forms.Label labelUpdateFilenameTag;
        private System.Windows.Forms.Label labelFileVersionTag;
        private System.Windows.Forms.Label labelFileVersion;
        private System.Windows.Forms.Label labelInstrumentVersion;
        private System.Windows.Forms.Label labelInstrumentVersionTag;
        private System.Windows.Forms.Label labelTimeMeterPanelTag;
        private System.Windows.Forms.Button buttonSetCustomerID;
        private System.Windows.Forms.Button buttonCancelCustomerID;
        private System.Windows.Forms.TextBox textBoxCustID2;
        private System.Windows.Forms.TextBox textBoxCustID3;
        private System.Windows.Forms.TextBox textBoxCustID1;
        private System.Windows.Forms.Button buttonSetTestID;
        private System.Windows.Forms.TextBox textBoxTestID1;
        private System.Windows.Forms.TextBox textBoxTestID3;
        private System.Windows.Forms.TextBox textBoxTestID2;
        private System.Windows.Forms.Button buttonNextTestID;
        private System.Windows.Forms.Button buttonPreviousTestID;
        private System.Windows.Forms.Label labelTestIDListPosition;
        private System.Windows.Forms.Panel panelBSmartManual;
        private System.Windows.Forms.Label labelBSmartManualTag;
        private System.Windows.Forms.Label labelBSmartCodeTag;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxBSmartCode;
        private System.Windows.Forms.Button buttonBSmartCheck;
        private System.Windows.Forms.Label labelBSmartCodeStatus;
        private System.Windows.Forms.Button buttonBSmartCancel;
        private System.Windows.Forms.Button buttonBSmartSet;
        private System.Windows.Forms.Button buttonCancelCalibrationPassword;
        private System.Windows.Forms.Button buttonSetCalibrationPassword;
        private System.Windows.Forms.Button buttonOkTimeMeters;
        private System.Windows.Forms.Label labelSoftwareUpdateMessage;
        private System.ComponentModel.BackgroundWorker bwSoftwareUpdate;
        private System.Windows.Forms.Button buttonCloseTestID;
        private System.Windows.Forms.Button buttonClearCustFuel2;
        private System.Windows.Forms.Button buttonClearCustFuel1;
        private System.Windows.Forms.Label labelFuelName2;
        private System.Windows.Forms.Label labelFuelNameTag2;
        private System.Windows.Forms.Label labelFuelName1;
        private System.Windows.Forms.Label labelFuelNameTag1;
        private System.ComponentModel.BackgroundWorker bwSavedLogged;
        private System.Windows.Forms.Button buttonCustomerLogoBrowse;
        private System.Windows.Forms.TextBox textBoxCustomerLogoFile;
        private System.Windows.Forms.Label labelCustomerLogoFileTag;
        private System.Windows.Forms.PictureBox pictureBoxCustomerLogoCurrent;
        private System.Windows.Forms.Label labelCustomerLogoNewTag;
        private System.Windows.Forms.Label labelCustomerLogoCurrentTag;
        private System.Windows.Forms.PictureBox pictureBoxCustomerLogoNew;
        private System.ComponentModel.BackgroundWorker bwCustomerLogo;
        private System.Windows.Forms.GroupBox groupBoxSettingsRunHoldFormat;
        private System.Windows.Forms.Label labelSettingsRunHoldFormatItemTag;
        private System.Windows.Forms.ComboBox comboBoxSettingsRunHoldFormatItem;
        private System.Windows.Forms.Label labelSettingsRunHoldFormatSlotTag;
        private System.Windows.Forms.ComboBox comboBoxSettingsRunHoldFormatSlot;
        private System.Windows.Forms.Panel panelInstrumentSettings;
        private System.Windows.Forms.Button buttonSettingsReload;
        private System.Windows.Forms.Button buttonSettingsCancel;
        private System.Windows.Forms.Button buttonSettingsApply;
        private System.Windows.Forms.CheckBox checkBoxSettingsDateFormat;
        private System.Windows.Forms.Label labelSettingsPostPurgePeriodTag;
        private System.Windows.Forms.ComboBox comboBoxSettingsPostPurgePeriod;
        private System.Windows.Forms.Label labelSettingsInactivityTimeoutTag;
        private System.Windows.Forms.ComboBox comboBoxSettingsInactivityTimeout;
        private System.Windows.Forms.Label labelSettingsCalRemPeriodTag;
        private System.Windows.Forms.ComboBox comboBoxCalRemPeriod;
        private System.Windows.Forms.CheckBox checkBoxSettingsButtonSound;
        private System.Windows.Forms.Label labelSettingsLanguageTag;
        private System.Windows.Forms.ComboBox comboBoxSettingsLanguage;
        private System.Windows.Forms.CheckBox checkBoxSettingsPrintPressure;
        private System.Windows.Forms.Label labelSettingsZoomTag;
        private System.Windows.Forms.ComboBox comboBoxSettingsZoom;
        private System.Windows.Forms.Label labelSettingsFuelTag;
        private System.Windows.Forms.ComboBox comboBoxFuelSetting;
        private System.Windows.Forms.Label labelInstrumentSettingsTag;
        private System.Windows.Forms.GroupBox groupBoxSettingsUnits;
        private System.Windows.Forms.Label labelSettingsPollutionUnitsTag;
        private System.Windows.Forms.ComboBox comboBoxSettingsPollutionUnits;
        private System.Windows.Forms.Label labelSettingsPressUnitsTag;
        private System.Windows.Forms.Label labelSettingsTempUnitsTag;
        private System.Windows.Forms.ComboBox comboBoxSettingsPressUnits;
        private System.Windows.Forms.ComboBox comboBoxSettingsTempUnits;
        private System.Windows.Forms.GroupBox groupBoxSettingsO2Reference;
        private System.Windows.Forms.Label labelSettingsO2RefSO2Tag;
        private System.Windows.Forms.NumericUpDown numericUpDownSettingsO2RefSO2;
        private System.Windows.Forms.Label labelSettingsO2RefNOxTag;
        private System.Windows.Forms.NumericUpDown numericUpDownSettingsO2RefNOx;
        private System.Windows.Forms.Label labelSettingsO2RefCOTag;
        private System.Windows.Forms.NumericUpDown numericUpDownSettingsO2RefCO;
        private System.Windows.Forms.MaskedTextBox textBoxNewCalPass;
        private System.Windows.Forms.Panel panelPCA3BSmart;
        private System.Windows.Forms.MaskedTextBox PCA3BSmartCode;
        private System.Windows.Forms.Label BSmartCode;
        private System.Windows.Forms.Button PCA3BSmartClear;
        private System.Windows.Forms.Button PCA3BSmartSet;
        private System.Windows.Forms.Label BSmartSensorsPresent;
        private System.Windows.Forms.TableLayoutPanel BSmartInfoTable;
        private System.Windows.Forms.Label CalType3;
        private System.Windows.Forms.Label CalDate3;
        private System.Windows.Forms.Label BSmart3;
        private System.Windows.Forms.Label CalType2;
        private System.Windows.Forms.Label CalDate2;
        private System.Windows.Forms.Label BSmart2;
        private System.Windows.Forms.Label CalType1;
        private System.Windows.Forms.Label CalDate1;
        private System.Windows.Forms.Label BSmart1;
        private System.Windows.Forms.Label CalType;
        private System.Windows.Forms.Label LastCalibration;
        private System.Windows.Forms.Label SensorText;
        private System.Windows.Forms.ComboBox SensorNames;
        private System.Windows.Forms.Label CalibratedSensorText;
        private System.Windows.Forms.Label CalType4;
        private System.Windows.Forms.Label CalDate4;
        private System.Windows.Forms.Label BSmart4;
        private System.Windows.Forms.GroupBox PCA3BSmartGroupBox;
        private System.Windows.Forms.Label CalStatus4;
        private System.Windows.Forms.Label CalStatus3;
        private System.Windows.Forms.Label CalStatus2;
        private System.Windows.Forms.Label CalStatus1;
        private System.Windows.Forms.Label CalStatus;
        private System.Windows.Forms.Label BSmartCode3;
        private System.Windows.Forms.Label BSmartCode2;
        private System.Windows.Forms.Label PreviousBSmartCode;
        private System.Windows.Forms.Label BSmartCode1;
        private System.Windows.Forms.Label BSmartCode4;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.Panel panelLanguage;
        private UserControlLanguageSettings userControlLanguageSettings;
        private System.Windows.Forms.CheckBox checkBoxSettingsNOxMethod;
    }
}
