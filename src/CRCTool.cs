using System;

namespace NameThisTool
{
    /// <summary>
    /// CRC-16/CCITT (polynomial 0x1021, starting value 0xFFFF), used to check firmware packages.
    /// </summary>
    public class CRCTool
    {
        public ushort CRC16(byte[] aData, int nOffset, int nLength)
        {
            ushort nCRC = 0xFFFF;
            for (int i = nOffset; i < nOffset + nLength; i++)
            {
                nCRC ^= (ushort)(aData[i] << 8);
                for (int nBit = 0; nBit < 8; nBit++)
                {
                    nCRC = (ushort)(((nCRC & 0x8000) != 0) ? ((nCRC << 1) ^ 0x1021) : (nCRC << 1));
                }
            }
            return nCRC;
        }
    }
}
