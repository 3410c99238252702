/*
 * Requests a count through a UInt32 command, with bSaved sent as the request value.
 */
using System;

namespace NameThisTool
{
    public class SavedLoggedCount : UInt32Command
    {
        public SavedLoggedCount() : base(USBMessage.CommandType.SavedLoggedCount) { }

        public bool Get(USBInterface cInterface, InstrumentTypeStatus.ModelClass eClass, bool bSaved, out uint nCount)
        {
            UInt32Command.Struct sData = new UInt32Command.Struct();

            // true becomes 1 and false becomes 0 in nVal.
            sData.nVal = Convert.ToUInt32(bSaved);
            oStructData = sData;

            return Get(cInterface, out nCount);
        }

    }
}
