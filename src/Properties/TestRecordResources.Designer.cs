namespace NameThisTool.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class TestRecordResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal TestRecordResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NameThisTool.Properties.TestRecordResources", typeof(TestRecordResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static string Get(string sKey)
        {
            return ResourceManager.GetString(sKey, resourceCulture);
        }

        internal static string AmbientCO { get { return Get("AmbientCO"); } }
        internal static string AmbientCOMax { get { return Get("AmbientCOMax"); } }
        internal static string AvgSmokeString { get { return Get("AvgSmokeString"); } }
        internal static string BoilerTempString { get { return Get("BoilerTempString"); } }
        internal static string ChangePressString { get { return Get("ChangePressString"); } }
        internal static string CO2MaxParenPercentString { get { return Get("CO2MaxParenPercentString"); } }
        internal static string COCO2RefString { get { return Get("COCO2RefString"); } }
        internal static string COO2RefString { get { return Get("COO2RefString"); } }
        internal static string COSlashCO2String { get { return Get("COSlashCO2String"); } }
        internal static string COString { get { return Get("COString"); } }
        internal static string DateString { get { return Get("DateString"); } }
        internal static string DeltaTString { get { return Get("DeltaTString"); } }
        internal static string EndPressString { get { return Get("EndPressString"); } }
        internal static string FuelString { get { return Get("FuelString"); } }
        internal static string LambdaString { get { return Get("LambdaString"); } }
        internal static string LeakTestType { get { return Get("LeakTestType"); } }
        internal static string LetBy { get { return Get("LetBy"); } }
        internal static string NO2String { get { return Get("NO2String"); } }
        internal static string NoAnswerString { get { return Get("NoAnswerString"); } }
        internal static string NOString { get { return Get("NOString"); } }
        internal static string NOTempString { get { return Get("NOTempString"); } }
        internal static string NOxO2RefString { get { return Get("NOxO2RefString"); } }
        internal static string OilDeriveString { get { return Get("OilDeriveString"); } }
        internal static string PercentCO2MaxString { get { return Get("PercentCO2MaxString"); } }
        internal static string PercentCO2String { get { return Get("PercentCO2String"); } }
        internal static string PercentEAString { get { return Get("PercentEAString"); } }
        internal static string PercentEfficiencyString { get { return Get("PercentEfficiencyString"); } }
        internal static string PercentEffString { get { return Get("PercentEffString"); } }
        internal static string PercentEtaString { get { return Get("PercentEtaString"); } }
        internal static string PercentO2String { get { return Get("PercentO2String"); } }
        internal static string PercentQAString { get { return Get("PercentQAString"); } }
        internal static string PollutionUnitsString { get { return Get("PollutionUnitsString"); } }
        internal static string ppmCOParenO2String { get { return Get("ppmCOParenO2String"); } }
        internal static string ppmCOString { get { return Get("ppmCOString"); } }
        internal static string ppmNO2ParenO2String { get { return Get("ppmNO2ParenO2String"); } }
        internal static string ppmNOParenO2String { get { return Get("ppmNOParenO2String"); } }
        internal static string ppmNOxParenO2String { get { return Get("ppmNOxParenO2String"); } }
        internal static string ppmNOxString { get { return Get("ppmNOxString"); } }
        internal static string ppmSO2ParenO2String { get { return Get("ppmSO2ParenO2String"); } }
        internal static string PressureString { get { return Get("PressureString"); } }
        internal static string PressureUnitsString { get { return Get("PressureUnitsString"); } }
        internal static string PSVoltageString { get { return Get("PSVoltageString"); } }
        internal static string SerialString { get { return Get("SerialString"); } }
        internal static string SO2O2RefString { get { return Get("SO2O2RefString"); } }
        internal static string SO2String { get { return Get("SO2String"); } }
        internal static string StartPressString { get { return Get("StartPressString"); } }
        internal static string TAirString { get { return Get("TAirString"); } }
        internal static string TempUnitsString { get { return Get("TempUnitsString"); } }
        internal static string TestID1String { get { return Get("TestID1String"); } }
        internal static string TestID2String { get { return Get("TestID2String"); } }
        internal static string TestID3String { get { return Get("TestID3String"); } }
        internal static string TestTimeString { get { return Get("TestTimeString"); } }
        internal static string TestTimeUnitsString { get { return Get("TestTimeUnitsString"); } }
        internal static string Tightness { get { return Get("Tightness"); } }
        internal static string TimeString { get { return Get("TimeString"); } }
        internal static string TStkString { get { return Get("TStkString"); } }
        internal static string UsernameString { get { return Get("UsernameString"); } }
        internal static string YesAnswerString { get { return Get("YesAnswerString"); } }
    }
}
