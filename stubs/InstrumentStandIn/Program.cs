// Stand-in for the flue-gas analyser (not the real device): see README.md.
using System;
using System.Configuration;
using System.Threading;

namespace InstrumentStandIn
{
    public static class Program
    {
        /// <summary>
        /// InstrumentStandIn --model PCA3 [--port N]: plays that model, from the state file of the
        /// same name beside it, on this machine's loopback until it is stopped.
        /// </summary>
        public static void Main(string[] args)
        {
            string sModel = "PCA3";
            // By default it listens where the program's own setting points.
            string sEndpoint = ConfigurationManager.OpenExeConfiguration(typeof(NameThisTool.USBInterface).Assembly.Location).AppSettings.Settings["InstrumentEndpoint"].Value;
            int nPort = int.Parse(sEndpoint.Split(':')[1]);
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--model")
                {
                    sModel = args[i + 1];
                }
                else if (args[i] == "--port")
                {
                    nPort = int.Parse(args[i + 1]);
                }
            }
            StandIn standIn = new StandIn(sModel, nPort);
            standIn.Start();
            Console.WriteLine("Stand-in for a " + sModel + " listening on port " + standIn.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
