namespace GALDELIO.CPro2DBase.UI
{
  using GALDELIO.Core;
  using GALDELIO.Core.Utility;
  using System;
  using GALDELIO.Core.UI.Common.CoreResources.Controls;
  using GALDELIO.Core.UI.Common;
  using System.Globalization;
  using System.Linq;
  using System.Windows.Forms;
  using GALDELIO.CPro2DBase.OCC.Algo;

  /// <summary>
  /// Form for the material parameters
  /// </summary>
  public partial class FormMaterialParameters : OperationView
  {
    #region Properties

    /// <summary>
    /// Gets or sets the upper corner of the material. Setting it updates the displayed corners.
    /// </summary>
    public Point3D MaterialUpperCorner
    {
      get
      {
        return this.myUpperCorner;
      }

      set
      {
        // The field is set before the labels are redrawn, because the redraw reads it.
        this.myUpperCorner = value;
        this.printCorners();
      }
    }

    #endregion

    #region Methods

    #region Non Public Methods

    /// <summary>
    ///  print the corners
    /// </summary>
    private void printCorners()
    {
      string lengthUnitInCurSect = string.Empty;
      double lowerLeftX;
      double lowerLeftY;
      double lowerLeftZ;
      double upperRightX;
      double upperRightY;

      UnitSystemInfo uis = UnitSystem.UserUnits;
      // The unit name is added to both labels so every number in the dialog reads in the current
      // unit system.
      lengthUnitInCurSect = UnitSystem.GetUnitNotation(uis.LengthUnit);
      this.labelPosition.SetTextThreadSave(
          GlobalStrings.PROPERTY_PROJECT_PAN_POSITION + " (" + lengthUnitInCurSect + "):");
      this.labelSurfaceLevel.SetTextThreadSave(GlobalStrings.PROPERTY_MACHINE_SURFACE_LEVEL + " (" + lengthUnitInCurSect + "):");

      // update coordinates
      if (myLowerCorner != null)
      {
        // Corners are stored as SI values and converted into the current length unit only for
        // display.
        lowerLeftX = myLowerCorner.X.ConvertFromSIValue(MeasureType.Length);
        lowerLeftY = myLowerCorner.Y.ConvertFromSIValue(MeasureType.Length);
        this.myCorners.SetTextThreadSave(
            lowerLeftX.ToString(CultureInfo.CurrentCulture) + " / " + lowerLeftY.ToString(CultureInfo.CurrentCulture));
      }
      else
      {
        this.myCorners.SetTextThreadSave(GlobalStrings.PROPERTY_VALUE_UNDEFINED);
      }

      if (myUpperCorner != null)
      {
        upperRightX = myUpperCorner.X.ConvertFromSIValue(MeasureType.Length);
        upperRightY = myUpperCorner.Y.ConvertFromSIValue(MeasureType.Length);
        // The two corners share one label: this appends " - " and the upper corner to the
        // lower-corner text (or the undefined text), giving "x1 / y1 - x2 / y2".
        this.myCorners.SetTextThreadSave(this.myCorners.Text + " - ");
        this.myCorners.SetTextThreadSave(
            this.myCorners.Text + upperRightX.ToString(CultureInfo.CurrentCulture) + " / " + upperRightY.ToString(CultureInfo.CurrentCulture));
      }
      else
      {
        this.myCorners.SetTextThreadSave(this.myCorners.Text + " - ");
        this.myCorners.SetTextThreadSave(this.myCorners.Text + GlobalStrings.PROPERTY_VALUE_UNDEFINED);
      }

      if (this.myCornerSetter.EditMode && myLowerCorner != null)
      {
        // The surface level stays undefined unless the corner setter is in edit mode and a lower
        // corner exists.
        lowerLeftZ = myLowerCorner.Z;
        if (myUpperCorner != null)
        {
          // With both corners known, the surface level is the higher of the two Z values.
          lowerLeftZ = Math.Max(myLowerCorner.Z, myUpperCorner.Z);
        }

        // Like X and Y above, Z is converted from the SI value into the current unit for display.
        mySurfaceLevelLbl.SetTextThreadSave(String.Format(CultureInfo.CurrentCulture, "{0}", lowerLeftZ.ConvertFromSIValue(MeasureType.Length)));
      }
      else
      {
        this.mySurfaceLevelLbl.SetTextThreadSave(GlobalStrings.PROPERTY_VALUE_UNDEFINED);
      }
    }

