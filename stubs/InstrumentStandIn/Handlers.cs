// Stand-in for the flue-gas analyser (not the real device): how it answers each command. A Get
// returns what the last Set stored; a value out of range is refused with the Parameter code.
using System;
using System.Collections.Generic;
using System.Linq;
using NameThisTool;
using CommandType = NameThisTool.USBMessage.CommandType;

namespace InstrumentStandIn
{
    public partial class StandIn
    {
        private static readonly Dictionary<CommandType, SettingCount.Enum> byteSettings = new Dictionary<CommandType, SettingCount.Enum>
        {
            { CommandType.TemperatureUnits, SettingCount.Enum.TempUnits },
            { CommandType.PressureUnits, SettingCount.Enum.PressureUnits },
            { CommandType.PollutionUnits, SettingCount.Enum.PollUnits },
            { CommandType.Fuel, SettingCount.Enum.Fuel },
            { CommandType.Zoom, SettingCount.Enum.Zoom },
            { CommandType.Language, SettingCount.Enum.Language },
            { CommandType.CalRemPeriod, SettingCount.Enum.CalRemPeriod },
            { CommandType.InactivityTimeout, SettingCount.Enum.InactivityPeriod },
            { CommandType.PostPurgePeriod, SettingCount.Enum.PostPurgePeriod },
        };

        private static readonly DateTime referenceTime = new DateTime(1970, 1, 1);

        /// <summary>
        /// False when a value is out of range.
        /// </summary>
        private bool Handle(CommandType eType, bool bSet, byte[] aBody, ref byte[] aReply)
        {
            if (byteSettings.ContainsKey(eType))
            {
                return ByteSetting(byteSettings[eType], bSet, aBody, ref aReply);
            }
            if (state.flags.ContainsKey(eType))
            {
                if (bSet)
                {
                    state.flags[eType] = Read<BoolCommand.Struct>(aBody).bFlag;
                }
                aReply = Bytes(new BoolCommand.Struct { bFlag = state.flags[eType] });
                return true;
            }
            switch (eType)
            {
                case CommandType.InstrumentTypeStatus:
                    byte[] aCommands = state.SupportedCommands.Select(x => (byte)x).ToArray();
                    aReply = Bytes(new InstrumentTypeStatus.Struct
                    {
                        eInstrumentModelClass = state.eModel,
                        eOperatingMode = state.eMode,
                        nMaxRcvdMsgSize = state.nMessageSize,
                        nMaxXmtdMsgSize = state.nMessageSize,
                        sVersion = state.sVersion,
                        nCmdListSize = (byte)aCommands.Length,
                    }, aCommands);
                    return true;
                case CommandType.SerialNumber:
                    aReply = Text(state.sSerial);
                    return true;
                case CommandType.EquationType:
                    aReply = new[] { state.nEquation };
                    return true;
                case CommandType.CalPassword:
                    if (bSet)
                    {
                        state.sPassword = Text(aBody);
                    }
                    aReply = Text(state.sPassword);
                    return true;
                case CommandType.FproRTC:
                    long nNow = (long)(DateTime.Now - referenceTime).TotalSeconds;
                    if (bSet)
                    {
                        state.nClockOffsetSeconds = Read<UInt32Command.Struct>(aBody).nVal - nNow;
                    }
                    aReply = Bytes(new UInt32Command.Struct { nVal = (uint)(nNow + state.nClockOffsetSeconds) });
                    return true;
                case CommandType.TimeMeter:
                    return MeterReply(aBody, ref aReply);
                case CommandType.Username:
                    return UserLine(bSet, aBody, ref aReply);
                case CommandType.TestID:
                    return TestIDLine(bSet, aBody, ref aReply);
                case CommandType.O2Ref:
                    return O2ReferenceReply(bSet, aBody, ref aReply);
                case CommandType.RunHoldFormat:
                    return RunHoldSlot(bSet, aBody, ref aReply);
                case CommandType.SettingCount:
                    return CountReply(aBody, ref aReply);
                case CommandType.SettingList:
                    return ListReply(aBody, ref aReply);
                case CommandType.FuelName:
                    FuelName.Struct sFuel = Read<FuelName.Struct>(aBody);
                    List<string> fuels = state.settingLists[SettingCount.Enum.Fuel];
                    if (sFuel.nFuelIndex >= fuels.Count)
                    {
                        return false;
                    }
                    sFuel.sName = fuels[sFuel.nFuelIndex];
                    aReply = Bytes(sFuel);
                    return true;
            }
            return HandleStored(eType, bSet, aBody, ref aReply);
        }

        private bool ByteSetting(SettingCount.Enum eSetting, bool bSet, byte[] aBody, ref byte[] aReply)
        {
            if (bSet)
            {
                byte nValue = Read<ByteCommand.Struct>(aBody).nVal;
                List<string> choices = state.settingLists[eSetting];
                if (nValue >= choices.Count || choices[nValue].Length == 0)
                {
                    return false;
                }
                state.settingValues[eSetting] = nValue;
            }
            aReply = new[] { state.settingValues[eSetting] };
            return true;
        }

