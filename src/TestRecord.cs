/*
 * Turns one saved analyzer record into one line of comma-separated text. A Load call picks an
 * overload from the record's exact runtime type. That overload clears the shared fields
 * dictionary, rebuilds the ordered columns list for that record layout, sets the equation flag,
 * and fills fields with formatted readings chosen by measurement mode and caller options.
 * SaveHeader then overwrites a file with the column names, and Save appends one line whose cells
 * follow columns, writing *** where fields has no entry. Both writers need a prior Load, because
 * columns and the encoding stay null until one runs. Keys in fields that are not listed in columns
 * are kept but never written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace NameThisTool
{
    /// <summary>
    /// Builds one CSV row at a time, and fields and columns always belong to the most recent Load.
    /// A header and the rows after it stay aligned only while each Load produces the same column
    /// list. A record of another type, another nInstrumentType, another equation flag or another
    /// bTestIDs choice gives a different list and a different cell count.
    /// </summary>
    public class TestRecord
    {
        /// <summary>
        /// Backs JalnolixEquations. Every typed Load overload assigns it: true for layouts built
        /// around PercentEfficiencyString and PercentEAString, and false for those with
        /// LambdaString, PercentEtaString and PercentQAString. It is false on a new instance, and
        /// Load(object) leaves it unchanged when no type matches.
        /// </summary>
        private bool bJalnolixEquations;
        /// <summary>
        /// Maps a column name, a resource string, to the finished text of its cell. Save writes
        /// only the keys that also appear in columns, so some overloads add values the current
        /// layout never writes. Dictionary.Add throws ArgumentException on a repeated key, so
        /// within one Load each key may be added once.
        /// </summary>
        private Dictionary<string, string> fields;
        /// <summary>
        /// Ordered column names for the current layout. SaveHeader and Save both walk this list, so
        /// its order is the cell order of every line. It is null until a Load overload assigns it,
        /// and each Load replaces it with a fresh list.
        /// </summary>
        private List<string> columns;
        /// <summary>
        /// Encoding used by both writers. Only the dispatching Load(object) assigns it. A caller
        /// that only ever uses typed overloads leaves it null, and then the StreamWriter
        /// constructor throws ArgumentNullException, which each writer's catch turns into a false
        /// result.
        /// </summary>
        private System.Text.Encoding nEncode;

        public TestRecord() 
        {
            // Only the dictionary is created here. On a fresh instance columns and nEncode are
            // still null, so SaveHeader or Save fails inside its try block and returns false.
            fields = new Dictionary<string, string>();
        }

        /// <summary>
        /// Read-only view of the flag set by the most recent Load; it is false until the first
        /// Load.
        /// </summary>
        public bool JalnolixEquations
        {
            get { return bJalnolixEquations; }
        }

        /// <summary>
        /// Starts a CSV file with the current column names as its first line. Example: with columns
        /// [O2, CO], the file holds "O2,CO," followed by a line feed. Returns true on success, or
        /// false when any step throws; the exception text goes to the console.
        /// </summary>
        public bool SaveHeader(string sFileName)
        {
            bool result = true;
            // Same comma separator as Save, so the header and every row split into the same number
            // of cells.
            string delimiter = ",";

            try
            {
                // Append is false, so an existing file is truncated and replaced. That makes this
                // the call that begins a file, and Save adds rows after it.
                TextWriter writeFile = new StreamWriter(sFileName, false, nEncode);
                foreach (string header in columns)
                {
                    // Every name, the last one included, is followed by a comma. Each line
                    // therefore ends in a trailing delimiter, and a reader splitting on commas
                    // sees one extra empty cell.
                    writeFile.Write(header + delimiter);
                }
                // A literal line feed rather than Environment.NewLine, so lines end the same way
                // on every platform.
                writeFile.Write("\n");
                // Close flushes the buffered text to disk and releases the file handle.
                // StreamWriter buffers writes, so without this call the text may never reach the
                // file.
                writeFile.Close();
            }
            catch (Exception e)
            {
                result = false;
                // Errors are not rethrown. The full exception goes to standard output, and the
                // caller only sees false.
                Console.WriteLine(e.ToString());
            }

            return result;
        }

        /// <summary>
        /// Appends the current record as one line, with one cell per entry of columns in header
        /// order. Example: columns [O2, CO, Fuel] and fields {O2: "3.2", Fuel: "Gas"} append
        /// "3.2,***,Gas," and a line feed. Returns false and prints the exception when anything
        /// throws.
        /// </summary>
        public bool Save(string sFileName)
         {
            // Starts true and is cleared only in the catch block.
            bool result = true;
            string delimiter = ",";
            string value;

            try
            {
                // Append is true, so the row goes after whatever the file already holds.
                // StreamWriter creates the file when it is missing, so a row can be written
                // without any header line.
                TextWriter writeFile = new StreamWriter(sFileName, true, nEncode);
                foreach (string header in columns)
                {
                    // A column with no entry is one that the record's mode or the caller's options
                    // left unfilled. This check keeps that case apart from a stored value.
                    if (fields.ContainsKey(header))
                    {
                        // TryGetValue fills value; the key is already known to be present here.
                        fields.TryGetValue(header, out value);
                        // String concatenation treats a null value as empty. A key added with
                        // null, such as a null sSerial, therefore gives an empty cell rather than
                        // ***.
                        writeFile.Write(value + delimiter);
                    }
                    else
                    {
                        // *** stands in for a cell the record did not supply, which keeps the cell
                        // count equal to the header's.
                        writeFile.Write("***" + delimiter);
                    }
                }
                // Same bare line feed as the header line.
                writeFile.Write("\n");
                writeFile.Close();
            }
            catch (Exception e)
            {
                result = false;
                Console.WriteLine(e.ToString());
            }

            return result;
        }

        /// <summary>
        /// Entry point for any saved record. It picks the typed overload from the record's exact
        /// runtime type and passes on only the options that overload accepts. The unit enums are
        /// not passed to the 8-bit layout, which reads its units from the record.
        /// </summary>
        public void Load(object dv, TemperatureUnits.Enum eTempUnits, PressureUnits.Enum ePressureUnits,
    PollutionUnits.Enum ePollutionUnits, bool bTestIDs, string sSerial, string sUsername, bool bPrintPressure, bool bDMYDateFormat)
        {
            // dv must not be null. GetType on a null reference throws NullReferenceException, and
            // nothing here catches it.
            Type t = dv.GetType();

            // Set before dispatch, so the writers have an encoding even when no type matches.
            // Encoding.Default is the platform's default encoding.
            nEncode = Encoding.Default;

            // Types are compared for exact equality, so an instance of a class derived from one of
            // these types matches no branch. When no branch matches, the method returns and leaves
            // fields, columns and the equation flag as the previous Load set them.
            if (t == typeof(SavedLogged.DerivedValuesMidanoZaltero))
            {
                // Each branch casts, calls its overload and returns at once, so at most one
                // overload runs per call.
                Load((SavedLogged.DerivedValuesMidanoZaltero)dv, eTempUnits, ePressureUnits, ePollutionUnits, bTestIDs, sSerial, sUsername, bPrintPressure, bDMYDateFormat);
                return;
            }

            if (t == typeof(SavedLogged.DerivedValuesMidanoSieg))
            {
                // The Midano Sieg overload has no date-format parameter, so bDMYDateFormat is
                // dropped here.
                Load((SavedLogged.DerivedValuesMidanoSieg)dv, eTempUnits, ePressureUnits, ePollutionUnits, bTestIDs, sSerial, sUsername, bPrintPressure);
                return;
            }

            if (t == typeof(SavedLogged.DerivedValuesPCA232bitZaltero))
            {
                // The 32-bit Zaltero and Sieg layouts receive only the three unit choices. The
                // test-ID, serial, user name, print-pressure and date options are dropped.
                Load((SavedLogged.DerivedValuesPCA232bitZaltero)dv, eTempUnits, ePressureUnits, ePollutionUnits);
                return;
            }

            if (t == typeof(SavedLogged.DerivedValuesPCA232bitSieg))
            {
                Load((SavedLogged.DerivedValuesPCA232bitSieg)dv, eTempUnits, ePressureUnits, ePollutionUnits);
                return;
            }

            if (t == typeof(SavedLogged.DerivedValuesPCA232bitEuropeZaltero))
            {
                // Among the 32-bit types, only the European Zaltero variant receives the
                // date-format flag.
                Load((SavedLogged.DerivedValuesPCA232bitEuropeZaltero)dv, eTempUnits, ePressureUnits, ePollutionUnits, bDMYDateFormat);
                return;
            }

            if (t == typeof(SavedLogged.DerivedValuesPCA232bitEuropeSieg))
            {
                Load((SavedLogged.DerivedValuesPCA232bitEuropeSieg)dv, eTempUnits, ePressureUnits, ePollutionUnits);
                return;
            }

            if (t == typeof(SavedLogged.DerivedValuesPCA28bit))
            {
                // The 8-bit layout receives only the record, and every unit and option parameter
                // is ignored.
                Load((SavedLogged.DerivedValuesPCA28bit)dv);
                return;
            }

            if (t == typeof(SavedLogged.DerivedValuesInsightPlusSieg))
            {
                // The Insight Plus Sieg overload takes the Midano options but not bDMYDateFormat.
                Load((SavedLogged.DerivedValuesInsightPlusSieg)dv, eTempUnits, ePressureUnits, ePollutionUnits, bTestIDs, sSerial, sUsername, bPrintPressure);
                return;
            }

            if (t == typeof(SavedLogged.DerivedValuesInsightPlus))
            {
                // InsightPlus records carry their own bJalnolixEquations flag, which that overload
                // reads to choose between two layouts.
                Load((SavedLogged.DerivedValuesInsightPlus)dv, eTempUnits, ePressureUnits, ePollutionUnits, bTestIDs, sSerial, sUsername, bPrintPressure, bDMYDateFormat);
                return;
            }
        }

        /// <summary>
        /// Layout for the 32-bit Zaltero-equation analyzer. Every key is added at most once per call,
        /// because Dictionary.Add throws on a duplicate key.
        /// </summary>
        public void Load(SavedLogged.DerivedValuesPCA232bitZaltero dv,
            TemperatureUnits.Enum eTempUnits, PressureUnits.Enum ePressureUnits,
            PollutionUnits.Enum ePollutionUnits)
        {
            // Clearing first removes the previous record's keys. Without it, old values would leak
            // into this row, and the Add calls below would throw on the first repeated key.
            fields.Clear();
            // The order here is the order of cells in the file. NOTempString is not listed, so the
            // NO temperature added in Combustion mode is kept in fields but never written for this
            // layout.
            columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString,
                Properties.TestRecordResources.TestID1String, Properties.TestRecordResources.TestID2String, Properties.TestRecordResources.TestID3String,
                Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.PercentEfficiencyString,
                Properties.TestRecordResources.PercentCO2String, Properties.TestRecordResources.PercentEAString, 
                Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString, Properties.TestRecordResources.TempUnitsString, 
                Properties.TestRecordResources.NOString, Properties.TestRecordResources.ppmNOParenO2String, Properties.TestRecordResources.NO2String,
                 Properties.TestRecordResources.ppmNO2ParenO2String, Properties.TestRecordResources.ppmNOxString, Properties.TestRecordResources.ppmNOxParenO2String,
                Properties.TestRecordResources.SO2String, Properties.TestRecordResources.ppmSO2ParenO2String, Properties.TestRecordResources.COO2RefString, 
                Properties.TestRecordResources.NOxO2RefString, Properties.TestRecordResources.SO2O2RefString, Properties.TestRecordResources.PressureString, 
                Properties.TestRecordResources.PressureUnitsString, Properties.TestRecordResources.PollutionUnitsString};
            
            bJalnolixEquations = true;

            // Date and time use the machine's current culture through ToShortDateString and
            // ToShortTimeString. The same record can therefore export differently on machines with
            // different regional settings.
            fields.Add(Properties.TestRecordResources.DateString, dv.Timestamp.ToDateTime().ToShortDateString());
            fields.Add(Properties.TestRecordResources.TimeString, dv.Timestamp.ToDateTime().ToShortTimeString());
            // Indexes 0, 1 and 2 are read below, so the array must hold at least three entries, or
            // an IndexOutOfRangeException escapes Load.
            string[] testIDs = dv.TestID.ToStringArray();
            // Replace strips every NUL character from the ID text, so none reaches the CSV line.
            fields.Add(Properties.TestRecordResources.TestID1String, testIDs[0].Replace("\0", ""));
            fields.Add(Properties.TestRecordResources.TestID2String, testIDs[1].Replace("\0", ""));
            fields.Add(Properties.TestRecordResources.TestID3String, testIDs[2].Replace("\0", ""));

            // The enum is compared as bytes. Only the Combustion mode records gas readings, and in
            // other modes the gas cells fall back to "***".
            if ((byte)dv.eMeasurementMode == (byte)SavedLogged.MeasurementType.Combustion)
            {
                // The fuel name is written as stored, without passing through FormatDV.
                fields.Add(Properties.TestRecordResources.FuelString, dv.FuelCoef.sName);

                    // FormatReading receives the value, its status and a format. The text it
                    // produces for a status other than good is decided in FormatDV.
                    fields.Add(Properties.TestRecordResources.PercentO2String, FormatDV.FormatReading(dv.fO2, dv.Status.O2Status, FormatDV.FMT_O2));
                    // FormatPollution also takes the gas's molecular weight, the fuel's fMBTU and
                    // fGJ coefficients, and the O2 reading with its status, together with
                    // ePollutionUnits. The CO cell therefore changes with the pollution unit the
                    // caller picks.
                    fields.Add(Properties.TestRecordResources.ppmCOString, FormatDV.FormatPollution(dv.fCO, dv.Status.COStatus, FormatDV.MOLECULAR_WEIGHT_CO, dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2,
                        dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_CO));
                    // The O2-referenced CO value is formatted as stored, with no pollution-unit
                    // argument.
                    fields.Add(Properties.TestRecordResources.ppmCOParenO2String, FormatDV.FormatReading(dv.fCO_O2, dv.Status.CO_O2Status, FormatDV.FMT_CO_O2));
                    // Results from CombustEqnOutputs use that block's own Status flags, not
                    // dv.Status.
                    fields.Add(Properties.TestRecordResources.PercentEfficiencyString, FormatDV.FormatReading(dv.CombustEqnOutputs.fEff, dv.CombustEqnOutputs.Status.EffStatus,
                        FormatDV.FMT_ZALTERO_EFF));
                    fields.Add(Properties.TestRecordResources.PercentCO2String, FormatDV.FormatReading(dv.CombustEqnOutputs.fCO2, dv.CombustEqnOutputs.Status.CO2Status,
                        FormatDV.FMT_ZALTERO_CO2));
                    fields.Add(Properties.TestRecordResources.PercentEAString, FormatDV.FormatReading(dv.CombustEqnOutputs.fEA, dv.CombustEqnOutputs.Status.EAStatus,
                        FormatDV.FMT_ZALTERO_EA));
                    fields.Add(Properties.TestRecordResources.NOString, FormatDV.FormatPollution(dv.fNO, dv.Status.NOStatus, FormatDV.MOLECULAR_WEIGHT_NO, dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status,
                        ePollutionUnits, FormatDV.FMT_POL_NO));
                    fields.Add(Properties.TestRecordResources.ppmNOParenO2String, FormatDV.FormatReading(dv.fNO_O2, dv.Status.NO_O2Status, FormatDV.FMT_NO_O2));
                    fields.Add(Properties.TestRecordResources.NO2String, FormatDV.FormatPollution(dv.fNO2, dv.Status.NO2Status, FormatDV.MOLECULAR_WEIGHT_NO2,
                        dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_NO2));
                    fields.Add(Properties.TestRecordResources.ppmNO2ParenO2String, FormatDV.FormatReading(dv.fNO2_O2, dv.Status.NO2_O2Status, FormatDV.FMT_NO2_O2));
                    // FormatPollutionNOX builds NOx from both the NO2 and NO readings and their
                    // statuses. The last argument is fixed to false here, while the European
                    // variants pass dv.bEstimateNOx.
                    fields.Add(Properties.TestRecordResources.ppmNOxString, FormatDV.FormatPollutionNOX(dv.fNO2, dv.fNO, dv.Status.NO2Status, dv.Status.NOStatus,
                        ePollutionUnits, FormatDV.FMT_POL_NOX, false));
                    fields.Add(Properties.TestRecordResources.ppmNOxParenO2String, FormatDV.FormatReading(dv.fNOX_O2, dv.Status.NOx_O2Status, FormatDV.FMT_NOX_O2));
                    fields.Add(Properties.TestRecordResources.SO2String, FormatDV.FormatPollution(dv.fSO2, dv.Status.SO2Status, FormatDV.MOLECULAR_WEIGHT_SO2,
                        dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_SO2));
                    fields.Add(Properties.TestRecordResources.ppmSO2ParenO2String, FormatDV.FormatReading(dv.fSO2_O2, dv.Status.SO2_O2Status, FormatDV.FMT_SO2_O2));
                    // The three O2 reference numbers use plain ToString in the current culture,
                    // not FormatDV.
                    fields.Add(Properties.TestRecordResources.COO2RefString, dv.nCOO2Ref.ToString());
                    fields.Add(Properties.TestRecordResources.NOxO2RefString, dv.nNOxO2Ref.ToString());
                    fields.Add(Properties.TestRecordResources.SO2O2RefString, dv.nSO2O2Ref.ToString());
                    // The pollution unit label is only added in Combustion mode, so other modes
                    // leave that column as *** even though the unit parameter is known.
                    fields.Add(Properties.TestRecordResources.PollutionUnitsString, FormatDV.GetPollutionUnits(ePollutionUnits));
                    fields.Add(Properties.TestRecordResources.NOTempString, FormatDV.FormatTemperature(dv.fNOTemp, dv.Status.NOTempStatus, eTempUnits, FormatDV.FMT_NO_TEMP));
            }

            // Stack temperature, air temperature and the unit label are written in every mode
            // except Pressure, Combustion included.
            if (dv.eMeasurementMode != SavedLogged.MeasurementType.Pressure)
            {
                fields.Add(Properties.TestRecordResources.TStkString, FormatDV.FormatTemperature(dv.fTstack, dv.Status.TStackStatus, eTempUnits, FormatDV.FMT_T_STACK));
                fields.Add(Properties.TestRecordResources.TAirString, FormatDV.FormatTemperature(dv.fTair, dv.Status.TAirStatus, eTempUnits, FormatDV.FMT_T_AIR));
                fields.Add(Properties.TestRecordResources.TempUnitsString, FormatDV.GetTempUnits(eTempUnits));
            }

            // Pressure is written for pressure modes and also alongside combustion readings in
            // Combustion mode.
            if ((dv.eMeasurementMode == SavedLogged.MeasurementType.Pressure ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.Combustion))
            {
                // FormatPressure takes ePressureUnits, and the matching unit label goes into its
                // own column.
                fields.Add(Properties.TestRecordResources.PressureString, FormatDV.FormatPressure(dv.fPressure, dv.Status.PressureStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                fields.Add(Properties.TestRecordResources.PressureUnitsString, FormatDV.GetPressureUnits(ePressureUnits));
            }
        }

        /// <summary>
        /// Layout for 32-bit Sieg records. Lambda, eta and qA columns take the place of efficiency
        /// and excess air, and dates are always formatted with fr-FR regardless of the machine
        /// culture.
        /// </summary>
        public void Load(SavedLogged.DerivedValuesPCA232bitSieg dv,
            TemperatureUnits.Enum eTempUnits, PressureUnits.Enum ePressureUnits,
            PollutionUnits.Enum ePollutionUnits)
        {
            fields.Clear();

            columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString,
                Properties.TestRecordResources.TestID1String, Properties.TestRecordResources.TestID2String, Properties.TestRecordResources.TestID3String,
                Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.LambdaString,
                Properties.TestRecordResources.PercentCO2String, Properties.TestRecordResources.PercentEtaString, Properties.TestRecordResources.PercentQAString, 
                Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString, Properties.TestRecordResources.TempUnitsString, 
                Properties.TestRecordResources.NOString, Properties.TestRecordResources.ppmNOParenO2String, Properties.TestRecordResources.NO2String,
                 Properties.TestRecordResources.ppmNO2ParenO2String, Properties.TestRecordResources.ppmNOxString, Properties.TestRecordResources.ppmNOxParenO2String,
                Properties.TestRecordResources.SO2String, Properties.TestRecordResources.ppmSO2ParenO2String, Properties.TestRecordResources.COO2RefString, 
                Properties.TestRecordResources.NOxO2RefString, Properties.TestRecordResources.SO2O2RefString, Properties.TestRecordResources.PressureString, 
                Properties.TestRecordResources.PressureUnitsString, Properties.TestRecordResources.PollutionUnitsString
                };

            // false marks this row as a Sieg layout for the JalnolixEquations property.
            bJalnolixEquations = false;

            // fr-FR formatting is fixed here whatever the machine culture: "d" gives a
            // day/month/year short date, and "T" gives a 24-hour time with seconds.
            System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("fr-FR");
            fields.Add(Properties.TestRecordResources.DateString, dv.Timestamp.ToDateTime().ToString("d", provider));
            fields.Add(Properties.TestRecordResources.TimeString, dv.Timestamp.ToDateTime().ToString("T", provider));
            string[] testIDs = dv.TestID.ToStringArray();
            fields.Add(Properties.TestRecordResources.TestID1String, testIDs[0].Replace("\0", ""));
            fields.Add(Properties.TestRecordResources.TestID2String, testIDs[1].Replace("\0", ""));
            fields.Add(Properties.TestRecordResources.TestID3String, testIDs[2].Replace("\0", ""));

            if ((byte)dv.eMeasurementMode == (byte)SavedLogged.MeasurementType.Combustion)
            {
                fields.Add(Properties.TestRecordResources.FuelString, dv.FuelCoef.sName);

                   fields.Add(Properties.TestRecordResources.PercentO2String, FormatDV.FormatReading(dv.fO2, dv.Status.O2Status, FormatDV.FMT_O2));
                   fields.Add(Properties.TestRecordResources.ppmCOString, FormatDV.FormatPollution(dv.fCO, dv.Status.COStatus, FormatDV.MOLECULAR_WEIGHT_CO, dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2,
                       dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_CO));
                   fields.Add(Properties.TestRecordResources.ppmCOParenO2String, FormatDV.FormatReading(dv.fCO_O2, dv.Status.CO_O2Status, FormatDV.FMT_CO_O2));
                   // Lambda comes from CombustEqnOutputs with its own LambdaStatus.
                   fields.Add(Properties.TestRecordResources.LambdaString, FormatDV.FormatReading(dv.CombustEqnOutputs.fLambda, dv.CombustEqnOutputs.Status.LambdaStatus,
                       FormatDV.FMT_SIEG_LAMBDA));
                   // CO2 is formatted with FMT_SIEG_CO2 here, while the European, Midano and
                   // Insight Plus Sieg layouts use FMT_ZALTERO_CO2 for the same column. Changing
                   // one format does not change the others.
                   fields.Add(Properties.TestRecordResources.PercentCO2String, FormatDV.FormatReading(dv.CombustEqnOutputs.fCO2, dv.CombustEqnOutputs.Status.CO2Status,
                       FormatDV.FMT_SIEG_CO2));
                   fields.Add(Properties.TestRecordResources.PercentEtaString, FormatDV.FormatReading(dv.CombustEqnOutputs.fEta, dv.CombustEqnOutputs.Status.EtaStatus,
                       FormatDV.FMT_SIEG_ETA));
                   fields.Add(Properties.TestRecordResources.PercentQAString, FormatDV.FormatReading(dv.CombustEqnOutputs.fQA, dv.CombustEqnOutputs.Status.QAStatus,
                       FormatDV.FMT_SIEG_QA));
                   fields.Add(Properties.TestRecordResources.NOString, FormatDV.FormatPollution(dv.fNO, dv.Status.NOStatus, FormatDV.MOLECULAR_WEIGHT_NO, dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status,
                       ePollutionUnits, FormatDV.FMT_POL_NO));
                   fields.Add(Properties.TestRecordResources.ppmNOParenO2String, FormatDV.FormatReading(dv.fNO_O2, dv.Status.NO_O2Status, FormatDV.FMT_NO_O2));
                   fields.Add(Properties.TestRecordResources.NO2String, FormatDV.FormatPollution(dv.fNO2, dv.Status.NO2Status, FormatDV.MOLECULAR_WEIGHT_NO2,
                       dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_NO2));
                   fields.Add(Properties.TestRecordResources.ppmNO2ParenO2String, FormatDV.FormatReading(dv.fNO2_O2, dv.Status.NO2_O2Status, FormatDV.FMT_NO2_O2));
                   fields.Add(Properties.TestRecordResources.ppmNOxString, FormatDV.FormatPollutionNOX(dv.fNO2, dv.fNO, dv.Status.NO2Status, dv.Status.NOStatus,
                       ePollutionUnits, FormatDV.FMT_POL_NOX, false));
                   fields.Add(Properties.TestRecordResources.ppmNOxParenO2String, FormatDV.FormatReading(dv.fNOX_O2, dv.Status.NOx_O2Status, FormatDV.FMT_NOX_O2));
                   fields.Add(Properties.TestRecordResources.SO2String, FormatDV.FormatPollution(dv.fSO2, dv.Status.SO2Status, FormatDV.MOLECULAR_WEIGHT_SO2,
                       dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_SO2));
                   fields.Add(Properties.TestRecordResources.ppmSO2ParenO2String, FormatDV.FormatReading(dv.fSO2_O2, dv.Status.SO2_O2Status, FormatDV.FMT_SO2_O2));
                   fields.Add(Properties.TestRecordResources.COO2RefString, dv.nCOO2Ref.ToString());
                   fields.Add(Properties.TestRecordResources.NOxO2RefString, dv.nNOxO2Ref.ToString());
                   fields.Add(Properties.TestRecordResources.SO2O2RefString, dv.nSO2O2Ref.ToString());
                   // COCO2RefString is not in this layout's column list, so this value stays in
                   // fields unwritten. The same holds for NOTempString a few lines below.
                   fields.Add(Properties.TestRecordResources.COCO2RefString, FormatDV.FormatReading(dv.CombustEqnOutputs.fCORefToCO2, dv.CombustEqnOutputs.Status.CORefToCO2Status,
                       FormatDV.FMT_SIEG_CORefToCO2));
                   fields.Add(Properties.TestRecordResources.PollutionUnitsString, FormatDV.GetPollutionUnits(ePollutionUnits));
                   fields.Add(Properties.TestRecordResources.NOTempString, FormatDV.FormatTemperature(dv.fNOTemp, dv.Status.NOTempStatus, eTempUnits, FormatDV.FMT_NO_TEMP));
            }

            if (dv.eMeasurementMode != SavedLogged.MeasurementType.Pressure)
            {
                fields.Add(Properties.TestRecordResources.TStkString, FormatDV.FormatTemperature(dv.fTstack, dv.Status.TStackStatus, eTempUnits, FormatDV.FMT_T_STACK));
                fields.Add(Properties.TestRecordResources.TAirString, FormatDV.FormatTemperature(dv.fTair, dv.Status.TAirStatus, eTempUnits, FormatDV.FMT_T_AIR));
                fields.Add(Properties.TestRecordResources.TempUnitsString, FormatDV.GetTempUnits(eTempUnits));
            }

            if ((dv.eMeasurementMode == SavedLogged.MeasurementType.Pressure ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.Combustion))
            {
                fields.Add(Properties.TestRecordResources.PressureString, FormatDV.FormatPressure(dv.fPressure, dv.Status.PressureStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                fields.Add(Properties.TestRecordResources.PressureUnitsString, FormatDV.GetPressureUnits(ePressureUnits));
            }
        }

        /// <summary>
        /// Layout for the European Zaltero variant. Instrument type 3 gets an extra NO temperature
        /// column, and the columns are otherwise the same.
        /// </summary>
        public void Load(SavedLogged.DerivedValuesPCA232bitEuropeZaltero dv,
            TemperatureUnits.Enum eTempUnits, PressureUnits.Enum ePressureUnits,
            PollutionUnits.Enum ePollutionUnits, bool bDMYDateFormat )
        {
            // Resets the row, then builds one of two column lists depending on nInstrumentType.
            fields.Clear();

            // The two lists differ only by the NO temperature column. The value is always filled
            // in Combustion mode, but it is written only when the column is present.
            if (dv.nInstrumentType == 3)
            {
                // Instrument type 3 list. DeltaTString sits right after the air temperature, and
                // NOTempString comes just before PSVoltageString at the end.
                columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString,
                Properties.TestRecordResources.TestID1String, Properties.TestRecordResources.TestID2String, Properties.TestRecordResources.TestID3String,
                Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.PercentEfficiencyString,
                Properties.TestRecordResources.PercentCO2String, Properties.TestRecordResources.PercentEAString, 
                Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString, Properties.TestRecordResources.DeltaTString, Properties.TestRecordResources.TempUnitsString, 
                Properties.TestRecordResources.NOString, Properties.TestRecordResources.ppmNOParenO2String, Properties.TestRecordResources.NO2String,
                 Properties.TestRecordResources.ppmNO2ParenO2String, Properties.TestRecordResources.ppmNOxString, Properties.TestRecordResources.ppmNOxParenO2String,
                Properties.TestRecordResources.SO2String, Properties.TestRecordResources.ppmSO2ParenO2String, Properties.TestRecordResources.COO2RefString, 
                Properties.TestRecordResources.NOxO2RefString, Properties.TestRecordResources.SO2O2RefString, Properties.TestRecordResources.PressureString, 
                Properties.TestRecordResources.PressureUnitsString, Properties.TestRecordResources.PollutionUnitsString,
                Properties.TestRecordResources.NOTempString, Properties.TestRecordResources.PSVoltageString  };
             }
            else
            {
                // Any nInstrumentType other than 3 uses this list, so the NO temperature added in
                // Combustion mode never reaches the file.
                columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString,
                Properties.TestRecordResources.TestID1String, Properties.TestRecordResources.TestID2String, Properties.TestRecordResources.TestID3String,
                Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.PercentEfficiencyString,
                Properties.TestRecordResources.PercentCO2String, Properties.TestRecordResources.PercentEAString, 
                Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString, Properties.TestRecordResources.DeltaTString, Properties.TestRecordResources.TempUnitsString, 
                Properties.TestRecordResources.NOString, Properties.TestRecordResources.ppmNOParenO2String, Properties.TestRecordResources.NO2String,
                 Properties.TestRecordResources.ppmNO2ParenO2String, Properties.TestRecordResources.ppmNOxString, Properties.TestRecordResources.ppmNOxParenO2String,
                Properties.TestRecordResources.SO2String, Properties.TestRecordResources.ppmSO2ParenO2String, Properties.TestRecordResources.COO2RefString, 
                Properties.TestRecordResources.NOxO2RefString, Properties.TestRecordResources.SO2O2RefString, Properties.TestRecordResources.PressureString, 
                Properties.TestRecordResources.PressureUnitsString, Properties.TestRecordResources.PollutionUnitsString,
                Properties.TestRecordResources.PSVoltageString  };
            }
            
            bJalnolixEquations = true;

            // With bDMYDateFormat set, the fr-FR culture gives day-first dates and 24-hour times
            // with seconds.
            if (bDMYDateFormat == true)
            {
                System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("fr-FR");
                fields.Add(Properties.TestRecordResources.DateString, dv.Timestamp.ToDateTime().ToString("d", provider));
                fields.Add(Properties.TestRecordResources.TimeString, dv.Timestamp.ToDateTime().ToString("T", provider));
                
            }
            else
            {
                // This provider shapes only the time: "T" in en-US gives hours, minutes and
                // seconds with an AM/PM designator. The date still comes from ToShortDateString in
                // the machine's current culture.
                System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("en-US");
            fields.Add(Properties.TestRecordResources.DateString, dv.Timestamp.ToDateTime().ToShortDateString());
            fields.Add(Properties.TestRecordResources.TimeString, dv.Timestamp.ToDateTime().ToString("T", provider));
            }
            string[] testIDs = dv.TestID.ToStringArray();
            fields.Add(Properties.TestRecordResources.TestID1String, testIDs[0].Replace("\0", ""));
            fields.Add(Properties.TestRecordResources.TestID2String, testIDs[1].Replace("\0", ""));
            fields.Add(Properties.TestRecordResources.TestID3String, testIDs[2].Replace("\0", ""));
            
            if ((byte)dv.eMeasurementMode == (byte)SavedLogged.MeasurementType.Combustion)
            {
                fields.Add(Properties.TestRecordResources.FuelString, dv.FuelCoef.sName);

                    fields.Add(Properties.TestRecordResources.PercentO2String, FormatDV.FormatReading(dv.fO2, dv.Status.O2Status, FormatDV.FMT_O2));
                    fields.Add(Properties.TestRecordResources.ppmCOString, FormatDV.FormatPollution(dv.fCO, dv.Status.COStatus, FormatDV.MOLECULAR_WEIGHT_CO, dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status,
                        ePollutionUnits, FormatDV.FMT_POL_CO));
                    fields.Add(Properties.TestRecordResources.ppmCOParenO2String, FormatDV.FormatReading(dv.fCO_O2, dv.Status.CO_O2Status, FormatDV.FMT_CO_O2));
                    fields.Add(Properties.TestRecordResources.PercentEfficiencyString, FormatDV.FormatReading(dv.CombustEqnOutputs.fEff, dv.CombustEqnOutputs.Status.EffStatus,
                        FormatDV.FMT_ZALTERO_EFF));
                    fields.Add(Properties.TestRecordResources.PercentCO2String, FormatDV.FormatReading(dv.CombustEqnOutputs.fCO2, dv.CombustEqnOutputs.Status.CO2Status,
                        FormatDV.FMT_ZALTERO_CO2));
                    fields.Add(Properties.TestRecordResources.PercentEAString, FormatDV.FormatReading(dv.CombustEqnOutputs.fEA, dv.CombustEqnOutputs.Status.EAStatus,
                        FormatDV.FMT_ZALTERO_EA));
                    fields.Add(Properties.TestRecordResources.NOString, FormatDV.FormatPollution(dv.fNO, dv.Status.NOStatus, FormatDV.MOLECULAR_WEIGHT_NO, dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status,
                        ePollutionUnits, FormatDV.FMT_POL_NO));
                    fields.Add(Properties.TestRecordResources.ppmNOParenO2String, FormatDV.FormatReading(dv.fNO_O2, dv.Status.NO_O2Status, FormatDV.FMT_NO_O2));
                    fields.Add(Properties.TestRecordResources.NO2String, FormatDV.FormatPollution(dv.fNO2, dv.Status.NO2Status, FormatDV.MOLECULAR_WEIGHT_NO2,
                        dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_NO2));
                    fields.Add(Properties.TestRecordResources.ppmNO2ParenO2String, FormatDV.FormatReading(dv.fNO2_O2, dv.Status.NO2_O2Status, FormatDV.FMT_NO2_O2));
                    // Unlike the plain 32-bit Zaltero layout, this passes the record's own
                    // bEstimateNOx flag to FormatPollutionNOX, so the NOx cell follows what the
                    // record stored.
                    fields.Add(Properties.TestRecordResources.ppmNOxString, FormatDV.FormatPollutionNOX(dv.fNO2, dv.fNO, dv.Status.NO2Status, dv.Status.NOStatus,
                        ePollutionUnits, FormatDV.FMT_POL_NOX, dv.bEstimateNOx));
                    fields.Add(Properties.TestRecordResources.ppmNOxParenO2String, FormatDV.FormatReading(dv.fNOX_O2, dv.Status.NOx_O2Status, FormatDV.FMT_NOX_O2));
                    fields.Add(Properties.TestRecordResources.SO2String, FormatDV.FormatPollution(dv.fSO2, dv.Status.SO2Status, FormatDV.MOLECULAR_WEIGHT_SO2,
                        dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_SO2));
                    fields.Add(Properties.TestRecordResources.ppmSO2ParenO2String, FormatDV.FormatReading(dv.fSO2_O2, dv.Status.SO2_O2Status, FormatDV.FMT_SO2_O2));
                    fields.Add(Properties.TestRecordResources.COO2RefString, dv.nCOO2Ref.ToString());
                    fields.Add(Properties.TestRecordResources.NOxO2RefString, dv.nNOxO2Ref.ToString());
                    fields.Add(Properties.TestRecordResources.SO2O2RefString, dv.nSO2O2Ref.ToString());
                    fields.Add(Properties.TestRecordResources.PollutionUnitsString, FormatDV.GetPollutionUnits(ePollutionUnits));
                    fields.Add(Properties.TestRecordResources.NOTempString, FormatDV.FormatTemperature(dv.fNOTemp, dv.Status.NOTempStatus, eTempUnits, FormatDV.FMT_NO_TEMP));
            }

            if (dv.eMeasurementMode != SavedLogged.MeasurementType.Pressure)
            {
                fields.Add(Properties.TestRecordResources.TStkString, FormatDV.FormatTemperature(dv.fTstack, dv.Status.TStackStatus, eTempUnits, FormatDV.FMT_T_STACK));
                fields.Add(Properties.TestRecordResources.TAirString, FormatDV.FormatTemperature(dv.fTair, dv.Status.TAirStatus, eTempUnits, FormatDV.FMT_T_AIR));
                fields.Add(Properties.TestRecordResources.TempUnitsString, FormatDV.GetTempUnits(eTempUnits));
            }

            // Pressure is written in every mode except Temperature, so a Combustion row always
            // gets pressure here, with no print-pressure option involved.
            if (dv.eMeasurementMode != SavedLogged.MeasurementType.Temperature)
            {
                fields.Add(Properties.TestRecordResources.PressureString, FormatDV.FormatPressure(dv.fPressure, dv.Status.PressureStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                fields.Add(Properties.TestRecordResources.PressureUnitsString, FormatDV.GetPressureUnits(ePressureUnits));
            }

            // The supply voltage cell is filled in every measurement mode.
            fields.Add(Properties.TestRecordResources.PSVoltageString, FormatDV.FormatReading(dv.fVBatt, dv.Status.VBattStatus, FormatDV.FMT_V_BATT));

            // DeltaT is only filled for PressureAndTemp and Temperature, so Combustion and
            // Pressure rows leave that column as ***.
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp || dv.eMeasurementMode == SavedLogged.MeasurementType.Temperature)
            {
                fields.Add(Properties.TestRecordResources.DeltaTString, FormatDV.FormatTemperatureDelta(dv.fDeltaT, dv.Status.DeltaTStatus, eTempUnits, FormatDV.FMT_DELTA_T));
            }
        }

        /// <summary>
        /// European Sieg layout. It adds a derived efficiency, smoke, oil derivative and boiler
        /// temperature to the Sieg values, and nInstrumentType 3 selects a longer column list.
        /// </summary>
        public void Load(SavedLogged.DerivedValuesPCA232bitEuropeSieg dv,
            TemperatureUnits.Enum eTempUnits, PressureUnits.Enum ePressureUnits,
            PollutionUnits.Enum ePollutionUnits)
        {
            fields.Clear();

            if (dv.nInstrumentType == 3)
            {
            // Compared with the list below, type 3 adds NOTempString after the voltage-related
            // block and COCO2RefString and CO2MaxParenPercentString at the end. The matching
            // values are added in Combustion mode for every instrument type, but only this list
            // writes them.
            columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString,
                Properties.TestRecordResources.TestID1String, Properties.TestRecordResources.TestID2String, Properties.TestRecordResources.TestID3String,
                Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.LambdaString,
                Properties.TestRecordResources.PercentCO2String, Properties.TestRecordResources.PercentEtaString, Properties.TestRecordResources.PercentQAString, 
                Properties.TestRecordResources.PercentEffString,
                Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString, Properties.TestRecordResources.DeltaTString, Properties.TestRecordResources.TempUnitsString, 
                Properties.TestRecordResources.NOString, Properties.TestRecordResources.ppmNOParenO2String, Properties.TestRecordResources.NO2String,
                 Properties.TestRecordResources.ppmNO2ParenO2String, Properties.TestRecordResources.ppmNOxString, Properties.TestRecordResources.ppmNOxParenO2String,
                Properties.TestRecordResources.SO2String, Properties.TestRecordResources.ppmSO2ParenO2String, Properties.TestRecordResources.COO2RefString, 
                Properties.TestRecordResources.NOxO2RefString, Properties.TestRecordResources.SO2O2RefString, Properties.TestRecordResources.PressureString, 
                Properties.TestRecordResources.PressureUnitsString, Properties.TestRecordResources.PollutionUnitsString,
                Properties.TestRecordResources.NOTempString, Properties.TestRecordResources.PSVoltageString, Properties.TestRecordResources.AvgSmokeString, Properties.TestRecordResources.OilDeriveString,
                Properties.TestRecordResources.BoilerTempString, Properties.TestRecordResources.COCO2RefString, Properties.TestRecordResources.CO2MaxParenPercentString};
            }
            else
            {
                // For instrument types other than 3, the NO temperature, CO/CO2 reference and CO2
                // maximum values stay in fields and are never written.
                columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString,
                Properties.TestRecordResources.TestID1String, Properties.TestRecordResources.TestID2String, Properties.TestRecordResources.TestID3String,
                Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.LambdaString,
                Properties.TestRecordResources.PercentCO2String, Properties.TestRecordResources.PercentEtaString, Properties.TestRecordResources.PercentQAString, 
                Properties.TestRecordResources.PercentEffString,
                Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString, Properties.TestRecordResources.DeltaTString, Properties.TestRecordResources.TempUnitsString, 
                Properties.TestRecordResources.NOString, Properties.TestRecordResources.ppmNOParenO2String, Properties.TestRecordResources.NO2String,
                 Properties.TestRecordResources.ppmNO2ParenO2String, Properties.TestRecordResources.ppmNOxString, Properties.TestRecordResources.ppmNOxParenO2String,
                Properties.TestRecordResources.SO2String, Properties.TestRecordResources.ppmSO2ParenO2String, Properties.TestRecordResources.COO2RefString, 
                Properties.TestRecordResources.NOxO2RefString, Properties.TestRecordResources.SO2O2RefString, Properties.TestRecordResources.PressureString, 
                Properties.TestRecordResources.PressureUnitsString, Properties.TestRecordResources.PollutionUnitsString,
                Properties.TestRecordResources.PSVoltageString, Properties.TestRecordResources.AvgSmokeString, Properties.TestRecordResources.OilDeriveString,
                Properties.TestRecordResources.BoilerTempString
                };
            }

            bJalnolixEquations = false;

            // European Sieg rows always use fr-FR dates and times, because this overload has no
            // date-format option.
            System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("fr-FR");
            fields.Add(Properties.TestRecordResources.DateString, dv.Timestamp.ToDateTime().ToString("d", provider));
            fields.Add(Properties.TestRecordResources.TimeString, dv.Timestamp.ToDateTime().ToString("T", provider));
            string[] testIDs = dv.TestID.ToStringArray();
            fields.Add(Properties.TestRecordResources.TestID1String, testIDs[0].Replace("\0", ""));
            fields.Add(Properties.TestRecordResources.TestID2String, testIDs[1].Replace("\0", ""));
            fields.Add(Properties.TestRecordResources.TestID3String, testIDs[2].Replace("\0", ""));

            if ((byte)dv.eMeasurementMode == (byte)SavedLogged.MeasurementType.Combustion)
            {
                fields.Add(Properties.TestRecordResources.FuelString, dv.FuelCoef.sName);

                   fields.Add(Properties.TestRecordResources.PercentO2String, FormatDV.FormatReading(dv.fO2, dv.Status.O2Status, FormatDV.FMT_O2));
                   fields.Add(Properties.TestRecordResources.ppmCOString, FormatDV.FormatPollution(dv.fCO, dv.Status.COStatus, FormatDV.MOLECULAR_WEIGHT_CO, dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2,
                       dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_CO));
                   fields.Add(Properties.TestRecordResources.ppmCOParenO2String, FormatDV.FormatReading(dv.fCO_O2, dv.Status.CO_O2Status, FormatDV.FMT_CO_O2));
                   fields.Add(Properties.TestRecordResources.LambdaString, FormatDV.FormatReading(dv.CombustEqnOutputs.fLambda, dv.CombustEqnOutputs.Status.LambdaStatus,
                       FormatDV.FMT_SIEG_LAMBDA));
                   fields.Add(Properties.TestRecordResources.PercentCO2String, FormatDV.FormatReading(dv.CombustEqnOutputs.fCO2, dv.CombustEqnOutputs.Status.CO2Status,
                       FormatDV.FMT_ZALTERO_CO2));
                   fields.Add(Properties.TestRecordResources.PercentEtaString, FormatDV.FormatReading(dv.CombustEqnOutputs.fEta, dv.CombustEqnOutputs.Status.EtaStatus,
                       FormatDV.FMT_SIEG_ETA));
                   fields.Add(Properties.TestRecordResources.PercentQAString, FormatDV.FormatReading(dv.CombustEqnOutputs.fQA, dv.CombustEqnOutputs.Status.QAStatus,
                       FormatDV.FMT_SIEG_QA));
                   // Derived efficiency is eta minus the fuel's fLH coefficient. Example: eta 92.5
                   // and fLH 4.0 give 88.5.
                   float tempEff = dv.CombustEqnOutputs.fEta - dv.FuelCoef.fLH;
                   // Negative results are clamped to zero: eta 3.0 with fLH 4.0 gives -1.0, which
                   // is written as 0. The comparison runs in double, and the result is cast back
                   // to float.
                   tempEff = (float)(tempEff>=0.0 ? tempEff : 0.0);
                   // The derived value reuses EtaStatus, so its cell follows the status of eta
                   // rather than a status of its own.
                   fields.Add(Properties.TestRecordResources.PercentEffString, FormatDV.FormatReading(tempEff, dv.CombustEqnOutputs.Status.EtaStatus,
                       FormatDV.FMT_SIEG_EFF));
                   fields.Add(Properties.TestRecordResources.NOString, FormatDV.FormatPollution(dv.fNO, dv.Status.NOStatus, FormatDV.MOLECULAR_WEIGHT_NO, dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status,
                       ePollutionUnits, FormatDV.FMT_POL_NO));
                   fields.Add(Properties.TestRecordResources.ppmNOParenO2String, FormatDV.FormatReading(dv.fNO_O2, dv.Status.NO_O2Status, FormatDV.FMT_NO_O2));
                   fields.Add(Properties.TestRecordResources.NO2String, FormatDV.FormatPollution(dv.fNO2, dv.Status.NO2Status, FormatDV.MOLECULAR_WEIGHT_NO2,
                       dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_NO2));
                   fields.Add(Properties.TestRecordResources.ppmNO2ParenO2String, FormatDV.FormatReading(dv.fNO2_O2, dv.Status.NO2_O2Status, FormatDV.FMT_NO2_O2));
                   fields.Add(Properties.TestRecordResources.ppmNOxString, FormatDV.FormatPollutionNOX(dv.fNO2, dv.fNO, dv.Status.NO2Status, dv.Status.NOStatus,
                       ePollutionUnits, FormatDV.FMT_POL_NOX, dv.bEstimateNOx));
                   fields.Add(Properties.TestRecordResources.ppmNOxParenO2String, FormatDV.FormatReading(dv.fNOX_O2, dv.Status.NOx_O2Status, FormatDV.FMT_NOX_O2));
                   fields.Add(Properties.TestRecordResources.SO2String, FormatDV.FormatPollution(dv.fSO2, dv.Status.SO2Status, FormatDV.MOLECULAR_WEIGHT_SO2,
                       dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2, dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_SO2));
                   fields.Add(Properties.TestRecordResources.ppmSO2ParenO2String, FormatDV.FormatReading(dv.fSO2_O2, dv.Status.SO2_O2Status, FormatDV.FMT_SO2_O2));
                   fields.Add(Properties.TestRecordResources.COO2RefString, dv.nCOO2Ref.ToString());
                   fields.Add(Properties.TestRecordResources.NOxO2RefString, dv.nNOxO2Ref.ToString());
                   fields.Add(Properties.TestRecordResources.SO2O2RefString, dv.nSO2O2Ref.ToString());
                   fields.Add(Properties.TestRecordResources.COCO2RefString, FormatDV.FormatReading(dv.CombustEqnOutputs.fCORefToCO2, dv.CombustEqnOutputs.Status.CORefToCO2Status,
                       FormatDV.FMT_SIEG_CORefToCO2));
                   fields.Add(Properties.TestRecordResources.PollutionUnitsString, FormatDV.GetPollutionUnits(ePollutionUnits));
                   fields.Add(Properties.TestRecordResources.NOTempString, FormatDV.FormatTemperature(dv.fNOTemp, dv.Status.NOTempStatus, eTempUnits, FormatDV.FMT_NO_TEMP));
                   // The smoke average's status sits on dv itself as SmokeStatus, not inside
                   // dv.Status.
                   fields.Add(Properties.TestRecordResources.AvgSmokeString, FormatDV.FormatReading(dv.nSmokeAverage, dv.SmokeStatus, FormatDV.FMT_SMOKE_AVG));
                   // When the oil derivative status is not RS_GOOD, the cell gets
                   // FORMAT_BAD_ABSENT and the stored yes/no flag is not consulted.
                   if (dv.OilDeriveStatus != Measurement.ReadingStatus.RS_GOOD)
                   {
                       fields.Add(Properties.TestRecordResources.OilDeriveString, FormatDV.FORMAT_BAD_ABSENT);
                   }
                   else
                   {
                       if (dv.bOilDerivative == false)
                       {
                           // This layout writes literal English No and Yes. The Midano and Insight
                           // Plus Sieg layouts take NoAnswerString and YesAnswerString from
                           // resources instead.
                           fields.Add(Properties.TestRecordResources.OilDeriveString, "No");
                       }
                       else
                       {
                           fields.Add(Properties.TestRecordResources.OilDeriveString, "Yes");
                       }
                   }
                   fields.Add(Properties.TestRecordResources.BoilerTempString, FormatDV.FormatTemperature(dv.BoilerTemp, dv.Status.BoilerTemperatureStatus, eTempUnits, FormatDV.FMT_BOILER_TEMP));
                   // This key is a literal, not a resource lookup. Its value reaches the file only
                   // if a column with exactly that text exists, and the type 3 list names
                   // CO2MaxParenPercentString for that spot. The reading is passed as RS_GOOD, so
                   // no status from the record is consulted.
                   fields.Add("CO2 Max (%)", FormatDV.FormatReading(dv.FuelCoef.fCO2Max, Measurement.ReadingStatus.RS_GOOD, FormatDV.FMT_CO2_MAX));
            }

            if (dv.eMeasurementMode != SavedLogged.MeasurementType.Pressure)
            {
                fields.Add(Properties.TestRecordResources.TStkString, FormatDV.FormatTemperature(dv.fTstack, dv.Status.TStackStatus, eTempUnits, FormatDV.FMT_T_STACK));
                fields.Add(Properties.TestRecordResources.TAirString, FormatDV.FormatTemperature(dv.fTair, dv.Status.TAirStatus, eTempUnits, FormatDV.FMT_T_AIR));
                fields.Add(Properties.TestRecordResources.TempUnitsString, FormatDV.GetTempUnits(eTempUnits));
            }

            if (dv.eMeasurementMode != SavedLogged.MeasurementType.Temperature)
            {
                fields.Add(Properties.TestRecordResources.PressureString, FormatDV.FormatPressure(dv.fPressure, dv.Status.PressureStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                fields.Add(Properties.TestRecordResources.PressureUnitsString, FormatDV.GetPressureUnits(ePressureUnits));
            }

            fields.Add(Properties.TestRecordResources.PSVoltageString, FormatDV.FormatReading(dv.fVBatt, dv.Status.VBattStatus, FormatDV.FMT_V_BATT));

            if (dv.eMeasurementMode == SavedLogged.MeasurementType.Temperature || dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp)
            {
                fields.Add(Properties.TestRecordResources.DeltaTString, FormatDV.FormatTemperatureDelta(dv.fDeltaT, dv.Status.DeltaTStatus, eTempUnits, FormatDV.FMT_DELTA_T));
            }
        }

        /// <summary>
        /// Layout for the Midano Zaltero model. The test ID columns are optional, and serial number
        /// and user name are appended from the caller.
        /// </summary>
        public void Load(SavedLogged.DerivedValuesMidanoZaltero dv, 
            TemperatureUnits.Enum eTempUnits, PressureUnits.Enum ePressureUnits,
            PollutionUnits.Enum ePollutionUnits, bool bTestIDs, string sSerial, string sUsername, bool bPrintPressure, bool bDMYDateFormat)
        {
            // Midano Zaltero layout: CO is the only gas column, and serial and user name close
            // every row.
            fields.Clear();

            // Test ID columns are left out of this list and are inserted below only when bTestIDs
            // is true.
            columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString, 
                Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.PercentEfficiencyString, 
                Properties.TestRecordResources.PercentCO2String, Properties.TestRecordResources.PercentEAString,
                Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString, Properties.TestRecordResources.DeltaTString,
                Properties.TestRecordResources.TempUnitsString, Properties.TestRecordResources.COO2RefString, 
                Properties.TestRecordResources.PressureString, Properties.TestRecordResources.PressureUnitsString,
                Properties.TestRecordResources.PSVoltageString, Properties.TestRecordResources.SerialString, 
                Properties.TestRecordResources.UsernameString };
            
            bJalnolixEquations = true;

            // bDMYDateFormat selects fixed fr-FR formatting. Otherwise ToShortDateString and
            // ToShortTimeString follow the current culture, whose short time in cultures such as
            // en-US has no seconds.
            if (bDMYDateFormat == true)
            {
                System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("fr-FR");
                fields.Add(Properties.TestRecordResources.DateString, dv.Timestamp.ToDateTime().ToString("d", provider));
                fields.Add(Properties.TestRecordResources.TimeString, dv.Timestamp.ToDateTime().ToString("T", provider));
                
            }
            else
            {
            fields.Add(Properties.TestRecordResources.DateString, dv.Timestamp.ToDateTime().ToShortDateString());
            fields.Add(Properties.TestRecordResources.TimeString, dv.Timestamp.ToDateTime().ToShortTimeString());
            }
            // Built in either case but only read when bTestIDs is true.
            string[] testIDs = dv.TestID.ToStringArray();
            if (bTestIDs == true)
            {
                fields.Add(Properties.TestRecordResources.TestID1String, testIDs[0].Replace("\0", ""));
                fields.Add(Properties.TestRecordResources.TestID2String, testIDs[1].Replace("\0", ""));
                fields.Add(Properties.TestRecordResources.TestID3String, testIDs[2].Replace("\0", ""));
                // Inserting at 2, 3 and 4 in this order puts the IDs right after Date and Time:
                // Date, Time, ID1, ID2, ID3, Fuel, and so on. Because columns was just rebuilt, a
                // second Load never inserts the IDs twice.
                columns.Insert(2, Properties.TestRecordResources.TestID1String);
                columns.Insert(3, Properties.TestRecordResources.TestID2String);
                columns.Insert(4, Properties.TestRecordResources.TestID3String);
            }
            
            // In Combustion mode this layout fills eight values: fuel, O2, CO, CO referenced to
            // O2, efficiency, CO2, EA and the CO O2 reference.
            if ((byte)dv.eMeasurementMode == (byte)SavedLogged.MeasurementType.Combustion)
            {
                fields.Add(Properties.TestRecordResources.FuelString, dv.FuelCoef.sName);
                fields.Add(Properties.TestRecordResources.PercentO2String, FormatDV.FormatReading(dv.fO2, dv.Status.O2Status, FormatDV.FMT_O2));
                fields.Add(Properties.TestRecordResources.ppmCOString, FormatDV.FormatPollution(dv.fCO, dv.Status.COStatus, FormatDV.MOLECULAR_WEIGHT_CO, dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2,
                    dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_CO));
                fields.Add(Properties.TestRecordResources.ppmCOParenO2String, FormatDV.FormatReading(dv.fCO_O2, dv.Status.CO_O2Status, FormatDV.FMT_CO_O2));
                fields.Add(Properties.TestRecordResources.PercentEfficiencyString, FormatDV.FormatReading(dv.CombustEqnOutputs.fEff, dv.CombustEqnOutputs.Status.EffStatus,
                    FormatDV.FMT_ZALTERO_EFF));
                fields.Add(Properties.TestRecordResources.PercentCO2String, FormatDV.FormatReading(dv.CombustEqnOutputs.fCO2, dv.CombustEqnOutputs.Status.CO2Status,
                    FormatDV.FMT_ZALTERO_CO2));
                fields.Add(Properties.TestRecordResources.PercentEAString, FormatDV.FormatReading(dv.CombustEqnOutputs.fEA, dv.CombustEqnOutputs.Status.EAStatus,
                    FormatDV.FMT_ZALTERO_EA));
                fields.Add(Properties.TestRecordResources.COO2RefString, dv.nCOO2Ref.ToString());
            }

            if (dv.eMeasurementMode != SavedLogged.MeasurementType.Pressure)
            {
                fields.Add(Properties.TestRecordResources.TStkString, FormatDV.FormatTemperature(dv.fTstack, dv.Status.TStackStatus, eTempUnits, FormatDV.FMT_T_STACK));
                fields.Add(Properties.TestRecordResources.TAirString, FormatDV.FormatTemperature(dv.fTair, dv.Status.TAirStatus, eTempUnits, FormatDV.FMT_T_AIR));
                fields.Add(Properties.TestRecordResources.TempUnitsString, FormatDV.GetTempUnits(eTempUnits));
            }

            // The && binds tighter than the ||, so the print-pressure option only affects
            // Combustion records. Pressure modes always show pressure.
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.Pressure ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.Combustion && bPrintPressure != false)
            {
                fields.Add(Properties.TestRecordResources.PressureString, FormatDV.FormatPressure(dv.fPressure, dv.Status.PressureStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                fields.Add(Properties.TestRecordResources.PressureUnitsString, FormatDV.GetPressureUnits(ePressureUnits));
            }

            // The supply voltage is added for every measurement mode.
            fields.Add(Properties.TestRecordResources.PSVoltageString, FormatDV.FormatReading(dv.fVBatt, dv.Status.VBattStatus, FormatDV.FMT_V_BATT));

            if (dv.eMeasurementMode == SavedLogged.MeasurementType.Temperature  ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp)
            {
                fields.Add(Properties.TestRecordResources.DeltaTString, FormatDV.FormatTemperatureDelta(dv.fDeltaT, dv.Status.DeltaTStatus, eTempUnits, FormatDV.FMT_DELTA_T));
            }
            // The serial is stored as given. A null serial becomes an empty cell in Save.
            fields.Add(Properties.TestRecordResources.SerialString, sSerial);
            // sUsername must not be null, because Replace is called on it. NUL characters are
            // removed here just as they are for the test IDs.
            fields.Add(Properties.TestRecordResources.UsernameString, sUsername.Replace("\0", ""));

        }

        /// <summary>
        /// Layout for the Midano Siegert model. Dates are always day-first, and there is no
        /// day-first parameter.
        /// </summary>
        public void Load(SavedLogged.DerivedValuesMidanoSieg dv,
    TemperatureUnits.Enum eTempUnits, PressureUnits.Enum ePressureUnits,
    PollutionUnits.Enum ePollutionUnits, bool bTestIDs, string sSerial, string sUsername, bool bPrintPressure)
        {
            // Midano Sieg layout: the Midano Zaltero shape with Sieg results plus CO2 maximum,
            // CO/CO2, derived efficiency, smoke, oil derivative and boiler temperature.
            fields.Clear();

            columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString,
                Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.LambdaString,
                Properties.TestRecordResources.PercentCO2String, Properties.TestRecordResources.PercentCO2MaxString,
                Properties.TestRecordResources.PercentEtaString, Properties.TestRecordResources.COSlashCO2String,
                Properties.TestRecordResources.PercentQAString, 
                Properties.TestRecordResources.PercentEffString, Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString,
                Properties.TestRecordResources.DeltaTString, Properties.TestRecordResources.TempUnitsString, Properties.TestRecordResources.COO2RefString, 
                Properties.TestRecordResources.PressureString, Properties.TestRecordResources.PressureUnitsString, 
                Properties.TestRecordResources.PSVoltageString, Properties.TestRecordResources.SerialString, 
                Properties.TestRecordResources.UsernameString, Properties.TestRecordResources.AvgSmokeString,
                Properties.TestRecordResources.OilDeriveString, Properties.TestRecordResources.BoilerTempString };
       
            bJalnolixEquations = false;

            System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("fr-FR");
            fields.Add(Properties.TestRecordResources.DateString, dv.Timestamp.ToDateTime().ToString("d", provider));
            fields.Add(Properties.TestRecordResources.TimeString, dv.Timestamp.ToDateTime().ToString("T", provider));
            string[] testIDs = dv.TestID.ToStringArray();
            // When bTestIDs is true, the insertions at 2 to 4 place the IDs after Date and Time,
            // as in the Midano Zaltero layout.
            if (bTestIDs == true)
            {
                fields.Add(Properties.TestRecordResources.TestID1String, testIDs[0].Replace("\0", ""));
                fields.Add(Properties.TestRecordResources.TestID2String, testIDs[1].Replace("\0", ""));
                fields.Add(Properties.TestRecordResources.TestID3String, testIDs[2].Replace("\0", ""));
                columns.Insert(2, Properties.TestRecordResources.TestID1String);
                columns.Insert(3, Properties.TestRecordResources.TestID2String);
                columns.Insert(4, Properties.TestRecordResources.TestID3String);
            }
            
            if ((byte)dv.eMeasurementMode == (byte)SavedLogged.MeasurementType.Combustion)
            {
                fields.Add(Properties.TestRecordResources.FuelString, dv.FuelCoef.sName);
                fields.Add(Properties.TestRecordResources.PercentO2String, FormatDV.FormatReading(dv.fO2, dv.Status.O2Status, FormatDV.FMT_O2));
                fields.Add(Properties.TestRecordResources.ppmCOString, FormatDV.FormatPollution(dv.fCO, dv.Status.COStatus, FormatDV.MOLECULAR_WEIGHT_CO, dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2,
                    dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_CO));
                fields.Add(Properties.TestRecordResources.ppmCOParenO2String, FormatDV.FormatReading(dv.fCO_O2, dv.Status.CO_O2Status, FormatDV.FMT_CO_O2));
                fields.Add(Properties.TestRecordResources.LambdaString, FormatDV.FormatReading(dv.CombustEqnOutputs.fLambda, dv.CombustEqnOutputs.Status.LambdaStatus,
                    FormatDV.FMT_SIEG_LAMBDA));
                fields.Add(Properties.TestRecordResources.PercentCO2String, FormatDV.FormatReading(dv.CombustEqnOutputs.fCO2, dv.CombustEqnOutputs.Status.CO2Status,
                    FormatDV.FMT_ZALTERO_CO2));
                // The CO2 maximum is a fuel coefficient, so it is passed with RS_GOOD instead of a
                // measured status.
                fields.Add(Properties.TestRecordResources.PercentCO2MaxString, FormatDV.FormatReading(dv.FuelCoef.fCO2Max, Measurement.ReadingStatus.RS_GOOD,
                    FormatDV.FMT_CO2_MAX));
                fields.Add(Properties.TestRecordResources.PercentEtaString, FormatDV.FormatReading(dv.CombustEqnOutputs.fEta, dv.CombustEqnOutputs.Status.EtaStatus,
                    FormatDV.FMT_SIEG_ETA));
                // The CO-to-CO2 reference value is written under COSlashCO2String in this layout.
                fields.Add(Properties.TestRecordResources.COSlashCO2String, FormatDV.FormatReading(dv.CombustEqnOutputs.fCORefToCO2, dv.CombustEqnOutputs.Status.CORefToCO2Status,
                    FormatDV.FMT_SIEG_CORefToCO2));
                fields.Add(Properties.TestRecordResources.PercentQAString, FormatDV.FormatReading(dv.CombustEqnOutputs.fQA, dv.CombustEqnOutputs.Status.QAStatus,
                    FormatDV.FMT_SIEG_QA));
                // Same derived efficiency as the European Sieg layout: eta minus fLH, floored at
                // zero, with the eta status.
                float tempEff = dv.CombustEqnOutputs.fEta - dv.FuelCoef.fLH;
                tempEff = (float)(tempEff >= 0.0 ? tempEff : 0.0);
                fields.Add(Properties.TestRecordResources.PercentEffString, FormatDV.FormatReading(tempEff, dv.CombustEqnOutputs.Status.EtaStatus,
                    FormatDV.FMT_SIEG_EFF));

                fields.Add(Properties.TestRecordResources.COO2RefString, dv.nCOO2Ref.ToString());
                fields.Add(Properties.TestRecordResources.AvgSmokeString, FormatDV.FormatReading(dv.nSmokeAverage, dv.SmokeStatus, FormatDV.FMT_SMOKE_AVG));
                if (dv.OilDeriveStatus != Measurement.ReadingStatus.RS_GOOD)
                {
                    fields.Add(Properties.TestRecordResources.OilDeriveString, FormatDV.FORMAT_BAD_ABSENT);
                }
                else
                {
                    if (dv.bOilDerivative == false)
                    {
                        // No and Yes come from resources here, so they follow the resource
                        // language.
                        fields.Add(Properties.TestRecordResources.OilDeriveString, Properties.TestRecordResources.NoAnswerString);
                    }
                    else
                    {
                        fields.Add(Properties.TestRecordResources.OilDeriveString, Properties.TestRecordResources.YesAnswerString);
                    }
                }
                fields.Add(Properties.TestRecordResources.BoilerTempString, FormatDV.FormatTemperature(dv.BoilerTemp, dv.Status.BoilerTemperatureStatus, eTempUnits, FormatDV.FMT_BOILER_TEMP));
                

            }

            if (dv.eMeasurementMode != SavedLogged.MeasurementType.Pressure)
            {
                fields.Add(Properties.TestRecordResources.TStkString, FormatDV.FormatTemperature(dv.fTstack, dv.Status.TStackStatus, eTempUnits, FormatDV.FMT_T_STACK));
                fields.Add(Properties.TestRecordResources.TAirString, FormatDV.FormatTemperature(dv.fTair, dv.Status.TAirStatus, eTempUnits, FormatDV.FMT_T_AIR));
                fields.Add(Properties.TestRecordResources.TempUnitsString, FormatDV.GetTempUnits(eTempUnits));
            }

            // With bPrintPressure false, a Combustion row leaves both pressure cells as ***.
            // Temperature mode never gets pressure in this layout.
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.Pressure ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.Combustion && bPrintPressure != false)
            {
                fields.Add(Properties.TestRecordResources.PressureString, FormatDV.FormatPressure(dv.fPressure, dv.Status.PressureStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                fields.Add(Properties.TestRecordResources.PressureUnitsString, FormatDV.GetPressureUnits(ePressureUnits));
            }

            fields.Add(Properties.TestRecordResources.PSVoltageString, FormatDV.FormatReading(dv.fVBatt, dv.Status.VBattStatus, FormatDV.FMT_V_BATT));

            if (dv.eMeasurementMode == SavedLogged.MeasurementType.Temperature ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp)
            {
                fields.Add(Properties.TestRecordResources.DeltaTString, FormatDV.FormatTemperatureDelta(dv.fDeltaT, dv.Status.DeltaTStatus, eTempUnits, FormatDV.FMT_DELTA_T));
            }
            fields.Add(Properties.TestRecordResources.SerialString, sSerial);
            fields.Add(Properties.TestRecordResources.UsernameString, sUsername.Replace("\0", ""));
        }

        /// <summary>
        /// Layout for the Insight Plus with Siegert equations. It adds the let-by and tightness
        /// leak tests on top of the Midano Siegert fields.
        /// </summary>
        public void Load(SavedLogged.DerivedValuesInsightPlusSieg dv, 
    TemperatureUnits.Enum eTempUnits, PressureUnits.Enum ePressureUnits,
    PollutionUnits.Enum ePollutionUnits, bool bTestIDs, string sSerial, string sUsername, bool bPrintPressure)
        {
            // Insight Plus Sieg layout: the Midano Sieg columns plus six leak-test columns at the
            // end.
            fields.Clear();

            columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString,
                Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.LambdaString,
                Properties.TestRecordResources.PercentCO2String, Properties.TestRecordResources.PercentCO2MaxString,
                Properties.TestRecordResources.PercentEtaString, Properties.TestRecordResources.COSlashCO2String,
                Properties.TestRecordResources.PercentQAString, 
                Properties.TestRecordResources.PercentEffString, Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString,
                Properties.TestRecordResources.DeltaTString, Properties.TestRecordResources.TempUnitsString, Properties.TestRecordResources.COO2RefString, 
                Properties.TestRecordResources.PressureString, Properties.TestRecordResources.PressureUnitsString, 
                Properties.TestRecordResources.PSVoltageString, Properties.TestRecordResources.SerialString, 
                Properties.TestRecordResources.UsernameString, Properties.TestRecordResources.AvgSmokeString,
                Properties.TestRecordResources.OilDeriveString, Properties.TestRecordResources.BoilerTempString,
                Properties.TestRecordResources.LeakTestType, Properties.TestRecordResources.StartPressString,
                Properties.TestRecordResources.EndPressString, Properties.TestRecordResources.ChangePressString,
                Properties.TestRecordResources.TestTimeString, Properties.TestRecordResources.TestTimeUnitsString};

            bJalnolixEquations = false;

            System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("fr-FR");
            fields.Add(Properties.TestRecordResources.DateString, dv.Timestamp.ToDateTime().ToString("d", provider));
            fields.Add(Properties.TestRecordResources.TimeString, dv.Timestamp.ToDateTime().ToString("T", provider));
            string[] testIDs = dv.TestID.ToStringArray();
            if (bTestIDs == true)
            {
                fields.Add(Properties.TestRecordResources.TestID1String, testIDs[0].Replace("\0", ""));
                fields.Add(Properties.TestRecordResources.TestID2String, testIDs[1].Replace("\0", ""));
                fields.Add(Properties.TestRecordResources.TestID3String, testIDs[2].Replace("\0", ""));
                columns.Insert(2, Properties.TestRecordResources.TestID1String);
                columns.Insert(3, Properties.TestRecordResources.TestID2String);
                columns.Insert(4, Properties.TestRecordResources.TestID3String);
            }

            if ((byte)dv.eMeasurementMode == (byte)SavedLogged.MeasurementType.Combustion)
            {
                fields.Add(Properties.TestRecordResources.FuelString, dv.FuelCoef.sName);
                fields.Add(Properties.TestRecordResources.PercentO2String, FormatDV.FormatReading(dv.fO2, dv.Status.O2Status, FormatDV.FMT_O2));
                fields.Add(Properties.TestRecordResources.ppmCOString, FormatDV.FormatPollution(dv.fCO, dv.Status.COStatus, FormatDV.MOLECULAR_WEIGHT_CO, dv.FuelCoef.fMBTU, dv.FuelCoef.fGJ, dv.fO2,
                    dv.Status.O2Status, ePollutionUnits, FormatDV.FMT_POL_CO));
                fields.Add(Properties.TestRecordResources.ppmCOParenO2String, FormatDV.FormatReading(dv.fCO_O2, dv.Status.CO_O2Status, FormatDV.FMT_CO_O2));
                fields.Add(Properties.TestRecordResources.LambdaString, FormatDV.FormatReading(dv.CombustEqnOutputs.fLambda, dv.CombustEqnOutputs.Status.LambdaStatus,
                    FormatDV.FMT_SIEG_LAMBDA));
                fields.Add(Properties.TestRecordResources.PercentCO2String, FormatDV.FormatReading(dv.CombustEqnOutputs.fCO2, dv.CombustEqnOutputs.Status.CO2Status,
                    FormatDV.FMT_ZALTERO_CO2));
                fields.Add(Properties.TestRecordResources.PercentCO2MaxString, FormatDV.FormatReading(dv.FuelCoef.fCO2Max, Measurement.ReadingStatus.RS_GOOD,
                    FormatDV.FMT_CO2_MAX));
                fields.Add(Properties.TestRecordResources.PercentEtaString, FormatDV.FormatReading(dv.CombustEqnOutputs.fEta, dv.CombustEqnOutputs.Status.EtaStatus,
                    FormatDV.FMT_SIEG_ETA));
                fields.Add(Properties.TestRecordResources.COSlashCO2String, FormatDV.FormatReading(dv.CombustEqnOutputs.fCORefToCO2, dv.CombustEqnOutputs.Status.CORefToCO2Status,
                    FormatDV.FMT_SIEG_CORefToCO2));
                fields.Add(Properties.TestRecordResources.PercentQAString, FormatDV.FormatReading(dv.CombustEqnOutputs.fQA, dv.CombustEqnOutputs.Status.QAStatus,
                    FormatDV.FMT_SIEG_QA));
                float tempEff = dv.CombustEqnOutputs.fEta - dv.FuelCoef.fLH;
                tempEff = (float)(tempEff >= 0.0 ? tempEff : 0.0);
                fields.Add(Properties.TestRecordResources.PercentEffString, FormatDV.FormatReading(tempEff, dv.CombustEqnOutputs.Status.EtaStatus,
                    FormatDV.FMT_SIEG_EFF));

                fields.Add(Properties.TestRecordResources.COO2RefString, dv.nCOO2Ref.ToString());
                fields.Add(Properties.TestRecordResources.AvgSmokeString, FormatDV.FormatReading(dv.nSmokeAverage, dv.SmokeStatus, FormatDV.FMT_SMOKE_AVG));
                if (dv.OilDeriveStatus != Measurement.ReadingStatus.RS_GOOD)
                {
                    fields.Add(Properties.TestRecordResources.OilDeriveString, FormatDV.FORMAT_BAD_ABSENT);
                }
                else
                {
                    if (dv.bOilDerivative == false)
                    {
                        fields.Add(Properties.TestRecordResources.OilDeriveString, Properties.TestRecordResources.NoAnswerString);
                    }
                    else
                    {
                        fields.Add(Properties.TestRecordResources.OilDeriveString, Properties.TestRecordResources.YesAnswerString);
                    }
                }
                fields.Add(Properties.TestRecordResources.BoilerTempString, FormatDV.FormatTemperature(dv.BoilerTemp, dv.Status.BoilerTemperatureStatus, eTempUnits, FormatDV.FMT_BOILER_TEMP));


            }

            // The leak-test modes PressureLetBy and PressureTightness are handled like Pressure
            // here, so they carry no temperature cells.
            if (dv.eMeasurementMode != SavedLogged.MeasurementType.Pressure &&
                dv.eMeasurementMode != SavedLogged.MeasurementType.PressureLetBy &&
                dv.eMeasurementMode != SavedLogged.MeasurementType.PressureTightness)
            {
                fields.Add(Properties.TestRecordResources.TStkString, FormatDV.FormatTemperature(dv.fTstack, dv.Status.TStackStatus, eTempUnits, FormatDV.FMT_T_STACK));
                fields.Add(Properties.TestRecordResources.TAirString, FormatDV.FormatTemperature(dv.fTair, dv.Status.TAirStatus, eTempUnits, FormatDV.FMT_T_AIR));
                fields.Add(Properties.TestRecordResources.TempUnitsString, FormatDV.GetTempUnits(eTempUnits));
            }

            // Pressure is also written for both leak-test modes, where the same reading serves as
            // the end pressure below.
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.Pressure ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp ||
                (dv.eMeasurementMode == SavedLogged.MeasurementType.Combustion && bPrintPressure != false) ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureLetBy ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureTightness)
            {
                fields.Add(Properties.TestRecordResources.PressureString, FormatDV.FormatPressure(dv.fPressure, dv.Status.PressureStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                fields.Add(Properties.TestRecordResources.PressureUnitsString, FormatDV.GetPressureUnits(ePressureUnits));
            }

            fields.Add(Properties.TestRecordResources.PSVoltageString, FormatDV.FormatReading(dv.fVBatt, dv.Status.VBattStatus, FormatDV.FMT_V_BATT));

            if (dv.eMeasurementMode == SavedLogged.MeasurementType.Temperature||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp)
            {
                fields.Add(Properties.TestRecordResources.DeltaTString, FormatDV.FormatTemperatureDelta(dv.fDeltaT, dv.Status.DeltaTStatus, eTempUnits, FormatDV.FMT_DELTA_T));
            }
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.PressureLetBy ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureTightness)
            {
                // Start pressure and pressure change carry their own statuses on dv,
                // PreStartStatus and PreDeltaStatus.
                fields.Add(Properties.TestRecordResources.StartPressString, FormatDV.FormatPressure(dv.fStartPre, dv.PreStartStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                // End pressure is the same fPressure reading as in the Pressure column, formatted
                // the same way, so both cells hold the same text.
                fields.Add(Properties.TestRecordResources.EndPressString, FormatDV.FormatPressure(dv.fPressure, dv.Status.PressureStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                fields.Add(Properties.TestRecordResources.ChangePressString, FormatDV.FormatPressure(dv.fDeltaPre, dv.PreDeltaStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                // Test time is formatted as RS_GOOD. Its unit column holds the literal s, not a
                // resource string.
                fields.Add(Properties.TestRecordResources.TestTimeString, FormatDV.FormatReading(dv.nTestTime, Measurement.ReadingStatus.RS_GOOD, FormatDV.FMT_TEST_TIME));
                fields.Add(Properties.TestRecordResources.TestTimeUnitsString, "s");
            }
            // A record has one mode, so at most one of these two Adds runs and LeakTestType is
            // never added twice.
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.PressureLetBy)
            {
                fields.Add(Properties.TestRecordResources.LeakTestType, Properties.TestRecordResources.LetBy);
            }
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.PressureTightness)
            {
                fields.Add(Properties.TestRecordResources.LeakTestType, Properties.TestRecordResources.Tightness);
            }
            fields.Add(Properties.TestRecordResources.SerialString, sSerial);
            fields.Add(Properties.TestRecordResources.UsernameString, sUsername.Replace("\0", ""));

        }

        /// <summary>
        /// Insight Plus layout. The record's own bJalnolixEquations flag chooses the columns, and
        /// values come from nested Record and reading structures that carry fValue and eStatus, not
        /// from flat fields.
        /// </summary>
        public void Load(SavedLogged.DerivedValuesInsightPlus dv,
TemperatureUnits.Enum eTempUnits, PressureUnits.Enum ePressureUnits,
PollutionUnits.Enum ePollutionUnits, bool bTestIDs, string sSerial, string sUsername, bool bPrintPressure, bool bDMYDateFormat)
        {
            fields.Clear();

            // This test and the one below check opposite values of the same bool, so exactly one
            // column list is built.
            if (dv.bJalnolixEquations == false)
            {
                columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString,
                Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.LambdaString,
                Properties.TestRecordResources.PercentCO2String, Properties.TestRecordResources.PercentCO2MaxString,
                Properties.TestRecordResources.PercentEtaString, Properties.TestRecordResources.COSlashCO2String,
                Properties.TestRecordResources.PercentQAString, 
                Properties.TestRecordResources.PercentEffString, Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString,
                Properties.TestRecordResources.DeltaTString, Properties.TestRecordResources.TempUnitsString, Properties.TestRecordResources.COO2RefString, 
                Properties.TestRecordResources.PressureString, Properties.TestRecordResources.PressureUnitsString, 
                Properties.TestRecordResources.PSVoltageString, Properties.TestRecordResources.SerialString, 
                Properties.TestRecordResources.UsernameString, Properties.TestRecordResources.AvgSmokeString,
                Properties.TestRecordResources.OilDeriveString, Properties.TestRecordResources.BoilerTempString,
                Properties.TestRecordResources.LeakTestType, Properties.TestRecordResources.StartPressString,
                Properties.TestRecordResources.EndPressString, Properties.TestRecordResources.ChangePressString,
                Properties.TestRecordResources.TestTimeString, Properties.TestRecordResources.TestTimeUnitsString};
            }

            if (dv.bJalnolixEquations == true)
            {
                columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString,
                Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.PercentEfficiencyString, 
                Properties.TestRecordResources.PercentCO2String,  Properties.TestRecordResources.PercentEAString,
                Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString, Properties.TestRecordResources.DeltaTString,
                Properties.TestRecordResources.TempUnitsString, Properties.TestRecordResources.COO2RefString, 
                Properties.TestRecordResources.PressureString, Properties.TestRecordResources.PressureUnitsString,
                Properties.TestRecordResources.PSVoltageString, Properties.TestRecordResources.SerialString, 
                Properties.TestRecordResources.UsernameString };
            }

            // Sieg records get 16 ambient CO columns plus a maximum. They are named with the same
            // format string the Adds below use, so keys and columns match. Example: the first name
            // is the AmbientCO resource text followed by " (0)", and the last ends in " (15)".
            if (dv.bJalnolixEquations == false)
            {
                for (int temp = 0; temp < 16; temp++)
                {
                    columns.Add(string.Format("{0} ({1})", Properties.TestRecordResources.AmbientCO, temp));
                }
                columns.Add(Properties.TestRecordResources.AmbientCOMax);
            }

            // This copies the record's flag so that the JalnolixEquations property reports the set
            // this row used.
            bJalnolixEquations = dv.bJalnolixEquations;

            // Fuel energy coefficients for pollution-unit conversion, taken from whichever
            // equation set's fuel data matches the record's flag.
            float MBTUPerKgFuel;
            float GJPerKgFuel;

            if (bJalnolixEquations == true)
            {
                MBTUPerKgFuel = dv.Record.Combustion.Zaltero.FuelCoef.fMBTU;
                GJPerKgFuel = dv.Record.Combustion.Zaltero.FuelCoef.fGJ;
            }
            else
            {
                MBTUPerKgFuel = dv.Record.Combustion.Sieg.FuelCoef.fMBTU;
                GJPerKgFuel = dv.Record.Combustion.Sieg.FuelCoef.fGJ;
            }

            // Zaltero records use the current culture unless day-first is chosen. Siegert records
            // always use the fr-FR format.
            if (bJalnolixEquations == true && bDMYDateFormat == false)
            {
                fields.Add(Properties.TestRecordResources.DateString, dv.Timestamp.ToDateTime().ToShortDateString());
                fields.Add(Properties.TestRecordResources.TimeString, dv.Timestamp.ToDateTime().ToShortTimeString());
            }
            else
            {
                System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("fr-FR");
                fields.Add(Properties.TestRecordResources.DateString, dv.Timestamp.ToDateTime().ToString("d", provider));
                fields.Add(Properties.TestRecordResources.TimeString, dv.Timestamp.ToDateTime().ToString("T", provider));

            }
            string[] testIDs = dv.TestID.ToStringArray();
            if (bTestIDs == true)
            {
                fields.Add(Properties.TestRecordResources.TestID1String, testIDs[0].Replace("\0", ""));
                fields.Add(Properties.TestRecordResources.TestID2String, testIDs[1].Replace("\0", ""));
                fields.Add(Properties.TestRecordResources.TestID3String, testIDs[2].Replace("\0", ""));
                columns.Insert(2, Properties.TestRecordResources.TestID1String);
                columns.Insert(3, Properties.TestRecordResources.TestID2String);
                columns.Insert(4, Properties.TestRecordResources.TestID3String);
            }

            // O2, CO and CO referenced to O2 are written the same way for both equation sets, and
            // the rest depends on the flag. Fuel is added after them, which does not matter,
            // because Save orders cells by columns and not by insertion.
            if ((byte)dv.eMeasurementMode == (byte)SavedLogged.MeasurementType.Combustion)
            {
                fields.Add(Properties.TestRecordResources.PercentO2String, FormatDV.FormatReading(dv.O2.fValue, dv.O2.eStatus, FormatDV.FMT_O2));
                // The CO conversion uses the coefficients chosen above, so it follows the record's
                // equation set.
                fields.Add(Properties.TestRecordResources.ppmCOString, FormatDV.FormatPollution(dv.CO.fValue, dv.CO.eStatus, FormatDV.MOLECULAR_WEIGHT_CO, MBTUPerKgFuel, GJPerKgFuel, dv.O2.fValue,
                    dv.O2.eStatus, ePollutionUnits, FormatDV.FMT_POL_CO));
                fields.Add(Properties.TestRecordResources.ppmCOParenO2String, FormatDV.FormatReading(dv.CO_O2.fValue, dv.CO_O2.eStatus, FormatDV.FMT_CO_O2));
                if (bJalnolixEquations == true)
                {
                    fields.Add(Properties.TestRecordResources.FuelString, dv.Record.Combustion.Zaltero.FuelCoef.sName);
                    fields.Add(Properties.TestRecordResources.PercentEfficiencyString, FormatDV.FormatReading(dv.Record.Combustion.Zaltero.Eff.fValue, dv.Record.Combustion.Zaltero.Eff.eStatus,
                        FormatDV.FMT_ZALTERO_EFF));
                    fields.Add(Properties.TestRecordResources.PercentCO2String, FormatDV.FormatReading(dv.Record.Combustion.Zaltero.CO2.fValue, dv.Record.Combustion.Zaltero.CO2.eStatus,
                        FormatDV.FMT_ZALTERO_CO2));
                    fields.Add(Properties.TestRecordResources.PercentEAString, FormatDV.FormatReading(dv.Record.Combustion.Zaltero.EA.fValue, dv.Record.Combustion.Zaltero.EA.eStatus,
                        FormatDV.FMT_ZALTERO_EA));
                }
                else
                {
                    fields.Add(Properties.TestRecordResources.FuelString, dv.Record.Combustion.Sieg.FuelCoef.sName);
                    fields.Add(Properties.TestRecordResources.LambdaString, FormatDV.FormatReading(dv.Record.Combustion.Sieg.Lambda.fValue,
                        dv.Record.Combustion.Sieg.Lambda.eStatus, FormatDV.FMT_SIEG_LAMBDA));
                    fields.Add(Properties.TestRecordResources.PercentCO2String, FormatDV.FormatReading(dv.Record.Combustion.Sieg.CO2.fValue, dv.Record.Combustion.Sieg.CO2.eStatus,
                        FormatDV.FMT_ZALTERO_CO2));
                    fields.Add(Properties.TestRecordResources.PercentCO2MaxString, FormatDV.FormatReading(dv.Record.Combustion.Sieg.FuelCoef.fCO2Max, Measurement.ReadingStatus.RS_GOOD,
                        FormatDV.FMT_CO2_MAX));
                    fields.Add(Properties.TestRecordResources.PercentEtaString, FormatDV.FormatReading(dv.Record.Combustion.Sieg.Eta.fValue, dv.Record.Combustion.Sieg.Eta.eStatus,
                        FormatDV.FMT_SIEG_ETA));
                    fields.Add(Properties.TestRecordResources.COSlashCO2String, FormatDV.FormatReading(dv.Record.Combustion.Sieg.CORefToCO2.fValue,
                        dv.Record.Combustion.Sieg.CORefToCO2.eStatus, FormatDV.FMT_SIEG_CORefToCO2));
                    fields.Add(Properties.TestRecordResources.PercentQAString, FormatDV.FormatReading(dv.Record.Combustion.Sieg.QA.fValue, dv.Record.Combustion.Sieg.QA.eStatus,
                        FormatDV.FMT_SIEG_QA));
                    // Derived efficiency again: Sieg eta minus the fuel's fLH, floored at zero and
                    // shown with eta's status.
                    float tempEff = dv.Record.Combustion.Sieg.Eta.fValue - dv.Record.Combustion.Sieg.FuelCoef.fLH;
                    tempEff = (float)(tempEff >= 0.0 ? tempEff : 0.0);
                    fields.Add(Properties.TestRecordResources.PercentEffString, FormatDV.FormatReading(tempEff, dv.Record.Combustion.Sieg.Eta.eStatus,
                        FormatDV.FMT_SIEG_EFF));
                    fields.Add(Properties.TestRecordResources.AvgSmokeString, FormatDV.FormatReading(dv.Record.Combustion.Sieg.SmokeAverage.fValue,
                        dv.Record.Combustion.Sieg.SmokeAverage.eStatus, FormatDV.FMT_SMOKE_AVG));
                    if (dv.Record.Combustion.Sieg.OilDerivative.eStatus != Measurement.ReadingStatus.RS_GOOD)
                    {
                        fields.Add(Properties.TestRecordResources.OilDeriveString, FormatDV.FORMAT_BAD_ABSENT);
                    }
                    else
                    {
                        if (dv.Record.Combustion.Sieg.OilDerivative.bValue == false)
                        {
                            fields.Add(Properties.TestRecordResources.OilDeriveString, Properties.TestRecordResources.NoAnswerString);
                        }
                        else
                        {
                            fields.Add(Properties.TestRecordResources.OilDeriveString, Properties.TestRecordResources.YesAnswerString);
                        }
                    }
                    fields.Add(Properties.TestRecordResources.BoilerTempString, FormatDV.FormatTemperature(dv.Record.Combustion.Sieg.BoilerTemp.fValue,
                        dv.Record.Combustion.Sieg.BoilerTemp.eStatus, eTempUnits, FormatDV.FMT_BOILER_TEMP));

                }
                // The CO O2 reference is added once, after either branch, so both layouts carry
                // it.
                fields.Add(Properties.TestRecordResources.COO2RefString, dv.nCOO2Ref.ToString());
            }

            if (dv.eMeasurementMode != SavedLogged.MeasurementType.Pressure &&
                dv.eMeasurementMode != SavedLogged.MeasurementType.PressureLetBy &&
                dv.eMeasurementMode != SavedLogged.MeasurementType.PressureTightness)
            {
                fields.Add(Properties.TestRecordResources.TStkString, FormatDV.FormatTemperature(dv.Tstack.fValue, dv.Tstack.eStatus, eTempUnits, FormatDV.FMT_T_STACK));
                fields.Add(Properties.TestRecordResources.TAirString, FormatDV.FormatTemperature(dv.Tair.fValue, dv.Tair.eStatus, eTempUnits, FormatDV.FMT_T_AIR));
                fields.Add(Properties.TestRecordResources.TempUnitsString, FormatDV.GetTempUnits(eTempUnits));
            }

            if (dv.eMeasurementMode == SavedLogged.MeasurementType.Pressure ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp ||
                (dv.eMeasurementMode == SavedLogged.MeasurementType.Combustion && bPrintPressure != false) ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureLetBy ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureTightness)
            {
                fields.Add(Properties.TestRecordResources.PressureString, FormatDV.FormatPressure(dv.Pressure.fValue, dv.Pressure.eStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                fields.Add(Properties.TestRecordResources.PressureUnitsString, FormatDV.GetPressureUnits(ePressureUnits));
            }

            // The supply voltage column shows the VBus reading in this layout.
            fields.Add(Properties.TestRecordResources.PSVoltageString, FormatDV.FormatReading(dv.VBus.fValue, dv.VBus.eStatus, FormatDV.FMT_V_BATT));
            
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.Temperature ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureAndTemp)
            {
                fields.Add(Properties.TestRecordResources.DeltaTString, FormatDV.FormatTemperatureDelta(dv.DeltaT.fValue, dv.DeltaT.eStatus, eTempUnits, FormatDV.FMT_DELTA_T));
            }
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.PressureLetBy ||
                dv.eMeasurementMode == SavedLogged.MeasurementType.PressureTightness)
            {
                fields.Add(Properties.TestRecordResources.StartPressString, FormatDV.FormatPressure(dv.Record.LeakTest.StartPre.fValue, dv.Record.LeakTest.StartPre.eStatus,
                    ePressureUnits, FormatDV.FMT_PRESSURE));
                // End pressure repeats dv.Pressure, the same value as in the Pressure column.
                fields.Add(Properties.TestRecordResources.EndPressString, FormatDV.FormatPressure(dv.Pressure.fValue, dv.Pressure.eStatus, ePressureUnits, FormatDV.FMT_PRESSURE));
                fields.Add(Properties.TestRecordResources.ChangePressString, FormatDV.FormatPressure(dv.Record.LeakTest.DeltaPre.fValue, dv.Record.LeakTest.DeltaPre.eStatus,
                    ePressureUnits, FormatDV.FMT_PRESSURE));
                fields.Add(Properties.TestRecordResources.TestTimeString, FormatDV.FormatReading(dv.Record.LeakTest.nTestTime, Measurement.ReadingStatus.RS_GOOD, FormatDV.FMT_TEST_TIME));
                fields.Add(Properties.TestRecordResources.TestTimeUnitsString, "s");
            }
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.PressureLetBy)
            {
                fields.Add(Properties.TestRecordResources.LeakTestType, Properties.TestRecordResources.LetBy);
            }
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.PressureTightness)
            {
                fields.Add(Properties.TestRecordResources.LeakTestType, Properties.TestRecordResources.Tightness);
            }

            // Ambient CO readings are added only for a Sieg record in AmbientCO mode. Zaltero
            // layouts have no such columns, and Sieg rows in other modes leave them unfilled.
            if (dv.eMeasurementMode == SavedLogged.MeasurementType.AmbientCO && dv.bJalnolixEquations == false)
            {
                // Indexes 0 to 15 of aCOLog are read, so the log must hold at least 16 entries.
                // Each key is rebuilt with the column's format string and must match the loop that
                // built the columns.
                for (int j = 0; j < 16; j++)
                {
                    // Each logged value is converted like the main CO reading, using the record's
                    // current O2 value and status rather than one stored per log entry.
                    fields.Add(string.Format("{0} ({1})", Properties.TestRecordResources.AmbientCO, j),
                    FormatDV.FormatPollution(dv.Record.AmbientCO.aCOLog[j].fValue, dv.Record.AmbientCO.aCOLog[j].eStatus,
                    FormatDV.MOLECULAR_WEIGHT_CO, MBTUPerKgFuel, GJPerKgFuel, dv.O2.fValue, dv.O2.eStatus, ePollutionUnits, FormatDV.FMT_POL_CO));
                }
                fields.Add(Properties.TestRecordResources.AmbientCOMax,
                    FormatDV.FormatPollution(dv.Record.AmbientCO.COMax.fValue, dv.Record.AmbientCO.COMax.eStatus,
                    FormatDV.MOLECULAR_WEIGHT_CO, MBTUPerKgFuel, GJPerKgFuel, dv.O2.fValue, dv.O2.eStatus, ePollutionUnits, FormatDV.FMT_POL_CO));
            }

            fields.Add(Properties.TestRecordResources.SerialString, sSerial);
            fields.Add(Properties.TestRecordResources.UsernameString, sUsername.Replace("\0", ""));

        }

        /// <summary>
        /// 8-bit layout: a flat record with separate date parts and stored unit codes, and no
        /// measurement-mode checks. Each column has a matching Add, so this layout writes no ***
        /// cells.
        /// </summary>
        public void Load(SavedLogged.DerivedValuesPCA28bit dv)
        {
            fields.Clear();
            // NOTempString is the last column here, and this layout has no test ID, serial or user
            // name columns.
            columns = new List<string> { Properties.TestRecordResources.DateString, Properties.TestRecordResources.TimeString, 
                  Properties.TestRecordResources.FuelString,  Properties.TestRecordResources.PercentO2String, Properties.TestRecordResources.ppmCOString,
                  Properties.TestRecordResources.ppmCOParenO2String, Properties.TestRecordResources.PercentEfficiencyString, 
                  Properties.TestRecordResources.PercentCO2String, Properties.TestRecordResources.PercentEAString,
                  Properties.TestRecordResources.TStkString, Properties.TestRecordResources.TAirString, Properties.TestRecordResources.TempUnitsString,
                  Properties.TestRecordResources.NOString, Properties.TestRecordResources.ppmNOParenO2String, Properties.TestRecordResources.NO2String,
                  Properties.TestRecordResources.ppmNO2ParenO2String, Properties.TestRecordResources.ppmNOxString, Properties.TestRecordResources.ppmNOxParenO2String,
                  Properties.TestRecordResources.SO2String, Properties.TestRecordResources.ppmSO2ParenO2String, Properties.TestRecordResources.COO2RefString,
                  Properties.TestRecordResources.NOxO2RefString, Properties.TestRecordResources.SO2O2RefString, Properties.TestRecordResources.PressureString,
                  Properties.TestRecordResources.PressureUnitsString, Properties.TestRecordResources.PollutionUnitsString, Properties.TestRecordResources.PSVoltageString,
                  Properties.TestRecordResources.NOTempString};

            bJalnolixEquations = true;
            // The stored year counts from 2000, so stored values 0 to 99 give years 2000 to 2099.
            // A month, day, hour, minute or second out of range makes the DateTime constructor
            // throw ArgumentOutOfRangeException, which Load does not catch.
            DateTime record = new DateTime(2000 + dv.Year, dv.Month, dv.Day, dv.Hours, dv.Minutes, dv.Seconds);
            // Date and time follow the current culture, and no date-format option reaches this
            // layout.
            fields.Add(Properties.TestRecordResources.DateString, record.ToShortDateString());
            fields.Add(Properties.TestRecordResources.TimeString, record.ToShortTimeString());
            // The fuel name is looked up from the stored CombustIndex by FormatDV.GetFuelName.
            fields.Add(Properties.TestRecordResources.FuelString, FormatDV.GetFuelName(dv.CombustIndex));
            // This FormatReading overload takes no status. It gets a float constant per reading
            // and a fallback text instead. O2 is the only reading with FORMAT_BAD_ABSENT as its
            // fallback, and every other call here passes FORMAT_NOT_AVAILABLE.
            fields.Add(Properties.TestRecordResources.PercentO2String, FormatDV.FormatReading(dv.fO2, 20.9f, FormatDV.FMT_8BIT_O2, FormatDV.FORMAT_BAD_ABSENT));
            fields.Add(Properties.TestRecordResources.ppmCOString, FormatDV.FormatReading(dv.fCO, 20000f, FormatDV.FMT_8BIT_PPM_CO, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.ppmCOParenO2String, FormatDV.FormatReading(dv.fCO_O2, 20000f, FormatDV.FMT_8BIT_CO_O2, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.PercentEfficiencyString, FormatDV.FormatReading(dv.fEff, 20000f, FormatDV.FMT_8BIT_EFF, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.PercentCO2String, FormatDV.FormatReading(dv.fCO2, 10000f, FormatDV.FMT_8BIT_CO2, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.PercentEAString, FormatDV.FormatReading(dv.fEA, 10000f, FormatDV.FMT_8BIT_EA, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.TStkString, FormatDV.FormatReading(dv.fTStack, 10000f, FormatDV.FMT_8BIT_T_STACK, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.TAirString, FormatDV.FormatReading(dv.fTAir, 10000f, FormatDV.FMT_8BIT_T_AIR, FormatDV.FORMAT_NOT_AVAILABLE));
            // The stored unit code is cast straight to the enum. A code outside the enum's named
            // values still converts without error, and its handling is left to GetTempUnits.
            fields.Add(Properties.TestRecordResources.TempUnitsString, FormatDV.GetTempUnits((TemperatureUnits.Enum)dv.UnitTemp));
            fields.Add(Properties.TestRecordResources.NOString, FormatDV.FormatReading(dv.fNO, 10000f, FormatDV.FMT_8BIT_PPM_NO, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.ppmNOParenO2String, FormatDV.FormatReading(dv.fNO_O2, 10000f, FormatDV.FMT_8BIT_NO_O2, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.NO2String, FormatDV.FormatReading(dv.fNO2, 10000f, FormatDV.FMT_8BIT_PPM_NO2, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.ppmNO2ParenO2String, FormatDV.FormatReading(dv.fNO2_O2, 10000f, FormatDV.FMT_8BIT_NO2_O2, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.ppmNOxString, FormatDV.FormatReading(dv.fNOx, 10000f, FormatDV.FMT_8BIT_PPM_NOX, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.ppmNOxParenO2String, FormatDV.FormatReading(dv.fNOx_O2, 10000f, FormatDV.FMT_8BIT_NOX_O2, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.SO2String, FormatDV.FormatReading(dv.fSO2, 10000f, FormatDV.FMT_8BIT_PPM_SO2, FormatDV.FORMAT_NOT_AVAILABLE));
            fields.Add(Properties.TestRecordResources.ppmSO2ParenO2String, FormatDV.FormatReading(dv.fSO2_O2, 10000f, FormatDV.FMT_8BIT_SO2_O2, FormatDV.FORMAT_NOT_AVAILABLE));
            // The three O2 reference values use plain ToString, as in the 32-bit layouts.
            fields.Add(Properties.TestRecordResources.COO2RefString, dv.CO_O2ref.ToString());
            fields.Add(Properties.TestRecordResources.NOxO2RefString, dv.NOX_O2ref.ToString());
            fields.Add(Properties.TestRecordResources.SO2O2RefString, dv.SO2_O2ref.ToString());
            // Pressure and voltage bypass FormatDV and use the float's ToString in the current
            // culture, with no status or fallback text.
            fields.Add(Properties.TestRecordResources.PressureString, dv.fPressure.ToString());
            fields.Add(Properties.TestRecordResources.PressureUnitsString, FormatDV.GetPressureUnits((PressureUnits.Enum)dv.UnitPressure));
            // The pollution unit comes from the record's stored code, cast the same way as the
            // temperature and pressure units.
            fields.Add(Properties.TestRecordResources.PollutionUnitsString, FormatDV.GetPollutionUnits((PollutionUnits.Enum)dv.UnitPollution));
            fields.Add(Properties.TestRecordResources.PSVoltageString, dv.fVoltage.ToString());
            fields.Add(Properties.TestRecordResources.NOTempString, FormatDV.FormatReading(dv.fNOTemp, 10000f, FormatDV.FMT_8BIT_NO_TEMP, FormatDV.FORMAT_NOT_AVAILABLE));
        }
    }
}
