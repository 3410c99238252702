/*
 * Exchanges a code for one sensor, in a 10-digit or 14-digit form, through one USB command. Set
 * sends the sensor number, trial flag and NUL-terminated code with FLAG_SET, then reads back a
 * calibration status and a sensor number. Get sends the sensor number with no flags and returns
 * the string found in oStructData afterwards. SetFromArray unmarshals the fixed fields of a reply
 * and hands the bytes after them to VariableSizeArray. Its setter turns those bytes into
 * sBSmartStrings.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NameThisTool
{
	public class PCA3BSmart : USBCommand
	{
        public struct Struct
        {
            /// <summary>
            /// Each char field is marshalled as a single byte, so sensor numbers and status values
            /// travel as one byte each.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public char nSensor;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bTrialOnly;
            [MarshalAs(UnmanagedType.U1)]
            public char eCalStatus;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string sBSmartStrings;
        }

	    public const string BSMART_STRING_FORMAT_NORMAL = "AA-AA-AA-AA-AA";
	    public const string BSMART_CLEAR_STRING_NORMAL = "00-00-00-00-00";
	    public const string BSMART_STRING_FORMAT_EXT = "AA-AA-AA-AA-AA-AA-AA";
	    public const string BSMART_CLEAR_STRING_EXT = "00-00-00-00-00-00-00";
        public const string BSMART_CODE_NOT_FOUND_STRING = "-";
       
		/// <summary>
		/// Values follow declaration order from 0, and Set casts the returned status byte straight
		/// to this type. Reordering the members therefore changes how returned bytes are read.
		/// </summary>
		public enum BSmartCalReturn_T {
			BCR_GOOD,
			BCR_LOW,
			BCR_BAD_GAIN,
			BCR_INVALID,
			BCR_WRONG_SENSOR,
			BCR_SENSOR_ABSENT,
			BCR_STRING_ENUM_MISMATCH,
			BCR_UNKNOWN
		}

		public const byte BSMART_NUM_DIGITS_NORMAL = 10;
	    /// <summary>
	    /// 14 counts the A positions in BSMART_STRING_FORMAT_EXT, and 10 counts those in
	    /// BSMART_STRING_FORMAT_NORMAL.
	    /// </summary>
	    public const byte BSMART_NUM_DIGITS_EXT = 14;


		public PCA3BSmart()
			: base(USBMessage.CommandType.PCA3BSmart, 0, new Struct()) { }

        public Boolean Set(USBInterface cInterface, int nSensor, string sBSmart, Boolean bTrialOnly, out BSmartCalReturn_T nReturnStatus, out int nStringSensor)
        {
            nFlags = USBMessage.FLAG_SET;

            Struct sData = new Struct();
            sData.nSensor = (char)nSensor;
            sData.sBSmartStrings = sBSmart + '\0';
            sData.bTrialOnly = bTrialOnly;
            sData.eCalStatus = '\0';

            oStructData = sData;

            Boolean bResult = SendAndReceive(cInterface);

            if (bResult == true)
            {
                // On success the status and sensor come from oStructData after the exchange. On
                // failure, BCR_UNKNOWN and -1 show that nothing was read.
                nReturnStatus = (BSmartCalReturn_T)((Struct)oStructData).eCalStatus;
                nStringSensor = ((Struct)oStructData).nSensor;
            }
            else
            {
                nReturnStatus = BSmartCalReturn_T.BCR_UNKNOWN;
                nStringSensor = -1;
            }

            return bResult;
        }

        public Boolean Get(USBInterface cInterface, int nSensor, out string sGenBSmart)
        {
            Boolean bResult;

            Struct sBSmartData = new Struct();
            sBSmartData.nSensor = (char)nSensor;
            sBSmartData.eCalStatus = '\0';
            sBSmartData.bTrialOnly = false;
            // An empty string still produces a one-byte zero terminator from the VariableSizeArray
            // getter.
            sBSmartData.sBSmartStrings = "";

            oStructData = sBSmartData;

            nFlags = 0;
            bResult = SendAndReceive(cInterface);

            if (bResult == true)
            {
                sGenBSmart = ((Struct)oStructData).sBSmartStrings;
            }
            else
            {
                sGenBSmart = null;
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
                sData.sBSmartStrings = asciiEncoding.GetString(value);
                oStructData = sData;
            }
        }

		public override void SetFromArray(byte[] arr)
		{
			// Replies shorter than nStructSize - 1 bytes are ignored, and oStructData keeps its
			// earlier value.
			int nStructSize = Marshal.SizeOf(ReturnType);

			// Account for the missing variable-length array
			if (arr.Length >= (nStructSize - 1))
			{
				// The tail begins at offset nStructSize - 1, where the one-character string field
				// sits. Example: if nStructSize is 4 and 14 bytes arrive, nVarSize is 11 and bytes
				// 3 to 13 are copied out.
				int nVarSize = arr.Length - nStructSize + 1;
				// A reply without the tail gets a terminator, so the marshaller reads no further
				// than the array.
				Array.Resize(ref arr, Math.Max(arr.Length, nStructSize));

				GCHandle gcHandle = GCHandle.Alloc(arr, GCHandleType.Pinned);
				oStructData = Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(), ReturnType);
				// The array is pinned only while PtrToStructure reads from it, and the handle is
				// freed right after.
				gcHandle.Free();

				// With nVarSize of 1 or less the tail holds at most a terminator, so the string
				// marshalled with the struct is kept.
				if (nVarSize > 1)
				{
					byte[] nVarSizeArr = new byte[nVarSize];
					Array.Copy(arr, (nStructSize - 1), nVarSizeArr, 0, nVarSize);

					// Assigning runs the setter, which decodes the tail as ASCII into
					// sBSmartStrings and replaces the one-character field.
					VariableSizeArray = nVarSizeArr;
				}
			}
		}
	}
}
