/*
 * Provides a 2D viewport that looks along +Z unless a custom view direction and up vector are
 * stored. SetCustomProjection stores the six values (direction in 0–2, up in 3–5) and applies
 * them. OnHandleCreated reapplies them, or the +Z default, and then fits all. ResetView reapplies
 * them through the native view. Rotation actions are dropped.
 */
using System;

namespace GALDELIO.Core.UI.View3D
{
  public sealed class ViewPort2D : ViewPort
  {
    public ViewPort2D()
    {
      Boolean aNoOCCExceptionCatched = false;
      try
      {
        myCustomProjection = false;
        myProjection = new double[6];	

        aNoOCCExceptionCatched = true;
      }
      finally
      {
        if (!aNoOCCExceptionCatched)
          Dispose(true);
      }
    }

    public override unsafe void ResetView()
    {
      IntPtr aView = (IntPtr)GetView();
      // Acts only when the window handle exists and the native view handle is not null, which
      // IsNull reports by returning 0.
      if (IsHandleCreated && occ.IsNull(aView) == 0)
      {
        // With immediate update off, setting the projection and then the up direction does not
        // redraw between the two calls.
        occ.SetImmediateUpdate(occ.GetView(aView), 0);
        if (myCustomProjection)
        {
          occ.SetProjection(occ.GetView(aView), myProjection[0], myProjection[1], myProjection[2]);
          occ.SetUp(occ.GetView(aView), myProjection[3], myProjection[4], myProjection[5]);
        }
        else occ.SetProjection(occ.GetView(aView), V3d_TypeOfOrientation.V3d_Zpos);
        // Immediate update is switched back on afterwards, which also redraws the view.
        occ.SetImmediateUpdate(occ.GetView(aView), 1);
      }
    }

    public Boolean IsCustomProjection()
    {
      return myCustomProjection;
    }

    public void SetCustomProjection(double theViewDir_X, double theViewDir_Y, double theViewDir_Z, double theNewY_X, double theNewY_Y, double theNewY_Z)
    {
      // Once set, no method here clears the flag, so later resets and handle creation keep using
      // these values.
      myCustomProjection = true;
      myProjection[0] = theViewDir_X;
      myProjection[1] = theViewDir_Y;
      myProjection[2] = theViewDir_Z;
      myProjection[3] = theNewY_X;
      myProjection[4] = theNewY_Y;
      myProjection[5] = theNewY_Z;

      SetProjection(myProjection[0], myProjection[1], myProjection[2], myProjection[3], myProjection[4], myProjection[5]);
	  }

    protected override void startActionImpl(enViewAction theAction)
    {
      if (theAction != enViewAction.Action_Rotate)
        base.startActionImpl(theAction);
    }

    protected override void OnHandleCreated(EventArgs theArgs)
    {
      base.OnHandleCreated(theArgs);

      if (IsHandleCreated)
      {
        if (myCustomProjection)
          SetProjection(myProjection[0], myProjection[1], myProjection[2], myProjection[3], myProjection[4], myProjection[5]);
        else SetProjection(V3d_TypeOfOrientation.V3d_Zpos);

        FitAll();
      }
    }

    protected override double getDefaultFitAllCoeficient()
    {
      return 0.05;
    }

    private Boolean myCustomProjection;
    private double[] myProjection;
  }
}
