/*
 * Reads the calibration state of several sensors as one packed text reply and splits it into
 * parallel per-sensor arrays. Get runs the exchange, takes the sensor count and enumeration flag
 * from the fixed fields, then calls ParsePCA3BSmartData on sSensorData. The parser walks the data
 * as space-separated fields, removing each field as it goes: a one-character sensor number, a
 * name, four date bytes, a status byte, a source byte and a digit-flag byte. VariableSizeArray
 * maps bytes to chars one to one in both directions, so binary values reach the parser unchanged.
 * GetStatusString and GetSourceString turn the parsed enums into resource strings.
 */
using System;
using System.Runtime.InteropServices;

namespace NameThisTool
{
	public class PCA3BSmartData : USBCommand
	{
		public struct Struct 
		{
            [MarshalAs(UnmanagedType.U1)]
			public byte bEnumerationComplete;
            [MarshalAs(UnmanagedType.U1)]
			public char nNumSensors;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string sSensorData;
		}

        public enum MeasCalStatus : byte
        {
            /// <summary>
            /// Value order matters here. The parser casts raw status bytes below COUNT to this
            /// type, and GetStatusString indexes its table by the numeric value.
            /// </summary>
            MCS_GOOD = 0,
            MCS_UNCAL,
            MCS_LOW,
            MCS_BAD,
            MCS_ZEROERR,
            MCS_TBD,
            /// <summary>
            /// COUNT is also the result for any status byte that is out of range. GetStatusString
            /// shows it as the unknown text.
            /// </summary>
            COUNT,
        }

        public enum CalSource : byte
        {
            CS_MANUAL = 0,
            CS_BSMART,
            CS_UNCAL,
            CS_DEFAULT,
            /// <summary>
            /// NUM_CALSOURCES marks a source byte the parser does not recognise. GetSourceString
            /// shows it as unknown.
            /// </summary>
            NUM_CALSOURCES
        }


		public const int MAX_NUM_SENSORS = 4;

        /// <summary>
        /// 10,000,000 ticks of 100 ns each make one second.
        /// </summary>
        private const long nTicksPerSecond = 10000000;
        /// <summary>
        /// Static, and set again by every constructor. Calibration dates are offsets in seconds
        /// from it.
        /// </summary>
        private static DateTime referenceTime;

		public PCA3BSmartData()
            : base(USBMessage.CommandType.PCA3BSmartData, 0, new Struct())
        {
            referenceTime = new DateTime(1970, 1, 1);
        }

        public bool Get(USBInterface cInterface,     //FIELD USBInterface instance
    out int nNumSensors,		                   //FIELD number of sensors
    out int[] aSensorNums,	                       //ARRAY of sensor indices
    out string[] aSensorNames,	                   //ARRAY of sensor names
    out DateTime[] aCalDates,                      //ARRAY of cal dates
    out MeasCalStatus[] aCalStatus,                //ARRAY of measurement/cal status
    out CalSource[] aCalSource,                    //ARRAY of calibration source
    out bool[] a14digitString,                     //ARRAY of string types
    out bool bEnumComplete)                        //FIELD was enumeration complete
        {
            bool bResult;

            bResult = SendAndReceive(cInterface);

            if (bResult == true)
            {
                nNumSensors = ((Struct)oStructData).nNumSensors;
                // Any nonzero byte counts as complete.
                bEnumComplete = (((Struct)oStructData).bEnumerationComplete == 0) ? false : true;
                // A parse failure makes Get return false even though the exchange succeeded. The
                // arrays then hold placeholder values.
                if (ParsePCA3BSmartData(nNumSensors, ((Struct)oStructData).sSensorData, out aSensorNums, out aSensorNames, out aCalDates, out aCalStatus, out aCalSource, out a14digitString))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // On a failed exchange every out array is empty and nNumSensors is -1.
                nNumSensors = -1;
                bEnumComplete = false;
                aSensorNums = new int[0];
                aSensorNames = new string[0];
                aCalDates = new DateTime[0];
                aCalStatus = new MeasCalStatus[0];
                aCalSource = new CalSource[0];
                a14digitString = new bool[0];
                return false;
            }            
        }


