/*
 * Saves and loads one custom fuel definition as a fixed-size binary file. ToArray writes a 4-byte
 * flag, then one of two coefficient sets chosen by that flag, then a 16-byte ASCII name and the
 * checksum. FromArray reads the same fields in the same order into m_FuelData. FileSave and
 * FileLoad wrap these with file I/O, so the field order in both methods must stay identical for
 * saved files to read back.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Text;

namespace NameThisTool
{
    class FuelCoef
    {
        /// <summary>
        /// Marshal.SizeOf of this struct sets both the buffer length in ToArray and the minimum
        /// length FromArray accepts.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
        public struct CustomFuelSave
        {
            /// <summary>
            /// Selects which coefficient set inside CustFuel is saved and loaded: Zaltero when
            /// true, Sieg when false.
            /// </summary>
            public bool bJalnolixCoefficients;
            public USBCommand.Fuel CustFuel;
            /// <summary>
            /// Stored and read back as is; neither method computes or compares it.
            /// </summary>
            public UInt16 nChecksum;
        }

        public CustomFuelSave m_FuelData = new CustomFuelSave();

        /// <summary>
        /// Returns false without changing m_FuelData when the array is shorter than the struct
        /// size; otherwise it fills the fields in file order and returns true.
        /// </summary>
        private bool FromArray(byte[] arr)
        {
            bool bSuccess = false;

            MemoryStream ms = new MemoryStream(arr);
            BinaryReader reader = new BinaryReader(ms);
            int iSize = System.Runtime.InteropServices.Marshal.SizeOf(m_FuelData.GetType());

            if (arr.Length >= iSize)
            {
                // Read this from byte array following this order.
                m_FuelData.bJalnolixCoefficients = ((reader.ReadUInt32() & 0x000000FF) == 0x00) ? false : true;

                if (m_FuelData.bJalnolixCoefficients)
                {
                    m_FuelData.CustFuel.Zaltero.fDK1 = reader.ReadSingle();
                    m_FuelData.CustFuel.Zaltero.fDK2 = reader.ReadSingle();
                    m_FuelData.CustFuel.Zaltero.fDK3 = reader.ReadSingle();
                    m_FuelData.CustFuel.Zaltero.fDK4 = reader.ReadSingle();
                    m_FuelData.CustFuel.Zaltero.fDK5 = reader.ReadSingle();
                    m_FuelData.CustFuel.Zaltero.fDK6 = reader.ReadSingle();
                    m_FuelData.CustFuel.Zaltero.fDK7 = reader.ReadSingle();
                    m_FuelData.CustFuel.Zaltero.fDK10 = reader.ReadSingle();
                    m_FuelData.CustFuel.Zaltero.fDK11 = reader.ReadSingle();
                    m_FuelData.CustFuel.Zaltero.fDK12 = reader.ReadSingle();
                    m_FuelData.CustFuel.Zaltero.fMBTU = reader.ReadSingle();
                    m_FuelData.CustFuel.Zaltero.fGJ = reader.ReadSingle();

                    // The name occupies a fixed 16 bytes; trailing NUL padding is trimmed. After
                    // 12 floats (48 bytes) this puts the checksum at offset 4 + 48 + 16 = 68.
                    byte[] chars = reader.ReadBytes(16);
                    m_FuelData.CustFuel.Zaltero.sName = Encoding.ASCII.GetString(chars).Trim("\0".ToCharArray());
                }
                else
                {
                    m_FuelData.CustFuel.Sieg.fA2 = reader.ReadSingle();
                    m_FuelData.CustFuel.Sieg.fB = reader.ReadSingle();
                    m_FuelData.CustFuel.Sieg.fCO2Max = reader.ReadSingle();
                    m_FuelData.CustFuel.Sieg.fMBTU = reader.ReadSingle();
                    m_FuelData.CustFuel.Sieg.fGJ = reader.ReadSingle();
                    m_FuelData.CustFuel.Sieg.fT0 = reader.ReadSingle();
                    m_FuelData.CustFuel.Sieg.fLH = reader.ReadSingle();

                    // In this branch there are 7 floats (28 bytes) before the name, so the
                    // checksum sits at offset 4 + 28 + 16 = 48.
                    byte[] chars = reader.ReadBytes(16);
                    m_FuelData.CustFuel.Sieg.sName = Encoding.ASCII.GetString(chars).Trim("\0".ToCharArray());
                }

                m_FuelData.nChecksum = reader.ReadUInt16();
                
                bSuccess = true;
            }

            return bSuccess;
        }

        public byte[] ToArray()
        {
            int iSize = System.Runtime.InteropServices.Marshal.SizeOf(m_FuelData.GetType());
            // The buffer starts zeroed and is sized by the struct, so bytes the writer never
            // reaches stay zero. The MemoryStream over this array cannot grow past its length.
            byte[] arr = new byte[iSize];

            MemoryStream ms = new MemoryStream(arr);
            BinaryWriter writer = new BinaryWriter(ms);

            // Pad the flag's value to 32-bit to keep our struct alignment intact.
            writer.Write((uint)(m_FuelData.bJalnolixCoefficients ? 0x00000001 : 0x00000000));

            if (m_FuelData.bJalnolixCoefficients)
            {
                writer.Write(m_FuelData.CustFuel.Zaltero.fDK1);
                writer.Write(m_FuelData.CustFuel.Zaltero.fDK2);
                writer.Write(m_FuelData.CustFuel.Zaltero.fDK3);
                writer.Write(m_FuelData.CustFuel.Zaltero.fDK4);
                writer.Write(m_FuelData.CustFuel.Zaltero.fDK5);
                writer.Write(m_FuelData.CustFuel.Zaltero.fDK6);
                writer.Write(m_FuelData.CustFuel.Zaltero.fDK7);
                writer.Write(m_FuelData.CustFuel.Zaltero.fDK10);
                writer.Write(m_FuelData.CustFuel.Zaltero.fDK11);
                writer.Write(m_FuelData.CustFuel.Zaltero.fDK12);
                writer.Write(m_FuelData.CustFuel.Zaltero.fMBTU);
                writer.Write(m_FuelData.CustFuel.Zaltero.fGJ);

                // PadRight fills short names to 16 characters with NULs; ASCII encoding turns
                // non-ASCII characters into '?'.
                writer.Write(Encoding.ASCII.GetBytes(m_FuelData.CustFuel.Zaltero.sName.PadRight(16, '\0')));
            }
            else
            {
                writer.Write(m_FuelData.CustFuel.Sieg.fA2);
                writer.Write(m_FuelData.CustFuel.Sieg.fB);
                writer.Write(m_FuelData.CustFuel.Sieg.fCO2Max);
                writer.Write(m_FuelData.CustFuel.Sieg.fMBTU);
                writer.Write(m_FuelData.CustFuel.Sieg.fGJ);
                writer.Write(m_FuelData.CustFuel.Sieg.fT0);
                writer.Write(m_FuelData.CustFuel.Sieg.fLH);

                writer.Write(Encoding.ASCII.GetBytes(m_FuelData.CustFuel.Sieg.sName.PadRight(16, '\0')));
            }

            writer.Write(m_FuelData.nChecksum);
            // The two padding bytes round the checksum out to a 4-byte boundary, matching the Pack
            // = 4 layout.
            writer.Write((UInt16)0x0000);   // padding

            return arr;
        }

        public bool FileLoad(string sPath)
        {
            bool bSuccess = false;
            try
            {
                // An empty path returns false without touching the disk.
                if (sPath.Length > 0)
                {
                    byte[] arr = File.ReadAllBytes(sPath);
                    bSuccess = FromArray(arr);
                }
            }
            catch (System.IO.FileNotFoundException e)
            {
                System.Console.WriteLine(e.ToString());
                bSuccess = false;
            }

            return bSuccess;
        }

        public bool FileSave(string sPath)
        {
            bool bSuccess = false;
            try
            {
                // An empty path returns false and writes nothing.
                if (sPath.Length > 0)
                {
                    byte[] arr = ToArray();
                    File.WriteAllBytes(sPath, arr);
                    bSuccess = true;
                }
            }
            catch (System.IO.FileNotFoundException e)
            {
                System.Console.WriteLine(e.ToString());
                bSuccess = false;
            }

            return bSuccess;
        }
    }
}