    /// <summary>
    ///  corner setter Lower Left Position changed
    /// </summary>
    /// <param name="theSender"> the sender </param>
    /// <param name="theArgs"> the argurments</param>
    private void CornerSetter_LowerLeftChanged(object theSender, Point4DEventArgs theArgs)
    {
      // Corner changes are passed on only when something has subscribed; otherwise they are
      // dropped.
      if (LowerLeftChanged != null)
      {
        LowerLeftChanged(theSender, theArgs);
      }
    }

    /// <summary>
    ///  corner Setter Upper Right Position changed
    /// </summary>
    /// <param name="theSender"> the sender </param>
    /// <param name="theArgs"> the argurments</param>
    private void CornerSetter_UpperRightChanged(object theSender, Point4DEventArgs theArgs)
    {
      if (UpperRightChanged != null)
      {
        UpperRightChanged(theSender, theArgs);
      }
    }

    /// <summary>
    ///  corner Setter position changed
    /// </summary>
    /// <param name="theSender"> the sender </param>
    /// <param name="theArgs"> the argurments</param>
    private void CornerSetter_PositionChanged(object theSender, Point4DEventArgs theArgs)
    {
      if (PositionChanged != null)
      {
        PositionChanged(theSender, theArgs);
      }
    }

    /// <summary>
    ///  On size changed
    /// </summary>
    /// <param name="theSender"> the sender </param>
    /// <param name="theArgs"> the argrurments</param>
    private void onSizeChanged(object theSender, EventArgs theArgs)
    {
      // Set while the size inputs are filled in from code, so that filling them does not send a
      // corner change back to the host.
      if (myBlockSizeChangedEvent)
      {
        return;
      }

      // Without a lower corner no upper corner can be derived, so a size change is then dropped.
      if (myLowerCorner != null)
      {
        // The new upper corner is the lower corner plus the entered size, e.g. lower X 10 and size
        // X 50 give upper X 60; Z is taken from the lower corner.
        Point4DEventArgs args = new Point4DEventArgs(
            myLowerCorner.X + (double)mySizeX.Value, myLowerCorner.Y + (double)mySizeY.Value, myLowerCorner.Z, 0);
        // This goes through the same path as a direct upper-right change from the corner setter.
        CornerSetter_UpperRightChanged(theSender, args);
      }
    }

    /// <summary>
    ///  on PCB application checked changed
    /// </summary>
    /// <param name="sender"> the sender </param>
    /// <param name="e">the e</param>
    private void onApplicationPCBCheckedChanged(object sender, EventArgs e)
    {
      labelSurfaceThickness.Visible = IsPCB;
      mySurfaceThicknessSpn.Visible = IsPCB;
      labelSurfaceLevel.Visible = !IsPCB;
      mySurfaceLevelLbl.Visible = !IsPCB;

      // The handler is detached while visibility changes and attached again afterwards, so
      // toggling visibility does not forward a position change to the host, and the handler stays
      // attached exactly once.
      myCornerSetter.PositionChanged -= this.CornerSetter_PositionChanged;
      myCornerSetter.Visible = !IsPCB;
      myCornerSetter.PositionChanged += this.CornerSetter_PositionChanged;

      // The underlay plate input is shown only for board jobs without a mounted vacuum table.
      myUnderlayPlateSpn.Visible = IsPCB && !myVacuumTableMounted;
      labelUnderlayPlateThickness.Visible = IsPCB && !myVacuumTableMounted;

      // Board jobs put both corners at Z = 0, then redraw the labels so the surface level shows
      // the new value.
      if (IsPCB && myLowerCorner != null && myUpperCorner != null)
      {
        myLowerCorner.Z = 0;
        myUpperCorner.Z = 0;
        printCorners();
      }

      if (IsPCB)
      {
        this.labelMachineAction.SetTextThreadSave(GlobalStrings.DEVICE_SUBSTRATE_PARAMETERS + ":");
      }
      else
      {
        this.labelMachineAction.SetTextThreadSave(GlobalStrings.DEVICE_SUBSTRATE_PARAMETERS + ": " + GlobalStrings.COMMON_OPTIONAL);
      }

      // This text is appended in both branches, after the optional marker for non-board jobs.
      this.labelMachineAction.SetTextThreadSave(this.labelMachineAction.Text + GlobalStrings.DEVICE_SUBSTRATE_SURFACE_DETECTION_ON);

      // The host is told last, after every input has been switched for the new job type.
      if (ApplicationModeChanged != null)
      {
        ApplicationModeChanged(this, new EventArgs());
      }
    }
    #endregion

    /// <summary>
    /// occurs if the selected material changed
    /// </summary>
    /// <param name="theSender"> the sender</param>
    /// <param name="theArgs"> the argrurments</param>
    private void onSelectedMaterialChanged(object theSender, EventArgs theArgs)
    {
      this.ActionsForMaterialChange();
    }

    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }
  }
}