        /// <summary>
        /// Consumes sSensorData from the front, one record per sensor. It fails if a record is
        /// malformed or if any data is left after nNumSensors records. If sSensorData is null, no
        /// record is read and the method returns true with default-valued arrays.
        /// </summary>
        private bool ParsePCA3BSmartData(int nNumSensors, string sSensorData, out int[] aSensorNums, out string[] aSensorNames, out DateTime[] aCalDates, out MeasCalStatus[] aCalStatus, out CalSource[] aCalSource, out bool[] a14digitString)
        {
            aSensorNums = new int[nNumSensors];
            aSensorNames = new string[nNumSensors];
            aCalDates = new DateTime[nNumSensors];
            aCalStatus = new MeasCalStatus[nNumSensors];
            aCalSource = new CalSource[nNumSensors];
            a14digitString = new bool[nNumSensors];

            bool bParseSuccessful = true;
            if (sSensorData != null)
            {
                for (int i = 0; i < nNumSensors; i++)
                {
                    //Sensor Number
                    if (sSensorData.IndexOf(' ') == 1)
                    {
                        // Reaching here means the first space is at index 1, so the number is one
                        // character long. Its char code is the sensor number, e.g. char 2 gives 2.
                        // Remove(0, 2) drops it together with the space.
                        aSensorNums[i] = (int)sSensorData[0];
                        sSensorData = sSensorData.Remove(0, 2);
                    }
                    else
                    {
                        bParseSuccessful = false;
                        break;
                    }

                    //Sensor Name
                    int nStringEndPos = sSensorData.IndexOf(' ');
                    // A name needs at least one character before its space; a leading space fails
                    // the parse.
                    if (nStringEndPos > 0)
                    {
                        // A name starting with "CO" may itself hold a space ("CO H2"), so the end
                        // is taken from the next space after index 3, unless the name is "CO"
                        // alone: then the space after its status is at index 9.
                        if (sSensorData.Substring(0, 2) == "CO" && !(sSensorData.Length > 9 && sSensorData[9] == ' '))
                        {
                            nStringEndPos = sSensorData.IndexOf(' ', 3);
                        }
                        aSensorNames[i] = sSensorData.Substring(0, nStringEndPos);
                        // Converts a superscript two to a plain '2', e.g. "CO²" becomes "CO2".
                        aSensorNames[i] = aSensorNames[i].Replace('²', '2');
                        sSensorData = sSensorData.Remove(0, nStringEndPos + 1);
                    }
                    else
                    {
                        bParseSuccessful = false;
                        break;
                    }

                    //Calibration Date: its four bytes may hold the value of a space themselves
                    if (sSensorData.Length > 4 && sSensorData[4] == ' ')
                    {
                        Int64 nTimeInSeconds = 0;
                        for (int j = 0; j < 4; j++)
                        {
                            // Little-endian seconds since referenceTime. Example: chars 0x80,
                            // 0x51, 0x01, 0x00 give 128 + 20736 + 65536 = 86400, exactly one day
                            // after referenceTime.
                            nTimeInSeconds += ((int)sSensorData[j]) << 8 * j;
                        }
                        Int64 nTimeInTicks = nTimeInSeconds * nTicksPerSecond;

                        aCalDates[i] = new DateTime(referenceTime.Ticks + nTimeInTicks);
                        // Removes the four date characters and the space after them.
                        sSensorData = sSensorData.Remove(0, 5);
                    }
                    else
                    {
                        bParseSuccessful = false;
                        break;
                    }

                    //Status Flag
                    if (sSensorData.IndexOf(' ') == 1)
                    {
                        // Status bytes 0 to 5 map straight to their members. Any larger byte, e.g.
                        // 9, becomes COUNT.
                        if (sSensorData[0] < (byte)MeasCalStatus.COUNT)
                        {
                            aCalStatus[i] = (MeasCalStatus)((byte)sSensorData[0]);
                        }
                        else
                        {
                            aCalStatus[i] = MeasCalStatus.COUNT;
                        }
                        sSensorData = sSensorData.Remove(0, 2);
                    }
                    else
                    {
                        bParseSuccessful = false;
                        break;
                    }

                    //Calibration Source
                    if (sSensorData.IndexOf(' ') == 1)
                    {
                        // Each known byte maps to the enum member with the same value, 0 to 3.
                        // Other bytes give NUM_CALSOURCES.
                        if (sSensorData[0] == 0x02)
                        {
                            aCalSource[i] = CalSource.CS_UNCAL;
                        }
                        else if (sSensorData[0] == 0x01)
                        {
                            aCalSource[i] = CalSource.CS_BSMART;
                        }
                        else if (sSensorData[0] == 0x00)
                        {
                            aCalSource[i] = CalSource.CS_MANUAL;
                        }
                        else if (sSensorData[0] == 0x03)
                        {
                            aCalSource[i] = CalSource.CS_DEFAULT;
                        }
                        else
                        {
                            aCalSource[i] = CalSource.NUM_CALSOURCES;
                        }

                        sSensorData = sSensorData.Remove(0, 2);
                    }
                    else
                    {
                        bParseSuccessful = false;
                        break;
                    }

                    //String Digits
                    if (sSensorData.IndexOf(' ') == 1 || sSensorData.Length == 1)
                    {
                        // The last field may end the data with no space after it, which the Length
                        // == 1 test allows. A value of 1 sets a14digitString and 0 clears it. Any
                        // other value fails the parse.
                        if (sSensorData[0] == 1)
                        {
                            a14digitString[i] = true;
                        }
                        else if (sSensorData[0] == 0)
                        {
                            a14digitString[i] = false;
                        }
                        else
                        {
                            bParseSuccessful = false;
                            break;
                        }

                        // At the end of the data only one character is left, so Remove(0, 2) would
                        // throw. Removing one character leaves an empty string.
                        if (sSensorData.Length == 1)
                        {
                            sSensorData = sSensorData.Remove(0, 1);
                        }
                        else
                        {
                            sSensorData = sSensorData.Remove(0, 2);
                        }
                    }
                    else
                    {
                        bParseSuccessful = false;
                        break;
                    }
                }
            }

            // Leftover characters after the last record mean the count and the data disagree, so
            // that also counts as failure.
            if (bParseSuccessful == false || (sSensorData != null && sSensorData.Length != 0))
            {
                // aCalStatus is not reset here, so it keeps any values parsed before the failure.
                for (int i = 0; i < nNumSensors; i++)
                {
                    aSensorNums[i] = -1;
                    aSensorNames[i] = "";
                    aCalDates[i] = new DateTime();
                    aCalSource[i] = CalSource.NUM_CALSOURCES;
                    a14digitString[i] = false;
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The seven entries cover MeasCalStatus values 0 to 6, COUNT included, so every value the
        /// parser produces has a string. A value cast from outside that range would index past the
        /// end and throw.
        /// </summary>
        public static string GetStatusString(MeasCalStatus eMeasStatus)
        {
            //Array indexed according to MeasCalStatus enumeration
            string[] statusString = new string[] {
                Properties.NameThisToolResources.MeasCalGoodString,
                Properties.NameThisToolResources.MeasCalUncalibratedString,
                Properties.NameThisToolResources.MeasCalLowString,
                Properties.NameThisToolResources.MeasCalBadString,
                Properties.NameThisToolResources.MeasCalWarmUpErrorString,
                Properties.NameThisToolResources.MeasCalWarmingUpString,
                Properties.NameThisToolResources.MeasCalUnknownString};

            return statusString[(byte)eMeasStatus];
        }


        /// <summary>
        /// Five entries cover values 0 to 4, and NUM_CALSOURCES selects the unknown-source text.
        /// </summary>
        public static string GetSourceString(CalSource eCalSource)
        {
            //Array indexed according to CalSource enumeration
            string[] sourceString = new string[] {
                Properties.NameThisToolResources.CalSourceManualString,
                Properties.NameThisToolResources.CalSourceBSmartString,
                Properties.NameThisToolResources.CalSourceNoneString,
                Properties.NameThisToolResources.CalSourceDefaultString,
                Properties.NameThisToolResources.CalSourceUnknownString};

            return sourceString[(byte)eCalSource];
        }

		override internal byte[] VariableSizeArray
		{
			get
			{
				byte[] arr;

                if (((Struct)oStructData).sSensorData != null)
                {
                    // Each char is narrowed to its low byte, mirroring the setter, and a zero byte
                    // is appended. A null string gives an empty array.
                    arr = new byte[((Struct)oStructData).sSensorData.Length + 1];

                    for (int i = 0; i < ((Struct)oStructData).sSensorData.Length; i++)
                    {
                        arr[i] = ((byte)((Struct)oStructData).sSensorData[i]);
                    }
                    arr[arr.Length - 1] = 0;
                }
                else
                {
                    arr = new byte[0];
                }

				return arr;
			}
			set
			{
                Struct sData = (Struct)oStructData;
                sData.sSensorData = "";
                // Each byte becomes the char with the same code, so zero bytes and values above
                // 127 pass through intact. ASCII decoding would replace values above 127.
                for (int i = 0; i < value.Length; i++)
                {
                    sData.sSensorData += ((char)value[i]);
                }
                oStructData = sData;
			}
		}

	}
}
