/*
 * Holds a firmware image as a packed header followed by program bytes, and moves it to and from a
 * file. Load reads the whole file and FromArray fills the header fields in order, then copies
 * every remaining byte into aProgramData. Save and IsCRCValid both go through ToArray, which
 * writes the same fields in the same order. The header length is taken from Marshal.SizeOf minus
 * the one placeholder program byte, so the field order and packing here set the file layout.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace NameThisTool
{
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 1)]
    class FirmwarePackage
    {
        //This class implements a C/C++ struct and it must be flat to be handled efficiently
        //data is copied for a variety of MS reasons.
        public const int VERSION_STRING_LENGTH = 10;
        public const int PROGRAM_DATA_LENGTH = 1;

        public ushort nCRC;

        [MarshalAsAttribute(UnmanagedType.ByValTStr, SizeConst = VERSION_STRING_LENGTH)]       
        public string sVersion;

        public UInt32 nStartAddress;
        public InstrumentTypeStatus.ModelClass eInstrumentModel; //Will have to cast on other side
        public byte nProcessorClass;

        //Array reference, flat class along with the program data
        [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = PROGRAM_DATA_LENGTH)]
        public byte[] aProgramData;

        public FirmwarePackage()
        {
            nCRC = 0;
            sVersion = new string((char)0, VERSION_STRING_LENGTH);
            nStartAddress = 0;
            eInstrumentModel = InstrumentTypeStatus.ModelClass.PCA2;
            nProcessorClass = 0;
            aProgramData = null;
        }

        public bool Load(string sFileName)
        {
            bool bLoaded = false;
            try
            {
                // An empty name returns false without reading anything; only FileNotFoundException
                // is caught here, so other read errors reach the caller.
                if (sFileName.Length > 0)
                {
                    byte[] arr = File.ReadAllBytes(sFileName);
                    bLoaded = FromArray(arr);
                }
            }
            catch (FileNotFoundException e)
            {
                Console.WriteLine(e.ToString());
                bLoaded = false;
            }
            return bLoaded;
        }

        public bool Save(string sFileName)
        {
            bool bSaved = false;
            try
            {
                byte[] data = ToArray(); 
                File.WriteAllBytes(sFileName, data);

                bSaved = true;
            }
            catch (IOException e)
            {
                Console.WriteLine(e.ToString());
                bSaved = false;
            }
            return bSaved;
        }

        private byte[] ToArray()
        {
            // SizeOf counts one placeholder byte for aProgramData, so subtracting it leaves the
            // header length alone; aProgramData must already be set, for example by a successful
            // Load.
            int nSize = Marshal.SizeOf(this)-PROGRAM_DATA_LENGTH;
            byte[] arr = new byte[nSize+aProgramData.Length];
            MemoryStream ms = new MemoryStream(arr);
            BinaryWriter br = new BinaryWriter(ms);

            br.Write(nCRC);
            // Zero-pads the version to the fixed field width that FromArray reads back.
            br.Write(Encoding.ASCII.GetBytes(sVersion.PadRight(VERSION_STRING_LENGTH, '\0')));
            br.Write(nStartAddress);
            // The model is always stored as a single byte, matching the ReadByte in FromArray.
            br.Write((byte)eInstrumentModel);
            br.Write(nProcessorClass);
            br.Write(aProgramData);

            return arr;
        }

        private bool FromArray(byte[] arr)
        {
            bool bDeserialized = false;
            MemoryStream ms = new MemoryStream(arr);
            BinaryReader br = new BinaryReader(ms);


            int nSize = Marshal.SizeOf(this) - PROGRAM_DATA_LENGTH;

            // The data must be longer than the header; if the header takes N bytes, a file of
            // N+100 bytes gives 100 program bytes, while N bytes or fewer returns false and leaves
            // every field as it was.
            if(arr.Length > nSize)
            {
                int nProgARRsize = arr.Length - nSize;

                nCRC = br.ReadUInt16();
                byte[] temp = br.ReadBytes(VERSION_STRING_LENGTH);
                sVersion = Encoding.ASCII.GetString(temp);
                nStartAddress = br.ReadUInt32();
                eInstrumentModel = (InstrumentTypeStatus.ModelClass)br.ReadByte();
                nProcessorClass = br.ReadByte();
                aProgramData = new byte[nProgARRsize];
                // Program bytes are copied straight from arr at the header offset, not through the
                // reader.
                Array.Copy(arr, nSize, aProgramData, 0, nProgARRsize);
                bDeserialized = true;
            }
        
            return bDeserialized;
            
        }

        private bool IsCRCValid()
        {
            byte[] data = ToArray();
            CRCTool ct = new CRCTool();

            // Skips the first two bytes, which hold nCRC itself, so the stored checksum is not
            // part of its own input.
            ushort CalculatedCrc = ct.CRC16(data, 2, data.Length - 2); //HEADER IS NOT PART OF CRC

            return (CalculatedCrc == nCRC);

        }
    }
}
