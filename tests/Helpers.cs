using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using InstrumentStandIn;
using Xunit;

// The tests share the program's setting and the window's thread, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NameThisTool.Tests
{
    internal static class Helpers
    {
        /// <summary>
        /// Starts a stand-in for the model on a free loopback port and points the program's
        /// InstrumentEndpoint setting at it.
        /// </summary>
        public static StandIn StartStandIn(string sModel)
        {
            StandIn standIn = new StandIn(sModel, 0);
            standIn.Start();
            PointAt(standIn.Port);
            return standIn;
        }

        /// <summary>
        /// Points the setting at a free port where nothing answers.
        /// </summary>
        public static void PointAtNothing()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            PointAt(nPort);
        }

        /// <summary>
        /// Changes the setting in the configuration that ConfigurationManager holds (Mono reads a
        /// changed config file only once).
        /// </summary>
        private static void PointAt(int nPort)
        {
            object configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Configuration config = (Configuration)configSystem.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(configSystem);
            config.AppSettings.Settings["InstrumentEndpoint"].Value = "localhost:" + nPort;
        }

        /// <summary>
        /// Creates the program's window and shows it, as Program.Main does.
        /// </summary>
        public static FormMain ShowForm()
        {
            FormMain form = new FormMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Calls one of the window's event handlers, as a click would.
        /// </summary>
        public static void Click(object o, string sHandler)
        {
            o.GetType().GetMethod(sHandler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// Runs the action and answers each message box it opens; returns the messages shown.
        /// </summary>
        public static List<string> AnswerMessageBoxes(DialogResult eAnswer, Action action)
        {
            return AnswerDialogs(eAnswer, null, action);
        }

        /// <summary>
        /// As AnswerMessageBoxes, and a file dialog gets the file name typed and Open clicked.
        /// </summary>
        public static List<string> AnswerDialogs(DialogResult eAnswer, string sFileName, Action action)
        {
            List<string> messages = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.GetType().Name == "DialogForm" && open.Visible)
                    {
                        object fileDialog = open.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                        Func<string, Control> control = sName => (Control)typeof(FileDialog).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fileDialog);
                        control("fileNameComboBox").Text = sFileName;
                        ((Button)control("openSaveButton")).PerformClick();
                        break;
                    }
                    if (open.GetType().Name == "MessageBoxForm" && open.Visible)
                    {
                        messages.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
                        open.DialogResult = eAnswer;
                        break;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return messages;
        }

        /// <summary>
        /// True when the picture box shows the resource picture (each placeholder has its own
        /// colour).
        /// </summary>
        public static bool Shows(PictureBox box, Bitmap picture)
        {
            return ((Bitmap)box.Image).GetPixel(1, 1) == picture.GetPixel(1, 1);
        }

        /// <summary>
        /// Lets the window run until the condition holds, as it would while a worker runs.
        /// </summary>
        public static void RunUntil(Func<bool> condition)
        {
            DateTime limit = DateTime.Now.AddSeconds(60);
            while (!condition() && DateTime.Now < limit)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(condition());
        }

        public static bool Offered(ToolStripMenuItem item)
        {
            return item.Available && item.Enabled;
        }
    }
}
