/*
 * Zoom steps: IN_x_1 to IN_x_4 are 0 to 3, and OUT_x_1 to OUT_x_4 are 4 to 7, the step number plus
 * 3.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    #region Enumerations: ZoomDirection
    
    public enum ZoomDirection
    {
        IN_x_1 = 0,

        IN_x_2 = 1,

        IN_x_3 = 2,

        IN_x_4 = 3,

        OUT_x_1 = 4,

        OUT_x_2 = 5,

        OUT_x_3 = 6,

        OUT_x_4 = 7,
    }
    
    #endregion
}
