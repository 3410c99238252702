/*
 * Wraps a USB-connected instrument. Init opens the USB interface, sends a type/status command, and
 * caches the model class, operating mode, version, message size limits and a sorted list of
 * supported command bytes. Most public accessors follow one pattern: create the matching command
 * object in the shared cCommand field, binary-search its type in that list, and only then do the
 * Get or Set over the interface. If the command is unsupported they return false without any
 * exchange, and most parameterless overloads are only such support probes. FlashApplication
 * reboots the instrument into boot mode, writes and verifies a firmware image block by block, then
 * reboots it to normal mode, reporting progress through a BackgroundWorker. Two static helpers
 * threshold a bitmap to black and white and rescale a PictureBox image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

namespace NameThisTool
{
    class Instrument
    {
        /// <summary>
        /// Created once in the constructor and passed to every command exchange; Init sets its
        /// receive and transmit message sizes from the limits the instrument reports.
        /// </summary>
        internal USBInterface cUSBInterface;

        /// <summary>
        /// Holds the command object created by the most recent accessor. Every accessor replaces it
        /// before use, and helpers called from inside other accessors replace it too, so its
        /// contents depend on the order of calls.
        /// </summary>
        internal USBCommand cCommand;
        /// <summary>
        /// Instrument model class.
        /// </summary>
        internal InstrumentTypeStatus.ModelClass eModelClass;
        /// <summary>
        /// Instrument model class.
        /// </summary>
        /// <remarks>
        /// "iQM", "Gemini", "Insight", "Monoxor" or "iQ-Radius".
        /// </remarks>
        internal string ModelString;
        /// <summary>
        /// Instrument operating mode.
        /// </summary>
        internal InstrumentTypeStatus.OperatingMode eOperatingMode;
        /// <summary>
        /// Instrument software version in the form "x.y" where x=134 and y=001.
        /// </summary>
        internal string sVersion;
        /// <summary>
        /// Instrument supported commands.
        /// </summary>
        /// <remarks>
        /// 0 the end of the array of supported command byte identifiers.
        /// </remarks>
        internal byte[] aSupportedCommands;

        /// <summary>
        /// Empty Constructor.
        /// </summary>
        public Instrument()
        {
            // The interface object lives as long as this instance. Init may run again later, as
            // FlashApplication does while waiting for mode changes, and it reuses this same
            // interface.
            cUSBInterface = new USBInterface();

            Init();
        }

        /// <summary>
        /// Initialize the interface and instrument class.
        /// </summary>
        /// <returns>True if so.</returns>
        public bool Init()
        {
            // retVal stays false both when the interface fails to initialise and when the status
            // exchange fails. In the second case the cached model, mode, version and command list
            // keep whatever values they held before.
            bool retVal = false;
            if (cUSBInterface.Init())
            {
                // The type/status command is stored in cCommand, so straight after Init
                // CurrentCommandType reports this command's type.
                cCommand = new InstrumentTypeStatus();

                if (cCommand.SendAndReceive(cUSBInterface))
                {
                    // Data is typed as object; for this command it holds an
                    // InstrumentTypeStatus.Struct, which is unboxed here.
                    InstrumentTypeStatus.Struct data = (InstrumentTypeStatus.Struct)cCommand.Data;

                    eModelClass = data.eInstrumentModelClass;
                    // Derived from the model class instead of being read from the reply, so it is
                    // an empty string when the model class is None.
                    ModelString = ModelClassName(eModelClass);
                    eOperatingMode = data.eOperatingMode;
                    sVersion = data.sVersion;
                    aSupportedCommands = data.aSupportedCommands;

                    // The two limits are crossed: the size the reply labels as transmitted becomes
                    // the interface's receive size, and the size labelled as received becomes its
                    // transmit size.
                    cUSBInterface.MessageReceiveSize = data.nMaxXmtdMsgSize;
                    cUSBInterface.MessageTransmitSize = data.nMaxRcvdMsgSize;

                    // Sorting is required because IsCommandSupported uses Array.BinarySearch,
                    // which gives correct answers only on an ascending array. Example: a reply of
                    // {12, 3, 7} becomes {3, 7, 12}; a search for 7 then returns index 1, and a
                    // search for 5 returns a negative value.
                    Array.Sort<byte>(aSupportedCommands);

                    retVal = true;
                }
            }
            else
            {
                // With no interface the state falls back to a disconnected default. Setting
                // aSupportedCommands to null makes IsCommandSupported return false for every
                // command, so each accessor then fails without touching the interface.
                eModelClass = InstrumentTypeStatus.ModelClass.None;
                eOperatingMode = InstrumentTypeStatus.OperatingMode.Disconnected;
                sVersion = "";
                aSupportedCommands = null;
            }

            return retVal;
        }

        /// <summary>
        /// Return the model class.
        /// </summary>
        public InstrumentTypeStatus.ModelClass ModelClass
        {
            get
            {
                return eModelClass;
            }
        }

        /// <summary>
        /// Return the operating mode.
        /// </summary>
        public InstrumentTypeStatus.OperatingMode OperatingMode
        {
            get
            {
                return eOperatingMode;
            }
        }

        /// <summary>
        /// Return the mode version of a model class and mode.
        /// </summary>
        public string Version
        {
            get
            {
                return sVersion;
            }
        }

        /// <summary>
        /// Reports the type of whichever command object the last accessor created, which may be a
        /// probe that sent nothing.
        /// </summary>
        public USBMessage.CommandType CurrentCommandType
        {
            get
            {
                return cCommand.Type;
            }
        }

        /// <summary>
        /// Instrument model  name.
        /// </summary>
        public string InstrName
        {
            get
            {
                return ModelString;
            }
        }

        //
        // **************************************************
        //
        // Instrument Type/Status
        //
        // **************************************************
        //

        //
        // Instrument Type/Status
        //
        #region ModelClassName
        /// <summary>
        /// Return a string representation of a model class.
        /// </summary>
        /// <param name="eModelClass"></param>
        /// <returns></returns>
        public static string ModelClassName(InstrumentTypeStatus.ModelClass eModelClass)
        {
            // For ModelClass.None the empty string is returned without asking InstrumentTypeStatus
            // for a name.
            string sModel = "";
            if (eModelClass != InstrumentTypeStatus.ModelClass.None)
            {
                sModel = InstrumentTypeStatus.ModelClassName(eModelClass);
            }
            return sModel;
        }
        #endregion // ModelClassName
        //
        // Instrument Type/Status
        //

        //
        // Calibration Password Accessors
        //
        #region CalibrationPassword
        public bool GetCalibrationPassword()
        {
            // Support probe only: nothing is sent, but cCommand is replaced with a calibration
            // password command.
            cCommand = new CalibrationPassword();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetCalibrationPassword(out string sPassword)
        {
            bool bResult = false;
            // An empty string, handed back to the caller when the command is unsupported.
            string sLocalPswd = new string('\0', 0);

            cCommand = new CalibrationPassword();
            if (IsCommandSupported(cCommand.Type))
            {
                // Reached only when the command is supported; the command's own result becomes the
                // return value.
                bResult = ((CalibrationPassword)cCommand).Get(cUSBInterface, out sLocalPswd);
            }

            sPassword = sLocalPswd;

            return bResult;
        }

        public bool SetCalibrationPassword()
        {
            cCommand = new CalibrationPassword();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetCalibrationPassword(string sPassword)
        {
            cCommand = new CalibrationPassword();
            // The && short-circuits, so the password is sent only when the command is supported.
            return IsCommandSupported(cCommand.Type) && ((CalibrationPassword)cCommand).Set(cUSBInterface, sPassword);
        }
        #endregion // CalibrationPassword
        //
        // Calibration Password Accessors
        //

        //
        // Equation Type Accessors
        //
        #region EquationType
        public bool GetEquationType()
        {
            // Unlike the other probes, this one tests the command type directly and leaves
            // cCommand unchanged.
            return IsCommandSupported(USBMessage.CommandType.EquationType);
        }

        public bool GetEquationType(out bool bJalnolix)
        {
            bool bResult = false;
            byte nIndex = 0;

            cCommand = new EquationType();
            if (IsCommandSupported(cCommand.Type))
            {
                // Only the comparison of nIndex with 0 reaches the caller; the index value itself
                // is not passed out.
                bResult = ((EquationType)cCommand).Get(cUSBInterface, out nIndex);
            }

            // bJalnolix is true when the index is 0. That is also the case when the command is
            // unsupported or fails, because nIndex starts at 0.
            bJalnolix = nIndex == 0;

            return bResult;
        }

        #endregion // EquationType
        //
        // Equation Type Accessors
        //

        //
        // Clock Accessors
        //
        #region Clock
        public bool GetClock()
        {
            cCommand = new Clock();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetClock(out DateTime clockTime)
        {
            bool bResult = false;

            DateTime retTime = new DateTime();
            // DateTime.MinValue replaces the default constructed just above and is what the caller
            // receives when the command is unsupported.
            retTime = DateTime.MinValue;

            cCommand = new Clock();
            if (IsCommandSupported(cCommand.Type))
            {
                bResult = ((Clock)cCommand).Get(cUSBInterface, out retTime);
            }

            clockTime = retTime;

            return bResult;
        }

        public bool SetClock()
        {
            cCommand = new Clock();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetClock(DateTime t)
        {
            bool bResult = false;

            cCommand = new Clock();
            if (IsCommandSupported(cCommand.Type))
            {
                // Returns false without sending anything when the clock command is unsupported;
                // otherwise the command's result is returned.
                bResult = ((Clock)cCommand).Set(cUSBInterface, t);
            }

            return bResult;
        }
        #endregion // Clock
        //
        // Clock Accessors
        //

        //
        // TimeMeter Accessors
        //
        #region TimeMeter
        public bool GetOnTimeMeter()
        {
            // Unlike most parameterless overloads, this one performs a real read of the on-time
            // meter and discards the value, so true means a completed exchange and not just
            // support.
            cCommand = new TimeMeter();
            if (IsCommandSupported(cCommand.Type))
            {
                uint nTOH = 0;
                return ((TimeMeter)cCommand).Get(cUSBInterface, TimeMeter.TimeMeterIndex.On, ref nTOH);
            }

            return false;
        }

        public bool GetOnTimeMeter(ref uint nTenthsOfHours)
        {
            bool bResult = false;

            // The value is read into a local and copied out afterwards, so the caller's variable
            // becomes 0 when the command is unsupported instead of keeping its old value. Read as
            // tenths of hours, a raw value of 125 means 12.5 hours.
            uint nTOH = 0;
            
            cCommand = new TimeMeter();
            if (IsCommandSupported(cCommand.Type))
            {
                bResult = ((TimeMeter)cCommand).Get(cUSBInterface, TimeMeter.TimeMeterIndex.On, ref nTOH);
            }

            nTenthsOfHours = nTOH;
            
            return bResult;
        }

        public bool GetSamplePumpTimeMeter()
        {
            // Performs a real read of the sample pump meter and discards the value, the same as
            // GetOnTimeMeter().
            cCommand = new TimeMeter();
            if (IsCommandSupported(cCommand.Type))
            {
                uint nTOH = 0;
                return ((TimeMeter)cCommand).Get(cUSBInterface, TimeMeter.TimeMeterIndex.SamplePump, ref nTOH);
            }

            return false;
        }

        public bool GetSamplePumpTimeMeter(ref uint nTenthsOfHours)
        {
            bool bResult = false;

            // Same local-then-copy pattern as the on-time meter: the caller gets 0 when
            // unsupported.
            uint nTOH = 0;

            cCommand = new TimeMeter();
            if (IsCommandSupported(cCommand.Type))
            {
                bResult = ((TimeMeter)cCommand).Get(cUSBInterface, TimeMeter.TimeMeterIndex.SamplePump, ref nTOH);
            }

            nTenthsOfHours = nTOH;

            return bResult;
        }

        public bool GetPurgePumpTimeMeter()
        {
            // Performs a real read of the purge pump meter and discards it; false covers both an
            // unsupported command and a failed read.
            cCommand = new TimeMeter();
            if (IsCommandSupported(cCommand.Type))
            {
                uint nTOH = 0;
                return ((TimeMeter)cCommand).Get(cUSBInterface, TimeMeter.TimeMeterIndex.PurgePump, ref nTOH);
            }

            return false;
        }

        public bool GetPurgePumpTimeMeter(ref uint nTenthsOfHours)
        {
            bool bResult = false;

            // Only the meter index differs from the other two meter reads; the caller again
            // receives 0 when unsupported.
            uint nTOH = 0;

            cCommand = new TimeMeter();
            if (IsCommandSupported(cCommand.Type))
            {
                bResult = ((TimeMeter)cCommand).Get(cUSBInterface, TimeMeter.TimeMeterIndex.PurgePump, ref nTOH);
            }

            nTenthsOfHours = nTOH;
            return bResult;
        }
        #endregion // TimeMeter
        //
        // TimeMeter Accessors
        //

        //
        // Saved Logged Record Accessor
        //
        #region SavedLoggedRecords
        public bool GetSavedLoggedRecords()
        {
            // Probe for the saved/logged record command; the full overload uses it as its first
            // gate.
            cCommand = new SavedLogged();
            return IsCommandSupported(cCommand.Type);
        }

        /// <summary>
        /// Reads every record of the set selected by bSaved into TestRecord objects. It first
        /// gathers the record count and the display context (units, test ID support, first
        /// username, serial number, print-pressure and date-format flags), then fetches records one
        /// index at a time. It reports percentage progress on bw and stops early on cancellation or
        /// on the first failed read.
        /// </summary>
        public bool GetSavedLoggedRecords(out TestRecord[] aTests, bool bSaved, ref BackgroundWorker bw)
        {
            bool bResult = GetSavedLoggedRecords();
            aTests = null;
        
            if (bResult)
            {
                uint nCnt = 0;            
                TemperatureUnits.Enum eTempUnits = TemperatureUnits.Enum.Celsius;
                PressureUnits.Enum ePressureUnits = PressureUnits.Enum.InchesOfWaterColumn;
                PollutionUnits.Enum ePollUnits = PollutionUnits.Enum.PartsPerMillion;
                // None of these results is checked. Each unit helper leaves its default untouched
                // when its command is unsupported, so records then load as Celsius, inches of
                // water column and parts per million. An unsupported count gives 0 records and an
                // empty array.
                GetSavedLoggedRecordCount(bSaved, out nCnt);
                GetTemperatureUnits(ref eTempUnits);
                GetPressureUnits(ref ePressureUnits);
                GetPollutionUnits(ref ePollUnits);

                byte nID, nLine;
                uint nStringLength;
                // The return value of GetTestIDLimits tells whether the instrument keeps test IDs,
                // which TestRecord.Load takes to add their columns. The limit values themselves are
                // not used here.
                bool bTestIDs = GetTestIDLimits(out nID, out nLine, out nStringLength);

                string[] aUsername;
                string sUser = "";
                // Only the first of the three username lines is used, and only when all three
                // reads succeed; otherwise the user string stays empty.
                if (GetUsername(out aUsername))
                {
                    sUser = aUsername[0];
                }

                string sSerial = "";
                // GetSerialNumber assigns an empty string when unsupported, so sSerial is always
                // initialised before use.
                GetSerialNumber(out sSerial);

                bool bPrintPressure = true;
                // Printing pressure defaults to true and the date-format flag to false when the
                // instrument lacks these commands, because the ref helpers leave them unchanged.
                GetPrintPressure(ref bPrintPressure);

                bool bDateFormat = false;
                GetDateFormat(ref bDateFormat);

                // Sized from the count. Slots stay null for records that were not read because of
                // cancellation or a failed read.
                aTests = new TestRecord[nCnt];

                // Recreated here because every helper call above replaced cCommand with its own
                // command object.
                cCommand = new SavedLogged();
                // Cancellation ends the loop without changing bResult, so a cancelled download can
                // still return true with trailing null entries. Progress is (i+1)*100/nCnt in
                // integer math: with 8 records, the second record (i=1) reports 25 and the last
                // reports 100. With a count of 0 the loop body never runs, so the division never
                // happens.
                for (uint i = 0; i < nCnt && !bw.CancellationPending; i++)
                {
                    object record;
                    // The record arrives as an untyped object; TestRecord.Load interprets it
                    // together with the units, flags, serial number and user gathered above.
                    if (((SavedLogged)cCommand).Get(cUSBInterface, ModelClass, Version, bSaved, i, out record))
                    {
                        aTests[i] = new TestRecord();
                        aTests[i].Load(record, eTempUnits, ePressureUnits, ePollUnits, bTestIDs, 
                            sSerial, sUser, bPrintPressure, bDateFormat);
                    }
                    else
                    {
                        // A failed read stops the whole download and the method returns false,
                        // keeping the records already loaded in aTests.
                        bResult = false;
                        break;
                    }

                    // Report progress
                    bw.ReportProgress((int)(((i + 1) * 100) / nCnt));
                }
            }

            return bResult;
        }
        #endregion // SavedLoggedRecords
        //
        // Saved Logged Record Accessor
        //

        //
        // Saved Logged Record Count Accessor
        //
        #region SavedLoggedRecordCount
        public bool GetSavedLoggedRecordCount(bool bSaved)
        {
            // Discards the count and returns only whether it could be read.
            uint nCnt;
            return GetSavedLoggedRecordCount(bSaved, out nCnt);
        }

        public bool GetSavedLoggedRecordCount(bool bSaved, out uint nCount)
        {
            cCommand = new SavedLoggedCount();
            if (IsCommandSupported(cCommand.Type))
            {
                // When supported, both the return value and nCount come straight from the count
                // command, which also receives the cached model class.
                return ((SavedLoggedCount)cCommand).Get(cUSBInterface, eModelClass, bSaved, out nCount);
            }
            else
            {
                // Unsupported gives a count of 0, which GetSavedLoggedRecords turns into an empty
                // array.
                nCount = 0;
                return false;
            }
        }
        #endregion // SavedLoggedRecordCount
        //
        // Saved Logged Record Count Accessor
        //

        //
        // BSmart Accessor
        //
        #region BSmart
        public bool GetBSmartStrings()
        {
            cCommand = new BSmart();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetBSmartStrings(out string sGenerated, out string sStored)
        {
            bool bResult = false;
            // Both strings reach the caller as null when the command is unsupported.
            string sLocalGenerated = null;
            string sLocalStored = null;
            
            cCommand = new BSmart();
            if (IsCommandSupported(cCommand.Type))
            {
                bResult = ((BSmart)cCommand).Get(cUSBInterface, out sLocalGenerated, out sLocalStored);
            }

            sGenerated = sLocalGenerated;
            sStored = sLocalStored;

            return bResult;
        }


        public bool SetBSmartString()
        {
            cCommand = new BSmart();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetBSmartString(string sStored, bool bTrialOnly)
        {
            bool bResult = false;

            cCommand = new BSmart();
            if (IsCommandSupported(cCommand.Type))
            {
                // Reached only when the command is supported; otherwise the method returns false
                // without sending.
                bResult = ((BSmart)cCommand).Set(cUSBInterface, sStored, bTrialOnly);
            }

            return bResult;
        }
        #endregion // BSmart
        //
        // BSmart Accessor
        //

        #region PCA3BSmart

        /// <summary>
        /// Is the PCA3BSmart command supported.
        /// </summary>
        /// <returns></returns>
        public bool IsPCA3BSmartSupported()
        {
            // Replaces cCommand with a PCA3BSmart command and returns only whether that type is
            // supported.
            cCommand = new PCA3BSmart();
            return IsCommandSupported(cCommand.Type);
        }

        /// <summary>
        /// Are any of the sensors present in a PCA3 instrument.
        /// </summary>
        /// <param name="bEnumComplete">If True then the instrument is finished enumerating/configuring. If False then
        /// the instrument is in the process of enumerating/configuring and can not be BSmart calibrated yet.</param>
        /// <returns></returns>
        public bool PCA3BSmartSensorsPresent(out bool bEnumComplete)
        {
            bool success;
            int numSensors;
            int[] sensorNums;
            string[] sensorNames;
            DateTime[] calDate;
            PCA3BSmartData.MeasCalStatus[] calStatus;
            PCA3BSmartData.CalSource[] calSource;
            bool[] a14digitString;

            // All the per-sensor arrays are discarded; only the success flag, the sensor count and
            // bEnumComplete matter here.
            success = GetPCA3BSmartInfo(out numSensors, out sensorNums, out sensorNames, out calDate, out calStatus, out calSource, out a14digitString, out bEnumComplete);
            // The unsupported path reports -1 sensors and false, so the result is false both when
            // the command is missing and when no sensors are present.
            return success && numSensors > 0;
        }

        /// <summary>
        /// Return a string representation of a BSmart calibration string.
        /// </summary>
        /// <param name="nSensor">The 0 based identifier of the sensor to process.</param>
        /// <param name="eSource">The source of the calibration Generated or Stored.</param>
        /// <param name="sGenerated">The BSmart calibration string.</param>
        /// <returns></returns>
        /// <remarks>
        /// GetPCA3BSmartInfo must be called first to identify the sensors present in the instrument. To identify
        /// Generated strings eSource must be CS_BSMART. All other values return an error.
        /// </remarks>
        public bool GetPCA3BSmartString(int nSensor, PCA3BSmartData.CalSource eSource, out string sGenerated)
        {
            bool bResult = false;
            // The "-" placeholder is returned when the command is unsupported, when eSource is not
            // CS_BSMART, when the read fails, or when fewer than two characters remain after
            // trimming.
            string sLocalGenerated = "-";

            // must send pca3 bsmart to the sensor of interest before sending get request again
            cCommand = new PCA3BSmart();
            // When eSource is anything but CS_BSMART, no exchange takes place and the method
            // returns false.
            if (IsCommandSupported(cCommand.Type) && eSource == PCA3BSmartData.CalSource.CS_BSMART)
            {
                string strB22digitL;
                bResult = ((PCA3BSmart)cCommand).Get(cUSBInterface, nSensor, out strB22digitL);

                // An empty or NUL-only string leaves the "-" placeholder.
                if (bResult && strB22digitL.TrimEnd('\0').Length >= 2)
                {
                    //
                    // Parse Results
                    //
                    sLocalGenerated = "";
                    // Trailing NUL padding is removed before grouping, so the dash-separated pairs
                    // cover only real characters.
                    strB22digitL = strB22digitL.TrimEnd('\0');
                    // Splits the string into two-character groups joined by dashes. Example:
                    // "AABBCC" becomes "AA-BB-CC".
                    for (int i = 0; i < (strB22digitL.Length / 2) - 1; i++)
                    {
                        // For a 22-character string the loop runs 22/2 - 1 = 10 times, emitting
                        // ten pairs each followed by a dash. The final pair is appended after the
                        // loop, giving 11 groups and 32 characters in all.
                        sLocalGenerated += strB22digitL.Substring(i * 2, 2);
                        sLocalGenerated += '-';
                    }
                    // last character we don't want the '-' to follow
                    sLocalGenerated += strB22digitL.Substring(strB22digitL.Length - 2, 2);
                }
            }
            sGenerated = sLocalGenerated;

            return bResult;
        }

        /// <summary>
        /// Calibrate a sensor based on a 22 character BSmart string.
        /// </summary>
        /// <param name="nSensor">The 0 based identifier of the sensor to process.</param>
        /// <param name="sBString">A BSmart 22 character string, typically provided in the T-Card.</param>
        /// <param name="bTrialOnly">If True BSmart is performed only once. If False it is performed forever.</param>
        /// <param name="nReturnStatus">Status if the action requested.</param>
        /// <param name="nStringSensor">The 0 based identifier of the sensor that generated the string
        /// sBString.</param>
        /// <returns></returns>
        public bool SetPCA3BSmartString(int nSensor, string sBString, bool bTrialOnly, out PCA3BSmart.BSmartCalReturn_T nReturnStatus, out int nStringSensor)
        {
            bool bResult = false;

            cCommand = new PCA3BSmart();
            if (IsCommandSupported(cCommand.Type))
            {
                // When supported, the return value and both out values come from the command
                // itself.
                bResult = ((PCA3BSmart)cCommand).Set(cUSBInterface, nSensor, sBString, bTrialOnly, out nReturnStatus, out nStringSensor);
            }
            else
            {
                // Unsupported: BCR_UNKNOWN and sensor -1 are returned along with false, and no
                // calibration string is sent.
                nReturnStatus = PCA3BSmart.BSmartCalReturn_T.BCR_UNKNOWN;
                nStringSensor = -1;
            }

            return bResult;
        }

        /// <summary>
        /// Return information about the sensors present in a PCA3 instrument.
        /// </summary>
        /// <returns></returns>
        public bool GetPCA3BSmartInfo(out int nNumSensors, out int[] aSensorNums, out string[] aSensorNames, out
            DateTime[] aCalDates, out PCA3BSmartData.MeasCalStatus[] aCalStatus, out PCA3BSmartData.CalSource[]
            aCalSource, out bool[] a14digitString, out bool bEnumComplete)
        {
            cCommand = new PCA3BSmartData();
            if (IsCommandSupported(cCommand.Type))
            {
                // The command's result is returned directly, with every array produced by
                // PCA3BSmartData.Get.
                return ((PCA3BSmartData)cCommand).Get(cUSBInterface, out nNumSensors, out aSensorNums, out aSensorNames, out aCalDates, out aCalStatus, out aCalSource, out a14digitString, out bEnumComplete);
            }
            else
            {
                // -1 marks the unsupported case, which lets callers tell it apart from a supported
                // instrument with zero sensors. The arrays are empty rather than null, so callers
                // can read their Length.
                nNumSensors = -1;
                bEnumComplete = false;
                aSensorNums = new int[0];
                aSensorNames = new string[0];
                aCalDates = new DateTime[0];
                aCalStatus = new PCA3BSmartData.MeasCalStatus[0];
                aCalSource = new PCA3BSmartData.CalSource[0];
                a14digitString = new bool[0];
            }
            // Reached only on the unsupported path; the supported path has already returned the
            // command's result.
            return false;
        }

        #endregion PCA3BSmart

        //
        // Username Accessors
        //
        #region Username
        public bool GetUsername()
        {
            cCommand = new Username();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetUsername(out string[] aUsername)
        {
            bool bResult = false;
            aUsername = null;

            cCommand = new Username();
            if (IsCommandSupported(cCommand.Type))
            {
                // Three lines are read, indexes 0 to 2, each in its own exchange.
                aUsername = new string[3];
                bResult = true;
                for (int i = 0; i < aUsername.Length; i++)
                {
                    string sUsername;

                    if (((Username)cCommand).Get(cUSBInterface, (byte)i, out sUsername))
                    {
                        aUsername[i] = sUsername;
                    }
                    else
                    {
                        // A failed line stops further reads. The array is returned holding the
                        // lines read so far, with later slots null, and the result is false.
                        bResult = false;
                        break;
                    }
                }
            }
            return bResult;
        }

        public bool SetUsername()
        {
            cCommand = new Username();
            return IsCommandSupported(cCommand.Type);
        }

        /// <summary>
        /// Set username accessor.
        /// </summary>
        /// <param name="aUsername"></param>
        /// <returns></returns>
        /// <remarks>
        /// Username is an array of 3 strings.
        /// </remarks>
        public bool SetUsername(string[] aUsername)
        {
            bool bResult = false;
            cCommand = new Username();
            // An array of any length other than three is rejected before any exchange.
            if (IsCommandSupported(cCommand.Type) && aUsername.Length == 3)
            {
                bResult = true;
                for (int i = 0; i < aUsername.Length; i++)
                {
                    // Lines are written in order 0, 1, 2. A failure stops the loop, so the earlier
                    // lines may already be written on the instrument when false is returned.
                    if (!((Username)cCommand).Set(cUSBInterface, (byte)i, aUsername[i]))
                    {
                        bResult = false;
                        break;
                    }
                }
            }
            return bResult;
        }
        #endregion // Username
        //
        // Username Accessors
        //

        //
        // TestID Accessors
        //
        #region TestID
        public bool GetTestID()
        {
            cCommand = new TestID();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetTestID(byte nID, out string[] aTestID)
        {
            bool bResult = false;
            aTestID = null;

            cCommand = new TestID();
            if (IsCommandSupported(cCommand.Type))
            {
                // The three lines of test ID nID are read by line index 0 to 2 with the same
                // stop-on-failure rule as GetUsername.
                aTestID = new string[3];
                bResult = true;
                for (int i = 0; i < aTestID.Length; i++)
                {
                    string sTestID;

                    if(((TestID)cCommand).Get(cUSBInterface, nID, (byte)i, out sTestID))
                    {
                        aTestID[i] = sTestID;
                    }
                    else
                    {
                        bResult = false;
                        break;
                    }
                }
            }

            return bResult;
        }

        public bool GetTestIDLimits(out byte nID, out byte nLine, out uint nStringLength)
        {
            cCommand = new TestID();
            if (IsCommandSupported(cCommand.Type))
            {
                // Returns the instrument's limits for IDs, lines per ID and string length;
                // GetSavedLoggedRecords uses only the boolean result.
                return((TestID)cCommand).GetLimits(cUSBInterface, out nID, out nLine, out nStringLength);
            }
            else
            {
                // All three limits read as zero when the command is unsupported.
                nID = 0;
                nLine = 0;
                nStringLength = 0;
                return false;
            }
        }

        public bool SetTestID()
        {
            cCommand = new TestID();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetTestID(byte nID, string[] aTestID)
        {
            bool bResult = false;
            cCommand = new TestID();
            // As with usernames, exactly three lines are required before anything is sent.
            if (IsCommandSupported(cCommand.Type) && aTestID.Length == 3)
            {
                bResult = true;
                for (int i = 0; i < aTestID.Length; i++)
                {
                    // Writing stops at the first failed line, and lines already sent stay written.
                    if (!((TestID)cCommand).Set(cUSBInterface, nID, (byte)i, aTestID[i]))
                    {
                        bResult = false;
                        break;
                    }
                }
            }

            return bResult;
        }
        #endregion // TestID
        //
        // TestID Accessors
        //

        //
        // Logo Accessor
        //
        #region PrintLogo
        public bool GetPrintLogo()
        {
            cCommand = new PrintLogo();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetPrintLogo(out Bitmap logo)
        {
            bool bResult = false;
            // The bitmap reaches the caller as null when the command is unsupported.
            logo = null;

            cCommand = new PrintLogo();
            if (IsCommandSupported(cCommand.Type))
            {
                bResult = ((PrintLogo)cCommand).Get(cUSBInterface, out logo);
            }

            return bResult;
        }

        public bool SetPrintLogo()
        {
            cCommand = new PrintLogo();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetPrintLogo(Bitmap logo, BackgroundWorker backgroundWorker)
        {
            bool bResult = false;

            cCommand = new PrintLogo();
            if (IsCommandSupported(cCommand.Type))
            {
                // A null bitmap is not an error: it selects PrintLogo.Default instead of uploading
                // an image.
                if (logo != null)
                {
                    bResult = ((PrintLogo)cCommand).Set(cUSBInterface, logo, backgroundWorker);
                }
                else
                {
                    bResult = ((PrintLogo)cCommand).Default(cUSBInterface);
                }
            }

            return bResult;
        }
        #endregion
        //
        // Logo Accessor
        //

        //
        // CustomFuel Accessors
        //
        #region CustomFuel
        public bool GetCustomFuel()
        {
            cCommand = new CustomFuel();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetCustomFuelZaltero(byte nIndex, out USBCommand.Fuel FuelData)
        {
            bool bResult = false;
            FuelData = new USBCommand.Fuel();
            // The placeholder name reaches the caller only when the command is unsupported,
            // because GetZaltero takes FuelData as an out parameter and must assign it.
            FuelData.Zaltero.sName = "Invalid";

            cCommand = new CustomFuel();
            if (IsCommandSupported(cCommand.Type))
            {
                bResult = ((CustomFuel)cCommand).GetZaltero(cUSBInterface, nIndex, out FuelData);
            }

            return bResult;
        }

        public bool GetCustomFuelSieg(byte nIndex, out USBCommand.Fuel FuelData)
        {
            bool bResult = false;
            FuelData = new USBCommand.Fuel();
            // Same placeholder rule as the Zaltero read: GetSieg assigns FuelData through its out
            // parameter whenever it runs.
            FuelData.Zaltero.sName = "Invalid";

            cCommand = new CustomFuel();
            if (IsCommandSupported(cCommand.Type))
            {
                bResult = ((CustomFuel)cCommand).GetSieg(cUSBInterface, nIndex, out FuelData);
            }

            return bResult;
        }

        public bool SetCustomFuel()
        {
            cCommand = new CustomFuel();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetCustomFuelZaltero(byte nIndex, USBCommand.Fuel FuelData)
        {
            bool bResult = false;
       
            cCommand = new CustomFuel();
            if (IsCommandSupported(cCommand.Type))
            {
                // Returns false without sending when the custom fuel command is unsupported.
                bResult = ((CustomFuel)cCommand).SetZaltero(cUSBInterface, nIndex, FuelData);
            }

            return bResult;
        }

        public bool SetCustomFuelSieg(byte nIndex, USBCommand.Fuel FuelData)
        {
            bool bResult = false;

            cCommand = new CustomFuel();
            if (IsCommandSupported(cCommand.Type))
            {
                bResult = ((CustomFuel)cCommand).SetSieg(cUSBInterface, nIndex, FuelData);
            }

            return bResult;
        }
        #endregion // CustomFuel
        //
        // CustomFuel Accessors
        //

        //
        // Temperature Units Accessors
        //
        #region TemperatureUnits
        public bool GetTemperatureUnits()
        {
            cCommand = new TemperatureUnits();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetTemperatureUnits(ref TemperatureUnits.Enum eUnits)
        {
            bool bResult = false;

            // This object is replaced at once by the one that GetTemperatureUnits() creates; the
            // cast below works because both are TemperatureUnits.
            cCommand = new TemperatureUnits();
            if (GetTemperatureUnits())
            {
                byte nIndex;
                bResult = ((TemperatureUnits)cCommand).Get(cUSBInterface, out nIndex);
                // eUnits is assigned whenever the command is supported, even if Get returned
                // false, and the raw byte is cast to the enum without a range check. When
                // unsupported, the caller's value is kept.
                eUnits = (TemperatureUnits.Enum)nIndex;
            }

            return bResult;
        }

        public bool SetTemperatureUnits()
        {
            // Tests the same command type as GetTemperatureUnits(); reading and writing share one
            // command.
            cCommand = new TemperatureUnits();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetTemperatureUnits(TemperatureUnits.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new TemperatureUnits();
            if (SetTemperatureUnits())
            {
                // The enum travels as its underlying byte value.
                bResult = ((TemperatureUnits)cCommand).Set(cUSBInterface, (byte)eUnits);
            }

            return bResult;
        }
        #endregion // TemperatureUnits
        //
        // Temperature Units Accessors
        //

        //
        // Pressure Units Accessors
        //
        #region PressureUnits
        public bool GetPressureUnits()
        {
            cCommand = new PressureUnits();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetPressureUnits(ref PressureUnits.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new PressureUnits();
            if (GetPressureUnits())
            {
                byte nIndex;
                bResult = ((PressureUnits)cCommand).Get(cUSBInterface, out nIndex);
                // Same pattern as temperature units: assigned whenever supported, left unchanged
                // when unsupported, which GetSavedLoggedRecords relies on for its default.
                eUnits = (PressureUnits.Enum)nIndex;
            }

            return bResult;
        }

        public bool SetPressureUnits()
        {
            cCommand = new PressureUnits();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetPressureUnits(PressureUnits.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new PressureUnits();
            if (SetPressureUnits())
            {
                // The enum is sent as its byte value.
                bResult = ((PressureUnits)cCommand).Set(cUSBInterface, (byte)eUnits);
            }

            return bResult;
        }
        #endregion // PressureUnits
        //
        // Pressure Units Accessors
        //

        //
        // Pollution Units Accessors
        //
        #region PollutionUnits
        public bool GetPollutionUnits()
        {
            cCommand = new PollutionUnits();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetPollutionUnits(ref PollutionUnits.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new PollutionUnits();
            if (GetPollutionUnits())
            {
                byte nIndex;
                bResult = ((PollutionUnits)cCommand).Get(cUSBInterface, out nIndex);
                // The byte index is cast straight to the pollution unit enum; the caller's value
                // is kept when the command is unsupported.
                eUnits = (PollutionUnits.Enum)nIndex;
            }

            return bResult;
        }

        public bool SetPollutionUnits()
        {
            cCommand = new PollutionUnits();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetPollutionUnits(PollutionUnits.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new PollutionUnits();
            if (SetPollutionUnits())
            {
                // Sends the enum's byte value; false when unsupported.
                bResult = ((PollutionUnits)cCommand).Set(cUSBInterface, (byte)eUnits);
            }

            return bResult;
        }
        #endregion // PollutionUnits
        //
        // Pollution Units Accessors
        //

        //
        // Fuel Index Accessors
        //
        #region FuelIndex
        public bool GetFuelIndex()
        {
            cCommand = new FuelIndex();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetFuelIndex(ref byte nIndex)
        {
            bool bResult = false;

            cCommand = new FuelIndex();
            if (GetFuelIndex())
            {
                byte nLocalIndex;
                bResult = ((FuelIndex)cCommand).Get(cUSBInterface, out nLocalIndex);
                // nIndex is set whenever the command is supported, whatever Get returned.
                nIndex = (byte)nLocalIndex;
            }

            return bResult;
        }
        
        public bool SetFuelIndex()
        {
            cCommand = new FuelIndex();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetFuelIndex(byte nIndex)
        {
            bool bResult = false;

            cCommand = new FuelIndex();
            if (SetFuelIndex())
            {
                // The index is sent as given, with no range check here.
                bResult = ((FuelIndex)cCommand).Set(cUSBInterface, nIndex);
            }

            return bResult;
        }
        #endregion // FuelIndex
        //
        // Fuel Index Accessors
        //

        //
        // Print Pressure Units Accessors
        //
        #region PrintPressure
        public bool GetPrintPressure()
        {
            cCommand = new PrintPressure();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetPrintPressure(ref bool bFlag)
        {
            bool bResult = false;

            cCommand = new PrintPressure();
            if (GetPrintPressure())
            {
                bool bLocalFlag;
                bResult = ((PrintPressure)cCommand).Get(cUSBInterface, out bLocalFlag);
                // bFlag keeps the caller's value when unsupported; GetSavedLoggedRecords depends
                // on this to default to true.
                bFlag = (bool)bLocalFlag;
            }

            return bResult;
        }

        public bool SetPrintPressure()
        {
            cCommand = new PrintPressure();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetPrintPressure(bool bFlag)
        {
            bool bResult = false;

            cCommand = new PrintPressure();
            if (SetPrintPressure())
            {
                // Returns false without sending when the print pressure command is unsupported.
                bResult = ((PrintPressure)cCommand).Set(cUSBInterface, (bool)bFlag);
            }

            return bResult;
        }
        #endregion // PrintPressure
        //
        // Print Pressure Accessors
        //

        //
        // Zoom Accessors
        //
        #region Zoom
        public bool GetZoom()
        {
            cCommand = new Zoom();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetZoom(ref Zoom.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new Zoom();
            if (GetZoom())
            {
                byte nIndex;
                bResult = ((Zoom)cCommand).Get(cUSBInterface, out nIndex);
                // The zoom byte is cast to Zoom.Enum without a range check.
                eUnits = (Zoom.Enum)nIndex;
            }

            return bResult;
        }

        public bool SetZoom()
        {
            cCommand = new Zoom();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetZoom(Zoom.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new Zoom();
            if (SetZoom())
            {
                // Sends the zoom enum as a byte.
                bResult = ((Zoom)cCommand).Set(cUSBInterface, (byte)eUnits);
            }

            return bResult;
        }
        #endregion // Zoom
        //
        // Zoom Accessors
        //

        //
        // Language Accessors
        //
        #region Language
        public bool GetLanguage()
        {
            cCommand = new Language();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetLanguage(ref Language.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new Language();
            if (GetLanguage())
            {
                byte nIndex;
                bResult = ((Language)cCommand).Get(cUSBInterface, out nIndex);
                // The language byte is cast to Language.Enum; the caller's value is unchanged when
                // unsupported.
                eUnits = (Language.Enum)nIndex;
            }

            return bResult;
        }

        public bool SetLanguage()
        {
            cCommand = new Language();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetLanguage(Language.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new Language();
            if (SetLanguage())
            {
                // Sends the language enum as a byte.
                bResult = ((Language)cCommand).Set(cUSBInterface, (byte)eUnits);
            }

            return bResult;
        }
        #endregion // Language
        //
        // Language Accessors
        //

        //
        // ButtonSound Accessors
        //
        #region ButtonSound
        public bool GetButtonSound()
        {
            cCommand = new ButtonSound();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetButtonSound(ref bool bFlag)
        {
            bool bResult = false;

            cCommand = new ButtonSound();
            if (GetButtonSound())
            {
                bool bLocalFlag;
                bResult = ((ButtonSound)cCommand).Get(cUSBInterface, out bLocalFlag);
                // Flag read; the caller's value stays as it was when the command is unsupported.
                bFlag = (bool)bLocalFlag;
            }

            return bResult;
        }

        public bool SetButtonSound()
        {
            cCommand = new ButtonSound();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetButtonSound(bool bFlag)
        {
            bool bResult = false;

            cCommand = new ButtonSound();
            if (SetButtonSound())
            {
                // Returns false without sending when the button sound command is unsupported.
                bResult = ((ButtonSound)cCommand).Set(cUSBInterface, (bool)bFlag);
            }

            return bResult;
        }
        #endregion // ButtonSound
        //
        // ButtonSound Accessors
        //

        //
        // NOx Method Accessors
        //
        #region NOxMethod
        public bool GetNOxMethod()
        {
            cCommand = new NOxMethod();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetNOxMethod(ref bool bFlag)
        {
            bool bResult = false;

            cCommand = new NOxMethod();
            if (GetNOxMethod())
            {
                bool bLocalFlag;
                bResult = ((NOxMethod)cCommand).Get(cUSBInterface, out bLocalFlag);
                // The flag is assigned whenever the command is supported, even if the read failed.
                bFlag = (bool)bLocalFlag;
            }

            return bResult;
        }

        public bool SetNOxMethod()
        {
            cCommand = new NOxMethod();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetNOxMethod(bool bFlag)
        {
            bool bResult = false;

            cCommand = new NOxMethod();
            if (SetNOxMethod())
            {
                // Sends the flag unchanged; false when unsupported.
                bResult = ((NOxMethod)cCommand).Set(cUSBInterface, (bool)bFlag);
            }

            return bResult;
        }
        #endregion // NOx Method
        //
        // NOx Method Accessors
        //

        //
        // CalibrationReminderPeriod Accessors
        //
        #region CalibrationReminderPeriod
        public bool GetCalibrationReminderPeriod()
        {
            cCommand = new CalibrationReminderPeriod();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetCalibrationReminderPeriod(ref CalibrationReminderPeriod.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new CalibrationReminderPeriod();
            if (GetCalibrationReminderPeriod())
            {
                byte nIndex;
                bResult = ((CalibrationReminderPeriod)cCommand).Get(cUSBInterface, out nIndex);
                // The reminder period byte is cast to its enum without a range check.
                eUnits = (CalibrationReminderPeriod.Enum)nIndex;
            }

            return bResult;
        }

        public bool SetCalibrationReminderPeriod()
        {
            cCommand = new CalibrationReminderPeriod();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetCalibrationReminderPeriod(CalibrationReminderPeriod.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new CalibrationReminderPeriod();
            if (SetCalibrationReminderPeriod())
            {
                // Sends the period enum as a byte.
                bResult = ((CalibrationReminderPeriod)cCommand).Set(cUSBInterface, (byte)eUnits);
            }

            return bResult;
        }
        #endregion // CalibrationReminderPeriod
        //
        // CalibrationReminderPeriod Accessors
        //

        //
        // InactivityTimeoutPeriod Accessors
        //
        #region InactivityTimeoutPeriod
        public bool GetInactivityTimeoutPeriod()
        {
            cCommand = new InactivityTimeoutPeriod();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetInactivityTimeoutPeriod(ref InactivityTimeoutPeriod.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new InactivityTimeoutPeriod();
            if (GetInactivityTimeoutPeriod())
            {
                byte nIndex;
                bResult = ((InactivityTimeoutPeriod)cCommand).Get(cUSBInterface, out nIndex);
                // The timeout byte is cast to its enum; unchanged when unsupported.
                eUnits = (InactivityTimeoutPeriod.Enum)nIndex;
            }

            return bResult;
        }

        public bool SetInactivityTimeoutPeriod()
        {
            cCommand = new InactivityTimeoutPeriod();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetInactivityTimeoutPeriod(InactivityTimeoutPeriod.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new InactivityTimeoutPeriod();
            if (SetInactivityTimeoutPeriod())
            {
                // Sends the timeout enum as a byte.
                bResult = ((InactivityTimeoutPeriod)cCommand).Set(cUSBInterface, (byte)eUnits);
            }

            return bResult;
        }
        #endregion // InactivityTimeoutPeriod
        //
        // InactivityTimeoutPeriod Accessors
        //

        //
        // PostPurgePeriod Accessors
        //
        #region PostPurgePeriod
        public bool GetPostPurgePeriod()
        {
            cCommand = new PostPurgePeriod();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetPostPurgePeriod(ref PostPurgePeriod.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new PostPurgePeriod();
            if (GetPostPurgePeriod())
            {
                byte nIndex;
                bResult = ((PostPurgePeriod)cCommand).Get(cUSBInterface, out nIndex);
                // The post-purge byte is cast to its enum; unchanged when unsupported.
                eUnits = (PostPurgePeriod.Enum)nIndex;
            }

            return bResult;
        }

        public bool SetPostPurgePeriod()
        {
            cCommand = new PostPurgePeriod();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetPostPurgePeriod(PostPurgePeriod.Enum eUnits)
        {
            bool bResult = false;

            cCommand = new PostPurgePeriod();
            if (SetPostPurgePeriod())
            {
                // Sends the post-purge enum as a byte.
                bResult = ((PostPurgePeriod)cCommand).Set(cUSBInterface, (byte)eUnits);
            }

            return bResult;
        }
        #endregion // PostPurgePeriod
        //
        // PostPurgePeriod Accessors
        //

        //
        // DateFormat Accessors
        //
        #region DateFormat
        public bool GetDateFormat()
        {
            cCommand = new DateFormat();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetDateFormat(ref bool bFlag)
        {
            bool bResult = false;

            cCommand = new DateFormat();
            if (GetDateFormat())
            {
                bool bLocalFlag;
                bResult = ((DateFormat)cCommand).Get(cUSBInterface, out bLocalFlag);
                // GetSavedLoggedRecords starts from false, so an unsupported command leaves that
                // default in place.
                bFlag = (bool)bLocalFlag;
            }

            return bResult;
        }

        public bool SetDateFormat()
        {
            cCommand = new DateFormat();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetDateFormat(bool bFlag)
        {
            bool bResult = false;

            cCommand = new DateFormat();
            if (SetDateFormat())
            {
                // Returns false without sending when the date format command is unsupported.
                bResult = ((DateFormat)cCommand).Set(cUSBInterface, (bool)bFlag);
            }

            return bResult;
        }
        #endregion // DateFormat
        //
        // DateFormat Accessors
        //

        //
        // CO2Max Accessors
        //
        #region CO2Max
        public bool GetCO2Max()
        {
            cCommand = new CO2Max();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetCO2Max(ref float fCO2Max)
        {
            bool bResult = false;

            cCommand = new CO2Max();
            if (GetCO2Max())
            {
                float fLocalCO2Max;
                bResult = ((CO2Max)cCommand).Get(cUSBInterface, out fLocalCO2Max);
                // The float is copied out whenever the command is supported; the caller's value
                // stays unchanged otherwise.
                fCO2Max = (float)fLocalCO2Max;
            }

            return bResult;
        }

        public bool SetCO2Max()
        {
            cCommand = new CO2Max();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetCO2Max(float fCO2Max)
        {
            bool bResult = false;

            cCommand = new CO2Max();
            if (SetCO2Max())
            {
                // The value is passed to the command unchanged; no range check is made here.
                bResult = ((CO2Max)cCommand).Set(cUSBInterface, fCO2Max);
            }

            return bResult;
        }
        #endregion // CO2Max
        //
        // CO2Max Accessors
        //

        /// <summary>
        /// Tru Results lower limit accessors.
        /// </summary>
        #region COAppliedValueLowerLimit
        public bool GetCOAppliedValueLowerLimit()
        {
            cCommand = new COAppliedValueLowerLimit();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetCOAppliedValueLowerLimit(ref float fLimit)
        {
            bool bResult = false;

            cCommand = new COAppliedValueLowerLimit();
            if (GetCOAppliedValueLowerLimit())
            {
                float fLocalLimit;
                bResult = ((COAppliedValueLowerLimit)cCommand).Get(cUSBInterface, out fLocalLimit);
                // Same float read pattern as CO2Max, with the caller's value kept when
                // unsupported.
                fLimit = (float)fLocalLimit;
            }

            return bResult;
        }

        public bool SetCOAppliedValueLowerLimit()
        {
            cCommand = new COAppliedValueLowerLimit();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetCOAppliedValueLowerLimit(float fLimit)
        {
            bool bResult = false;

            cCommand = new COAppliedValueLowerLimit();
            if (SetCOAppliedValueLowerLimit())
            {
                // Passes the limit to the command as given; false when unsupported.
                bResult = ((COAppliedValueLowerLimit)cCommand).Set(cUSBInterface, fLimit);
            }

            return bResult;
        }
        #endregion // COAppliedValueLowerLimit
        //
        // Tru Results lower limit accessors.
        //

        //
        // O2Reference Accessors
        //
        #region O2Reference
        public bool GetO2Reference()
        {
            cCommand = new O2Reference();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetO2Reference(O2Reference.Pollutant eIndex, ref byte nValue)
        {
            bool bResult = false;

            cCommand = new O2Reference();
            if (GetO2Reference())
            {
                // nValue is passed by ref, so it keeps the caller's value when unsupported; eIndex
                // selects the pollutant whose reference is read.
                bResult = ((O2Reference)cCommand).Get(cUSBInterface, eIndex, ref nValue);
            }

            return bResult;
        }

        public bool SetO2Reference()
        {
            cCommand = new O2Reference();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SetO2Reference(O2Reference.Pollutant eIndex, byte nValue)
        {
            bool bResult = false;

            cCommand = new O2Reference();
            if (SetO2Reference())
            {
                // Writes one pollutant's reference value; false without sending when unsupported.
                bResult = ((O2Reference)cCommand).Set(cUSBInterface, eIndex, nValue);
            }

            return bResult;
        }
        #endregion // O2Reference
        //
        // O2Reference Accessors
        //

        //
        // RunHoldFormat Accessors
        //
        #region RunHoldFormat
        public bool GetRunHoldFormat()
        {
            cCommand = new RunHoldFormat();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetRunHoldFormat(byte nSlot, ref byte nValue)
        {
            bool bResult = false;

            cCommand = new RunHoldFormat();
            if (GetRunHoldFormat())
            {
                byte nLocalValue;
                // nSlot selects the format slot; nValue is assigned whenever the command is
                // supported.
                bResult = ((RunHoldFormat)cCommand).Get(cUSBInterface, nSlot, out nLocalValue);
                nValue = (byte)nLocalValue;
            }

            return bResult;
        }

        public bool SetRunHoldFormat()
        {
            cCommand = new RunHoldFormat();
            return IsCommandSupported(cCommand.Type);
        }


        public bool SetRunHoldFormat(byte nSlot, byte nValue)
        {
            bool bResult = false;

            cCommand = new RunHoldFormat();
            if (SetRunHoldFormat())
            {
                // Writes one slot's value; false when the command is unsupported.
                bResult = ((RunHoldFormat)cCommand).Set(cUSBInterface, nSlot, (byte)nValue);
            }

            return bResult;
        }
        #endregion
        //
        // RunHoldFormat Accessors
        //

        //
        // **************************************************
        //
        // Program Flash
        //
        // **************************************************
        //

        //
        // Flash Application Accessors
        //
        #region FlashApplication
        public bool FlashApplication()
        {
            bool bSupported = false;

            // Support depends on the cached operating mode, which only Init updates.
            switch (OperatingMode)
            {
                case InstrumentTypeStatus.OperatingMode.Boot:
                    // In boot mode every step of the flash sequence must be available: the mode
                    // change, either the ProgFlashInfo or ExtProgFlashInfo query, and Prepare,
                    // Write and Verify.
                    bSupported = IsCommandSupported(USBMessage.CommandType.ResetAndChangeMode) &&
                        (IsCommandSupported(USBMessage.CommandType.ProgFlashInfo) ||
                        (IsCommandSupported(USBMessage.CommandType.ExtProgFlashInfo))) &&
                        (IsCommandSupported(USBMessage.CommandType.ProgPrepare) && IsCommandSupported(USBMessage.CommandType.ProgWrite)) &&
                        (IsCommandSupported(USBMessage.CommandType.ProgVerify));
                    break;

                case InstrumentTypeStatus.OperatingMode.Normal:
                    // In normal mode only the mode change is checked. The remaining flash commands
                    // are used after the instrument restarts in boot mode, once Init has refreshed
                    // the supported list.
                    bSupported = IsCommandSupported(USBMessage.CommandType.ResetAndChangeMode);
                    break;
            }
            // Every other operating mode, Disconnected included, leaves bSupported false.
            return bSupported;
        }

        /// <summary>
        /// Programs package.aProgramData into the instrument in a fixed order: switch to boot mode
        /// if needed, read the flash range information, check compatibility, pad the image to a
        /// block boundary, prepare, write every block, verify every block, then switch back to
        /// normal mode. eResult gives the reason when the return value is false, and ePkgModel
        /// reports the package's model once flash information has been read.
        /// </summary>
        public bool FlashApplication(ref FirmwarePackage package,
            ref BackgroundWorker backgroundWorker,
            out ProgramFlash.ResponseCode eResult,
            out InstrumentTypeStatus.ModelClass ePkgModel
            )
        {
            bool bResult = false;
            ProgramFlash.Info.Struct cInfoS = new ProgramFlash.Info.Struct();
            // These defaults stand until a later step sets a more specific result.
            ePkgModel = InstrumentTypeStatus.ModelClass.None;
            eResult = ProgramFlash.ResponseCode.Invalid;

            if (FlashApplication())
            {
                //
                // Emter boot mode if necessary.
                //
                if (OperatingMode != InstrumentTypeStatus.OperatingMode.Boot)
                {
                    bool bBooted = false;
                    cCommand = new ProgramFlash.ResetAndChangeMode();
                    // A successful reset request is followed by one-second polling through Init,
                    // which refreshes the mode and the supported command list.
                    if (((ProgramFlash.ResetAndChangeMode)cCommand).Set(cUSBInterface, InstrumentTypeStatus.OperatingMode.Boot))
                    {
                        Thread.Sleep(1000);
                        // This loop runs while Init succeeds and exits as soon as boot mode is
                        // seen.
                        while (Init())
                        {
                            if (OperatingMode == InstrumentTypeStatus.OperatingMode.Boot)
                            {
                                bBooted = true;
                                break;
                            }
                            Thread.Sleep(1000);
                        }
                        // Runs only when the loop above ended on a failed Init; it keeps retrying
                        // once a second until Init succeeds again.
                        while (!Init() && !bBooted)
                        {
                            Thread.Sleep(1000);
                        }
                    }
                    else
                    {
                        eResult = ProgramFlash.ResponseCode.ModeChangeFailed;
                        return false;
                    }
                }

                //
                // Load flash infomation.
                //
                bool mySuccess = false;
                // ProgFlashInfo is used when supported; otherwise the extended query provides the
                // range information.
                if (IsCommandSupported(USBMessage.CommandType.ProgFlashInfo))
                {
                    cCommand = new ProgramFlash.Info();
                    mySuccess = ((ProgramFlash.Info)cCommand).Get(cUSBInterface, out cInfoS);
                }
                else
                {
                    cCommand = new ProgramFlash.ExtInfo();
                    ProgramFlash.Info.Struct[] aInfos;
                    // The extended reply can list several ranges; an empty list leaves cInfoS at
                    // its default values.
                    mySuccess = ((ProgramFlash.ExtInfo)cCommand).Get(cUSBInterface, out aInfos);

                    // This may not be generic and may need to be changed when additional devices using ExtInfo are added!!
                    if (aInfos.Length > 0)
                        cInfoS = aInfos[0];
                }
                if (mySuccess)
                {
                    //
                    // Check for Compatibility
                    //
                    ePkgModel = package.eInstrumentModel;
                    bool bModelMatch;
                    // A MonoxorPlus package is accepted by either an InsightTech or a MonoxorPlus
                    // instrument; any other package must match the instrument's model class
                    // exactly.
                    if (package.eInstrumentModel == InstrumentTypeStatus.ModelClass.MonoxorPlus)
                    {
                        bModelMatch = ModelClass == InstrumentTypeStatus.ModelClass.InsightTech || ModelClass == InstrumentTypeStatus.ModelClass.MonoxorPlus;
                    }
                    else
                    {
                        bModelMatch = package.eInstrumentModel == ModelClass;
                    }
                    // All four checks must pass: same CPU type, same start address, a matching
                    // model, and program data no larger than the flash range.
                    if (
                        package.nProcessorClass == cInfoS.nCPUType &&
                        package.nStartAddress == cInfoS.nStartOfRange &&
                        bModelMatch != false && 
                        package.aProgramData.Length <= cInfoS.nSizeOfRange
                        )
                    {
                        //
                        // Load image to program.
                        //
                        byte[] aProgImg = new byte[cInfoS.nSizeOfRange];
                        // The image buffer spans the whole flash range, so padding never writes
                        // past it; bytes after the padded end are never sent.
                        uint nFileSize = (uint)package.aProgramData.Length;
                        package.aProgramData.CopyTo(aProgImg, 0);

                        // Pad image to end minimum boundary.
                        uint i;
                        byte nPad = cInfoS.nPadValue;
                        uint nBlockSize = cInfoS.nBlockSize;
                        // Padding stops at the first block boundary or at the end of the buffer.
                        // Example: 1000 bytes of data with 256-byte blocks are padded with
                        // nPadValue up to 1024, so four blocks are sent; data already ending on a
                        // boundary gets no padding.
                        for (i = nFileSize; (i < aProgImg.Length) & (i % nBlockSize != 0); i++)
                            aProgImg[i] = nPad;
                        // From here on the padded size, not the file size, drives Prepare, Write
                        // and Verify.
                        uint nImageSize = i;
                        
                        //
                        // PREPARE: Sending PREPARE (0x18) to the instrument...
                        //
                        cCommand = new ProgramFlash.Prepare();
                        uint nRangeStart, nRangeSize;
                        // Prepare reports the range it actually opened and fills eResult, which is
                        // what the caller sees if Prepare fails.
                        if (((ProgramFlash.Prepare)cCommand).Set(cUSBInterface, package.nStartAddress, nImageSize, out nRangeStart, out nRangeSize, out eResult))
                        {
                            ProgramFlash.TransferStruct cDataS = new ProgramFlash.TransferStruct();
                            ProgramFlash.ResponseStruct cRespS = new ProgramFlash.ResponseStruct();
                            // One block-sized buffer is reused for every Write and Verify request.
                            cDataS.aData = new byte[nBlockSize];
                            cRespS.aData = new byte[nBlockSize];
                            uint k = 0;

                            //
                            // WRITE: Programming the instrument (do not unplug instrument until complete)...
                            //
                            uint nCount, nStart;
                            // The prepared range must contain the whole image. Example: a range
                            // starting at 4096 with size 8192 ends at 12288, so a 1024-byte image
                            // at 4096 (ending at 5120) passes; otherwise EraseFailed is returned
                            // before anything is written.
                            if (nRangeStart <= package.nStartAddress && nRangeStart + nRangeSize >= package.nStartAddress + nImageSize)
                            {
                                //
                                // Programming...
                                //
                                nCount = nImageSize;
                                nStart = package.nStartAddress;
                                bResult = true;
                                while (bResult == true && nCount > 0)
                                {
                                    cDataS.nStartAddress = nStart;
                                    // k is the offset into the image and nStart the matching
                                    // instrument address; both advance by one block per request.
                                    Array.Copy(aProgImg, k, cDataS.aData, 0, nBlockSize);

                                    cCommand = new ProgramFlash.Write();
                                    // A failed write ends the loop through bResult, and the
                                    // response of that request later supplies eResult.
                                    bResult = ((ProgramFlash.Write)cCommand).Set(cUSBInterface, cDataS, out cRespS);
                                    nStart += nBlockSize;
                                    k += nBlockSize;
                                    nCount -= nBlockSize;

                                    // Progress is the share of the image sent so far: 1024 bytes
                                    // in 256-byte blocks report 25, 50, 75 and 100.
                                    backgroundWorker.ReportProgress((int)((nImageSize - nCount) * 100 / nImageSize));
                                } // write loop
                            }
                            else
                            {
                                eResult = ProgramFlash.ResponseCode.EraseFailed;
                                return false;
                            }


                            if (bResult)
                            {
                                //
                                // VERIFY: Verifying the instrument programming...
                                //
                                k = 0;
                                nCount = nImageSize;
                                nStart = package.nStartAddress;
                                // Verify resends the same blocks from the start with the Verify
                                // command, so progress starts again from 25 in the example above.
                                while (nCount > 0 && bResult != false)
                                {
                                    cDataS.nStartAddress = nStart;
                                    Array.Copy(aProgImg, k, cDataS.aData, 0, nBlockSize);

                                    cCommand = new ProgramFlash.Verify();
                                    bResult = ((ProgramFlash.Verify)cCommand).Set(cUSBInterface, cDataS, out cRespS);
                                    nStart += nBlockSize;
                                    k += nBlockSize;
                                    nCount -= nBlockSize;

                                    backgroundWorker.ReportProgress((int)((nImageSize - nCount) * 100 / nImageSize));
                                } // verify loop

                                if (bResult)
                                {
                                    //
                                    // RESET AND CHANGE MODE: Return the instrument to normal mode...
                                    //
                                    cCommand = new ProgramFlash.ResetAndChangeMode();
                                    // The assignment inside the condition stores the reset result
                                    // in bResult, which becomes the method's return value.
                                    if (bResult = ((ProgramFlash.ResetAndChangeMode)cCommand).Set(cUSBInterface, InstrumentTypeStatus.OperatingMode.Normal))
                                    {
                                        //
                                        // Wait for return to normal operation mode...
                                        //
                                        bool bNormal = false;
                                        // Success is recorded before the wait, and the wait loops
                                        // that follow do not change it.
                                        eResult = ProgramFlash.ResponseCode.Success;
                                        Thread.Sleep(1000);
                                        // Same polling as the switch into boot mode: Init is
                                        // retried once a second until Normal mode is reported, or
                                        // until a failed Init is followed by a successful one.
                                        while (Init())
                                        {
                                            if (OperatingMode == InstrumentTypeStatus.OperatingMode.Normal)
                                            {
                                                bNormal = true;
                                                break;
                                            }
                                            Thread.Sleep(1000);
                                        }
                                        while (!Init() && !bNormal)
                                        {
                                            Thread.Sleep(1000);
                                        }
                                    }
                                    else
                                    {
                                        eResult = ProgramFlash.ResponseCode.ModeChangeFailed;
                                    }
                                }
                                else // verify failed
                                {
                                    // The response code of the failing Verify reply becomes the
                                    // reported result.
                                    eResult = cRespS.eResponseCode;
                                }
                            }
                            else // program failed
                            {
                                // The response code of the failing Write reply becomes the
                                // reported result.
                                eResult = cRespS.eResponseCode;
                            }
                        }
                    }
                    else if (!bModelMatch)
                    {
                        // When several checks fail, a model mismatch is reported first, then a CPU
                        // mismatch; a start address mismatch or an oversized image falls through
                        // to AddressOutOfRange.
                        eResult = ProgramFlash.ResponseCode.IncompatiblePkg;
                    }
                    else if (package.nProcessorClass != cInfoS.nCPUType)
                    {
                        eResult = ProgramFlash.ResponseCode.IncompatibleCPU;
                    }
                    else
                    {
                        eResult = ProgramFlash.ResponseCode.AddressOutOfRange;
                    }
                }
                else // Could not load flash information.
                {
                    // Neither flash information query succeeded, so nothing was written.
                    eResult = ProgramFlash.ResponseCode.CommFailed;
                }
            }
            else // Can not program the instrument.
            {
                // The support check for the current mode failed before any exchange.
                eResult = ProgramFlash.ResponseCode.CannotProgram;
            }

            // True only after write, verify and the return to normal mode all succeed; every path
            // that stops earlier returns false.
            return bResult;
        } // Program FLASH
        #endregion // FlashApplication
        //
        // Program Flash
        //

        //
        // Settings Accessors
        //
        #region Settings
        public bool GetSettingIndexCount()
        {
            cCommand = new SettingCount();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetSettingIndexCount(SettingCount.Enum eSetting, ref uint nCount)
        {
            bool bResult = false;

            cCommand = new SettingCount();
            if (GetSettingIndexCount())
            {
                // nCount is passed by ref to the command; the unsupported path sets it to 0.
                bResult = ((SettingCount)cCommand).Get(cUSBInterface, eSetting, ref nCount);
            }
            else
            {
                nCount = 0;
            }

            return bResult;
        }

        public bool GetFuelName()
        {
            cCommand = new FuelName();
            return IsCommandSupported(cCommand.Type);

        }
        public bool GetFuelName(byte nFuelIndex, ref string sFuelName)
        {
            bool bResult = false;

            cCommand = new FuelName();
            if (GetFuelName())
            {
                // sFuelName is passed by ref for nFuelIndex; the unsupported path sets it to an
                // empty string.
                bResult = ((FuelName)cCommand).Get(cUSBInterface, nFuelIndex, ref sFuelName);
            }
            else
            {
                sFuelName = "";
            }

            return bResult;
        }

        public bool GetSerialNumber()
        {
            cCommand = new SerialNumber();
            return IsCommandSupported(cCommand.Type);
        }

        public bool GetSerialNumber(out string sSerial)
        {
            bool bResult = false;

            cCommand = new SerialNumber();
            if (GetSerialNumber())
            {
                // When supported, the serial number comes entirely from the command; otherwise it
                // is an empty string.
                bResult = ((SerialNumber)cCommand).Get(cUSBInterface, out sSerial);
            }
            else
            {
                sSerial = "";
            }

            return bResult;
        }
        #endregion // Settings
        //
        // Settings Accessors
        //

        //
        // Setting List Accessors
        //
        #region SettingList
        public bool SettingListSupported()
        {
            cCommand = new SettingList();
            return IsCommandSupported(cCommand.Type);
        }

        public bool SettingList(SettingCount.Enum eSetting, out string[] ConfigNames)
        {
            if (SettingListSupported())
            {
                uint nCount = 0;

                // The count is read first. A failing count returns false, and a count of zero
                // returns true with an empty array without sending the list request.
                if (GetSettingIndexCount(eSetting, ref nCount))
                {
                    if (nCount > 0)
                    {
                        cCommand = new SettingList();
                        // The setting enum is sent as its byte value.
                        return ((SettingList)cCommand).Get(cUSBInterface, (byte)eSetting, out ConfigNames);
                    }
                    else
                    {
                        ConfigNames = new string[0];
                        return true;
                    }
                }
                else
                {
                    ConfigNames = new string[0];
                    return false;
                }
            }
            else
            {
                // Every failure path returns an empty array rather than null.
                ConfigNames = new string[0];
                return false;
            }
        }
        #endregion // Setting List
        //
        // Setting List Accessors
        //

        //
        // Command Supported Accessors
        //
        private bool IsCommandSupported(USBMessage.CommandType eCommandIndex)
        {
            bool bIsSupported = false;

            // Null means Init never received a command list or the interface is disconnected;
            // every command is then unsupported.
            if (aSupportedCommands != null)
            {
                // The command enum is cast to its byte identifier and searched in the sorted
                // array; any non-negative index means it was found.
                bIsSupported = Array.BinarySearch<byte>(aSupportedCommands, (byte)eCommandIndex) >= 0;
            }

            return bIsSupported;
        }

        /// <summary>
        /// Covert a bitmap to monchrome
        /// </summary>
        public static void BitmapToMonochrome(ref Bitmap bitmap)
        {
            // Don't mess with indexed images!
            if ((bitmap.PixelFormat & System.Drawing.Imaging.PixelFormat.Indexed) == 0)
            {
                Color pixel;
                byte nAvg;
                // Pixels whose channel average is below 127 become black and the rest white.
                // Example: R=200, G=100, B=50 averages 116.67, truncated to 116, so the pixel
                // turns black, while 130, 130, 130 turns white.
                byte nThreshold = 127;
                for (int yPos = 0; yPos < bitmap.Height; yPos++)
                {
                    for (int xPos = 0; xPos < bitmap.Width; xPos++)
                    {                        
                        // The bitmap is changed in place, pixel by pixel; Bitmap.SetPixel is not
                        // supported on indexed pixel formats, so those images are skipped.
                        pixel = bitmap.GetPixel(xPos, yPos);
                        nAvg = (byte)((pixel.R + pixel.G + pixel.B) / 3.0);
                        pixel = (nAvg < nThreshold) ? Color.Black : Color.White;
                        bitmap.SetPixel(xPos, yPos, pixel);
                    }
                }
            }
        }

        /// <summary>
        /// Scale image for the picturebox
        /// </summary>
        public static void ScaleImageToFit(PictureBox pbox)
        {
            try
            {
                Image imgfromfile = pbox.Image;
                // Scales relative to a 384-pixel width: a 192-pixel-wide box gives a factor of
                // 0.5, so a 384 by 100 image becomes 192 by 50.
                double lfscalingFactor = (double)pbox.Width / 384; // Ensure logo scaling is the same as the instrument's
                Bitmap newImage = new Bitmap(imgfromfile, (int)(imgfromfile.Width * lfscalingFactor), (int)(imgfromfile.Height * lfscalingFactor));
                // These quality settings are applied to newImage's Graphics (never an indexed
                // format, which Graphics cannot draw on). The resize in the Bitmap constructor
                // above does not use them.
                Graphics g = Graphics.FromImage(newImage);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.Dispose();
                // The old image is cleared before the new one is assigned, and the box is set to
                // centre it.
                pbox.Image = null;
                pbox.SizeMode = PictureBoxSizeMode.CenterImage;
                pbox.Image = newImage;
            }
            catch (Exception a)
            {
                // Any exception, such as one from a null Image, is written to the console and the
                // method returns without rethrowing.
                Console.WriteLine(a.ToString());
            };
        }

    }
}
