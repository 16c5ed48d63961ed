/*
 * Extends the power map with loading, saving and correcting PowermapData. It adds single nodes or
 * clears all of them, with an optional save to file, and exposes the file name.
 */
namespace Laser
{
    using System;
    using System.Runtime.InteropServices;
    
    public interface IPowermapBuilder : IPowermap
    {
        PowermapData PMData { get; set; }

        [return: MarshalAs(UnmanagedType.U1)]
        bool LoadPMData();
        
        void SavePMData();

        void CorrectPMData();

        Int32 AddNode(PowermapNode node, [MarshalAs(UnmanagedType.U1)] bool bSaveToFile);

        void ClearNodes([MarshalAs(UnmanagedType.U1)] bool bSaveToFile);

        string PowermapFileName { get; }
    }
}
