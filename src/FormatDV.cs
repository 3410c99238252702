/*
 * Turns raw instrument readings into fixed-width display text, substituting a short marker string
 * when the reading's status is not good. The FMT_ fields are composite format strings of the form
 * {0,width:pattern}, and the arrays among them hold one entry per unit family. The unit-aware
 * helpers (pollution, NOx, pressure, temperature) convert the value first and pick a format, then
 * all pass through the status-based FormatReading. That final step decides between formatted
 * digits and one of the FORMAT_ markers. The Get...Units and GetFuelName helpers map enum or index
 * values to label strings.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace NameThisTool
{
    class FormatDV
    {
        // These format strings show %'s that could be used.
        // However, when an instrument can't relay a value display will show "***" or "XXX".

        public static string FMT_COnA_PPM = "{0,6:0}";      // Value ***
        public static string FMT_COHI_PPM = "{0,5:0}";      // High CO ***
        public static string FMT_NO_PPM = "{0,4:0}";        // Value ****
        public static string FMT_NO2_PPM = "{0,3:0}";       // Value ***
        public static string FMT_SO2_PPM = "{0,4:0}";       // Value ***
        public static string FMT_COLO_PPM = "{0,4:0}";      // Low CO ***
        public static string FMT_NO_TEMP = "{0,4:0.0}";     // NO Sensor Temp ***.*

        public static string FMT_T_STACK = "{0,5:0}";       // Stack Temp ***
        public static string FMT_T_AIR = "{0,5:0.0}";       // Ambient Air Temp ***.*
        public static string FMT_I_PUMP = "{0,5:0.000}";    // Pump Current
        public static string FMT_T_COMP = "{0,5:0.0}";      // Computer Temp ***.*
        public static string FMT_V_BATT = "{0,5:0.000}";    // Battery Voltage

        public static string FMT_O2 = "{0,4:0.0}";          // O2
        /// <summary>
        /// FormatPressure picks index 1 only when the units are Pascals, so Pascals show whole
        /// numbers and other units show two decimals.
        /// </summary>
        public static string[] FMT_PRESSURE = { "{0,5:0.00}", "{0,4:0}" };  // [0]: units other than Pascals; [1]: Pascals
        public static string FMT_DELTA_T = "{0,5:0.0}";     // deltaT

        public static string FMT_CO_O2 = "{0,5:0}";         // CO O2 ***
        public static string FMT_SO2_O2 = "{0,4:0}";        // SO2 O2 ***
        public static string FMT_NO_O2 = "{0,4:0}";         // NO O2 ***
        public static string FMT_NO2_O2 = "{0,4:0}";        // NO2 O2 ***
        public static string FMT_NOX_O2 = "{0,5:0}";        // NOx O2 ***

        /// <summary>
        /// Plain "{0}" has no width or pattern, so the value prints in its default text form.
        /// </summary>
        public static string FMT_COO2Ref = "{0}";           // Reference CO O2
        public static string FMT_SO2O2Ref = "{0}";          // Reference SO2 O2
        public static string FMT_NOxO2Ref = "{0}";          // Reference NO-X O2

        /// <summary>
        /// FormatPollution and FormatPollutionNOX use index 1 only for PoundsPerMegaBTU, giving two
        /// decimals; every other unit uses index 0 with no decimals.
        /// </summary>
        public static string[] FMT_POL_CO = { "{0,5:0}", "{0,7:0.00}" };      // [0]: units other than pounds per megaBTU; [1]: pounds per megaBTU
        public static string[] FMT_POL_NO = { "{0,4:0}", "{0,6:0.00}" };      // [0]: units other than pounds per megaBTU; [1]: pounds per megaBTU
        public static string[] FMT_POL_NO2 = { "{0,3:0}", "{0,5:0.00}" };     // [0]: units other than pounds per megaBTU; [1]: pounds per megaBTU
        public static string[] FMT_POL_NOX = { "{0,3:0}", "{0,5:0.00}" };     // [0]: units other than pounds per megaBTU; [1]: pounds per megaBTU
        public static string[] FMT_POL_SO2 = { "{0,4:0}", "{0,6:0.00}" };     // [0]: units other than pounds per megaBTU; [1]: pounds per megaBTU

        public static string FMT_SMOKE_AVG = "{0,1:0}";

        // War Eagle formats - start
        public static string FMT_BOILER_TEMP = "{0,3:0}";
        public static string FMT_CO2_MAX = "{0,4:0.0}";
        public static string FMT_ZALTERO_CO2 = "{0,5:0.0}";
        public static string FMT_ZALTERO_EA = "{0,5:0.0}";
        public static string FMT_ZALTERO_EFF = "{0,5:0.0}";
        public static string FMT_SIEG_CO2 = "{0,5:0.0}";
        public static string FMT_SIEG_CORefToCO2 = "{0,6:0.0000}";
        public static string FMT_SIEG_ETA = "{0,5:0.0}";
        public static string FMT_SIEG_EFF = "{0,5:0.0}";
        public static string FMT_SIEG_LAMBDA = "{0,6:0.00}";
        public static string FMT_SIEG_QA = "{0,5:0.0}";
        // War Eagle formats - stop
        public static string FMT_TEST_TIME = "{0,3:0}";

        // 8-Bit instruments formats
        public static string FMT_8BIT_O2 = "{0,4:0.0}";
        public static string FMT_8BIT_EFF = "{0,4:0.0}";
        public static string FMT_8BIT_CO2 = "{0,4:0.0}";
        public static string FMT_8BIT_T_STACK = "{0,5:0}";
        public static string FMT_8BIT_T_AIR = "{0,5:0.0}";
        public static string FMT_8BIT_EA = "{0,3:0.0}";
        public static string FMT_8BIT_PRESSURE = "{0,3:0.00}";
        public static string FMT_8BIT_VBATT = "{0,4:0.000}";
        public static string FMT_8BIT_NO_TEMP = "{0,3:0.0}";
        public static string FMT_8BIT_PPM_CO = "{0,4:0}";
        public static string FMT_8BIT_CO_O2 = "{0,4:0}";
        public static string FMT_8BIT_PPM_NO = "{0,5:0}";
        public static string FMT_8BIT_NO_O2 = "{0,5:0}";
        public static string FMT_8BIT_PPM_NO2 = "{0,5:0}";
        public static string FMT_8BIT_NO2_O2 = "{0,5:0}";
        public static string FMT_8BIT_PPM_NOX = "{0,5:0}";
        public static string FMT_8BIT_NOX_O2 = "{0,5:0}";
        public static string FMT_8BIT_PPM_SO2 = "{0,5:0}";
        public static string FMT_8BIT_SO2_O2 = "{0,5:0}";
        

        // Magical number that represents bad sensor
        public static string FORMAT_BAD_ABSENT = "***";			// Unlikely reading value for CO
        public static string FORMAT_OVERRANGE = "XXX";			// Unlikely reading value for CO
        public static string FORMAT_CANT_CALC = "---";			// A place holder for the character we use when a calculation cannot be done
        public static string FORMAT_UNKNOWN = "???";			// A place holder for the character we use when a status cannot be mapped to anything.
        public static string FORMAT_NOT_AVAILABLE = "N/A";

        public static int MOLECULAR_WEIGHT_CO = 28;
        public static int MOLECULAR_WEIGHT_NO = 46;
        public static int MOLECULAR_WEIGHT_NO2 = 46;
        public static int MOLECULAR_WEIGHT_SO2 = 64;

        /// <summary>
        /// Only RS_GOOD produces digits; every other status ignores fReading. For example, 3.14159
        /// with "{0,5:0.0}" gives "  3.1".
        /// </summary>
        public static string FormatReading(float fReading, Measurement.ReadingStatus eStatus, string sFormat)
        {
            string sChanged;
            // The en-US number format is passed so the decimal separator is always '.', whatever
            // the machine's regional settings.
            CultureInfo ci = new CultureInfo("en-US");

            switch (eStatus)
            {
                case Measurement.ReadingStatus.RS_GOOD:
                    sChanged = String.Format(ci.NumberFormat, sFormat, fReading);
                    break;
                case Measurement.ReadingStatus.RS_BAD:
                case Measurement.ReadingStatus.RS_ABSENT:  // Not connected
                    sChanged = FORMAT_BAD_ABSENT;
                    break;
                case Measurement.ReadingStatus.RS_OVERRANGE:
                    sChanged = FORMAT_OVERRANGE;
                    break;
                case Measurement.ReadingStatus.RS_CANT_CALC:
                    sChanged = FORMAT_CANT_CALC;
                    break;
                default:
                    sChanged = FORMAT_UNKNOWN;
                    break;
            }
            return sChanged;
        }

        /// <summary>
        /// Shows sFailString when the value is strictly above fUpperLimit, so a value equal to the
        /// limit is still formatted. There is no status check.
        /// </summary>
        public static string FormatReading(float fReading, float fUpperLimit, string sFormat, string sFailString)
        {
            string sChanged;
            CultureInfo ci = new CultureInfo("en-US");

            if (fReading > fUpperLimit)
                sChanged = sFailString;
            else
                sChanged = String.Format(ci.NumberFormat, sFormat, fReading);
             
            return sChanged;
        }

        /// <summary>
        /// Converts a ppm concentration into the chosen pollution units, may downgrade eStatus, and
        /// then hands both to the status-based FormatReading. If the gas status is already not
        /// good, any computed value is still replaced by its marker.
        /// </summary>
        public static string FormatPollution(float fGasConcPPM, Measurement.ReadingStatus eStatus, float fMolecularWeight, float fMBTU, float fGJ, float fO2, Measurement.ReadingStatus eO2Status, PollutionUnits.Enum eUnits, string[] sFormat)
        {
            // Stays 0 for any unit value the switch does not list.
            float fPollution = 0.0f;

            switch (eUnits)
            {
                case PollutionUnits.Enum.PartsPerMillion:
                    fPollution = fGasConcPPM;
                    break;

                case PollutionUnits.Enum.PoundsPerMegaBTU:
                    // The corrected units need a usable O2 reading. A bad or absent O2 sensor
                    // forces RS_BAD, which displays "***".
                    if ((eO2Status != Measurement.ReadingStatus.RS_ABSENT) && (eO2Status != Measurement.ReadingStatus.RS_BAD))
                    {
                        // Above 16% O2 the factor 20.9/(20.9-O2) grows steeply, so the value is
                        // shown as "---". At 3% O2 the factor is 20.9/17.9 ≈ 1.168.
                        if (fO2 <= 16.0f)
                            fPollution = 2.59E-9f * (float)fMolecularWeight * fMBTU * fGasConcPPM * (20.9f / (20.9f - fO2));
                        else
                            eStatus = Measurement.ReadingStatus.RS_CANT_CALC;
                    }
                    else
                        eStatus = Measurement.ReadingStatus.RS_BAD;
                    break;

                case PollutionUnits.Enum.MilligramsPerCubicMeter:
                    // No O2 correction is applied here. Example: CO at 100 ppm with weight 28
                    // gives 0.04149 × 28 × 100 ≈ 116.2, shown as "  116" with "{0,5:0}".
                    fPollution = 4.149E-2f * fMolecularWeight * fGasConcPPM;
                    break;

                case PollutionUnits.Enum.GramsPerGigajoule:
                    // Same formula and O2 rules as the MBTU case, with fGJ in place of fMBTU.
                    if ((eO2Status != Measurement.ReadingStatus.RS_ABSENT) && (eO2Status != Measurement.ReadingStatus.RS_BAD))
                    {
                        if (fO2 <= 16.0f)
                            fPollution = 2.59E-9f * (float)fMolecularWeight * fGJ * fGasConcPPM * (20.9f / (20.9f - fO2));
                        else
                            eStatus = Measurement.ReadingStatus.RS_CANT_CALC;
                    }
                    else
                        eStatus = Measurement.ReadingStatus.RS_BAD;
                    break;
            }

            // The range check is skipped only for BAD and ABSENT; a CANT_CALC value is still 0
            // here, so it stays CANT_CALC.
            if ((eStatus != Measurement.ReadingStatus.RS_BAD) && (eStatus != Measurement.ReadingStatus.RS_ABSENT))
            {
                // 99999.5 is the point where rounding to whole digits would reach 100000, the
                // first six-digit value, so such results show "XXX".
                if (fPollution >= 99999.5)
                    eStatus = Measurement.ReadingStatus.RS_OVERRANGE;
            }

            return FormatReading(fPollution, eStatus, eUnits == PollutionUnits.Enum.PoundsPerMegaBTU ? sFormat[1] : sFormat[0]);
        }

        /// <summary>
        /// Combines NO and NO2 readings into one NOx display. Values are taken as given and are not
        /// unit-converted here; eUnits only selects the format entry. A sensor counts as present
        /// unless its status is BAD or ABSENT.
        /// </summary>
        public static string FormatPollutionNOX(float fNO2Value, float fNOValue, Measurement.ReadingStatus eNO2Status, Measurement.ReadingStatus eNOStatus, PollutionUnits.Enum eUnits, string[] sFormat, bool bEstimateNOx)
        {
            Measurement.ReadingStatus eNOxStatus = Measurement.ReadingStatus.RS_GOOD;
            float fNOxValue = 0.0f;
            bool bNo2Sensor = (eNO2Status != Measurement.ReadingStatus.RS_BAD && eNO2Status != Measurement.ReadingStatus.RS_ABSENT);
            bool bNoSensor  = (eNOStatus  != Measurement.ReadingStatus.RS_BAD && eNOStatus  != Measurement.ReadingStatus.RS_ABSENT);

            if (bNo2Sensor || bNoSensor)                    // at least one sensor
            {
                // With both sensors the sum is shown, marked "XXX" if either input is over range
                // or the sum exceeds 4000. For example, 3900 + 150 = 4050 gives "XXX".
                if (bNo2Sensor && bNoSensor == true)        // both sensor
                {
                    if (eNO2Status == Measurement.ReadingStatus.RS_OVERRANGE)
                        eNOxStatus = Measurement.ReadingStatus.RS_OVERRANGE;
                    if (eNOStatus == Measurement.ReadingStatus.RS_OVERRANGE)
                        eNOxStatus = Measurement.ReadingStatus.RS_OVERRANGE;
                    fNOxValue = fNO2Value + fNOValue;
                    if (fNOxValue > 4000)                   // out of range
                        eNOxStatus = Measurement.ReadingStatus.RS_OVERRANGE;
                }
                else if (bNoSensor)                         // NO sensor only
                {
                    // With only the NO sensor, NOx is estimated as NO × 1.05 when bEstimateNOx is
                    // set; 100 ppm NO shows as 105.
                    if (bEstimateNOx)                       // estimate NOx based on NO value
                    {
                        if (eNOStatus == Measurement.ReadingStatus.RS_OVERRANGE)
                            eNOxStatus = Measurement.ReadingStatus.RS_OVERRANGE;
                        fNOxValue = fNOValue * 1.05f;
                        if (fNOxValue > 4000)                                       // out of range
                            eNOxStatus = Measurement.ReadingStatus.RS_OVERRANGE;
                    }
                    else                                    // No NOx measurement
                        eNOxStatus = eNO2Status;
                }
                else                                        // NO2 sensor only
                    eNOxStatus = eNOStatus;
            }
            else                                            // No sensors
                eNOxStatus = eNO2Status;

            return FormatReading(fNOxValue, eNOxStatus, eUnits == PollutionUnits.Enum.PoundsPerMegaBTU ? sFormat[1] : sFormat[0]);
        }

        public static string FormatPressure(float fReading, Measurement.ReadingStatus eStatus, PressureUnits.Enum eUnits, string[] sFormat)
        {
            // The factor is picked by the numeric value of eUnits, so the order of entries must
            // match the order of the PressureUnits.Enum members. Index 0 leaves the reading
            // unchanged, and an enum value of 5 or more would index past the array.
            float[] fConvert = {
									1.0f,
									2.49f,
									249.0f,
									2.49f,
									25.4f
							   };

            // Example: 1.2 × 249 = 298.8, which shows as " 299" with the Pascals format "{0,4:0}".
            fReading = fReading * fConvert[(int)eUnits];

            return FormatReading(fReading, eStatus, eUnits == PressureUnits.Enum.Pascals ? sFormat[1] : sFormat[0]);
        }

        /// <summary>
        /// Readings arrive in Fahrenheit and are converted only for Celsius; 212 becomes 100. Any
        /// other unit shows the raw value.
        /// </summary>
        public static string FormatTemperature(float  fReading, Measurement.ReadingStatus eStatus, TemperatureUnits.Enum eUnits, string sFormat)
		{
			if (eUnits == TemperatureUnits.Enum.Celsius)
				fReading = (fReading - 32.0f) * (5.0f / 9.0f);

			return FormatReading(fReading, eStatus, sFormat);
		}

		/// <summary>
		/// A difference has no 32-degree offset, so only the 5/9 scale applies; a delta of 18 °F
		/// becomes 10 °C.
		/// </summary>
		public static string FormatTemperatureDelta(float  fReading, Measurement.ReadingStatus eStatus, TemperatureUnits.Enum eUnits, string sFormat)
		{
			if (eUnits == TemperatureUnits.Enum.Celsius)
				fReading = fReading * (5.0f / 9.0f);

			return FormatReading(fReading, eStatus, sFormat);
		}

        public static string GetTempUnits(TemperatureUnits.Enum eUnits)
        {
            string s;
            switch (eUnits)
            {
                case TemperatureUnits.Enum.Celsius:
                    s = "°C";
                    break;
                case TemperatureUnits.Enum.Fahrenheit:
                    s = "°F";
                    break;
                default:
                    s = "N/A";
                    break;
            }

            return s;
        }

        public static string GetPressureUnits(PressureUnits.Enum eUnits)
        {
            string s;
            switch (eUnits)
            {
                case PressureUnits.Enum.InchesOfWaterColumn:
                    s = "inwc";
                    break;
                case PressureUnits.Enum.Millibars:
                    s = "mB";
                    break;
                case PressureUnits.Enum.Pascals:
                    s = "Pa";
                    break;
                case PressureUnits.Enum.HeptoPascals:
                    s = "hPa";
                    break;
                case PressureUnits.Enum.MMH20:
                    s = "mmH2O";
                    break;
                default:
                    s = "N/A";
                    break;
            }

            return s;
        }

        public static string GetPollutionUnits(PollutionUnits.Enum eUnits)
        {
            string s;
            switch (eUnits)
            {
                case PollutionUnits.Enum.PartsPerMillion:
                    s = "ppm";
                    break;
                case PollutionUnits.Enum.MilligramsPerCubicMeter:
                    s = "mg/m3";
                    break;
                case PollutionUnits.Enum.PoundsPerMegaBTU:
                    s = "lb/MBTU";
                    break;
                case PollutionUnits.Enum.GramsPerGigajoule:
                    s = "g/GJ";
                    break;
                default:
                    s = "N/A";
                    break;
            }

            return s;
        }

        /// <summary>
        /// Indexes 1 to 9 name specific fuels. Zero and every other value fall to the default, so
        /// unknown indexes show as Natural Gas.
        /// </summary>
        public static string GetFuelName(byte nIndex)
        {
            string sFuel;

            switch (nIndex)
            {
                case 1:
                    sFuel = "Oil 2";
                    break;
                case 2:
                    sFuel = "Oil 4";
                    break;
                case 3:
                    sFuel = "Oil 6";
                    break;
                case 4:
                    sFuel = "Propane";
                    break;
                case 5:
                    sFuel = "Coal";
                    break;
                case 6:
                    sFuel = "Wood";
                    break;
                case 7:
                    sFuel = "Kerosene";
                    break;
                case 8:
                    sFuel = "Bagasse";
                    break;
                case 9:
                    sFuel = "Digester";
                    break;
                default:    // even though unknown we return Natural Gas
                    sFuel = "Natural Gas";
                    break;
            }

            return sFuel;
        }

    }
}
