#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: ToolType
    
    /// <summary>
    /// Values are written in hex. Undefined is 0 and is the default.
    /// </summary>
    public enum ToolType
    {
        Undefined = 0,

        #region Pritalio

        /// <summary>
        /// Machine tools take 0x01–0x12 (1–18).
        /// </summary>
        Pritalio_Milling = 0x01,

        Pritalio_MillingThrough = 0x02,

        Pritalio_Drilling = 0x03,

        Pritalio_RefHoleDrilling = 0x04,

        Pritalio_UnderlayDrilling = 0x05,

        Vacuum = 0x06,

        Dispenser = 0x07,

        Camera = 0x08,

        Laser_UV = 0x09,

        Laser_IPG = 0x0A,

        Laser_ProtoLaser = 0x0B,
        
        Laser_Stencil = 0x0C,

        Pritalio_UniCutter = 0x0D,

        Pritalio_MicroCutter = 0x0E,

        Pritalio_EndMill_Standard = 0x0F,

        Pritalio_EndMill_RF = 0x10,

        Pritalio_EndMill_Long = 0x11,

        Pritalio_ContourRouter = 0x12,

        #endregion

        #region Laser system channel types...

        /// <summary>
        /// Channel blocks start at 0x32 = 50, 0x46 = 70 and 0x50 = 80, with consecutive values
        /// inside each block.
        /// </summary>
        Laser_ProtoLaser_Insulate = 0x32,

        Laser_ProtoLaser_Hatching = 0x33,

        Laser_ProtoLaser_Heating = 0x34,

        Laser_ProtoLaser_ShortHeating = 0x35,

        Laser_ProtoLaser_PreCutting = 0x36,

        Laser_ProtoLaser_Dividing = 0x37,

        Laser_ProtoLaser_Cutting = 0x38,

        Laser_StencilLaser_Cutting = 0x46,

        Laser_StencilLaser_StickIn = 0x47,

        Laser_StencilLaser_Engraving = 0x48,
        
        Laser_StencilLaser_Fiducial = 0x49,
        
        Laser_StencilLaser_Punching = 0x4A,

        Laser_Preciweld_Weld = 0x50,

        Laser_Preciweld_Overlap = 0x51,

        Laser_Preciweld_Segment = 0x52,

        Laser_Preciweld_Fiducial = 0x53,

        #endregion
        
        /// <summary>
        /// generic channel types for tool paths with the tools..
        /// </summary>
        Pritalio_Laser = 0x54,
        /// <summary>
        /// Follows 0x54 = 84, the last value used.
        /// </summary>
        ProtoWeld_Laser = 0x55
    }
    
    #endregion
}
