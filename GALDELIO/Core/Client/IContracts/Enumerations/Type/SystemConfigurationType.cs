/*
 * System configurations, where implicit, explicit and alias values mix. The model numbers in the
 * names are not the values.
 */
#region Namespace Directives

using System;

#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.Type
{
    #region Enumerations: SystemConfigurationType
    
    public enum SystemConfigurationType
    {
        /// <summary>
        /// The implicit numbering gives Fusion_3D_1000 the value 0 and Fusion_3D_Custom 13, so
        /// inserting a member here shifts every later Fusion value.
        /// </summary>
        Fusion_3D_1000,
        Fusion_3D_1100,
        Fusion_3D_1200,
        Fusion_3D_1500,
        Fusion_3D_1600,
        Fusion_3D_6000,
        Fusion_3D_6300,
        Fusion_3D_6500,
        Fusion_3D_6600,
        Fusion_3D_Simulator,
        Fusion_3D_TestStand,
        Fusion_3D_CalibrationStand,
        Fusion_3D_Aton,
        Fusion_3D_Custom,

        Pritalio = 100,

        ProtoLaser = 200,
        /// <summary>
        /// Without an explicit value, ProtoLaser_LDS is 201, one after ProtoLaser.
        /// </summary>
        ProtoLaser_LDS,

        Unknown = 1000,
        NotConfigured = 1001,
        ProtoLaser_H = 1002,
        ProtoLaser_H_SF4 = 1003,
        ProtoLaser_LD = 1004,
        ProtoLaser_R = 1005,
        ProtoLaser_S = 1006,
        ProtoLaser_ST = 1007,
        ProtoLaser_SV = 1008,
        ProtoLaser_TD2 = 1009,
        ProtoLaser_U = 1010,
        ProtoMill_S = 1011,
        Standard = 1012,
        /// <summary>
        /// The alias equals Pritalio, 100, and does not take 1013.
        /// </summary>
        SystemConfigPritalio = Pritalio,
    }
    
    #endregion
}
