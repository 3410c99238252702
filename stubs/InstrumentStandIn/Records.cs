// Stand-in for the flue-gas analyser (not the real device): the saved and logged tests, read from
// Tests.txt beside it and laid out in the bytes of the program's own SavedLogged record structs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using NameThisTool;

namespace InstrumentStandIn
{
    public partial class StandIn
    {
        private const BindingFlags ANY_FIELD = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Each test as the reply carries it: the logged data version byte, then the record.
        /// </summary>
        public readonly List<byte[]> savedTests = new List<byte[]>(), loggedTests = new List<byte[]>();

        /// <summary>
        /// A test starts with "[model saved|logged Layout]" (Layout a record struct nested in
        /// SavedLogged) and goes on with "field = value" lines, a dotted path for a field inside
        /// another (an array element by its index); "repeat = N" stores it N times. Fields not given are zero.
        /// </summary>
        private void LoadTests()
        {
            object oRecord = null;
            List<byte[]> target = null;
            int nRepeat = 1;
            Action store = () =>
            {
                for (int i = 0; oRecord != null && i < nRepeat; i++)
                {
                    target.Add(new byte[] { 1 }.Concat(Bytes(oRecord)).ToArray());
                }
            };
            foreach (string sLine in File.ReadAllLines(Path.Combine(State.Folder, "Tests.txt")).Select(x => x.Trim()))
            {
                if (sLine.StartsWith("["))
                {
                    store();
                    string[] aHeader = sLine.Trim('[', ']').Split(' ');
                    bool bThisModel = aHeader[0] == state.eModel.ToString();
                    Type layout = typeof(SavedLogged).GetNestedType(aHeader[2]);
                    oRecord = bThisModel ? Activator.CreateInstance(layout) : null;
                    target = aHeader[1] == "saved" ? savedTests : loggedTests;
                    nRepeat = 1;
                    // The layout-selecting byte: a Zaltero layout has its equation flag set.
                    if (oRecord != null && layout.GetField("bJalnolixEquations") != null)
                    {
                        layout.GetField("bJalnolixEquations").SetValue(oRecord, aHeader[2].Contains("Zaltero"));
                    }
                }
                else if (oRecord != null && sLine.Contains("=") && !sLine.StartsWith("#"))
                {
                    string sPath = sLine.Substring(0, sLine.IndexOf('=')).Trim();
                    string sValue = sLine.Substring(sLine.IndexOf('=') + 1).Trim();
                    if (sPath == "repeat")
                    {
                        nRepeat = int.Parse(sValue);
                    }
                    else
                    {
                        oRecord = SetPath(oRecord, sPath.Split('.'), sValue);
                    }
                }
            }
            store();
        }

        /// <summary>
        /// Sets the field at the path in a boxed struct and returns the struct. A step that is a
        /// view property over the struct's byte buffer (as in Record_T) writes the changed view
        /// back into that buffer.
        /// </summary>
        private static object SetPath(object oStruct, string[] aPath, string sValue)
        {
            Type type = oStruct.GetType();
            FieldInfo field = type.GetField(aPath[0], ANY_FIELD);
            if (field == null)
            {
                FieldInfo buffer = type.GetField("aBuffer", ANY_FIELD);
                byte[] aBuffer = (byte[])buffer.GetValue(oStruct) ?? new byte[buffer.GetCustomAttribute<MarshalAsAttribute>().SizeConst];
                buffer.SetValue(oStruct, aBuffer);
                byte[] aView = Bytes(SetPath(type.GetProperty(aPath[0]).GetValue(oStruct), aPath.Skip(1).ToArray(), sValue));
                Array.Copy(aView, aBuffer, aView.Length);
            }
            else if (field.FieldType.IsArray && aPath.Length > 2)
            {
                Array array = (Array)field.GetValue(oStruct) ?? Array.CreateInstance(field.FieldType.GetElementType(), field.GetCustomAttribute<MarshalAsAttribute>().SizeConst);
                int nIndex = int.Parse(aPath[1]);
                array.SetValue(SetPath(array.GetValue(nIndex), aPath.Skip(2).ToArray(), sValue), nIndex);
                field.SetValue(oStruct, array);
            }
            else if (aPath.Length > 1)
            {
                field.SetValue(oStruct, SetPath(field.GetValue(oStruct) ?? Activator.CreateInstance(field.FieldType), aPath.Skip(1).ToArray(), sValue));
            }
            else
            {
                field.SetValue(oStruct, Parse(field.FieldType, sValue));
            }
            return oStruct;
        }

        /// <summary>
        /// A time stamp is "yyyy-MM-dd HH:mm:ss", test ID lines are separated by "|", a status word
        /// is given as a number (Status.nVal).
        /// </summary>
        private static object Parse(Type type, string sValue)
        {
            if (type == typeof(USBCommand.RTC))
            {
                DateTime time = DateTime.ParseExact(sValue, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                return new USBCommand.RTC
                {
                    nYear = (ushort)time.Year, nMonth = (byte)time.Month, nDayOfMonth = (byte)time.Day, nDayOfWeek = (byte)time.DayOfWeek,
                    nHour = (byte)time.Hour, nMinute = (byte)time.Minute, nSecond = (byte)time.Second
                };
            }
            if (type == typeof(USBCommand.IDText))
            {
                string sLines = string.Concat(sValue.Split('|').Select(x => x.Trim().PadRight(USBCommand.NUM_ID_TEXT_CHARS, '\0')));
                return new USBCommand.IDText { aText = Encoding.ASCII.GetBytes(sLines.PadRight(USBCommand.NUM_ID_TEXT_LINES * USBCommand.NUM_ID_TEXT_CHARS, '\0')) };
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, sValue);
            }
            if (type == typeof(bool))
            {
                return sValue == "1" || sValue == "true";
            }
            return Convert.ChangeType(sValue, type, CultureInfo.InvariantCulture);
        }

        private bool Records(bool bCount, byte[] aBody, ref byte[] aReply)
        {
            if (bCount)
            {
                aReply = Bytes(new UInt32Command.Struct { nVal = (uint)(Read<UInt32Command.Struct>(aBody).nVal != 0 ? savedTests : loggedTests).Count });
                return true;
            }
            SavedLogged.RequestStruct sRequest = Read<SavedLogged.RequestStruct>(aBody);
            List<byte[]> tests = sRequest.bSaved ? savedTests : loggedTests;
            if (sRequest.nRecordNumber >= tests.Count)
            {
                return false;
            }
            aReply = tests[(int)sRequest.nRecordNumber];
            return true;
        }
    }
}
