// Stand-in for the flue-gas analyser (not the real device): the custom fuels, the printer logo and
// the flash memory with its boot loader's commands.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using NameThisTool;
using CommandType = NameThisTool.USBMessage.CommandType;

namespace InstrumentStandIn
{
    public partial class StandIn
    {
        private byte[] aLogoUpload;

        private bool HandleStored(CommandType eType, bool bSet, byte[] aBody, ref byte[] aReply)
        {
            switch (eType)
            {
                case CommandType.SavedLoggedCount:
                case CommandType.SavedLogged:
                    return Records(eType == CommandType.SavedLoggedCount, aBody, ref aReply);
                case CommandType.BSmart:
                    return SingleCode(bSet, aBody, ref aReply);
                case CommandType.PCA3BSmartData:
                    return SensorTable(ref aReply);
                case CommandType.PCA3BSmart:
                    return SensorCode(bSet, aBody, ref aReply);
                case CommandType.CustomFuel:
                    CustomFuel.Struct sFuel = Read<CustomFuel.Struct>(aBody);
                    if (sFuel.nFuelIndex >= state.aCustomFuels.Length)
                    {
                        return false;
                    }
                    if (bSet)
                    {
                        state.aCustomFuels[sFuel.nFuelIndex] = Tail<CustomFuel.Struct>(aBody);
                    }
                    aReply = Bytes(sFuel, state.aCustomFuels[sFuel.nFuelIndex]);
                    return true;
                case CommandType.FproUserLogo:
                    return bSet ? LogoChunkIn(aBody) : LogoChunkOut(aBody, ref aReply);
                case CommandType.ResetAndChangeMode:
                    state.eMode = (InstrumentTypeStatus.OperatingMode)Read<ByteCommand.Struct>(aBody).nVal;
                    return true;
                case CommandType.ProgFlashInfo:
                    aReply = Bytes(state.flashInfo);
                    return true;
                case CommandType.ExtProgFlashInfo:
                    aReply = Bytes(new ProgramFlash.ExtInfo.Struct { nRangeCount = 1 }, Bytes(state.flashInfo));
                    return true;
                case CommandType.ProgPrepare:
                    aReply = Bytes(Prepare(Read<ProgramFlash.Prepare.Struct>(aBody)));
                    return true;
                case CommandType.ProgWrite:
                case CommandType.ProgVerify:
                    aReply = Bytes(Transfer(eType == CommandType.ProgWrite, Read<USBCommand.TransferStruct>(aBody).nStartAddress, Tail<USBCommand.TransferStruct>(aBody)));
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The logo comes in chunks at their offsets; the finished chunk makes it current. A
        /// finished chunk of no bytes at offset 0 restores the default logo.
        /// </summary>
        private bool LogoChunkIn(byte[] aBody)
        {
            SerialCommand.Struct sChunk = Read<SerialCommand.Struct>(aBody);
            byte[] aChunk = Tail<SerialCommand.Struct>(aBody).Take(sChunk.nChunkSize).ToArray();
            if (sChunk.nChunkStart == 0)
            {
                aLogoUpload = new byte[0];
            }
            if (aLogoUpload == null || sChunk.nChunkStart != aLogoUpload.Length || aChunk.Length != sChunk.nChunkSize
                || sChunk.nChunkStart + aChunk.Length > Marshal.SizeOf(typeof(PrintLogo.Logo)))
            {
                return false;
            }
            aLogoUpload = aLogoUpload.Concat(aChunk).ToArray();
            if (sChunk.bTransferFinished)
            {
                state.aLogo = aLogoUpload.Length == 0 ? null : aLogoUpload;
                aLogoUpload = null;
            }
            return true;
        }

        /// <summary>
        /// Gives the whole Logo struct (header and every data byte) in chunks as large as a message
        /// allows.
        /// </summary>
        private bool LogoChunkOut(byte[] aBody, ref byte[] aReply)
        {
            byte[] aLogo = new byte[Marshal.SizeOf(typeof(PrintLogo.Logo))];
            (state.aLogo ?? DefaultLogo()).CopyTo(aLogo, 0);
            SerialCommand.Struct sChunk = Read<SerialCommand.Struct>(aBody);
            if (sChunk.nChunkStart >= aLogo.Length)
            {
                return false;
            }
            int nMaxChunk = state.nMessageSize - Marshal.SizeOf(typeof(USBMessage.Header)) - Marshal.SizeOf(typeof(SerialCommand.Struct)) + 1;
            byte[] aChunk = aLogo.Skip((int)sChunk.nChunkStart).Take(nMaxChunk).ToArray();
            sChunk.nChunkSize = (ushort)aChunk.Length;
            sChunk.bTransferFinished = sChunk.nChunkStart + aChunk.Length == aLogo.Length;
            aReply = Bytes(sChunk, aChunk);
            return true;
        }

        /// <summary>
        /// The default logo: a frame one dot wide, of the size the state file gives.
        /// </summary>
        private byte[] DefaultLogo()
        {
            int nWidth = state.nDefaultLogoWidth, nHeight = state.nDefaultLogoHeight, nRowBytes = (nWidth + 7) / 8;
            byte[] aLogo = new byte[4 + nRowBytes * nHeight];
            BitConverter.GetBytes((ushort)nWidth).CopyTo(aLogo, 0);
            BitConverter.GetBytes((ushort)nHeight).CopyTo(aLogo, 2);
            for (int y = 0; y < nHeight; y++)
            {
                for (int x = 0; x < nWidth; x++)
                {
                    if (x == 0 || y == 0 || x == nWidth - 1 || y == nHeight - 1)
                    {
                        aLogo[4 + y * nRowBytes + x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
            }
            return aLogo;
        }

        private uint nPreparedStart, nPreparedSize;

        /// <summary>
        /// Erases whole blocks: the range asked for, widened to block boundaries. A range outside
        /// the flash gets AddressOutOfRange and a size of 0 gets BadSize.
        /// </summary>
        private ProgramFlash.Prepare.Struct Prepare(ProgramFlash.Prepare.Struct sRange)
        {
            ProgramFlash.Info.Struct f = state.flashInfo;
            ulong nEnd = (ulong)sRange.nStartAddress + sRange.nSize;
            if (sRange.nSize == 0)
            {
                sRange.eResponseCode = ProgramFlash.ResponseCode.BadSize;
            }
            else if (sRange.nStartAddress < f.nStartOfRange || nEnd > (ulong)f.nStartOfRange + f.nSizeOfRange)
            {
                sRange.eResponseCode = ProgramFlash.ResponseCode.AddressOutOfRange;
            }
            else
            {
                uint nOffset = (sRange.nStartAddress - f.nStartOfRange) / f.nBlockSize * f.nBlockSize;
                uint nEndOffset = (uint)((nEnd - f.nStartOfRange + f.nBlockSize - 1) / f.nBlockSize * f.nBlockSize);
                for (uint i = nOffset; i < nEndOffset; i++)
                {
                    state.aFlash[i] = f.nPadValue;
                }
                nPreparedStart = sRange.nStartAddress = f.nStartOfRange + nOffset;
                nPreparedSize = sRange.nSize = nEndOffset - nOffset;
                sRange.eResponseCode = ProgramFlash.ResponseCode.Success;
            }
            return sRange;
        }

        /// <summary>
        /// Writes or compares one block inside the prepared range; the reply carries what the
        /// flash holds there afterwards.
        /// </summary>
        private USBCommand.ResponseStruct Transfer(bool bWrite, uint nAddress, byte[] aData)
        {
            USBCommand.ResponseStruct sResponse = new USBCommand.ResponseStruct { aData = new byte[1] };
            ProgramFlash.Info.Struct f = state.flashInfo;
            if (nPreparedSize == 0)
            {
                sResponse.eResponseCode = ProgramFlash.ResponseCode.NoPrepare;
            }
            else if (aData.Length != f.nBlockSize || nAddress % f.nBlockSize != 0)
            {
                sResponse.eResponseCode = ProgramFlash.ResponseCode.BadSize;
            }
            else if (nAddress < nPreparedStart || nAddress + aData.Length > nPreparedStart + nPreparedSize)
            {
                sResponse.eResponseCode = ProgramFlash.ResponseCode.AddressOutOfRange;
            }
            else
            {
                int nOffset = (int)(nAddress - f.nStartOfRange);
                if (bWrite)
                {
                    aData.CopyTo(state.aFlash, nOffset);
                }
                sResponse.aData = state.aFlash.Skip(nOffset).Take(aData.Length).ToArray();
                sResponse.eResponseCode = sResponse.aData.SequenceEqual(aData) ? ProgramFlash.ResponseCode.Success : ProgramFlash.ResponseCode.Failure;
            }
            return sResponse;
        }
    }
}
