/*
 * Binds each instrument setting to its USBMessage command type through a base class chosen by the
 * shape of its value: a byte, a bool, a float, a string, a fixed struct, or, for SettingList, a
 * struct plus a variable tail. The keyed commands (O2Reference, RunHoldFormat, SettingCount,
 * FuelName and SettingList) store a request struct holding the key in oStructData before the
 * exchange runs, then read the result back out of the struct that returns. SettingCount and
 * SettingList number the settings the same way, through SettingCount.Enum.
 */
using System;
using System.Runtime.InteropServices;

namespace NameThisTool
{
    /// <summary>
    /// The instrument's settings, one command each. A byte setting carries the index of its
    /// choice; each Enum lists the choices in the order of FormMain's built-in lists, and Count
    /// stands for a value that has not been read.
    /// </summary>
    public class TemperatureUnits : ByteCommand
    {
        /// <summary>
        /// Count equals the number of choices, here 2, since Celsius is 0 and Fahrenheit is 1;
        /// reordering the members changes the index that each unit stands for.
        /// </summary>
        public enum Enum { Celsius, Fahrenheit, Count }

        public TemperatureUnits() : base(USBMessage.CommandType.TemperatureUnits) { }
    }

    public class PressureUnits : ByteCommand
    {
        public enum Enum { InchesOfWaterColumn, Millibars, Pascals, HeptoPascals, MMH20, Count }

        public PressureUnits() : base(USBMessage.CommandType.PressureUnits) { }
    }

    public class PollutionUnits : ByteCommand
    {
        public enum Enum { PartsPerMillion, PoundsPerMegaBTU, MilligramsPerCubicMeter, GramsPerGigajoule, Count }

        public PollutionUnits() : base(USBMessage.CommandType.PollutionUnits) { }
    }

    public class Zoom : ByteCommand
    {
        public enum Enum { Standard, TwoTimes, ThreeTimes, Count }

        public Zoom() : base(USBMessage.CommandType.Zoom) { }
    }

    public class Language : ByteCommand
    {
        public enum Enum { English, French, Spanish, German, Italian, Danish, Polish, Dutch, Count }

        public Language() : base(USBMessage.CommandType.Language) { }
    }

    public class CalibrationReminderPeriod : ByteCommand
    {
        public enum Enum { Never, SixMonths, EightMonths, TenMonths, TwelveMonths, FifteenMonths, Count }

        public CalibrationReminderPeriod() : base(USBMessage.CommandType.CalRemPeriod) { }
    }

    public class InactivityTimeoutPeriod : ByteCommand
    {
        public enum Enum { Never, ThirtyMinutes, SixtyMinutes, Count }

        public InactivityTimeoutPeriod() : base(USBMessage.CommandType.InactivityTimeout) { }
    }

    public class PostPurgePeriod : ByteCommand
    {
        public enum Enum { None, FiveSeconds, OneMinute, FiveMinutes, TenMinutes, Count }

        public PostPurgePeriod() : base(USBMessage.CommandType.PostPurgePeriod) { }
    }

    /// <summary>
    /// Has no Enum because its choices are the instrument's named fuels, which FuelName and
    /// SettingCount read at run time.
    /// </summary>
    public class FuelIndex : ByteCommand
    {
        public FuelIndex() : base(USBMessage.CommandType.Fuel) { }
    }

    public class PrintPressure : BoolCommand
    {
        public PrintPressure() : base(USBMessage.CommandType.PrintPressure) { }
    }

    public class ButtonSound : BoolCommand
    {
        public ButtonSound() : base(USBMessage.CommandType.ButtonSound) { }
    }

    public class NOxMethod : BoolCommand
    {
        public NOxMethod() : base(USBMessage.CommandType.NOxMethod) { }
    }

    public class DateFormat : BoolCommand
    {
        public DateFormat() : base(USBMessage.CommandType.DateFormat) { }
    }

    public class CO2Max : FloatCommand
    {
        public CO2Max() : base(USBMessage.CommandType.CO2Max) { }
    }

    public class COAppliedValueLowerLimit : FloatCommand
    {
        public COAppliedValueLowerLimit() : base(USBMessage.CommandType.COAVLowerLimit) { }
    }

    public class SerialNumber : StringCommand
    {
        public SerialNumber() : base(USBMessage.CommandType.SerialNumber) { }
    }

    /// <summary>
    /// The O2 reference of one pollutant: the request names the pollutant, the reply carries its
    /// value.
    /// </summary>
    public class O2Reference : StructCommand<O2Reference.Struct>
    {
        /// <summary>
        /// Backed by byte so that the Pack = 1 Struct is two bytes: the pollutant number (CO 0, NOx
        /// 1, SO2 2), then the value.
        /// </summary>
        public enum Pollutant : byte { CO, NOx, SO2 }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public Pollutant ePollutant;
            public byte nValue;
        }

        public O2Reference() : base(USBMessage.CommandType.O2Ref) { }

        public bool Get(USBInterface cInterface, Pollutant ePollutant, ref byte nValue)
        {
            Struct sData;
            sData.ePollutant = ePollutant;
            sData.nValue = 0;
            oStructData = sData;

            // The pollutant is placed in oStructData before this inherited Get runs, so the
            // request names it; nValue is written only on success, so a failed read leaves the
            // caller's value as it was.
            bool bRet = Get(cInterface, out sData);
            if (bRet)
            {
                nValue = sData.nValue;
            }
            return bRet;
        }

