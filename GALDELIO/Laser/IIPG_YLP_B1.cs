/*
 * Gets and sets a laser operating mode for a given mode type, expressed as both a
 * LaserOperatingMode and an Int32 mode ID; setting also takes a verify mode.
 */
namespace Laser
{
    using System;


    public interface IIPG_YLP_B1
    {
        Int32 GetOperatingMode(GALDELIO.Core.Client.IContracts.LaserModeType theType, out GALDELIO.Core.Client.IContracts.LaserOperatingMode theMode, out Int32 theModeID);
        
        Int32 SetOperatingMode(GALDELIO.Core.Client.IContracts.LaserModeType theType, GALDELIO.Core.Client.IContracts.LaserOperatingMode theMode, Int32 theModeID, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);
    }
}
