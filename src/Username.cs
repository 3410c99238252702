/*
 * Reads and writes a user name line through a struct command. Set sends the line number with the
 * padded text. Get sends the line number, but its reply is read as StringCommand.Struct because
 * ReturnType is overridden. The VariableSizeArray setter fills sString from the returned bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace NameThisTool
{
    public class Username : StructCommand<Username.Struct>
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public byte nLine;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string sUsername;
        }

        public Username()
            : base(USBMessage.CommandType.Username) { }

        public Boolean Get(USBInterface cInterface, byte nLine, out string sLineText)
        {
            Boolean bSuccess = false;

            Struct commData = new Struct();
            commData.nLine = nLine;
            commData.sUsername = "";

            oStructData = commData;

            nFlags = 0;
            bSuccess = SendAndReceive(cInterface);

            if (bSuccess)
            {
                StringCommand.Struct tempStruct = (StringCommand.Struct)oStructData;
                // Takes the first 20 characters of sString, so the padding that Set adds is kept.
                sLineText = tempStruct.sString.Substring(0, 20);
            }
            else
            {
                sLineText = "";
            }

            return bSuccess;
        }

        public Boolean Set(USBInterface cInterface, byte nLine, string sLineText)
        {
            Struct commData = new Struct();
            commData.nLine = nLine;
            // Pads or cuts to exactly 20 characters.
            commData.sUsername = sLineText.PadRight(20).Substring(0, 20);

            return base.Set(cInterface, commData);
        }

        /// <summary>
        /// Get still puts a Username.Struct in oStructData for the request. Only the reply is typed
        /// as StringCommand.Struct.
        /// </summary>
        override internal System.Type ReturnType
        {
            get
            {
                return (typeof(StringCommand.Struct));
            }
        }

        override internal byte[] VariableSizeArray
        {
            get
            {
                return base.VariableSizeArray;
            }
            set
            {
                // The struct is copied out, changed and stored back, because it is a value type.
                StringCommand.Struct tempStruct = (StringCommand.Struct)oStructData;
                tempStruct.sString = ByteArrayToString(value);
                oStructData = tempStruct;
            }
        }
    }
}
