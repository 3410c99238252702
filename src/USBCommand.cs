/*
 * Wraps each device command as a marshallable struct plus a command type and flag byte, and turns
 * it into a byte body for USBMessage and back. SendAndReceive writes the body through a
 * USBInterface, waits for a reply of the same type, and on success unmarshals the reply body into
 * the same object. Many structs end in a one-byte placeholder array or string; subclasses expose
 * the real variable-length tail through VariableSizeArray, which ToArray splices in place of that
 * byte and SetFromArray fills from whatever follows the fixed part. The typed subclasses share one
 * pattern: Get sends flags 0, Set stores the new value and sends flags 32.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using NameThisTool.Properties;

namespace NameThisTool
{
    /// <summary>
    /// Holds the command's state between calls: Get and Set overwrite oStructData and nFlags before
    /// each exchange, so one instance should not be used by two exchanges at once.
    /// </summary>
    public class USBCommand
    {
        /// <summary>
        /// IDText holds these two counts multiplied, 3 × 20 = 60 bytes, read back as three
        /// fixed-width lines.
        /// </summary>
        public const byte NUM_ID_TEXT_LINES = 3;
        public const byte NUM_ID_TEXT_CHARS = 20;

        /// <summary>
        /// Pack = 1 gives exactly 8 bytes: six single-byte fields followed by a 16-bit year.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RTC
        {
            public byte nSecond;
            public byte nMinute;
            public byte nHour;
            public byte nDayOfWeek;
            public byte nDayOfMonth;
            public byte nMonth;
            public UInt16 nYear;

            public DateTime ToDateTime()
            {
                // The DateTime constructor throws ArgumentOutOfRangeException for impossible
                // fields, such as a month or day of 0 from an unset clock, so callers reading raw
                // data may need to catch it.
                return new DateTime(nYear, nMonth, nDayOfMonth, nHour, nMinute, nSecond);
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IDText
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = NUM_ID_TEXT_LINES * NUM_ID_TEXT_CHARS)]
            public byte[] aText;
            /// <summary>
            /// Each line is decoded at full width, so padding NUL bytes stay in the returned
            /// strings; bytes above 127 become '?' under ASCII decoding.
            /// </summary>
            public string[] ToStringArray()
            {
                return new string[] 
                    {  
                        System.Text.Encoding.ASCII.GetString(aText, 0, NUM_ID_TEXT_CHARS), 
                        System.Text.Encoding.ASCII.GetString(aText, NUM_ID_TEXT_CHARS, NUM_ID_TEXT_CHARS), 
                        System.Text.Encoding.ASCII.GetString(aText, NUM_ID_TEXT_CHARS * 2, NUM_ID_TEXT_CHARS) 
                    };
            }
        }

        /// <summary>
        /// Both members start at offset 0 and so share the same bytes; whichever one was written
        /// decides which view is meaningful.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 4)]
        public struct Fuel
        {
            [FieldOffset(0)]
            public FuelZaltero Zaltero;

            [FieldOffset(0)]
            public FuelSiegPadded Sieg;
        }

        /// <summary>
        /// Twelve singles (48 bytes) plus the 16-byte name make 64 bytes, the size FuelSiegPadded
        /// is forced to match.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct FuelZaltero
        {
            public Single fDK1;
            public Single fDK2;
            public Single fDK3;
            public Single fDK4;
            public Single fDK5;
            public Single fDK6;
            public Single fDK7;
            public Single fDK10;
            public Single fDK11;
            public Single fDK12;
            public Single fMBTU;
            public Single fGJ;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string sName;
        }

        /// <summary>
        /// Same fields as FuelSiegPadded but with no Size setting, so it marshals to only 44 bytes
        /// and cannot stand in for the union member.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct FuelSieg
        {
            public Single fA2;
            public Single fB;
            public Single fCO2Max;
            public Single fMBTU;
            public Single fGJ;
            public Single fT0;
            public Single fLH;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string sName;
        }

        /// <summary>
        /// Size = 64 pads the 44 bytes of fields out to match FuelZaltero, so the Fuel union is 64
        /// bytes whichever member is written.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, Size = 64)]
        public struct FuelSiegPadded
        {
            public Single fA2;
            public Single fB;
            public Single fCO2Max;
            public Single fMBTU;
            public Single fGJ;
            public Single fT0;
            public Single fLH;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string sName;
        }

        /// <summary>
        /// The one-element array reserves the first byte of the variable data; ToArray and
        /// SetFromArray treat that last struct byte as the start of the tail.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ResponseStruct
        {
            public ProgramFlash.ResponseCode eResponseCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] aData;
        };

        /// <summary>
        /// Same one-byte placeholder scheme as ResponseStruct: a 4-byte address followed by
        /// the variable data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TransferStruct
        {
            public UInt32 nStartAddress;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] aData;
        };


        /// <summary>
        /// Boxed struct that is marshalled out by ToArray and replaced by SetFromArray; its runtime
        /// type decides how a reply is parsed.
        /// </summary>
        protected object oStructData;
        protected USBMessage.CommandType eCommandType;
        /// <summary>
        /// Flag byte sent in the message header; the subclasses use 0 for reads and 32 for writes.
        /// </summary>
        protected byte nFlags;

        public USBCommand()
        {
        }

        public USBCommand(USBMessage.CommandType eCmdType, byte nFlags, object oStruct)
        {
            eCommandType = eCmdType;
            this.nFlags = nFlags;
            oStructData = oStruct;
        }

        public USBMessage.CommandType Type
        {
            get { return eCommandType; }
        }

        public object Data
        {
            get { return oStructData; }
        }

        /// <summary>
        /// Null in the base class means the struct is sent whole and nothing extra is parsed from
        /// replies; the base setter discards its value.
        /// </summary>
        internal virtual byte[] VariableSizeArray
        {
            get { return null; }
            set { }
        }
        /// <summary>
        /// Reads the runtime type of the current data, so a reply is always unmarshalled as
        /// whatever struct was last sent.
        /// </summary>
        internal virtual Type ReturnType
        {
            get { return oStructData.GetType(); }
        }

        /// <summary>
        /// Returns true only when a matching reply arrives and its flag 0 is set; only then is the
        /// reply body copied into oStructData.
        /// </summary>
        public bool SendAndReceive(USBInterface cInterface)
        {
            bool bRetVal = false;
            bool bKeepTrying = true;
            // The message is built once, so changes to oStructData during the retries are not
            // sent.
            USBMessage oMessage = new USBMessage(eCommandType, nFlags, ToArray());
            USBMessage oMessageRcvd = null;
            UInt32 nSize = 0;

            int j = 0;
            // Up to 10 write attempts; a failed Write moves straight to the next attempt without
            // any delay.
            while ((j++ < 10) && (bKeepTrying != false))
            {
                if (cInterface.Write(ref oMessage, ref nSize))
                {
                    int i = 0;
                    // After each successful write, up to five empty reads are allowed, with
                    // growing pauses between them.
                    while (i < 5)
                    {
                        if (cInterface.Read(out oMessageRcvd))
                        {
                            // A reply whose type differs from the request, or when the size Write
                            // reported is smaller than a header, is skipped; continue leaves i
                            // unchanged, so skipped replies do not use up the five read attempts.
                            if (oMessage.Head.eType != oMessageRcvd.Head.eType
                                || ((uint)nSize < Marshal.SizeOf(oMessageRcvd.Head)))
                            {
                                continue;
                            }
                            else
                            {
                                // Flag 0 of the reply is taken as the device's success indicator
                                // and becomes the return value.
                                bRetVal = oMessageRcvd.CheckFlag(0);
                                bKeepTrying = false;
                                break;
                            }
                        }
                        else//No message received
                        {
                            // Pauses grow 200, 400, 600, 800, 1000 ms, so one write waits at most
                            // 3 seconds for a reply.
                            System.Threading.Thread.Sleep((++i) * 200);
                        }
                    }
                }
            }

            if (oMessageRcvd != null)
            {
                if (bRetVal)
                {
                    // A failed or missing reply leaves oStructData exactly as it was sent.
                    SetFromArray(oMessageRcvd.Body);
                }
            }

            return bRetVal;
        }
        /// <summary>
        /// Like SendAndReceive, but also reports through bRetrieve whether the reply's response
        /// flag is valid, and that flag alone decides whether the body is parsed.
        /// </summary>
        public bool SendAndReceiveAll(USBInterface cInterface, out bool bRetrieve)
        {
            bool bRetVal = false;
            bool bKeepTrying = true;
            USBMessage oMessage = new USBMessage(eCommandType, nFlags, ToArray());
            USBMessage oMessageRcvd = null;
            bRetrieve = false;
            UInt32 nSize = 0;

            for (int j = 0; (j < 10) && (bKeepTrying != false); j++)
            {
                if (cInterface.Write(ref oMessage, ref nSize))
                {
                    for (int i = 0; i < 5; )
                    {
                        if (cInterface.Read(out oMessageRcvd))
                        {
                            if (oMessage.Head.eType != oMessageRcvd.Head.eType
                                || ((uint)nSize < Marshal.SizeOf(oMessageRcvd.Head)))
                            {
                                continue;
                            }
                            else
                            {
                                bRetVal = oMessageRcvd.CheckFlag(0);
                                bRetrieve = oMessageRcvd.CheckResponseFlagForValidity();
                                bKeepTrying = false;
                                break;
                            }
                        }
                        else//No message received
                        {
                            System.Threading.Thread.Sleep((++i) * 200);
                        }
                    }
                }
            }

            if (oMessageRcvd != null)
            {
                // Depends on bRetrieve, not on bRetVal, so the body can be parsed even when the
                // success flag is clear.
                if (bRetrieve)
                {
                    SetFromArray(oMessageRcvd.Body);
                }
            }

            return bRetVal;
        }


        /// <summary>
        /// Marshals oStructData into a byte array; when VariableSizeArray is non-null, the struct's
        /// final placeholder byte is dropped and the variable bytes follow. Example:
        /// SerialCommand.Struct is 8 bytes, so a 10-byte chunk gives 7 + 10 = 17 bytes.
        /// </summary>
        public virtual byte[] ToArray()
        {
            int nExtraBytes;
            int nEndStructSize;
            int nStructSize = Marshal.SizeOf(oStructData);
            if (VariableSizeArray == null)
            {
                nExtraBytes = 0;
                nEndStructSize = nStructSize;
            }
            else
            {
                nExtraBytes = VariableSizeArray.Length;
                // The minus one removes the placeholder byte, which the variable data takes the
                // place of.
                nEndStructSize = nStructSize - 1;
            }

            byte[] aBuf = new byte[nEndStructSize + nExtraBytes];
            // A struct whose only field is the placeholder, such as StringCommand.Struct at 1
            // byte, gives 0 here, and the body is just the variable bytes.
            if (nEndStructSize > 0)
            {
                IntPtr cBuf = Marshal.AllocHGlobal(nStructSize);

                Marshal.StructureToPtr(oStructData, cBuf, true);
                Marshal.Copy(cBuf, aBuf, 0, nEndStructSize);

                Marshal.FreeHGlobal(cBuf);
            }
            if (nExtraBytes > 0)
            {
                Array.Copy(VariableSizeArray, 0, aBuf, nEndStructSize, nExtraBytes);
            }

            return aBuf;
        }

        /// <summary>
        /// Rebuilds oStructData from a reply body, treating everything from the placeholder byte
        /// onward as variable data.
        /// </summary>
        public virtual void SetFromArray(byte[] arr)
        {
            int nRetType = Marshal.SizeOf(ReturnType);
            // Bodies shorter than the fixed struct are ignored, which leaves the previous data in
            // place.
            if (arr.Length >= nRetType)
            {
                // Counts the placeholder byte plus any trailing bytes. Example:
                // InstrumentTypeStatus.Struct is 24 bytes, so a 30-byte body gives 7, copied from
                // index 23.
                int nExtraBytes = arr.Length - nRetType + 1;

                GCHandle pinnedPacket = GCHandle.Alloc(arr, GCHandleType.Pinned);
                oStructData = Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), ReturnType);
                pinnedPacket.Free();

                // A value of 1 means the body holds only the struct, so the marshalled placeholder
                // array stays in place.
                if (nExtraBytes > 1)
                {
                    byte[] aExtra = new byte[nExtraBytes];
                    Array.Copy(arr, nRetType - 1, aExtra, 0, nExtraBytes);
                    VariableSizeArray = aExtra;
                }
            }
        }
        protected byte[] StringToByteArray(string str)
        {
            // Code page 28591 is ISO-8859-1, which maps each character to one byte.
            Encoding ascii = System.Text.Encoding.GetEncoding(28591);
            return ascii.GetBytes(str);
        }
        protected string ByteArrayToString(byte[] arr)
        {
            Encoding ascii = System.Text.Encoding.GetEncoding(28591);
            return ascii.GetString(arr);
        }


    }

    /// <summary>
    /// Sends a string as NUL-terminated bytes after an empty fixed part, and reads one back the
    /// same way.
    /// </summary>
    public class StringCommand : USBCommand
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            /// <summary>
            /// A one-byte placeholder; the real text always travels through VariableSizeArray.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string sString;
        }

        public StringCommand(USBMessage.CommandType eCmdType)
            : base(eCmdType, 0, new Struct())
        {
        }

        public bool Get(USBInterface cInterface, out string sString)
        {
            nFlags = 0;
            bool bRetVal = SendAndReceive(cInterface);
            if (bRetVal)
            {
                Struct f = (Struct)oStructData;
                sString = f.sString;
                // The decoded string keeps its terminator and any padding NULs, so all of them are
                // removed here.
                sString = sString.Replace("\0", "");
            }
            else
            {
                sString = "";
            }
            return bRetVal;
        }
        public bool Set(USBInterface cInterface, string sNewString)
        {
            nFlags = 32;
            Struct f;
            f.sString = sNewString;
            oStructData = f;
            return SendAndReceive(cInterface);
        }
        /// <summary>
        /// Converts between the string field and raw bytes; a null string sends an empty body.
        /// </summary>
        internal override byte[] VariableSizeArray
        {
            get
            {
                byte[] aExtra;
                if (((Struct)oStructData).sString != null)
                {
                    // The appended 0x00 is the terminator the device sees; Get strips it again on
                    // the way back.
                    aExtra = StringToByteArray(((Struct)oStructData).sString + (char)0x00);
                }
                else
                {
                    aExtra = new byte[0];
                }
                return aExtra;

            }
            set
            {
                Struct f = (Struct)oStructData;
                f.sString = ByteArrayToString(value);
                oStructData = f;
            }
        }
    }

    /// <summary>
    /// Reads or writes a single byte with no variable tail.
    /// </summary>
    public class ByteCommand : USBCommand
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public byte nVal;
        }

        public ByteCommand(USBMessage.CommandType eCmdType)
            : base(eCmdType, 0, new Struct())
        {
        }
        public bool Get(USBInterface cInterface, out byte nByte)
        {
            nFlags = 0;
            bool bRetVal = SendAndReceive(cInterface);
            if (bRetVal)
            {
                Struct f = (Struct)oStructData;
                nByte = f.nVal;
            }
            else
            {
                nByte = 0;
            }

            return bRetVal;
        }
        public bool Set(USBInterface cInterface, byte nNewByte)
        {
            nFlags = 32;
            Struct f;
            f.nVal = nNewByte;
            oStructData = f;
            return SendAndReceive(cInterface);
        }
    }
 	
    /// <summary>
    /// Reads or writes one 32-bit value; with Pack = 1 the body is exactly 4 bytes.
    /// </summary>
    public class UInt32Command : USBCommand
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public UInt32 nVal;
        }

        public UInt32Command(USBMessage.CommandType eCmdType)
            : base(eCmdType, 0, new Struct())
        {
        }
        public bool Get(USBInterface cInterface, out UInt32 nUInt32)
        {
            nFlags = 0;
            bool bRetVal = SendAndReceive(cInterface);
            if (bRetVal)
            {
                Struct f = (Struct)oStructData;
                nUInt32 = f.nVal;
            }
            else
            {
                nUInt32 = 0;
            }

            return bRetVal;
        }
        public bool Set(USBInterface cInterface, UInt32 nNewUInt32)
        {
            nFlags = 32;
            Struct f;
            f.nVal = nNewUInt32;
            oStructData = f;
            return SendAndReceive(cInterface);
        }
    }


    public class BoolCommand : USBCommand
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            /// <summary>
            /// U1 marshals the Boolean as one byte instead of the default four-byte form.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bFlag;
        }

        public BoolCommand(USBMessage.CommandType eCmdType)
            : base(eCmdType, 0, new Struct())
        {
        }

        public bool Get(USBInterface cInterface, out Boolean bFlag)
        {
            bool bRetVal = false;

            nFlags = 0;
            bRetVal = SendAndReceive(cInterface);

            if (bRetVal)
            {
                Struct f = (Struct)oStructData;
                bFlag = f.bFlag;
            }
            else
            {
                bFlag = false;
            }

            return bRetVal;
        }
        public bool Set(USBInterface cInterface, Boolean bFlag)
        {
            nFlags = 32;
            Struct f;
            f.bFlag = bFlag;
            oStructData = f;
            return SendAndReceive(cInterface);
        }
    }
 
    /// <summary>
    /// Reads or writes one 4-byte single-precision value.
    /// </summary>
    public class FloatCommand : USBCommand
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public float fVal;
        }

        public FloatCommand(USBMessage.CommandType eCmdType)
            : base(eCmdType, 0, new Struct())
        {
        }
        public bool Get(USBInterface cInterface, out float fValue)
        {
            nFlags = 0;
            bool bRetVal = SendAndReceive(cInterface);
            if (bRetVal)
            {
                Struct f = (Struct)oStructData;
                fValue = f.fVal;
            }
            else
            {
                fValue = 0.0f;
            }
            return bRetVal;
        }
        public bool Set(USBInterface cInterface, float fNewValue)
        {
            nFlags = 32;
            Struct f;
            f.fVal = fNewValue;
            oStructData = f;
            return SendAndReceive(cInterface);
        }
    }

    /// <summary>
    /// Sends any fixed-layout type T as the whole body; T must marshal to a fixed size, since
    /// VariableSizeArray stays null.
    /// </summary>
    public class StructCommand<T> : USBCommand where T : new()
    {
        public StructCommand(USBMessage.CommandType eCmdType)
            : base(eCmdType, 0, new T())
        {
        }

        public Type StructType
        {
            get { return typeof(T); }
        }

        public bool Get(USBInterface cInterface, out T genericStruct)
        {
            nFlags = 0;
            bool bRetVal = SendAndReceive(cInterface);
            if (bRetVal)
            {
                // oStructData is either the new T from the constructor or the one parsed from the
                // reply, so the cast succeeds.
                genericStruct = (T)oStructData;
            }
            else
            {
                genericStruct = default(T);
            }

            return bRetVal;
        }

        public bool Set(USBInterface cInterface, T genericStruct)
        {
            nFlags = 32;
            oStructData = genericStruct;

            return SendAndReceive(cInterface);
        }
    }

    /// <summary>
    /// Moves a byte block larger than one message as a series of chunks, each tagged with its start
    /// offset and a finished marker.
    /// </summary>
    public class SerialCommand : USBCommand
    {
        /// <summary>
        /// The fixed fields take 8 bytes with Pack = 1; the last of them is the placeholder that
        /// the chunk data replaces.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public UInt32 nChunkStart;
            public UInt16 nChunkSize;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bTransferFinished;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] aChunk;
        }

        public SerialCommand(USBMessage.CommandType eCmdType)
            : base(eCmdType, 0, new Struct())
        {
        }

        /// <summary>
        /// Splits aChunkData across messages and stops at the first failed exchange; an empty array
        /// sends nothing and returns true.
        /// </summary>
        protected bool Set(USBInterface cInterface, byte[] aChunkData, BackgroundWorker backgroundWorker)
        {
            nFlags = 32;
            Struct f = new Struct();

            // Fits the largest chunk into one transmit message; +1 returns the placeholder byte.
            // Example: a transmit size of 64 and an 8-byte header give 64 − 8 − 8 + 1 = 49 bytes.
            UInt32 nMaxChunkSize =
                (UInt32)(cInterface.nMessageTransmitSize - Marshal.SizeOf(typeof(USBMessage.Header)) - Marshal.SizeOf(typeof(Struct)) + 1);
            UInt32 count;
            count = 0;
            while (count < aChunkData.Length)
            {
                UInt32 thisChunkSize;
                thisChunkSize = (UInt32)(aChunkData.Length - count);
                if (thisChunkSize > nMaxChunkSize)
                {
                    thisChunkSize = nMaxChunkSize;
                    // Only the chunk that reaches the end of the data is marked finished, so the
                    // device can tell the last piece.
                    f.bTransferFinished = false;
                }
                else
                {
                    f.bTransferFinished = true;
                }
                f.aChunk = new byte[thisChunkSize];
                Array.Copy(aChunkData, count, f.aChunk, 0, thisChunkSize);
                f.nChunkSize = (UInt16)thisChunkSize;
                f.nChunkStart = count;
                oStructData = f;
                if (SendAndReceive(cInterface) == false)
                {
                    return false;
                }

                // Percentage of bytes sent so far. Example: 120 bytes in 49-byte chunks reports
                // 40, 81 and then 100.
                backgroundWorker.ReportProgress((int)(((thisChunkSize + count) * 100) / aChunkData.Length));
                count += thisChunkSize;
            }


            return true;
        }

        /// <summary>
        /// Requests chunks one after another until a reply marks the transfer finished, joining
        /// their data in order.
        /// </summary>
        protected bool Get(USBInterface cInterface, out byte[] aChunkData)
        {
            bool bRetVal = true;

            List<byte> fullChunkData = new List<byte>();

            Struct f = new Struct();
            f.bTransferFinished = false;
            // The request carries only the offset; its aChunk is null, so ToArray sends the whole
            // fixed struct.
            Struct fTemp = new Struct();
            fTemp.nChunkStart = 0;
            nFlags = 0;

            while (f.bTransferFinished == false)
            {
                oStructData = fTemp;
                if (SendAndReceive(cInterface))
                {
                    f = (Struct)oStructData;
                    fullChunkData.AddRange(f.aChunk);
                    // The next request starts where this reply's data ended, so the device's chunk
                    // size decides the step.
                    fTemp.nChunkStart += f.nChunkSize;
                }
                else
                {
                    // After a failure, aChunkData still holds every chunk received before it.
                    bRetVal = false;
                    break;
                }
            }

            aChunkData = fullChunkData.ToArray();
            return bRetVal;
        }


        internal override byte[] VariableSizeArray
        {
            get { return ((Struct)oStructData).aChunk; }
            set
            {
                Struct f = (Struct)oStructData;
                f.aChunk = value;
                oStructData = f;
            }
        }
    }

    /// <summary>
    /// Asks the instrument for its model, its mode, its message size limits, its version and its
    /// list of supported commands.
    /// </summary>
    public class InstrumentTypeStatus : USBCommand
    {
        public enum ModelClass : byte
        {
            PCA2 = 0,
            MidanoInsight = 1,
            PCA2_8bit = 2,
            PCA3 = 3,
            InsightPlus = 4,
            InsightTech = 5,
            MonoxorPlus = 6,
            None = 255
        }

        public enum OperatingMode : byte
        {
            Normal = 0,
            Boot = 1,
            Disconnected = 255
        }

        /// <summary>
        /// The fixed part is 24 bytes; nCmdListSize gives the count, and the command bytes arrive
        /// as the variable tail.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public ModelClass eInstrumentModelClass;
            public OperatingMode eOperatingMode;
            public UInt16 nMaxRcvdMsgSize;
            public UInt16 nMaxXmtdMsgSize;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string sVersion;
            public byte nCmdListSize;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] aSupportedCommands;
        }

        /// <summary>
        /// Looks up a display name by the enum's byte value used as an array index, so only values
        /// 0 to 4 have names.
        /// </summary>
        public static string ModelClassName(ModelClass eModel)
        {
            string[] aNames = new string[]
                {
                    NameThisToolResources.ModelNamePCA2String,
                    NameThisToolResources.ModelNameInsightString,
                    NameThisToolResources.ModelNamePCA2_8BitString,
                    NameThisToolResources.ModelNamePCA3String,
                    NameThisToolResources.ModelNameJupiterString
                };
            // Values 5 and 6 fall outside the five-entry table and return an empty string, as None
            // does.
            if (eModel != ModelClass.None && (byte)eModel < aNames.Length)
            {
                return aNames[(byte)eModel];
            }
            return "";
        }

        public InstrumentTypeStatus()
            : base(USBMessage.CommandType.InstrumentTypeStatus, 0, new Struct())
        {
        }

        /// <summary>
        /// Exposes the supported-command bytes that SetFromArray takes from after the fixed part of
        /// the reply.
        /// </summary>
        internal override byte[] VariableSizeArray
        {
            get { return ((Struct)oStructData).aSupportedCommands; }
            set
            {
                Struct f = (Struct)oStructData;
                f.aSupportedCommands = value;
                oStructData = f;
            }
        }
    }

    /// <summary>
    /// A string command bound to the CalPassword command type.
    /// </summary>
    public class CalibrationPassword : StringCommand
    {
        public CalibrationPassword()
            : base(USBMessage.CommandType.CalPassword)
        {
        }
    }

    /// <summary>
    /// Get and Set exchange a raw byte; Equations only names byte values 0 and 1.
    /// </summary>
    public class EquationType : ByteCommand
    {
        public enum Equations
        {
            Jalnolix = 0,
            Siegert = 1
        }

        public EquationType()
            : base(USBMessage.CommandType.EquationType)
        {
        }
    }

    /// <summary>
    /// Carries one measurement record, and its units string travels as the variable tail.
    /// </summary>
    public class Measurement : USBCommand
    {
        public enum MeasCalStatus : byte
        {
            MCS_GOOD = 0,
            MCS_UNCAL = 1,
            MCS_LOW = 2,
            MCS_BAD = 3,
            MCS_ZEROERR = 4
        }

        public enum ReadingStatus : byte
        {
            RS_GOOD = 0,
            RS_BAD = 1,
            RS_ABSENT = 2,
            RS_OVERRANGE = 3,
            RS_CANT_CALC = 4
        }

        public enum Sensor : byte
        {
            M_COLO = 0,
            M_H2 = 1,
            M_COHI = 2,
            M_NO = 3,
            M_NO_TEMP = 4,
            M_NO2 = 5,
            M_SO2 = 6,
            M_PRESSURE = 7,
            M_T_STACK = 8,
            M_T_AIR = 9,
            M_T_COMP = 10,
            M_O2 = 11,
            M_VBATT = 12,
            M_I_SAMPLE_PUMP = 13,
            NUM_M = 14
        }

        /// <summary>
        /// The fixed fields add up to 43 bytes with Pack = 1, and the final byte is the units
        /// placeholder.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public Int16 nADC;
            public Int16 nADCZeroAir;
            public Int16 nADCOffset;
            public Int16 nADCOverrideValue;
            public Single fGain;
            /// <summary>
            /// Reuses the 4-byte UInt32Command layout, so the date is held as one raw 32-bit value.
            /// </summary>
            public UInt32Command.Struct CalDate;
            public Single fValue;
            public Single fZeroValue;
            public MeasCalStatus eCalStatus;
            public ReadingStatus eReadStatus;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string sValue;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bADCInOverride;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bCalStale;
            public UInt32 nPPMMinutes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string sUnits;
        }

        public Measurement()
            : base(USBMessage.CommandType.Measurement, 0, new Struct())
        {
        }

        /// <summary>
        /// Sends the units as ASCII followed by a 0 byte; null units become that single 0 byte.
        /// </summary>
        internal override byte[] VariableSizeArray
        {
            get
            {
                ASCIIEncoding encoding = new ASCIIEncoding();
                string sUnits = ((Struct)oStructData).sUnits ?? "";
                byte[] aExtra = new byte[sUnits.Length + 1];
                byte[] aUnits = encoding.GetBytes(sUnits);
                Array.Copy(aUnits, aExtra, aUnits.Length);
                aExtra[aExtra.Length - 1] = 0;
                return aExtra;
            }
            set
            {
                ASCIIEncoding encoding = new ASCIIEncoding();
                Struct f = (Struct)oStructData;
                // Every byte is decoded, including the terminator, so sUnits read from the device
                // ends with a NUL unless the caller removes it.
                f.sUnits = encoding.GetString(value);
                oStructData = f;
            }
        }
    }
}
