/*
 * Saves and restores the user's chosen interface language as an XML file in the per-user local
 * application data folder. Each SupportedLanguages member carries three attributes: a culture code
 * in Description, a display name and a language string. The static helpers read these attributes
 * back through reflection. WriteLanguageSettings turns the chosen member into a
 * LanguageSettingsFile holding its culture code and int value, and ReadLanguageSettings
 * deserializes that record.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace NameThisTool
{
    /// <summary>
    /// Record serialized to XML: Language holds the SupportedLanguages value as an int, and
    /// CultureString holds its culture code.
    /// </summary>
    [Serializable()]
    public class LanguageSettingsFile
    {
        /// <summary>
        /// A new instance therefore means English, since Language defaults to 0, which is the
        /// English value.
        /// </summary>
        private string cultureString = "en-US";
        public int Language
        {
            get;
            set;
        }

        public string CultureString
        {
            get
            {
                return cultureString;
            }

            set
            {
                cultureString = value;
            }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create the object before it fills
        /// the properties from the XML.
        /// </summary>
        public LanguageSettingsFile()
        {

        }
        public LanguageSettingsFile(string cultureString, int language)
        {
            this.cultureString = cultureString;
            Language = language;
        }
    }


    public static class LanguageSettings
    {
        /// <summary>
        /// Holds the name shown for a language; the getters read it back through ToString.
        /// </summary>
        public class EnumDisplayNameAttribute : System.Attribute
        {
            private readonly string displayName;

            public EnumDisplayNameAttribute(string displayName)
            {
                this.displayName = displayName;
            }

            public override string ToString()
            {
                return this.displayName;
            }
        }

        /// <summary>
        /// Holds a per-language text that GetEnumLanguageString reads back through ToString.
        /// </summary>
        public class EnumLanguageStringAttribute : System.Attribute
        {
            private readonly string languageString;

            public EnumLanguageStringAttribute(string languageString)
            {
                this.languageString = languageString;
            }

            public override string ToString()
            {
                return this.languageString;
            }
        }

        /// <summary>
        /// Returns a default instance (en-US, 0) when the file does not exist and the deserialized
        /// settings when it does. If opening or parsing throws, it returns null, so callers must
        /// handle null.
        /// </summary>
        public static LanguageSettingsFile ReadLanguageSettings()
        {
            LanguageSettingsFile returnLangSettings = new LanguageSettingsFile();
            try
            {
                XmlSerializer reader = new XmlSerializer(typeof(LanguageSettingsFile));
                // Same path that WriteLanguageSettings writes to.
                string fileNamePath = Application.LocalUserAppDataPath + @"\LanguageSettings.xml";
                if (File.Exists(fileNamePath))
                {
                    using (FileStream fs = new FileStream(fileNamePath, FileMode.Open))
                    {
                        returnLangSettings = (LanguageSettingsFile)reader.Deserialize(fs);
                        fs.Close();
                    }
                }
            }
            catch (Exception)
            {
                returnLangSettings = null;
            }
            return returnLangSettings;
        }

        /// <summary>
        /// A language is saved only if its member carries a Description culture code; otherwise
        /// nothing is written and false is returned. Any I/O or serialization exception also yields
        /// false.
        /// </summary>
        public static bool WriteLanguageSettings(SupportedLanguages newLanguage)
        {
            bool returnVal = false;
            string cultureInfoString;
            if (GetCultureInfoString(newLanguage, out cultureInfoString))
            {
                LanguageSettingsFile langSettings = new LanguageSettingsFile(cultureInfoString, (int)newLanguage);
                try
                {
                    XmlSerializer writer = new XmlSerializer(typeof(LanguageSettingsFile));
                    string fileNamePath = Application.LocalUserAppDataPath + @"\LanguageSettings.xml";
                    // This StreamWriter constructor creates the file or truncates an existing one,
                    // so the previous settings are replaced.
                    using (StreamWriter sw = new StreamWriter(fileNamePath))
                    {
                        writer.Serialize(sw, langSettings);
                        sw.Close();
                    }
                    returnVal = true;
                }
                catch (Exception)
                {
                    returnVal = false;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Reads the member's Description attribute, so Spanish gives "es-ES" and true. Without the
        /// attribute the enum name is returned with false. The value must be a named member,
        /// because GetField looks the field up by its ToString name.
        /// </summary>
        public static bool GetCultureInfoString(SupportedLanguages language, out string descriptionString)
        {
            bool returnval = false;
            descriptionString = language.ToString();
            FieldInfo fi = typeof(SupportedLanguages).GetField(language.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                descriptionString = attributes[0].Description;
                returnval = true;
            }
            return returnval;
        }

        /// <summary>
        /// Same lookup for the display name; when the attribute is absent it falls back to the enum
        /// name, such as "French", with false.
        /// </summary>
        public static bool GetEnumDisplayName(SupportedLanguages language, out string displayName)
        {
            bool returnval = false;
            displayName = language.ToString();
            FieldInfo fi = typeof(SupportedLanguages).GetField(language.ToString());

            EnumDisplayNameAttribute[] attributes = (EnumDisplayNameAttribute[])fi.GetCustomAttributes(typeof(EnumDisplayNameAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                displayName = attributes[0].ToString();
                returnval = true;
            }
            return returnval;
        }

        /// <summary>
        /// Both branches add s because GetEnumDisplayName already falls back to the enum name. The
        /// result has one entry per member in ascending value order, so with values 0 to 7 an index
        /// equals the member's int value.
        /// </summary>
        public static string[] GetEnumDisplayNames()
        {
            Array values = Enum.GetValues(typeof(SupportedLanguages));
            List<string> returnNamesList = new List<string>();
            Array.ForEach((SupportedLanguages[])values, (sl) =>
            {
                string s;
                if (GetEnumDisplayName(sl, out s))
                {
                    returnNamesList.Add(s);                    
                }
                else
                {
                    returnNamesList.Add(s);
                }
            });
            return returnNamesList.ToArray();
        }

        /// <summary>
        /// Unlike the other getters, the fallback here is an empty string rather than the enum
        /// name.
        /// </summary>
        public static bool GetEnumLanguageString(SupportedLanguages language, out string languageString)
        {
            bool returnval = false;            
            languageString = string.Empty;
            FieldInfo fi = typeof(SupportedLanguages).GetField(language.ToString());
            
            EnumLanguageStringAttribute[] attributes = (EnumLanguageStringAttribute[])fi.GetCustomAttributes(typeof(EnumLanguageStringAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                languageString = attributes[0].ToString();
                returnval = true;
            }
            return returnval;
        }

        /// <summary>
        /// Members without the attribute are skipped, so positions match enum values only while
        /// every member has one, as all eight shown members do.
        /// </summary>
        public static string[] GetEnumLanguageStrings()
        {
            Array values = Enum.GetValues(typeof(SupportedLanguages));
            List<string> languageStringsList = new List<string>();
            Array.ForEach((SupportedLanguages[])values, (sl) =>
            {
                string s;
                if (GetEnumLanguageString(sl, out s))
                {
                    languageStringsList.Add(s);
                }
            });
            return languageStringsList.ToArray();
        }

        /// <summary>
        /// The attributes feed the getters above: Description becomes the saved CultureString, and
        /// the other two supply the display name and the language string. The int values are what
        /// LanguageSettingsFile.Language stores, so renumbering members changes how saved files
        /// read back.
        /// </summary>
        public enum SupportedLanguages
        {
            [Description("en-US")]
            [EnumDisplayNameAttribute("English")]
            [EnumLanguageStringAttribute("Language")]
            English = 0,

            [Description("es-ES")]
            [EnumDisplayNameAttribute("Español")]
            [EnumLanguageStringAttribute("Idioma")]
            Spanish = 1,

            [Description("fr-FR")]
            [EnumDisplayNameAttribute("Francais")]
            [EnumLanguageStringAttribute("Langue")]
            French = 2,

            [Description("de-DE")]
            [EnumDisplayNameAttribute("Deutsch")]
            [EnumLanguageStringAttribute("Sprache")]
            German = 3,

            [Description("it-IT")]
            [EnumDisplayNameAttribute("Italiano")]
            [EnumLanguageStringAttribute("Lingua")]
            Italian = 4,

            [Description("da-DK")]
            [EnumDisplayNameAttribute("Dansk")]
            [EnumLanguageStringAttribute("Sprog")]
            Danish = 5,

            [Description("pl-PL")]
            [EnumDisplayNameAttribute("Polski")]
            [EnumLanguageStringAttribute("Język")]
            Polish = 6,

            [Description("nl-NL")]
            [EnumDisplayNameAttribute("Nederlands")]
            [EnumLanguageStringAttribute("Taal")]
            Dutch = 7
        }
    }
}
