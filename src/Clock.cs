using System;

namespace NameThisTool
{
    public class Clock : UInt32Command
    {
        // 100 nanoseconds: The amount of timer resolution available to the system clock is 
        // indicated by the tickPerSecond parameter. The Windows XP resolution is 10 million 
        // ticks per second, equivalent to a single system clock tick being 100 nanoseconds 
        // in duration.  The definition of one second in milliseconds is still used, however,
        // so the tickPerSeconds parameter must still have this value (10 million).
        private const long nTicksPerSecond = 10 * 1000 * 1000;

        // DateTime.Ticks used by the .NET Framework are 100 nanosecond units that 
        // represent dates and times beginning at 12 AM, 1/1/0001. You can instantiate 
        // a DateTime value through several different overloads of the DateTime structure 
        // constructor. You can also obtain a DateTime value by querying the Now, Today
        // or UtcNow properties or by performing date and time operations.
        static DateTime referenceTime;

        public Clock() : base(USBMessage.CommandType.FproRTC)
        {
            // we are using the C time_t reference: 12 AM, 1/1/1970, so lets define it here:
            referenceTime = new DateTime(1970, 1, 1);
        }

        public bool Get(USBInterface cInterface, out DateTime time)
        {
            uint nSeconds;
            bool bRet = false;
            long nNumberTicks;

            bRet = base.Get(cInterface, out nSeconds);
            // uint times long is computed as long, so the largest seconds value cannot overflow;
            // 86,400 s gives 864,000,000,000 ticks, that is 2 January 1970.
            nNumberTicks = nSeconds * nTicksPerSecond;
            // The time is built even when bRet is false.
            time = new DateTime(referenceTime.Ticks + nNumberTicks);

            return bRet;
        }

        public bool Set(USBInterface cInterface, DateTime newDateTime)
        {
            // Integer division drops any fraction of a second.
            long nNumberTicks = newDateTime.Ticks - referenceTime.Ticks;
            return base.Set(cInterface, (UInt32)(nNumberTicks / nTicksPerSecond));
        }
    }
}
