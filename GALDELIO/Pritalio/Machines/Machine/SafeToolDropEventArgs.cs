using System;

namespace GALDELIO.Pritalio.Machines.Machine
{
    /// <summary>
    /// Asks for a tool to be dropped safely; Message holds the holder number when the location is given.
    /// </summary>
    public class SafeToolDropEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
