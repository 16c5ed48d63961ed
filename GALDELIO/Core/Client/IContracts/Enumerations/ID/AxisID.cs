#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations.ID
{
    #region Enumerations: AxisID
    
    /// <summary>
    /// The values are consecutive. Axis_None (0) is the default, and Axis_All (25) follows the last
    /// real axis. Inserting an axis shifts Axis_All.
    /// </summary>
    public enum AxisID
    {
        Axis_None = 0,

        Axis_X = 1,

        Axis_Y = 2,

        Axis_Z = 3,

        Axis_Z1 = 4,

        Axis_Z2 = 5,

        Axis_Z3 = 6,

        /// <summary>
        /// Linear axes take 7–11, rotary axes 12–16, and shuttle linear and rotary axes 17–24.
        /// </summary>
        Axis_Linear_1 = 7,

        Axis_Linear_2 = 8,

        Axis_Linear_3 = 9,

        Axis_Linear_4 = 10,

        Axis_Linear_5 = 11,

        Axis_Rotate_1 = 12,

        Axis_Rotate_2 = 13,

        Axis_Rotate_3 = 14,

        Axis_Rotate_4 = 15,

        Axis_Rotate_5 = 16,

        Axis_Linear_Shuttle1 = 17,

        Axis_Linear_Shuttle2 = 18,

        Axis_Linear_Shuttle3 = 19,

        Axis_Linear_Shuttle4 = 20,

        Axis_Rotate_Shuttle1 = 21,

        Axis_Rotate_Shuttle2 = 22,

        Axis_Rotate_Shuttle3 = 23,

        Axis_Rotate_Shuttle4 = 24,

        Axis_All = 25,
        NoAxis = Axis_None,
        X = Axis_X, Y = Axis_Y, Z = Axis_Z, Z1 = Axis_Z1, Z2 = Axis_Z2, Z3 = Axis_Z3,
        AXIS_Z = Axis_Z,
        XAxis = Axis_X, YAxis = Axis_Y, ZAxis = Axis_Z,
        AxisX = Axis_X, AxisY = Axis_Y, AxisZ = Axis_Z, AxisZ2 = Axis_Z2,
        AS = 26,
        // The machines' names of their third, fourth and fifth axis (Z, then the second Z axis as U or V)
        // and of the X and Y axes take those axes' values, so a test of the camera's or the second Z
        // axis's code finds it.
        AXIS_LINEAR_U = Axis_Z1,
        AXIS_LINEAR_V = Axis_Z2,
        AXIS_LINEAR_Z = Axis_Z,
        Axis3 = 30,
        FIFTH_AXIS = Axis_Z2,
        FOURTH_AXIS = Axis_Z1,
        Invalid = 33,
        ToolRetract = 34,
        UpperAxis = 35,
        VIRTUAL_PEN_AXIS = 36,
        X1 = Axis_X,
        Y1 = Axis_Y,
        ZAxisID = Axis_Z,
        Z_Cam = 40,
        Z_SPINDLE = 41,
        eXY = 42,
    }
    
    #endregion
}
