/*
 * Reads one device time meter: Get puts the chosen meter index into the shared struct data, calls
 * the inherited two-argument Get, and hands back the reply's tenths-of-hours count with that
 * call's success flag.
 */
using System;
using System.Runtime.InteropServices;

namespace NameThisTool
{
    public class TimeMeter : StructCommand<TimeMeter.Struct>
    {
        public enum TimeMeterIndex : UInt32
        {
            On,
            SamplePump,
            PurgePump
        };
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Struct
        {
            public TimeMeterIndex nTimeMeterIndex;
            public UInt32 nTimeInTenthsOfHour;
        };
        public TimeMeter()
            : base(USBMessage.CommandType.TimeMeter)
        {
        }

        public bool Get(USBInterface cInterface, TimeMeterIndex eIndex, ref UInt32 nTenthsOfHours)
        {
            bool bRet = false;
            Struct timeMeter;

            timeMeter.nTimeMeterIndex = eIndex;
            timeMeter.nTimeInTenthsOfHour = 0;
            // The index has to be in oStructData before the inherited Get runs.
            oStructData = timeMeter;

            bRet = this.Get(cInterface, out timeMeter);

            // Copied even when the call returns false.
            nTenthsOfHours = timeMeter.nTimeInTenthsOfHour;

            return bRet;
        }
    }
}
