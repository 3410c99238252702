using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NameThisTool
{
    public class FproMeasurement : USBCommand
    {
        /// <summary>
        /// Values are sent as single bytes, so member order fixes the numbers the device uses;
        /// insert or reorder nothing. NUM_FP2M is the count of sensors, 8, not a sensor.
        /// </summary>
        public enum Sensor : byte
        {
            FP2M_COnA,
            FP2M_CO,
            FP2M_O2,
            FP2M_PRESSURE,
            FP2M_T_COMP,
            FP2M_T_STACK,
            FP2M_T_AIR,
            FP2M_VBATT,
            NUM_FP2M
        };

        /// <summary>
        /// Byte-sized and order-dependent like Sensor; MCS_GOOD is 0.
        /// </summary>
        public enum CalibrationStatus : byte
        {
            MCS_GOOD,
            MCS_UNCAL,
            MCS_LOW,
            MCS_BAD,
            MCS_ZEROERR //Zeroing Error
        };

        public enum ReadingStatus : byte
        {
            RS_GOOD,
            RS_BAD,
            RS_ABSENT,              // No sensor present
            RS_OVERRANGE
        };

        public enum CalibrationSource : byte
        {
            CS_Default,
            CS_Manual,
            CS_BSmart
        };

        ///<summary>
        ///Defines the C structures that will be sent and received over the USB
        ///and provides access to the data after it has been converted into a 
        ///usable form
        ///</summary>

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public int nADC;
            public short nADCZeroAir;
            public short nADCOffset;
            public int nADCOverrideValue;
            public float fGain;             // ADC to value conversion
            public UInt32Command.Struct CalDate;
            public float fValue;            // Sensor reading in units as specified below
            public float fZeroValue;
            public CalibrationStatus eCalStatus;  // eCalStatus is a CalStatusType
            public ReadingStatus eReadStatus; // eReadStatus is a ReadStatusType
            /// <summary>
            /// Fixed 10-byte in-line buffer, so longer strings do not fit in the marshalled form.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string sValue;               // display value
            [MarshalAs(UnmanagedType.U1)]
            public bool bADCInOverride;           // is ADC locked to OverRide value
            [MarshalAs(UnmanagedType.U1)]
            public bool bCalStale;             // true if past cal due date
            public UInt32 nPPMMinutes;
            public CalibrationSource eCalSource;
            /// <summary>
            /// Only a 1-byte in-line slot; the units text also travels through VariableSizeArray.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string sUnits;           // displayed ppm or percent
        };

        ///<summary>
        ///Sets up the command structure and the variable size array that may be
        ///associated with this command.
        ///</summary>
        public FproMeasurement()
            : base(USBMessage.CommandType.FproMeasurement, 0, new Struct())
        {
        }
        /// <summary>
        /// Carries sUnits as ASCII bytes beyond the fixed structure.
        /// </summary>
        internal override byte[] VariableSizeArray
        {
            get
            {
                ASCIIEncoding a = new ASCIIEncoding();
                // One extra byte is kept for the C string terminator; a null sUnits throws here.
                byte[] newValue = new byte[((Struct)oStructData).sUnits.Length + 1];
                byte[] temp = a.GetBytes(((Struct)oStructData).sUnits);
                Array.Copy(temp, newValue, temp.Length);
                // For "%" this yields two bytes, the character then 0.
                newValue[newValue.Length - 1] = 0;
                return newValue;

            }
            set
            {
                ASCIIEncoding a = new ASCIIEncoding();
                Struct newValue = (Struct)oStructData;
                // Bytes are decoded as given, so a trailing 0 from the device stays in the string.
                newValue.sUnits = a.GetString(value);
                oStructData = newValue;
            }
        }
    }
}
