/*
 * Reads and writes one custom fuel entry, chosen by a byte index, in either of two binary layouts.
 * Each Get puts the index in oStructData, sends with no flags and, on success, decodes
 * aCustomFuelData with the matching FromArray method. Each Set encodes a Fuel with the matching
 * ToArray method and sends it with FLAG_SET. VariableSizeArray passes aCustomFuelData through
 * unchanged, so that array is the payload that follows nFuelIndex. The caller picks the layout;
 * nothing in the code checks which layout the bytes hold.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;


namespace NameThisTool
{
    /// <summary>
    /// Custom fuel constants in two layouts, Zaltero and Sieg. Both are little-endian floats followed
    /// by a 16-byte NUL-padded ASCII name.
    /// </summary>
    public class CustomFuel : USBCommand
    {
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            /// <summary>
            /// Selects which stored fuel the exchange addresses. It is the only fixed field before
            /// the payload.
            /// </summary>
            public byte nFuelIndex;
            /// <summary>
            /// SizeConst of 1 only sizes the marshalled struct. The variable-length payload is read
            /// and written through VariableSizeArray.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] aCustomFuelData;
        }

		public CustomFuel()
			: base(USBMessage.CommandType.CustomFuel, 0, new Struct())
		{
		}

        public Boolean GetZaltero(USBInterface cInterface, byte nIndex, out USBCommand.Fuel FuelDataZaltero)
        {
            Boolean bSuccess = false;
            
            nFlags = 0;
            Struct csData = new Struct();
            csData.nFuelIndex = nIndex;

            oStructData = csData;

            bSuccess = SendAndReceive(cInterface);
            if (bSuccess)
            {
                Byte[] bArr = ((Struct)oStructData).aCustomFuelData;
                FuelDataZaltero = FromArrayZaltero(bArr);
            }
            else
            {
                // On failure the out value is a default Fuel, so callers must check the return
                // value before using it.
                FuelDataZaltero = new USBCommand.Fuel();
            }
            return bSuccess;
        }

        /// <summary>
        /// Same exchange as GetZaltero; only the decoding differs. FromArraySieg fills the Sieg
        /// fields of the out value.
        /// </summary>
        public Boolean GetSieg(USBInterface cInterface, byte nIndex, out USBCommand.Fuel FuelDataZaltero)
        {
            Boolean bSuccess = false;

            nFlags = 0;
            Struct csData = new Struct();
            csData.nFuelIndex = nIndex;

            oStructData = csData;

            bSuccess = SendAndReceive(cInterface);
            
            if (bSuccess)
            {
                Byte[] bArr = ((Struct)oStructData).aCustomFuelData;
                FuelDataZaltero = FromArraySieg(bArr);
            }
            else
            {
                FuelDataZaltero = new USBCommand.Fuel();
            }
            return bSuccess;
        }

		public Boolean SetZaltero(USBInterface cInterface, byte nIndex, Fuel FuelData)
        {
            nFlags = USBMessage.FLAG_SET;

			Struct csData = new Struct();
            csData.nFuelIndex = nIndex;
			
			// Encoding happens before oStructData is set, so the struct given to SendAndReceive
			// already carries the payload.
			csData.aCustomFuelData = ToArrayZaltero(FuelData);
			oStructData = csData;

			return SendAndReceive(cInterface);
		}



        public Boolean SetSieg(USBInterface cInterface, byte nIndex, Fuel FuelData)
        {
            nFlags = USBMessage.FLAG_SET;

            Struct csData = new Struct();
            csData.nFuelIndex = nIndex;

            csData.aCustomFuelData = ToArraySieg(FuelData);

            oStructData = csData;

            return SendAndReceive(cInterface);
        }

        override internal byte[] VariableSizeArray
        {
            get
            {
                // Returns the struct's own array reference as is, without making a copy.
                return ((Struct)oStructData).aCustomFuelData;
            }
            set
            {
                // Struct is a value type, so it is copied out, changed and stored back. Assigning
                // to a field of the unboxed cast directly would not compile.
                Struct cData = (Struct)oStructData;
                cData.aCustomFuelData = value;
                oStructData = cData;
            }
        }

        /// <summary>
        /// Reads twelve 4-byte floats (48 bytes) and then 16 name bytes, 64 bytes in all. An array
        /// shorter than 48 bytes makes ReadSingle throw at end of stream. A short name part just
        /// yields fewer bytes.
        /// </summary>
        private Fuel FromArrayZaltero(byte[] arr)
        {
            Fuel FuelData = new Fuel();
            MemoryStream stream = new MemoryStream(arr);
            BinaryReader r = new BinaryReader(stream);
            int iSize = Marshal.SizeOf(FuelData.GetType());

            FuelData.Zaltero.fDK1 = r.ReadSingle();
            FuelData.Zaltero.fDK2 = r.ReadSingle();
            FuelData.Zaltero.fDK3 = r.ReadSingle();
            FuelData.Zaltero.fDK4 = r.ReadSingle();
            FuelData.Zaltero.fDK5 = r.ReadSingle();
            FuelData.Zaltero.fDK6 = r.ReadSingle();
            FuelData.Zaltero.fDK7 = r.ReadSingle();
            FuelData.Zaltero.fDK10 = r.ReadSingle();
            FuelData.Zaltero.fDK11 = r.ReadSingle();
            FuelData.Zaltero.fDK12 = r.ReadSingle();
            FuelData.Zaltero.fMBTU = r.ReadSingle();
            FuelData.Zaltero.fGJ = r.ReadSingle();
            byte[] arrFuelName = r.ReadBytes(16);
            // Trim removes NUL padding from both ends, so a name followed by NULs comes back
            // without them. Spaces are kept.
            FuelData.Zaltero.sName = System.Text.Encoding.ASCII.GetString(arrFuelName).Trim("\0".ToCharArray());
            return FuelData;
        }

        /// <summary>
        /// Reads seven floats (28 bytes) and then the 16-byte name, 44 bytes in all, with the same
        /// end-of-stream behaviour as FromArrayZaltero.
        /// </summary>
        private Fuel FromArraySieg(byte[] arr)
        {
            Fuel FuelData = new Fuel();
            MemoryStream stream = new MemoryStream(arr);
            BinaryReader r = new BinaryReader(stream);
            int iSize = Marshal.SizeOf(FuelData.GetType());

            FuelData.Sieg.fA2 = r.ReadSingle();
            FuelData.Sieg.fB = r.ReadSingle();
            FuelData.Sieg.fCO2Max = r.ReadSingle();
            FuelData.Sieg.fMBTU = r.ReadSingle();
            FuelData.Sieg.fGJ = r.ReadSingle();
            FuelData.Sieg.fT0 = r.ReadSingle();
            FuelData.Sieg.fLH = r.ReadSingle();
            byte[] arrFuelName = r.ReadBytes(16);
            FuelData.Sieg.sName = System.Text.Encoding.ASCII.GetString(arrFuelName).Trim("\0".ToCharArray());
            return FuelData;
        }

        /// <summary>
        /// The buffer is sized by the marshalled size of the whole Fuel type rather than by the 64
        /// bytes written. Any bytes past those 64 stay zero.
        /// </summary>
        public byte[] ToArrayZaltero(Fuel fuel)
        {
            int iSize = Marshal.SizeOf(fuel.GetType());
            byte[] iArr = new byte[iSize];
            MemoryStream stream = new MemoryStream(iArr);
            BinaryWriter w = new BinaryWriter(stream);

            w.Write(fuel.Zaltero.fDK1);
            w.Write(fuel.Zaltero.fDK2);
            w.Write(fuel.Zaltero.fDK3);
            w.Write(fuel.Zaltero.fDK4);
            w.Write(fuel.Zaltero.fDK5);
            w.Write(fuel.Zaltero.fDK6);
            w.Write(fuel.Zaltero.fDK7);
            w.Write(fuel.Zaltero.fDK10);
            w.Write(fuel.Zaltero.fDK11);
            w.Write(fuel.Zaltero.fDK12);
            w.Write(fuel.Zaltero.fMBTU);
            w.Write(fuel.Zaltero.fGJ);
            // PadRight fills a short name to 16 characters with NULs, matching the padding that
            // FromArrayZaltero trims.
            w.Write(System.Text.Encoding.ASCII.GetBytes(fuel.Zaltero.sName.PadRight(16,'\0')));
            return iArr;
        }

        public byte[] ToArraySieg(Fuel fuel)
        {
            // Sized the same way as ToArrayZaltero. Here 44 bytes are written and the rest stays
            // zero.
            int iSize = Marshal.SizeOf(fuel.GetType());
            byte[] iArr = new byte[iSize];
            MemoryStream stream = new MemoryStream(iArr);
            BinaryWriter w = new BinaryWriter(stream);

            w.Write(fuel.Sieg.fA2);
            w.Write(fuel.Sieg.fB);
            w.Write(fuel.Sieg.fCO2Max);
            w.Write(fuel.Sieg.fMBTU);
            w.Write(fuel.Sieg.fGJ);
            w.Write(fuel.Sieg.fT0);
            w.Write(fuel.Sieg.fLH);
            w.Write(System.Text.Encoding.ASCII.GetBytes(fuel.Sieg.sName.PadRight(16, '\0')));
            return iArr;
        }
    }
}
