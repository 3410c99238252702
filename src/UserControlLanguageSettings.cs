/*
 * Provides a settings panel where the user picks an interface language from a combo box, saves it
 * through LanguageSettings, and is then prompted to relaunch. The combo box index is the shared
 * key. It selects the row of displaySettingsArray used to relabel the panel, and it selects the
 * enum value written on save, so the combo box items, the array rows and the enum values must line
 * up by position. Saving shows a relaunch button and starts a timer that blinks the notice.
 * Clicking that button only raises RelaunchApplication, so any relaunch is left to the subscriber.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace NameThisTool
{
    public class UserControlLanguageSettings : UserControl
    {
        /// <summary>
        /// Holds one language's captions for the four translatable controls. Rows are looked up by
        /// their index in displaySettingsArray, which matches the combo box index, not by searching
        /// on Language.
        /// </summary>
        [Serializable]
        private class UserControlLanguageSettingsLanguageFile
        {
            public LanguageSettings.SupportedLanguages Language { get; set; }
            public string SetLanguageString { get; set; }
            public string SaveSettingString { get; set; }
            public string RelaunchNotificationString { get; set; }
            public string RelaunchApplicationString { get; set; }

            public UserControlLanguageSettingsLanguageFile() { }
            public UserControlLanguageSettingsLanguageFile(LanguageSettings.SupportedLanguages language,
                                                        string setLanguageString,
                                                        string saveSettingString,
                                                        string relaunchNotificationString,
                                                        string relaunchApplicationString)
            {
                Language = language;
                SetLanguageString = setLanguageString;
                SaveSettingString = saveSettingString;
                RelaunchNotificationString = relaunchNotificationString;
                RelaunchApplicationString = relaunchApplicationString;
            }
        }

        /// <summary>
        /// A Windows Forms timer, so its Tick handler runs on the UI thread and can change the
        /// label directly.
        /// </summary>
        private Timer timerBlinkText = new System.Windows.Forms.Timer();
        /// <summary>
        /// Captions for each language, in the same order as the enum values and the combo box
        /// items. The constructor checks only that the counts agree, so a row placed out of order
        /// would show another language's captions without any error. Example: selecting index 2
        /// shows the third row's strings, and saving writes the enum's third value.
        /// </summary>
        private UserControlLanguageSettingsLanguageFile[] displaySettingsArray = new UserControlLanguageSettingsLanguageFile[] 
        { 
            new UserControlLanguageSettingsLanguageFile(LanguageSettings.SupportedLanguages.English,
                "Set Language:",
                "Save Setting",
                "Please click the relaunch button for setting changes to take effect.",
                "Relaunch Application"),

            new UserControlLanguageSettingsLanguageFile(LanguageSettings.SupportedLanguages.Spanish,
                "Seleccionar idioma:",
                "Guardar ajuste",
                "Haga clic en el botón Relanzar para que los cambios de ajustes tengan efecto.",
                "Reiniciar aplicación"),

           new UserControlLanguageSettingsLanguageFile(LanguageSettings.SupportedLanguages.French,
                "Régler langue:",
                "Sauvegarder réglage",
                "Cliquer sur le bouton relancer pour que les modifications de réglage soient effectives",
                "Relancer application"),

            new UserControlLanguageSettingsLanguageFile(LanguageSettings.SupportedLanguages.German,
                "Sprache wählen:",
                "Einstellung speichern",
                "Neustart-Schaltfläche anklicken, damit sich Änderungen auswirken.",
                "Anwendung neu starten"),

            new UserControlLanguageSettingsLanguageFile(LanguageSettings.SupportedLanguages.Italian,
                "Imposta lingua:",
                "Salva impostazioni",
                "Fare clic sul pulsante Riavvia per applicare le modifiche.",
                "Riavvia applicazione"),

            new UserControlLanguageSettingsLanguageFile(LanguageSettings.SupportedLanguages.Danish,
                "Indstil sprog:",
                "Gem indstilling",
                "Klik på genstartsknappen for at aktivere de ændrede indstillinger.",
                "Genstart program"),

            new UserControlLanguageSettingsLanguageFile(LanguageSettings.SupportedLanguages.Polish,
                "Ustaw język:",
                "Zapisz ustawienie",
                "Kliknij przycisk ponownego uruchamiania, aby zastosować zmiany.",
                "Uruchom ponownie aplikację"),

            new UserControlLanguageSettingsLanguageFile(LanguageSettings.SupportedLanguages.Dutch,
                "Taal instellen:",
                "Instellingen opslaan",
                "Klik op de Opnieuw-knop om de wijzigingen van kracht te laten worden.",
                "Toepassing opnieuw starten"),
        };

        public event EventHandler RelaunchApplication;
        /// <summary>
        /// Raises RelaunchApplication with empty arguments. The null check skips the call when no
        /// handler is attached, because invoking an empty event field would throw
        /// NullReferenceException.
        /// </summary>
        protected void OnRelaunchApplication()
        {
            if (RelaunchApplication != null)
            {
                RelaunchApplication(this, new EventArgs());
            }
        }

        public UserControlLanguageSettings()
        {
            // Must run first, because it creates the combo box and hooks up SelectedIndexChanged,
            // which the code below relies on.
            InitializeComponent();

            // Fill in combobox selection with different languages
            comboBoxLanguages.Items.Clear();

            // Names are added in the order they are returned, and that order becomes the index
            // used both for caption lookup and for the enum value saved.
            foreach (string str in LanguageSettings.GetEnumDisplayNames())
            {
                comboBoxLanguages.Items.Add(str);
            }

            // Check for parity with the supported languages flag list
            if (Enum.GetValues(typeof(LanguageSettings.SupportedLanguages)).Length != displaySettingsArray.Length)
            {
                // Throwing here makes construction of the control fail. A mismatch between the
                // enum and the caption table therefore shows up as soon as the panel is created,
                // not later when a selection indexes past the end of the table.
                throw (new Exception("The displaySettingsArray does not contain the same number of elements as the supported languages!"));
            }

            // Create blinker timer
            timerBlinkText.Interval = 1500;
            // With a 1500 ms interval and one toggle per tick, the notice is shown for 1.5 s and
            // hidden for 1.5 s. The timer stays off until a save starts it.
            timerBlinkText.Tick += new EventHandler(timerBlinkText_Tick);
            timerBlinkText.Enabled = false;
        }

        /// <summary>
        /// Sets the combo box to show the current/initial supported  
        /// language setting.
        /// </summary>
        public LanguageSettings.SupportedLanguages InitialLanguage
        {
            set
            {
                // A value past the last item selects the first. Setting the index raises
                // SelectedIndexChanged, which relabels the panel in the chosen language.
                if (((int)value) < comboBoxLanguages.Items.Count)
                    comboBoxLanguages.SelectedIndex = (int)value;
                else
                    comboBoxLanguages.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Saves the new language setting to an xml file
        /// </summary>
        private void saveNewLanguageSetting()
        {
            // Write the new settings file
            LanguageSettings.WriteLanguageSettings((LanguageSettings.SupportedLanguages)
                                                    Enum.GetValues(typeof(LanguageSettings.SupportedLanguages)).GetValue(comboBoxLanguages.SelectedIndex));
            
            // Start blinker for notification label
            timerBlinkText.Start();
            // Make the re-launch button visible
            buttonRelaunchApplication.Visible = true;
            // The notice is made visible immediately, so the first tick 1.5 s later hides it and
            // the blink starts from a visible state.
            labelRelaunchNotification.Visible = true;
        }

        #region UI Events

        /// <summary>
        /// Saving is skipped while nothing is selected, because an index of -1 would be out of
        /// range for the enum value lookup in saveNewLanguageSetting.
        /// </summary>
        private void buttonSaveSetting_Click(object sender, EventArgs e)
        {
            // Make sure there is a selected item in the list (by index)
            if (comboBoxLanguages.SelectedIndex != -1)
            {
                saveNewLanguageSetting();
            }
        }

        private void buttonRelaunchApplication_Click(object sender, EventArgs e)
        {
            // Only raises the event; this control does not close or restart anything itself.
            OnRelaunchApplication();
        }

        private void timerBlinkText_Tick(object sender, EventArgs e)
        {
            // Toggle visibility of text to make the text 'blink'
            labelRelaunchNotification.Visible = !labelRelaunchNotification.Visible;
        }

        /// <summary>
        /// Relabels all four captions from the row at the new index, so the panel reads in the
        /// chosen language before it is saved. The combo box items keep their display names.
        /// Setting InitialLanguage also reaches this handler.
        /// </summary>
        private void comboBoxLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelSetLanguage.Text = displaySettingsArray[comboBoxLanguages.SelectedIndex].SetLanguageString;
            buttonSaveSetting.Text = displaySettingsArray[comboBoxLanguages.SelectedIndex].SaveSettingString;
            labelRelaunchNotification.Text = displaySettingsArray[comboBoxLanguages.SelectedIndex].RelaunchNotificationString;
            buttonRelaunchApplication.Text = displaySettingsArray[comboBoxLanguages.SelectedIndex].RelaunchApplicationString;
            
        }

        #endregion

        #region Designer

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
            // components is declared null and is only disposed if something has assigned it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The blink timer is not placed in components, so it is disposed here on the managed
            // path.
            if (disposing)
            {
                timerBlinkText.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelR1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelSetLanguage = new System.Windows.Forms.Label();
            this.comboBoxLanguages = new System.Windows.Forms.ComboBox();
            this.buttonSaveSetting = new System.Windows.Forms.Button();
            this.labelRelaunchNotification = new System.Windows.Forms.Label();
            this.buttonRelaunchApplication = new System.Windows.Forms.Button();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanelR1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanelMain
            //
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelR1, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.labelRelaunchNotification, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.buttonRelaunchApplication, 0, 2);
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30.30303F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36.79654F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(614, 212);
            this.tableLayoutPanelMain.TabIndex = 0;
            //
            // tableLayoutPanelR1
            //
            this.tableLayoutPanelR1.ColumnCount = 3;
            this.tableLayoutPanelR1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelR1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelR1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelR1.Controls.Add(this.labelSetLanguage, 0, 0);
            this.tableLayoutPanelR1.Controls.Add(this.comboBoxLanguages, 1, 0);
            this.tableLayoutPanelR1.Controls.Add(this.buttonSaveSetting, 2, 0);
            this.tableLayoutPanelR1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelR1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelR1.Name = "tableLayoutPanelR1";
            this.tableLayoutPanelR1.RowCount = 1;
            this.tableLayoutPanelR1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelR1.Size = new System.Drawing.Size(608, 64);
            this.tableLayoutPanelR1.TabIndex = 0;
            //
            // labelSetLanguage
            //
            this.labelSetLanguage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelSetLanguage.AutoSize = true;
            this.labelSetLanguage.Location = new System.Drawing.Point(62, 25);
            this.labelSetLanguage.Name = "labelSetLanguage";
            this.labelSetLanguage.Size = new System.Drawing.Size(77, 13);
            this.labelSetLanguage.TabIndex = 0;
            this.labelSetLanguage.Text = "Set Language:";
            //
            // comboBoxLanguages
            //
            this.comboBoxLanguages.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxLanguages.FormattingEnabled = true;
            this.comboBoxLanguages.Location = new System.Drawing.Point(242, 21);
            this.comboBoxLanguages.Name = "comboBoxLanguages";
            this.comboBoxLanguages.Size = new System.Drawing.Size(121, 21);
            this.comboBoxLanguages.TabIndex = 1;
            this.comboBoxLanguages.SelectedIndexChanged += new System.EventHandler(this.comboBoxLanguages_SelectedIndexChanged);
            //
            // buttonSaveSetting
            //
            this.buttonSaveSetting.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonSaveSetting.AutoSize = true;
            this.buttonSaveSetting.Location = new System.Drawing.Point(429, 10);
            this.buttonSaveSetting.Name = "buttonSaveSetting";
            this.buttonSaveSetting.Size = new System.Drawing.Size(154, 44);
            this.buttonSaveSetting.TabIndex = 2;
            this.buttonSaveSetting.Text = "Save Setting";
            this.buttonSaveSetting.UseVisualStyleBackColor = true;
            this.buttonSaveSetting.Click += new System.EventHandler(this.buttonSaveSetting_Click);
            //
            // labelRelaunchNotification
            //
            this.labelRelaunchNotification.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelRelaunchNotification.AutoSize = true;
            this.labelRelaunchNotification.Location = new System.Drawing.Point(146, 95);
            this.labelRelaunchNotification.Name = "labelRelaunchNotification";
            this.labelRelaunchNotification.Size = new System.Drawing.Size(321, 13);
            this.labelRelaunchNotification.TabIndex = 1;
            this.labelRelaunchNotification.Text = "Please click the relaunch button for setting changes to take effect.";
            this.labelRelaunchNotification.Visible = false;
            //
            // buttonRelaunchApplication
            //
            this.buttonRelaunchApplication.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonRelaunchApplication.AutoSize = true;
            this.buttonRelaunchApplication.Location = new System.Drawing.Point(180, 151);
            this.buttonRelaunchApplication.Name = "buttonRelaunchApplication";
            this.buttonRelaunchApplication.Size = new System.Drawing.Size(254, 43);
            this.buttonRelaunchApplication.TabIndex = 2;
            this.buttonRelaunchApplication.Text = "Relaunch Application";
            this.buttonRelaunchApplication.UseVisualStyleBackColor = true;
            this.buttonRelaunchApplication.Visible = false;
            this.buttonRelaunchApplication.Click += new System.EventHandler(this.buttonRelaunchApplication_Click);
            //
            // UserControlLanguageSettings
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Name = "UserControlLanguageSettings";
            this.Size = new System.Drawing.Size(617, 215);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelMain.PerformLayout();
            this.tableLayoutPanelR1.ResumeLayout(false);
            this.tableLayoutPanelR1.PerformLayout();
            this.ResumeLayout(false);

        }



        #endregion

        /// <summary>
        /// Created by InitializeComponent. The handlers and the InitialLanguage setter assume these
        /// exist, so they must not be used before the constructor has called it.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelR1;
        private System.Windows.Forms.Label labelSetLanguage;
        private System.Windows.Forms.ComboBox comboBoxLanguages;
        private System.Windows.Forms.Button buttonSaveSetting;
        private System.Windows.Forms.Label labelRelaunchNotification;
        private System.Windows.Forms.Button buttonRelaunchApplication;

        #endregion 

    }
}
