using System;
using System.Runtime.InteropServices;

namespace NameThisTool
{
    /// <summary>
    /// The commands that program the instrument's flash, answered by its boot loader. Write and
    /// Verify send a TransferStruct (an address and one block) and get a ResponseStruct back; every
    /// reply carries a ResponseCode, and a command succeeds only when that code is Success.
    /// </summary>
    public class ProgramFlash : USBCommand
    {
        /// <summary>
        /// The codes up to EraseFailed come from the instrument; the rest are the program's own.
        /// </summary>
        public enum ResponseCode : byte
        {
            Success,
            Failure,
            BadSize,
            AddressOutOfRange,
            NoPrepare,
            PrepareTwice,
            EraseFailed,
            Invalid,
            CommFailed,
            CannotProgram,
            ModeChangeFailed,
            IncompatiblePkg,
            IncompatibleCPU
        }

        protected ProgramFlash(USBMessage.CommandType eCmdType)
            : base(eCmdType, USBMessage.FLAG_SET, new TransferStruct())
        {
        }

        public bool Set(USBInterface cInterface, TransferStruct sData, out ResponseStruct sResponse)
        {
            oStructData = sData;
            if (SendAndReceive(cInterface) && oStructData is ResponseStruct)
            {
                sResponse = (ResponseStruct)oStructData;
            }
            else
            {
                sResponse = new ResponseStruct();
                sResponse.eResponseCode = ResponseCode.CommFailed;
            }
            return sResponse.eResponseCode == ResponseCode.Success;
        }

        internal override Type ReturnType
        {
            get { return typeof(ResponseStruct); }
        }

        internal override byte[] VariableSizeArray
        {
            get
            {
                return (oStructData is TransferStruct) ? ((TransferStruct)oStructData).aData : ((ResponseStruct)oStructData).aData;
            }
            set
            {
                ResponseStruct sResponse = (ResponseStruct)oStructData;
                sResponse.aData = value;
                oStructData = sResponse;
            }
        }

        public class Write : ProgramFlash
        {
            public Write() : base(USBMessage.CommandType.ProgWrite) { }
        }

        public class Verify : ProgramFlash
        {
            public Verify() : base(USBMessage.CommandType.ProgVerify) { }
        }

        /// <summary>
        /// The flash range the package must fit: its CPU type, start and size, the value that pads
        /// the last block and the size of one block.
        /// </summary>
        public class Info : StructCommand<Info.Struct>
        {
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct Struct
            {
                public byte nCPUType;
                public UInt32 nStartOfRange;
                public UInt32 nSizeOfRange;
                public byte nPadValue;
                public UInt32 nBlockSize;
            }

            public Info() : base(USBMessage.CommandType.ProgFlashInfo) { }
        }

        /// <summary>
        /// Every flash range of the instrument: a count, then that many Info structs in the tail.
        /// </summary>
        public class ExtInfo : USBCommand
        {
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct Struct
            {
                public byte nRangeCount;
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
                public byte[] aRanges;
            }

            public ExtInfo() : base(USBMessage.CommandType.ExtProgFlashInfo, 0, new Struct()) { }

            public bool Get(USBInterface cInterface, out Info.Struct[] aInfos)
            {
                bool bRet = SendAndReceive(cInterface);
                Struct sData = (Struct)oStructData;
                int nInfoSize = Marshal.SizeOf(typeof(Info.Struct));
                aInfos = new Info.Struct[bRet ? Math.Min(sData.nRangeCount, sData.aRanges.Length / nInfoSize) : 0];
                GCHandle pinned = GCHandle.Alloc(sData.aRanges, GCHandleType.Pinned);
                for (int i = 0; i < aInfos.Length; i++)
                {
                    aInfos[i] = (Info.Struct)Marshal.PtrToStructure(pinned.AddrOfPinnedObject() + i * nInfoSize, typeof(Info.Struct));
                }
                pinned.Free();
                return bRet;
            }

            internal override byte[] VariableSizeArray
            {
                get { return ((Struct)oStructData).aRanges; }
                set
                {
                    Struct sData = (Struct)oStructData;
                    sData.aRanges = value;
                    oStructData = sData;
                }
            }
        }

        /// <summary>
        /// Erases the blocks an image will be written to. The reply gives the range that was
        /// erased, which can be wider than the one asked for.
        /// </summary>
        public class Prepare : StructCommand<Prepare.Struct>
        {
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct Struct
            {
                public UInt32 nStartAddress;
                public UInt32 nSize;
                public ResponseCode eResponseCode;
            }

            public Prepare() : base(USBMessage.CommandType.ProgPrepare) { }

            public bool Set(USBInterface cInterface, uint nStartAddress, uint nSize, out uint nRangeStart, out uint nRangeSize, out ResponseCode eResult)
            {
                Struct sData;
                sData.nStartAddress = nStartAddress;
                sData.nSize = nSize;
                sData.eResponseCode = ResponseCode.Invalid;

                if (Set(cInterface, sData))
                {
                    sData = (Struct)oStructData;
                    eResult = sData.eResponseCode;
                }
                else
                {
                    eResult = ResponseCode.CommFailed;
                }
                nRangeStart = sData.nStartAddress;
                nRangeSize = sData.nSize;
                return eResult == ResponseCode.Success;
            }
        }

        public class ResetAndChangeMode : ByteCommand
        {
            public ResetAndChangeMode() : base(USBMessage.CommandType.ResetAndChangeMode) { }

            public bool Set(USBInterface cInterface, InstrumentTypeStatus.OperatingMode eMode)
            {
                return Set(cInterface, (byte)eMode);
            }
        }
    }
}
