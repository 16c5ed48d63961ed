using System;
using System.Runtime.InteropServices;
using static GALDELIO.CPro2DBase.OCC.Algo.UnsafeNativeMethods;

namespace GALDELIO.CPro2DBase.OCC.Algo;

/// <summary>
/// Owns the native transformation behind myData and frees it on dispose.
/// </summary>
public class ViewTransformation : IDisposable
{
    private unsafe MachData_Transformation* myData;

    /// <summary>
    /// Releases unused resources.
    /// </summary>
    /// <param name="theIsExplicitDestruction">if set to <c>true</c> this instance is being closed by the explicit call.</param>
    protected virtual void Dispose(bool theIsExplicitDestruction)
    {
        if (theIsExplicitDestruction)
        {
            // dispose managed objects
            dispose(true);
            GC.SuppressFinalize(this);
        }
        else
        {
            //unmanaged code
            dispose(false);
        }
    }

    /// <summary>
    /// Releases unused resources.
    /// </summary>
    public void Dispose()
    {
        //also call dispose for all managed objects
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Clears the transformation (identity transformation).
    /// </summary>
    public unsafe void Clear()
    {
        MachData_ViewTransformation_Clear(myData);
    }

    /// <summary>
    /// Adds the 2D translation.
    /// </summary>
    /// <param name="theDirX">The dirX.</param>
    /// <param name="theDirY">The dirY.</param>
    public unsafe void Add2DTranslation(double theDirX, double theDirY)
    {
        // The fourth argument is the Z component, fixed at 0 so the shift stays in the board
        // plane.
        MachData_ViewTransformation_Add2DTranslation(myData, theDirX, theDirY, 0.0);
    }

    /// <summary>
    /// Adds the 2D rotation.
    /// </summary>
    /// <param name="theXCoord">The x coordinate.</param>
    /// <param name="theYCoord">The y coordinate.</param>
    /// <param name="theAngle">The angle.</param>
    public unsafe void Add2DRotation(double theXCoord, double theYCoord, double theAngle)
    {
        // The axis passes through (x, y, 0) with direction (0, 0, 1), so this turns within the XY
        // plane about the given point.
        MachData_ViewTransformation_Add2DRotation(myData, theXCoord, theYCoord, 0.0, 0.0, 0.0, 1.0, theAngle);
    }

    /// <summary>
    /// Ownership stays here. The pointer is invalid once this instance is disposed.
    /// </summary>
    public unsafe MachData_Transformation* GetData() => myData;

    private unsafe void dispose([MarshalAs(UnmanagedType.U1)] bool theIsExplicitDestruction)
    {
        delete(myData);
        // Nulled after delete so that a later GetData returns null rather than freed memory.
        myData = (MachData_Transformation*)0;
    }

    #region alignment shown in the machine view
    /// <summary>
    /// Adds the turn and shift of an alignment, taken from where it moves the origin and the unit
    /// point on x (a scaling of the alignment is not shown).
    /// </summary>
    public void Add2DTransformation(GALDELIO.Core.CAAManager.CAATransformationBuilder theAlignment)
    {
        GALDELIO.Core.Utility.Point2D anOrigin = new GALDELIO.Core.Utility.Point2D(0, 0);
        GALDELIO.Core.Utility.Point2D aUnitX = new GALDELIO.Core.Utility.Point2D(1, 0);
        theAlignment.Transform(anOrigin);
        theAlignment.Transform(aUnitX);
        Add2DRotation(0, 0, Math.Atan2(aUnitX.Y - anOrigin.Y, aUnitX.X - anOrigin.X));
        Add2DTranslation(anOrigin.X, anOrigin.Y);
    }
    #endregion
}