        /// <summary>
        /// The on-time and sample pump meters count up while the stand-in runs; the purge pump's
        /// stays where it started.
        /// </summary>
        private bool MeterReply(byte[] aBody, ref byte[] aReply)
        {
            TimeMeter.Struct sMeter = Read<TimeMeter.Struct>(aBody);
            uint nIndex = (uint)sMeter.nTimeMeterIndex;
            if (nIndex >= state.aTimeMeters.Length)
            {
                return false;
            }
            uint nRunning = (uint)((DateTime.Now - state.startTime).TotalHours * 10);
            sMeter.nTimeInTenthsOfHour = state.aTimeMeters[nIndex] + (sMeter.nTimeMeterIndex == NameThisTool.TimeMeter.TimeMeterIndex.PurgePump ? 0 : nRunning);
            aReply = Bytes(sMeter);
            return true;
        }

        /// <summary>
        /// User lines are stored as sent (padded to 20) and returned padded to 20.
        /// </summary>
        private bool UserLine(bool bSet, byte[] aBody, ref byte[] aReply)
        {
            Username.Struct sLine = Read<Username.Struct>(aBody);
            if (sLine.nLine >= state.aUserLines.Length)
            {
                return false;
            }
            if (bSet)
            {
                state.aUserLines[sLine.nLine] = sLine.sUsername;
            }
            aReply = Text(state.aUserLines[sLine.nLine].PadRight(USBCommand.NUM_ID_TEXT_CHARS));
            return true;
        }

        /// <summary>
        /// ID and line 0xFF ask for the limits: the number of IDs, of lines, and a sample line as
        /// long as a line may be.
        /// </summary>
        private bool TestIDLine(bool bSet, byte[] aBody, ref byte[] aReply)
        {
            TestID.Struct sLine = Read<TestID.Struct>(aBody);
            if (!bSet && sLine.nIDNum == 0xFF && sLine.nLine == 0xFF)
            {
                sLine.nIDNum = (byte)state.aTestIDs.Length;
                sLine.nLine = USBCommand.NUM_ID_TEXT_LINES;
                sLine.sLineText = new string('W', state.nTestIDLineLength);
            }
            else
            {
                if (sLine.nIDNum >= state.aTestIDs.Length || sLine.nLine >= USBCommand.NUM_ID_TEXT_LINES)
                {
                    return false;
                }
                if (bSet)
                {
                    if (sLine.sLineText.TrimEnd().Length > state.nTestIDLineLength)
                    {
                        return false;
                    }
                    state.aTestIDs[sLine.nIDNum][sLine.nLine] = sLine.sLineText.TrimEnd();
                }
                sLine.sLineText = state.aTestIDs[sLine.nIDNum][sLine.nLine];
            }
            aReply = Bytes(sLine);
            return true;
        }

        /// <summary>
        /// A pollutant the model does not measure ("-" in its state) is refused, and so is a
        /// reference of 21 % O2 or more.
        /// </summary>
        private bool O2ReferenceReply(bool bSet, byte[] aBody, ref byte[] aReply)
        {
            O2Reference.Struct sRef = Read<O2Reference.Struct>(aBody);
            int nIndex = (int)sRef.ePollutant;
            if (nIndex >= state.aO2References.Length || state.aO2References[nIndex] == "-" || (bSet && sRef.nValue >= 21))
            {
                return false;
            }
            if (bSet)
            {
                state.aO2References[nIndex] = sRef.nValue.ToString();
            }
            sRef.nValue = byte.Parse(state.aO2References[nIndex]);
            aReply = Bytes(sRef);
            return true;
        }

        private bool RunHoldSlot(bool bSet, byte[] aBody, ref byte[] aReply)
        {
            RunHoldFormat.Struct sSlot = Read<RunHoldFormat.Struct>(aBody);
            if (sSlot.nSlot >= state.runHoldSlots.Count || (bSet && sSlot.nValue >= state.settingLists[SettingCount.Enum.RunHoldFormat].Count))
            {
                return false;
            }
            if (bSet)
            {
                state.runHoldSlots[sSlot.nSlot] = sSlot.nValue;
            }
            sSlot.nValue = state.runHoldSlots[sSlot.nSlot];
            aReply = Bytes(sSlot);
            return true;
        }

        /// <summary>
        /// The number of a setting's choices; for Fuel only the named fuels count, for
        /// RunHoldSlots it is the number of slots.
        /// </summary>
        private bool CountReply(byte[] aBody, ref byte[] aReply)
        {
            SettingCount.Struct sCount = Read<SettingCount.Struct>(aBody);
            if (sCount.eSetting == NameThisTool.SettingCount.Enum.RunHoldSlots)
            {
                sCount.nCount = (uint)state.runHoldSlots.Count;
            }
            else if (state.settingLists.ContainsKey(sCount.eSetting))
            {
                sCount.nCount = (uint)state.settingLists[sCount.eSetting].Count(x => x.Length > 0);
            }
            else
            {
                return false;
            }
            aReply = Bytes(sCount);
            return true;
        }

        private bool ListReply(byte[] aBody, ref byte[] aReply)
        {
            SettingList.Struct sList = Read<SettingList.Struct>(aBody);
            SettingCount.Enum eSetting = (SettingCount.Enum)sList.nSetting;
            if (!state.settingLists.ContainsKey(eSetting))
            {
                return false;
            }
            aReply = Bytes(sList, state.settingLists[eSetting].SelectMany(x => Text(x)).ToArray());
            return true;
        }
    }
}
