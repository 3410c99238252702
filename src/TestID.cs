/*
 * Reads and writes one text line, chosen by an ID and a line number, and queries the ID and line
 * limits. Get and GetLimits fill oStructData themselves and send with no flags. Set hands its
 * struct to the base Set.
 */
using System;
using System.Runtime.InteropServices;

namespace NameThisTool
{
    public class TestID : StructCommand<TestID.Struct>
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public byte nIDNum;
            public byte nLine;
            /// <summary>
            /// ByValTStr with 21 slots holds at most 20 characters plus the terminating NUL, which
            /// matches the 20 characters Set sends.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string sLineText;
        }

        public TestID()
            : base(USBMessage.CommandType.TestID) { }

        public Boolean Get(USBInterface cInterface, byte nID, byte nLine, out string sLineText)
        {
            Boolean bSuccess = false;

            Struct commData = new Struct();
            commData.nIDNum = nID;
            commData.nLine = nLine;
            commData.sLineText = "";

            oStructData = commData;

            nFlags = 0;
            bSuccess = SendAndReceive(cInterface);

            if (bSuccess)
            {
                Struct tempStruct = (Struct)oStructData;
                sLineText = tempStruct.sLineText;
            }
            else
            {
                // On failure the text is empty rather than null.
                sLineText = "";
            }

            return bSuccess;
        }

        public Boolean Set(USBInterface cInterface, byte nID, byte nLine, string sLineText)
        {
            Struct commData = new Struct();
            commData.nIDNum = nID;
            commData.nLine = nLine;

            // Pads or cuts to 20 characters.
            commData.sLineText = sLineText.PadRight(20).Substring(0, 20);

            return base.Set(cInterface, commData);
        }

        public Boolean GetLimits(USBInterface cInterface,out byte nID, out byte nLine, out uint nLineTextLength)
        {
            Boolean bSuccess = false;

            Struct commData = new Struct();
            // GetLimits sends 0xFF in both fields and reads the ID, line and text length from the
            // returned struct.
            commData.nIDNum = 0xFF;
            commData.nLine = 0xFF;
            commData.sLineText = "";
            
            oStructData = commData;

            nFlags = 0;
            bSuccess = SendAndReceive(cInterface);

            if (bSuccess)
            {
                Struct tempStruct = (Struct)oStructData;
                nID = tempStruct.nIDNum;
                nLine = tempStruct.nLine;
                // The length is that of the returned string, so trailing spaces count. Characters
                // after a NUL are not part of the string.
                nLineTextLength = (uint)tempStruct.sLineText.Length;
            }
            else
            {
                nID = 0;
                nLine = 0;
                nLineTextLength = 0;
            }

            return bSuccess;
        }
    }
}
