// Stand-in for the flue-gas analyser (not the real device): its state, read from the model's text
// file beside it (see README.md) and changed by every Set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NameThisTool;

namespace InstrumentStandIn
{
    public class State
    {
        public InstrumentTypeStatus.ModelClass eModel;
        public InstrumentTypeStatus.OperatingMode eMode = InstrumentTypeStatus.OperatingMode.Normal;
        public string sVersion;
        public UInt16 nMessageSize;
        public byte nEquation;
        public string sSerial;
        public string sPassword;
        public long nClockOffsetSeconds;
        public uint[] aTimeMeters;
        public DateTime startTime = DateTime.Now;
        public string[] aUserLines;
        public string[][] aTestIDs;
        public int nTestIDLineLength;
        public Dictionary<SettingCount.Enum, List<string>> settingLists = new Dictionary<SettingCount.Enum, List<string>>();
        public Dictionary<SettingCount.Enum, byte> settingValues = new Dictionary<SettingCount.Enum, byte>();
        public List<byte> runHoldSlots;
        public string[] aO2References;
        public Dictionary<USBMessage.CommandType, bool> flags = new Dictionary<USBMessage.CommandType, bool>();
        public byte[][] aCustomFuels = { new byte[64], new byte[64] };
        public ushort nDefaultLogoWidth, nDefaultLogoHeight;
        public byte[] aLogo;
        public HashSet<USBMessage.CommandType> normalCommands, bootCommands;
        public ProgramFlash.Info.Struct flashInfo;
        public byte[] aFlash;
        public Dictionary<string, string> values = new Dictionary<string, string>();
        public List<Sensor> sensors = new List<Sensor>();

        public static string Folder
        {
            get { return Path.GetDirectoryName(new Uri(typeof(State).Assembly.CodeBase).LocalPath); }
        }

        public static State Load(string sModel)
        {
            State s = new State();
            foreach (string sLine in File.ReadAllLines(Path.Combine(Folder, sModel + ".txt")))
            {
                string sData = sLine;
                int nEquals = sData.IndexOf('=');
                if (nEquals > 0 && !sData.StartsWith("#"))
                {
                    s.values[sData.Substring(0, nEquals).Trim()] = sData.Substring(nEquals + 1).Trim();
                }
            }
            s.eModel = (InstrumentTypeStatus.ModelClass)Enum.Parse(typeof(InstrumentTypeStatus.ModelClass), s.values["model"]);
            s.sVersion = s.values["version"];
            s.nMessageSize = UInt16.Parse(s.values["message_size"]);
            s.normalCommands = s.Commands("commands");
            s.bootCommands = s.Commands("boot_commands");
            s.nEquation = s.Byte("equation");
            s.sSerial = s.Text("serial");
            s.sPassword = s.Text("password");
            s.nClockOffsetSeconds = long.Parse(s.Text("clock_offset", "0"));
            s.aTimeMeters = s.List("time_meters").Select(uint.Parse).ToArray();
            s.aUserLines = s.List("user");
            s.nTestIDLineLength = int.Parse(s.Text("test_id_line_length", "20"));
            s.aTestIDs = new string[int.Parse(s.Text("test_id_count", "0"))][];
            for (int i = 0; i < s.aTestIDs.Length; i++)
            {
                s.aTestIDs[i] = s.values.ContainsKey("test_id." + i) ? s.List("test_id." + i) : new[] { "", "", "" };
            }
            foreach (SettingCount.Enum eSetting in Enum.GetValues(typeof(SettingCount.Enum)))
            {
                if (s.values.ContainsKey(eSetting.ToString()))
                {
                    List<string> list = s.List(eSetting.ToString()).ToList();
                    if (eSetting != SettingCount.Enum.RunHoldFormat)
                    {
                        s.settingValues[eSetting] = byte.Parse(list[0]);
                        list.RemoveAt(0);
                    }
                    s.settingLists[eSetting] = list;
                }
            }
            s.runHoldSlots = s.List("run_hold_slots").Select(byte.Parse).ToList();
            s.aO2References = s.List("o2_reference");
            foreach (USBMessage.CommandType eFlag in new[] { USBMessage.CommandType.PrintPressure, USBMessage.CommandType.ButtonSound, USBMessage.CommandType.NOxMethod, USBMessage.CommandType.DateFormat })
            {
                s.flags[eFlag] = s.Text(eFlag.ToString(), "0") == "1";
            }
            for (int i = 0; s.values.ContainsKey("sensor." + i); i++)
            {
                s.sensors.Add(StandIn.ParseSensor(s.List("sensor." + i)));
            }
            string[] aLogoSize = s.List("default_logo_size");
            if (aLogoSize.Length == 2)
            {
                s.nDefaultLogoWidth = ushort.Parse(aLogoSize[0]);
                s.nDefaultLogoHeight = ushort.Parse(aLogoSize[1]);
            }
            string[] aFlashInfo = s.List("flash");
            if (aFlashInfo.Length == 5)
            {
                s.flashInfo.nCPUType = byte.Parse(aFlashInfo[0]);
                s.flashInfo.nStartOfRange = Convert.ToUInt32(aFlashInfo[1], 16);
                s.flashInfo.nSizeOfRange = uint.Parse(aFlashInfo[2]);
                s.flashInfo.nBlockSize = uint.Parse(aFlashInfo[3]);
                s.flashInfo.nPadValue = Convert.ToByte(aFlashInfo[4], 16);
                s.aFlash = Enumerable.Repeat(s.flashInfo.nPadValue, (int)s.flashInfo.nSizeOfRange).ToArray();
            }
            return s;
        }

        public string Text(string sKey, string sDefault = "")
        {
            string sValue;
            return values.TryGetValue(sKey, out sValue) ? sValue : sDefault;
        }

        public byte Byte(string sKey)
        {
            return byte.Parse(Text(sKey, "0"));
        }

        public string[] List(string sKey)
        {
            string sValue = Text(sKey);
            return sValue.Length == 0 ? new string[0] : sValue.Split('|').Select(x => x.Trim()).ToArray();
        }

        private HashSet<USBMessage.CommandType> Commands(string sKey)
        {
            return new HashSet<USBMessage.CommandType>(Text(sKey).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => (USBMessage.CommandType)Enum.Parse(typeof(USBMessage.CommandType), x)));
        }

        public HashSet<USBMessage.CommandType> SupportedCommands
        {
            get { return eMode == InstrumentTypeStatus.OperatingMode.Boot ? bootCommands : normalCommands; }
        }
    }
}
