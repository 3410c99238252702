using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace NameThisTool
{
    /// <summary>
    /// Wraps one USB message: a two-byte header (command, flags) followed by a variable-length
    /// payload. ToByteArray and the byte-array constructor are inverses of each other.
    /// </summary>
    public class USBMessage
    {
        /// <summary>
        /// Message Flags (do not change the values!)
        /// </summary>
        public const byte
            FLAG_RESPONSE_MASK = 15,
            FLAG_DIR_TO_HOST = 16,
            FLAG_SET = 32;

        /// <summary>
        /// Types of commands (do not change these values!)
        /// </summary>
        public enum CommandType : byte
        {
            /// <summary>
            /// Values are implicit, starting at zero, so inserting or reordering a member shifts
            /// every later command ID on the wire.
            /// </summary>
            InstrumentTypeStatus,
            DefaultNVData,
            ModelNumber,
            SerialNumber,
            EquationType,
            CalPassword,
            Measurement,
            SavedLogged,
            SavedLoggedCount,
            ClearSavedLogged,
            TemperatureUnits,   
            PressureUnits,      
            PollutionUnits,     
            CustomFuel,         
            TimeMeter,
            SSRawFlash,
            ResetAndChangeMode,
            ProgFlashInfo,
            ProgPrepare,
            ProgWrite,
            ProgVerify,
            PrintSimulate,
            SSCalValue,
        	PPMMinutes,
            CoreIdleEnable,
            ForceADCValue,
            SetTCompCalibration,
            FproRTData,
            FproRTC,
            FproMeasurement,
            CalControl,
            FproUserLogo,
            FproBuzz,
            FproPumpControl,
            FproBacklightControl,
            FproKeyControl,
            Username,
            TestID,
            RunHoldControl,
            BSmart,
            COAVLowerLimit,
            StackDiag,
            Fuel,
            CO2Max,
            O2Ref,
            PrintPressure,
            Zoom,
            RunHoldFormat,
            Language,
            ButtonSound,
            CalRemPeriod,
            InactivityTimeout,
            PostPurgePeriod,
            ScreenCapture,
            DateFormat,
            DefaultGain,
            SettingCount,
            FuelName,
            PressureType,
            TemperatureType,
            PCA3ForceADCValue,
            PCA3Measurement,
            PCA3CalControl,
            PCA3BSmart,
            PCA3BSmartData,
            PCA3BSCalValue,
            PCA3BSElecCalValue,
            SettingList,
            ColorScreenCapture,
            ExtProgFlashInfo,
            ProgRead,
            BSmartZero,
            StructVersion,
            NOxMethod,
        };

        /// <summary>
        /// Can be used to check the validity of a response in any algorithms
        /// using the InstrumentManager methods.
        /// </summary>
        public enum ResponseFlags : byte
        {
            /// <summary>
            /// The order matters: CheckResponseFlagForValidity treats any low-nibble value below
            /// NumFlags as a known response.
            /// </summary>
            Accepted,
            NotSupported,
            Parameter,
            InternalFailure,
            NumFlags
        }

        /// <summary>
        /// Header structure of USB Message
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Header
        {
            /// <summary>
            /// With Pack = 1 the header is exactly two bytes, eType at offset 0 and nFlags at
            /// offset 1, matching the instrument's layout.
            /// </summary>
            public CommandType eType;
            public byte nFlags;
        };

        internal Header head;
        internal byte[] body;

        /// <summary>
        /// Constructor that will copy a given message's header.
        /// (Must specify the body correctly)
        /// </summary>
        /// <param name="cMessage">the message to copy the header from.</param>
        public USBMessage(USBMessage cMessage)
        {
            // Only the header is copied, so body stays null here and ToByteArray would throw until
            // body is set.
            head = cMessage.Head;
        }

        /// <summary>
        /// USB Message Constructor
        /// </summary>
        /// <param name="eCommand">Command ID</param>
        /// <param name="nFlags">Message/Direction Flags</param>
        /// <param name="aBody">Body/Payload of the Message</param>
        public USBMessage(CommandType eCommand, byte nFlags, byte[] aBody)
        {
            this.head.eType = eCommand;
            this.head.nFlags = nFlags;
            // A null payload becomes an empty array, so ToByteArray always has a body to copy.
            if (aBody != null)
                this.body = aBody;
            else
                this.body = new byte[0];
        }

        /// <summary>
        /// Constructor that converts a raw byte stream to a USBMessage.
        /// </summary>
        /// <param name="rawMessage">Message in byte format that you want interpreted in C#.</param>
        public USBMessage(byte[] rawMessage)
        {
            // Get the header in the first 2 bytes of the message and put it into a more usable format from a C++ struct.
            int nHeaderSize = Marshal.SizeOf(this.head);
            // A raw message shorter than the two-byte header gives a negative length on the next
            // line and throws before the header buffer is allocated; a two-byte message gives an
            // empty body.
            byte[] rawBody = new byte[rawMessage.Length - nHeaderSize];
            IntPtr pHeader = Marshal.AllocHGlobal(nHeaderSize);
            Marshal.Copy(rawMessage, 0, pHeader, nHeaderSize);
            this.head = (Header)Marshal.PtrToStructure(pHeader, typeof(Header));
            Array.Copy(rawMessage, nHeaderSize, rawBody, 0, rawMessage.Length - nHeaderSize);
            this.body = rawBody;
            Marshal.FreeHGlobal(pHeader);
        }

        public Header Head
        {
            get { return head; }
        }

        /// <summary>
        /// USB Message Type
        /// </summary>
        public CommandType Type
        {
            get { return head.eType; }
        }

        /// <summary>
        /// USB Message Flags
        /// </summary>
        public byte Flags
        {
            get { return head.nFlags; }
        }

        /// <summary>
        /// USB Message Body
        /// </summary>
        public byte[] Body
        {
            get { return body; }
        }

        /// <summary>
        /// Converts this USB message to a byte array.
        /// </summary>
        /// <returns></returns>
        public byte[] ToByteArray()
        {
            // Compute header size
            int nHeaderSize = Marshal.SizeOf(this.head);

            // Create new byte array
            byte[] nMessage = new byte[body.Length + nHeaderSize];

            // Create a pointer for header
            IntPtr pHeader = Marshal.AllocHGlobal(nHeaderSize);
            // Passing true asks the marshaller to release the previous contents of the buffer; the
            // header holds no reference fields, so this has no effect here.
            Marshal.StructureToPtr(head, pHeader, true);
            Marshal.Copy(pHeader, nMessage, 0, nHeaderSize);

            // Copy message body
            this.body.CopyTo(nMessage, nHeaderSize);

            // Finished
            Marshal.FreeHGlobal(pHeader);
            return nMessage;
        }

        /// <summary>
        /// Checks a USB Message Flag
        /// </summary>
        /// <param name="nFlag"></param>
        /// <returns></returns>
        public bool CheckFlag(byte nFlag)
        {
            // A value with no bits above the low nibble is treated as a response code and compared
            // for equality, so CheckFlag(0) tests for Accepted; any other value is tested as a bit
            // mask, such as FLAG_DIR_TO_HOST or FLAG_SET.
            if ((nFlag & ~FLAG_RESPONSE_MASK) == 0)
                return ((Flags & FLAG_RESPONSE_MASK) == nFlag);
            else
                return ((Flags & nFlag) != 0);
        }

        /// <summary>
        /// Checks a response code of the INMESSAGE for validity (only if it is one)
        /// </summary>
        /// <returns></returns>
        public bool CheckResponseFlagForValidity()
        {
            // A device-to-host message whose low nibble is 0 to 3 passes; 4 (NumFlags) or higher
            // fails, and so does any message without FLAG_DIR_TO_HOST.
            return (Flags & FLAG_DIR_TO_HOST) != 0 && (Flags & 0xF) < (byte)ResponseFlags.NumFlags;
        }
    }
}
