/*
 * Moves a one-bit-per-pixel logo between a Bitmap and the byte layout of Logo. Get unmarshals the
 * received bytes into Logo and paints each set bit black and each clear bit white. Set thresholds
 * the bitmap into bits and marshals the header plus only the used rows. It then passes those bytes
 * with the BackgroundWorker to the base Set. Pixels are packed row by row, most significant bit
 * first, and each row is padded to a whole byte. Default sends a finished transfer that carries no
 * data.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace NameThisTool
{
	public class PrintLogo : SerialCommand
	{
        //PrintLogo structures
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LogoHeader
        {
            public ushort width;
            public ushort height;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Logo
        {
            public LogoHeader dim;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_LOGO_BYTES)]
            public byte[] data;
        }


        public const ushort MAX_LOGO_WIDTH = 384;
        public const ushort MAX_LOGO_HEIGHT = 192;
        /// <summary>
        /// 384 pixels make 48 bytes per row, and 48 × 192 rows gives 9216 bytes, the whole bitmap
        /// at maximum size.
        /// </summary>
        public const ushort MAX_LOGO_BYTES = 9216;


		public PrintLogo() : base(USBMessage.CommandType.FproUserLogo) { }

		public bool Get(USBInterface cInterface, out Bitmap bmLogo)
		{
			bool bSuccess = false;
			bmLogo = null;

			byte[] arr;
			if (bSuccess = Get(cInterface, out arr)) 
			{				
				int nStructSize = Marshal.SizeOf(typeof(Logo));
				// A reply that holds only the used rows is padded with zeros to the full Logo
				// size, because the marshaller reads all MAX_LOGO_BYTES.
				Array.Resize(ref arr, Math.Max(arr.Length, nStructSize));
				
				GCHandle gcHandle = GCHandle.Alloc(arr, GCHandleType.Pinned);
				Logo logoData = (Logo)Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(), typeof(Logo));
				gcHandle.Free();

				// Width and height come from the header, so each row is read with the padding for
				// the stored width.
				bmLogo = new Bitmap((int)logoData.dim.width, (int)logoData.dim.height, PixelFormat.Format24bppRgb);

				Color logoPixelSingleValue;

				for (int y = 0; y < bmLogo.Height; ++y)
				{
					for (int x = 0; x < bmLogo.Width; ++x)
					{						
						if (GetLogoPixelState(x, y, ref logoData)) 
						{
							logoPixelSingleValue = Color.Black;
						} 
						else 
						{
							logoPixelSingleValue = Color.White;
						}
						
						bmLogo.SetPixel(x, y, logoPixelSingleValue);
					}
				}		
			}

			return bSuccess;
		}

		public bool Set(USBInterface cInterface, Bitmap bmLogo, BackgroundWorker backgroundWorker)
		{
			bool bSuccess = false;

			// Bitmaps larger than 384 × 192 are rejected without sending anything, and the method
			// returns false.
			if(bmLogo.Width <= MAX_LOGO_WIDTH && bmLogo.Height <= MAX_LOGO_HEIGHT)
			{
				// Example: width 100 needs 13 bytes per row, the last byte holding 4 pixels, so a
				// height of 50 needs 650 bytes.
				int nRowByteCount = (bmLogo.Width + 7) / 8;
				int nTotalLogoBytes = nRowByteCount * bmLogo.Height;

				Logo logoData = new Logo();
				logoData.dim.width = (ushort)bmLogo.Width;
				logoData.dim.height = (ushort)bmLogo.Height;

                // A fresh zero-filled array, so every pixel stays white unless it is set. Its
                // length matches the marshalled SizeConst.
                logoData.data = new byte[MAX_LOGO_BYTES];

				byte bPixelThresh = 127;
				Color bmPixelValue;
				byte bPixelColorAvg;
				for (int y = 0; y < bmLogo.Height; ++y)
				{
					for (int x = 0; x < bmLogo.Width; ++x)
					{
						bmPixelValue = bmLogo.GetPixel(x, y);
						// Example: colour (90, 120, 150) averages 120, which is below 127, so the
						// pixel is stored as set and later read back black.
						bPixelColorAvg = (byte)((bmPixelValue.R + bmPixelValue.G + bmPixelValue.B) / 3);

						SetLogoPixelState(x, y, bPixelColorAvg < bPixelThresh ? true : false, ref logoData);
					}
				}

				int nStructSize = Marshal.SizeOf(logoData);
				// Only the 4-byte header and the used rows are sent, e.g. 4 + 650 bytes for a 100
				// × 50 logo, not the full struct.
				int nLogoDataSize = Marshal.SizeOf(typeof(LogoHeader)) + nTotalLogoBytes;
				byte[] logoByteArr = new byte[nLogoDataSize];

				IntPtr logoPtr = Marshal.AllocHGlobal(nStructSize);
				Marshal.StructureToPtr(logoData, logoPtr, true);
				Marshal.Copy(logoPtr, logoByteArr, 0, nLogoDataSize);
				Marshal.FreeHGlobal(logoPtr);
				
				bSuccess = Set(cInterface, logoByteArr, backgroundWorker);
			}

			return bSuccess;
		}

		public bool Default(USBInterface cInterface)
		{
			// A zero-length chunk marked as finished, sent with FLAG_SET.
			SerialCommand.Struct sData = new SerialCommand.Struct();
			sData.nChunkStart = 0;
			sData.nChunkSize = 0;
			sData.bTransferFinished = true;

			oStructData = sData;
			nFlags = USBMessage.FLAG_SET;

			return SendAndReceive(cInterface);
		}

		private bool GetLogoPixelState(int x, int y, ref Logo logo)
		{
			// Example: x = 10 lies in byte 1 of its row, with mask 0x80 >> 2 = 0x20.
			return (logo.data[y * ((logo.dim.width + 7) / 8) + x / 8] & (0x80 >> (x % 8))) == 0 ? false : true;
		}

		private void SetLogoPixelState(int x, int y, bool bState, ref Logo logo)
		{
			if (bState)
			{
				logo.data[y * (((logo.dim.width + 7)) / 8) + x / 8] |= (byte)(0x80 >> (x % 8));
			}
			else
			{
				// Clears just that pixel's bit and leaves the other seven pixels in the byte
				// untouched.
				logo.data[y * (((logo.dim.width + 7)) / 8) + x / 8] &= (byte)~(0x80 >> (x % 8));
			}
		}
	}
}
