using System;

namespace NameThisTool
{
    /// <summary>
    /// Update Progress Delegate Method (for any and all USBLib operations)
    /// USBLib operations will call this method with a value between 0% and 100% to report progress.
    /// </summary>
    /// <param name="nProgress"></param>
    public delegate void UpdateProgressDelegate(int nProgress);
}
