// Stand-in for the flue-gas analyser (not the real device): its B-Smart calibration codes, checked
// by the plain rules in README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NameThisTool;

namespace InstrumentStandIn
{
    public class Sensor
    {
        public byte nNumber;
        public string sName;
        public DateTime calDate;
        public PCA3BSmartData.MeasCalStatus eStatus;
        public PCA3BSmartData.CalSource eSource;
        public bool b14Digits;
        public string sCode;
    }

    public partial class StandIn
    {
        /// <summary>
        /// A code is valid when it is all digits and its last digit is the sum of the others,
        /// modulo 10.
        /// </summary>
        public static bool CodeIsValid(string sCode, int nDigits)
        {
            return sCode.Length == nDigits && sCode.All(char.IsDigit) && sCode.Take(nDigits - 1).Sum(x => x - '0') % 10 == sCode[nDigits - 1] - '0';
        }

        /// <summary>
        /// The instrument-wide code (Insight models): the reply holds the code made from the serial
        /// number's digits, then the stored code. A Set checks the code, and stores it unless it
        /// is a trial.
        /// </summary>
        private bool SingleCode(bool bSet, byte[] aBody, ref byte[] aReply)
        {
            BSmart.Struct sCode = Read<BSmart.Struct>(aBody);
            if (bSet)
            {
                string sNew = Text(Tail<BSmart.Struct>(aBody));
                if (!CodeIsValid(sNew, BSmart.BSMART_NUM_DIGITS))
                {
                    return false;
                }
                if (!sCode.bTrialOnly)
                {
                    state.values["bsmart_code"] = sNew;
                }
                return true;
            }
            string sGenerated = new string(state.sSerial.Where(char.IsDigit).ToArray()).PadLeft(BSmart.BSMART_NUM_DIGITS, '0');
            aReply = Bytes(new BSmart.Struct(), Text(sGenerated).Concat(Text(state.Text("bsmart_code"))).ToArray());
            return true;
        }

        /// <summary>
        /// Each sensor's record: number, name, calibration date (4 bytes, seconds since 1970, least
        /// significant first), status, source and the 14-digit flag, separated by spaces.
        /// </summary>
        private bool SensorTable(ref byte[] aReply)
        {
            List<byte> aData = new List<byte>();
            foreach (Sensor sensor in state.sensors)
            {
                if (aData.Count > 0)
                {
                    aData.Add((byte)' ');
                }
                aData.Add(sensor.nNumber);
                aData.Add((byte)' ');
                aData.AddRange(latin1.GetBytes(sensor.sName + " "));
                aData.AddRange(BitConverter.GetBytes((uint)(sensor.calDate - referenceTime).TotalSeconds));
                aData.AddRange(new byte[] { (byte)' ', (byte)sensor.eStatus, (byte)' ', (byte)sensor.eSource, (byte)' ', (byte)(sensor.b14Digits ? 1 : 0) });
            }
            aReply = Bytes(new PCA3BSmartData.Struct { bEnumerationComplete = 1, nNumSensors = (char)state.sensors.Count }, aData.ToArray());
            return true;
        }

        /// <summary>
        /// Get gives a sensor's stored code; Set answers with the result the code gets for the
        /// chosen sensor (README.md) and, when it is accepted, calibrates the sensor now.
        /// </summary>
        private bool SensorCode(bool bSet, byte[] aBody, ref byte[] aReply)
        {
            PCA3BSmart.Struct sCode = Read<PCA3BSmart.Struct>(aBody);
            Sensor sensor = state.sensors.FirstOrDefault(x => x.nNumber == sCode.nSensor);
            if (sensor == null)
            {
                return false;
            }
            if (!bSet)
            {
                aReply = Bytes(sCode, Text(sensor.sCode));
                return true;
            }
            string sNew = Text(Tail<PCA3BSmart.Struct>(aBody));
            PCA3BSmart.BSmartCalReturn_T eResult = PCA3BSmart.BSmartCalReturn_T.BCR_INVALID;
            if (CodeIsValid(sNew, sensor.b14Digits ? PCA3BSmart.BSMART_NUM_DIGITS_EXT : PCA3BSmart.BSMART_NUM_DIGITS_NORMAL))
            {
                int nCodeSensor = int.Parse(sNew.Substring(0, 2));
                int nGain = int.Parse(sNew.Substring(2, 2));
                if (nCodeSensor != sensor.nNumber)
                {
                    eResult = PCA3BSmart.BSmartCalReturn_T.BCR_STRING_ENUM_MISMATCH;
                    sCode.nSensor = (char)nCodeSensor;
                }
                else if (nGain < 50)
                {
                    eResult = PCA3BSmart.BSmartCalReturn_T.BCR_BAD_GAIN;
                }
                else
                {
                    eResult = nGain < 80 ? PCA3BSmart.BSmartCalReturn_T.BCR_LOW : PCA3BSmart.BSmartCalReturn_T.BCR_GOOD;
                    if (!sCode.bTrialOnly)
                    {
                        sensor.sCode = sNew;
                        sensor.eSource = PCA3BSmartData.CalSource.CS_BSMART;
                        sensor.eStatus = nGain < 80 ? PCA3BSmartData.MeasCalStatus.MCS_LOW : PCA3BSmartData.MeasCalStatus.MCS_GOOD;
                        sensor.calDate = InstrumentNow();
                    }
                }
            }
            sCode.eCalStatus = (char)eResult;
            aReply = Bytes(sCode, Text(""));
            return true;
        }

        /// <summary>
        /// The instrument's clock to the second.
        /// </summary>
        private DateTime InstrumentNow()
        {
            DateTime now = DateTime.Now.AddSeconds(state.nClockOffsetSeconds);
            return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
        }

        internal static Sensor ParseSensor(string[] aFields)
        {
            return new Sensor
            {
                nNumber = byte.Parse(aFields[0]),
                sName = aFields[1],
                calDate = DateTime.ParseExact(aFields[2], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                eStatus = (PCA3BSmartData.MeasCalStatus)byte.Parse(aFields[3]),
                eSource = (PCA3BSmartData.CalSource)byte.Parse(aFields[4]),
                b14Digits = aFields[5] == "1",
                sCode = aFields[6],
            };
        }
    }
}
