/*
 * Reads and writes a code shaped like BSMART_STRING_FORMAT, plus a trial flag, through one USB
 * command type. Set puts the NUL-terminated code and the flag in oStructData and sends it with
 * FLAG_SET. Get sends with no flags and splits the returned text into a generated code and a
 * stored code. VariableSizeArray turns the struct's string into the ASCII bytes that follow the
 * fixed fields, and turns returned bytes back into that string.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NameThisTool
{
	public class BSmart : USBCommand
	{
        public struct Struct
        {
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bTrialOnly;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string sBSmartStrings; //generated string + NULL + stored string + NULL.  This array is variable length
        }
        public const string BSMART_STRING_FORMAT = "XX-XX-XX-XX-XX";
		/// <summary>
		/// 10 counts the X positions in BSMART_STRING_FORMAT; its four dashes make that string 14
		/// characters long.
		/// </summary>
		public const byte BSMART_NUM_DIGITS = 10;

		public BSmart()
			: base(USBMessage.CommandType.BSmart, 0, new Struct())
		{
		}

		public Boolean Set(USBInterface cInterface, string sBSmart, Boolean bTrialOnly)
		{
			nFlags = USBMessage.FLAG_SET;

			Struct sData = new Struct();
			// The added NUL ends the code inside the string, and the VariableSizeArray getter
			// appends one more zero byte after it.
			sData.sBSmartStrings = sBSmart + '\0';
			sData.bTrialOnly = bTrialOnly;

			oStructData = sData;

			return SendAndReceive(cInterface);
		}

		public Boolean Get(USBInterface cInterface, out string sGenBSmart, out string sStoredBSmart)
		{
			Boolean bResult;

			nFlags = 0;
			bResult = SendAndReceive(cInterface);

            string sBSmartStrings = string.Empty;
            if (bResult == true)
            {
                sBSmartStrings = ((Struct)oStructData).sBSmartStrings;
            }

            if (bResult == true)
            {
                // Example: "AB\0CD\0" gives index 2, so the generated code is "AB". The stored
                // code runs from index 3 up to the next NUL at index 5, which gives "CD".
                int indexOfGenString = sBSmartStrings.IndexOf('\0');
                sGenBSmart = sBSmartStrings.Substring(0, indexOfGenString);
                sStoredBSmart = sBSmartStrings.Substring(indexOfGenString + 1, sBSmartStrings.IndexOf('\0', indexOfGenString + 1) - (indexOfGenString + 1));
            }
            else
            {
                sGenBSmart = null;
                sStoredBSmart = null;
            }

            return bResult;
		}

		override internal byte[] VariableSizeArray
		{
			get
			{
				byte[] arr;
                if (((Struct)oStructData).sBSmartStrings != null)
                {
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    // The array is one byte longer than the string so that its last byte is a zero
                    // terminator. ASCII encoding gives one byte per character, so b fills every
                    // byte except that one. A null string yields an empty array.
                    arr = new byte[((Struct)oStructData).sBSmartStrings.Length + 1];
                    byte[] b = asciiEncoding.GetBytes(((Struct)oStructData).sBSmartStrings);
                    Array.Copy(b, arr, b.Length);
                    arr[arr.Length - 1] = 0;
                }
                else
                {
                    arr = new byte[0];
                }

                return arr;
			}


			set
			{
                ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                Struct sData = (Struct)oStructData;
                // GetString keeps embedded NUL characters, so both NUL-separated codes survive for
                // Get to split.
                sData.sBSmartStrings = asciiEncoding.GetString(value);
                oStructData = sData;
			}
		}
	}
}
