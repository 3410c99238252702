using System;
using System.Configuration;
using System.Net.Sockets;

namespace NameThisTool
{
    /// <summary>
    /// The program's side of the link to the instrument. It carries each USBMessage's bytes whole,
    /// over a byte stream to the endpoint ("host:port") that the InstrumentEndpoint setting in
    /// App.config names; every message goes as a two-byte little-endian length and then its bytes,
    /// so it keeps its boundaries on the stream.
    /// </summary>
    public class USBInterface
    {
        /// <summary>
        /// Largest message the instrument takes from the PC; SerialCommand sizes its chunks by it.
        /// </summary>
        public UInt16 nMessageTransmitSize = 64;
        private UInt16 nMessageReceiveSize = 64;

        /// <summary>
        /// How long Read waits for a message before it reports none.
        /// </summary>
        private const int READ_TIMEOUT_MICROSECONDS = 1000 * 1000;

        private TcpClient cClient;

        public UInt16 MessageTransmitSize
        {
            get { return nMessageTransmitSize; }
            set { nMessageTransmitSize = value; }
        }

        public UInt16 MessageReceiveSize
        {
            get { return nMessageReceiveSize; }
            set { nMessageReceiveSize = value; }
        }

        /// <summary>
        /// Drops any link that is open and connects anew. False when nothing answers at the
        /// endpoint.
        /// </summary>
        public bool Init()
        {
            if (cClient != null)
            {
                cClient.Close();
                cClient = null;
            }

            try
            {
                string[] aEndpoint = ConfigurationManager.AppSettings["InstrumentEndpoint"].Split(':');
                cClient = new TcpClient();
                cClient.Connect(aEndpoint[0], int.Parse(aEndpoint[1]));
                cClient.NoDelay = true;
                return true;
            }
            catch (Exception)
            {
                if (cClient != null)
                {
                    cClient.Close();
                    cClient = null;
                }
                return false;
            }
        }

        public bool Write(ref USBMessage cMessage, ref UInt32 nSize)
        {
            try
            {
                byte[] aMessage = cMessage.ToByteArray();
                byte[] aFrame = new byte[aMessage.Length + 2];
                aFrame[0] = (byte)aMessage.Length;
                aFrame[1] = (byte)(aMessage.Length >> 8);
                aMessage.CopyTo(aFrame, 2);
                cClient.GetStream().Write(aFrame, 0, aFrame.Length);
                nSize = (UInt32)aMessage.Length;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// False when no message arrives in time or the link is gone.
        /// </summary>
        public bool Read(out USBMessage cMessage)
        {
            cMessage = null;
            try
            {
                if (!cClient.Client.Poll(READ_TIMEOUT_MICROSECONDS, SelectMode.SelectRead))
                {
                    return false;
                }
                byte[] aLength = ReadBytes(2);
                cMessage = new USBMessage(ReadBytes(aLength[0] | (aLength[1] << 8)));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private byte[] ReadBytes(int nCount)
        {
            byte[] aBytes = new byte[nCount];
            int nRead = 0;
            while (nRead < nCount)
            {
                int n = cClient.GetStream().Read(aBytes, nRead, nCount - nRead);
                if (n == 0)
                {
                    throw new SocketException((int)SocketError.ConnectionReset);
                }
                nRead += n;
            }
            return aBytes;
        }
    }
}
