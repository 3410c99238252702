// Stand-in for the flue-gas analyser (not the real device): it listens on this machine's loopback
// and answers each USBMessage the way the program's command classes expect, using the program's
// own types to read requests and lay out replies. Its rules are in README.md.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using NameThisTool;
using CommandType = NameThisTool.USBMessage.CommandType;
using ResponseFlags = NameThisTool.USBMessage.ResponseFlags;

namespace InstrumentStandIn
{
    public partial class StandIn : IDisposable
    {
        public readonly State state;
        private readonly TcpListener listener;
        private Thread thread;
        private static readonly Encoding latin1 = Encoding.GetEncoding(28591);

        public StandIn(string sModel, int nPort)
        {
            state = State.Load(sModel);
            LoadTests();
            listener = new TcpListener(IPAddress.Loopback, nPort);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() =>
                {
                    using (client)
                    {
                        client.NoDelay = true;
                        ServeClient(client.GetStream());
                    }
                }) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Answers one message after another until the program drops the link, or until a mode
        /// change resets this instrument.
        /// </summary>
        private void ServeClient(NetworkStream stream)
        {
            try
            {
                while (true)
                {
                    byte[] aLength = ReadBytes(stream, 2);
                    USBMessage request = new USBMessage(ReadBytes(stream, aLength[0] | (aLength[1] << 8)));
                    InstrumentTypeStatus.OperatingMode eModeBefore = state.eMode;
                    byte[] aReply;
                    lock (state)
                    {
                        aReply = Answer(request).ToByteArray();
                    }
                    byte[] aFrame = new[] { (byte)aReply.Length, (byte)(aReply.Length >> 8) }.Concat(aReply).ToArray();
                    stream.Write(aFrame, 0, aFrame.Length);
                    if (state.eMode != eModeBefore)
                    {
                        return;
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        private static byte[] ReadBytes(NetworkStream stream, int nCount)
        {
            byte[] aBytes = new byte[nCount];
            for (int nRead = 0; nRead < nCount; )
            {
                int n = stream.Read(aBytes, nRead, nCount - nRead);
                if (n == 0)
                {
                    throw new IOException("link closed");
                }
                nRead += n;
            }
            return aBytes;
        }

        private USBMessage Answer(USBMessage request)
        {
            byte[] aBody = new byte[0];
            ResponseFlags eCode = ResponseFlags.NotSupported;
            if (state.SupportedCommands.Contains(request.Type))
            {
                eCode = Handle(request.Type, request.CheckFlag(USBMessage.FLAG_SET), request.Body, ref aBody) ? ResponseFlags.Accepted : ResponseFlags.Parameter;
            }
            return new USBMessage(request.Type, (byte)(USBMessage.FLAG_DIR_TO_HOST | (byte)eCode), aBody);
        }

        /// <summary>
        /// Reads a request body as T; a body shorter than T is padded with zeros.
        /// </summary>
        internal static T Read<T>(byte[] aBody)
        {
            byte[] aBuffer = new byte[Math.Max(Marshal.SizeOf(typeof(T)), aBody.Length)];
            aBody.CopyTo(aBuffer, 0);
            GCHandle pinned = GCHandle.Alloc(aBuffer, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(pinned.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                pinned.Free();
            }
        }

        /// <summary>
        /// The bytes after T's fixed part, where T ends in a one-byte placeholder for them.
        /// </summary>
        internal static byte[] Tail<T>(byte[] aBody)
        {
            int nStart = Marshal.SizeOf(typeof(T)) - 1;
            return aBody.Length > nStart ? aBody.Skip(nStart).ToArray() : new byte[0];
        }

        /// <summary>
        /// Lays out a struct as the program marshals it, on cleared memory so that fields it leaves
        /// null are zeros; with a tail, the struct's one-byte placeholder is replaced by the tail.
        /// </summary>
        internal static byte[] Bytes(object oStruct, byte[] aTail = null)
        {
            int nSize = Marshal.SizeOf(oStruct);
            byte[] aBytes = new byte[nSize];
            IntPtr pBuffer = Marshal.AllocHGlobal(nSize);
            Marshal.Copy(aBytes, 0, pBuffer, nSize);
            Marshal.StructureToPtr(oStruct, pBuffer, false);
            Marshal.Copy(pBuffer, aBytes, 0, nSize);
            Marshal.FreeHGlobal(pBuffer);
            return aTail == null ? aBytes : aBytes.Take(nSize - 1).Concat(aTail).ToArray();
        }

        internal static byte[] Text(string s)
        {
            return latin1.GetBytes(s + "\0");
        }

        internal static string Text(byte[] a)
        {
            return latin1.GetString(a).Split('\0')[0];
        }
    }
}