        public bool Set(USBInterface cInterface, Pollutant ePollutant, byte nValue)
        {
            Struct sData;
            sData.ePollutant = ePollutant;
            sData.nValue = nValue;
            return Set(cInterface, sData);
        }
    }

    /// <summary>
    /// The item shown in one run/hold slot: the request names the slot, the reply carries the item.
    /// </summary>
    public class RunHoldFormat : StructCommand<RunHoldFormat.Struct>
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public byte nSlot;
            public byte nValue;
        }

        public RunHoldFormat() : base(USBMessage.CommandType.RunHoldFormat) { }

        public bool Get(USBInterface cInterface, byte nSlot, out byte nValue)
        {
            Struct sData;
            sData.nSlot = nSlot;
            sData.nValue = 0;
            oStructData = sData;

            bool bRet = Get(cInterface, out sData);
            // Unlike O2Reference.Get, the value is copied even when the exchange fails, so a
            // caller must check the returned flag before trusting nValue.
            nValue = sData.nValue;
            return bRet;
        }

        public bool Set(USBInterface cInterface, byte nSlot, byte nValue)
        {
            Struct sData;
            sData.nSlot = nSlot;
            sData.nValue = nValue;
            return Set(cInterface, sData);
        }
    }

    /// <summary>
    /// How many choices a setting has. For Fuel it is the number of named fuels, for RunHoldSlots
    /// the number of run/hold slots.
    /// </summary>
    public class SettingCount : StructCommand<SettingCount.Struct>
    {
        /// <summary>
        /// Each member's byte value is the number carried in eSetting, and SettingList's nSetting
        /// uses the same numbers, so Zoom is 2 and TempUnits is 6; reordering the members changes
        /// the number sent for every setting after the change.
        /// </summary>
        public enum Enum : byte
        {
            Fuel, Language, Zoom, RunHoldFormat, PressureUnits, CalRemPeriod, TempUnits, PollUnits,
            RunHoldSlots, PostPurgePeriod, InactivityPeriod
        }

        /// <summary>
        /// Pack = 1 keeps nCount directly after the one-byte eSetting, five bytes in all; without
        /// it the marshaller would align nCount to a four-byte boundary and insert three bytes of
        /// padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public Enum eSetting;
            public UInt32 nCount;
        }

        public SettingCount() : base(USBMessage.CommandType.SettingCount) { }

        public bool Get(USBInterface cInterface, Enum eSetting, ref uint nCount)
        {
            Struct sData;
            sData.eSetting = eSetting;
            sData.nCount = 0;
            oStructData = sData;

            bool bRet = Get(cInterface, out sData);
            // nCount is overwritten whether or not Get succeeded, so the returned flag decides
            // whether the count means anything.
            nCount = sData.nCount;
            return bRet;
        }
    }

    /// <summary>
    /// The name of the fuel at one index; an index with no fuel has a blank name.
    /// </summary>
    public class FuelName : StructCommand<FuelName.Struct>
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public byte nFuelIndex;
            /// <summary>
            /// When marshalled, this buffer holds at most 16 characters plus a terminator, so a
            /// longer name is cut to 16 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string sName;
        }

        public FuelName() : base(USBMessage.CommandType.FuelName) { }

        public bool Get(USBInterface cInterface, byte nFuelIndex, ref string sFuelName)
        {
            Struct sData;
            sData.nFuelIndex = nFuelIndex;
            sData.sName = "";
            oStructData = sData;

            bool bRet = Get(cInterface, out sData);
            // A failed read gives an empty name rather than whatever the struct held, so a blank
            // result can mean either an index with no fuel or a failed exchange.
            sFuelName = bRet ? sData.sName : "";
            return bRet;
        }
    }

    /// <summary>
    /// The names of one setting's choices (the setting as numbered by SettingCount.Enum), in index
    /// order, each ended by a NUL in the reply's variable tail.
    /// </summary>
    public class SettingList : USBCommand
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public byte nSetting;
            /// <summary>
            /// Carries no text in the fixed part; the names travel in the variable tail through
            /// VariableSizeArray, which reads and writes this field.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string sNames;
        }

        /// <summary>
        /// Starts with an empty Struct so that oStructData can be cast to Struct before the first
        /// Get.
        /// </summary>
        public SettingList() : base(USBMessage.CommandType.SettingList, 0, new Struct()) { }

        public bool Get(USBInterface cInterface, byte nSetting, out string[] aNames)
        {
            // A fresh Struct leaves sNames null, so the tail that VariableSizeArray gives for this
            // request is empty and only the setting number goes in it.
            Struct sData = new Struct();
            sData.nSetting = nSetting;
            oStructData = sData;

            bool bRet = SendAndReceive(cInterface);
            string sNames = ((Struct)oStructData).sNames;
            // Example: the tail "Celsius\0Fahrenheit\0" splits into three entries, the last one
            // empty, which leaves two names; a failed exchange or an empty tail gives an empty
            // array rather than null.
            if (bRet && !string.IsNullOrEmpty(sNames))
            {
                // The last terminator leaves an empty entry after it, which is dropped.
                aNames = sNames.Split('\0');
                Array.Resize(ref aNames, aNames.Length - 1);
            }
            else
            {
                aNames = new string[0];
            }
            return bRet;
        }

        internal override byte[] VariableSizeArray
        {
            get
            {
                string sNames = ((Struct)oStructData).sNames;
                return sNames == null ? new byte[0] : StringToByteArray(sNames);
            }
            set
            {
                // The cast unboxes a copy of the struct, so the new names take effect only because
                // that copy is stored back into oStructData.
                Struct sData = (Struct)oStructData;
                sData.sNames = ByteArrayToString(value);
                oStructData = sData;
            }
        }
    }
}
