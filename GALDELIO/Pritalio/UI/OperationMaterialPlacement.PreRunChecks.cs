using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// This class performs the definition of material which is used by 
  /// two other operations which classes are called OperationMillingOutline
  /// and OperationRouting.
  /// </summary>
  public partial class OperationMaterialPlacement : OperationTransaction, IParameterizable
  {
    /// <summary> 
    /// Perform pre start operation. 
    /// </summary> 
    /// <returns>Boolean as result.</returns> 
    protected override bool OnPreRun()
    {
      base.OnPreRun();

      // Check if the pen is present 
      if (((PritalioController)MachineLogicController.Pritalio).Pen == null)
        return true;

      // Raise the pen to the transportation height to avoid 
      // mark damages or damages of the material surface 
      if (((FormMaterialPlacement)View).IsNotTeached)
        PenUpForMaterialDefinition();
      else
      {
        if (MachineLogicController.Pritalio.MachineType == PritalioTypes.S62)
        {
          // On an S62 an already taught board must fit the working area before the pen moves;
          // otherwise the step is not started.
          if (!IsCorrectMaterialPosition(getMaterialRectangle(((FormMaterialPlacement)View).MaterialUpperCorner,
                                                              ((FormMaterialPlacement)View).MaterialLowerCorner),
                                        MachineLogicController.WorkingArea))
          {
            return false;
          }
        }

        PenUpForOperationMaterialPlacement();
      }

      // Switch cross-hair in Video-Window on 
      ((UILogicController)UILogicController).MachineController.Camera.SetCrosshairState(true);

      // The 'manual material placement' shall be entered if the operation is started and 
      // therefore the application state shall switch to the positioning state to allow 
      // user changes. Locally all necessary view contents for positioning shall be 
      // activated
      clientController.EventsAndMessages.UserAction += new EventHandler(onUserAction);
      ((FormMaterialPlacement)View).BringToFront();

      // The last "session" will remember the view settings from the last usage of the 
      // operation.
      if (((FormMaterialPlacement)View).IsNotTeached)
      {
        RefObject<double> theAngle = new RefObject<double>(0);
        RefObject<Point2D> theLowerCornerMaterial = new RefObject<Point2D>(new Point2D(0, 0));
        RefObject<Point2D> theUpperCornerMaterial = new RefObject<Point2D>(new Point2D(0, 0));
        // Seeds the view with the determined corners only on the first run; later runs keep the
        // values from the last session.
        MachineLogicController.DetermineMaterial(theAngle, theLowerCornerMaterial, theUpperCornerMaterial, getMaterialDepth());
        ((FormMaterialPlacement)View).MaterialLowerCorner = theLowerCornerMaterial.Value;
        ((FormMaterialPlacement)View).MaterialUpperCorner = theUpperCornerMaterial.Value;
        ((FormMaterialPlacement)View).RefreshMaterialArea();

        //----- #### Hack for PMPCPRO-3274 ##### ----- 
        if ((MachineLogicController.Pritalio.MachineType == PritalioTypes.S100 ||
             MachineLogicController.Pritalio.MachineType == PritalioTypes.S103) &&
            ((FormMaterialPlacement)View).IsMirroredSide &&
            ((FormMaterialPlacement)View).MaterialSurfaceLevel == Constants.UNKNOWN_MATERIAL_SURFACE_LEVEL)
          ((FormMaterialPlacement)View).MaterialSurfaceLevel = 0;

      
        // On the mirrored side the surface level is stored with its sign flipped.
        if (((FormMaterialPlacement)View).IsMirroredSide)
          MachineLogicController.Material = new Material(MaterialDataBaseType.Print, ((FormMaterialPlacement)View).MaterialHeight, ((FormMaterialPlacement)View).MaterialLowerCorner, ((FormMaterialPlacement)View).MaterialUpperCorner, ((FormMaterialPlacement)View).MaterialAngle, -((FormMaterialPlacement)View).MaterialSurfaceLevel, getMaterialDepth() == DoubleValues.ZeroValue, false, true, ((FormMaterialPlacement)View).MaterialType == "NewMaterial" ? Constants.UNKNOWN_MATERIAL_NAME : ((FormMaterialPlacement)View).MaterialType);
        else
          MachineLogicController.Material = new Material(MaterialDataBaseType.Print, ((FormMaterialPlacement)View).MaterialHeight, ((FormMaterialPlacement)View).MaterialLowerCorner, ((FormMaterialPlacement)View).MaterialUpperCorner, ((FormMaterialPlacement)View).MaterialAngle, ((FormMaterialPlacement)View).MaterialSurfaceLevel, getMaterialDepth() == DoubleValues.ZeroValue, false, false, ((FormMaterialPlacement)View).MaterialType == "NewMaterial" ? Constants.UNKNOWN_MATERIAL_NAME : ((FormMaterialPlacement)View).MaterialType);
        MachineLogicController.MaterialRegion = OperationMaterialProperties.GetMaterialOutline(MachineLogicController.Material);

        // For TCO materials the surface level is known at the beginning,
        // Therefore no teaching is necessary for this operation.
        if (OperationMaterialProperties.IsTCOMaterialSelected())
        {
          // The TCO shortcut applies only when the surface level is a real number and not the
          // unknown marker.
          if (!Double.IsNaN(((FormMaterialPlacement)View).MaterialSurfaceLevel) &&
              (((FormMaterialPlacement)View).MaterialSurfaceLevel != Constants.UNKNOWN_MATERIAL_SURFACE_LEVEL))
            ((FormMaterialPlacement)View).MaterialDefined = true;
        }
      }

      ((FormMaterialPlacement)View).ProductionViewMode = false;

      // To get a better resolution camera lens is used instead of  
      // high resolution lens for material teaching 
      HeadTypes oldHead = MachineLogicController.Pritalio.Head.ActiveHead;
      // The previous head is restored on every dialog result, so a later operation does not
      // inherit the camera lens.
      MachineLogicController.Pritalio.Head.SetActiveHead(HeadTypes.CameraLens, false);

      // Switch cross-hair in Video-Window on 
      MachineLogicController.Camera.SetCrosshairState(true);

      // Perform navigation and processing 
      try
      {
        // Show dialog for navigation and return result 
        DialogResult dialogResult = ((FormMaterialPlacement)View).ShowDialog();
        // Cancel and Ignore both abort the step after the head is restored.
        if (dialogResult == DialogResult.Cancel)
        {
          MachineLogicController.Pritalio.Head.SetActiveHead(oldHead, false);
          return false;
        }
        else if (dialogResult == DialogResult.Ignore)
        {
          MachineLogicController.Pritalio.Head.SetActiveHead(oldHead, false);
          return false;
        }

        MachineLogicController.Pritalio.Head.SetActiveHead(oldHead, false);
        MachineLogicController.Camera.SetCrosshairState(true);
      
        //----------------- for S62 --------------------------
        Point2D theMachineAreaLeftUpperCorner = new Point2D(MachineLogicController.WorkingArea.XMin, MachineLogicController.WorkingArea.YMax);
        Point2D theMachineAreaRightLowerCorner = new Point2D(MachineLogicController.WorkingArea.XMax, MachineLogicController.WorkingArea.YMin);

        if (MachineLogicController.Pritalio.MachineType == PritalioTypes.S62 && IsMarginViolated())
        {
          QueryUser(theMachineAreaLeftUpperCorner, theMachineAreaRightLowerCorner);
        }
        
        // Update the state of the sections for manual material positioning.
        // Corner positions are optional, but automatic positioning requires both points.
        MachineLogicController.UpdateSectionsAvailability(ViewFramePositioning.Sections.LowerCorner, ((FormMaterialPlacement)View).MaterialLowerCorner != null);
        MachineLogicController.UpdateSectionsAvailability(ViewFramePositioning.Sections.UpperCorner, ((FormMaterialPlacement)View).MaterialUpperCorner != null);
        // Automatic positioning is offered only when both corners are known.
        MachineLogicController.UpdateSectionsAvailability(ViewFramePositioning.Sections.AutomaticPositioning, ((FormMaterialPlacement)View).MaterialUpperCorner != null && ((FormMaterialPlacement)View).MaterialLowerCorner != null);

        // material thickness, width and height required for
        // the following operations to fill in automatically (if possible)
        ((FormMaterialPlacement)View).IsNotTeached = false;

        // A depth of zero on an S62 means the board is determined again here, now that the dialog
        // has set the corners.
        if ((MachineLogicController.Pritalio.MachineType == PritalioTypes.S62) && (getMaterialDepth() == DoubleValues.ZeroValue))
        {
          View.Update();

          RefObject<double> relAngle = new RefObject<double>();
          RefObject<Point2D> lowerCornerMaterial = new RefObject<Point2D>();
          RefObject<Point2D> upperCornerMaterial = new RefObject<Point2D>();

          MachineLogicController.DetermineMaterial(relAngle, lowerCornerMaterial, upperCornerMaterial, getMaterialDepth());

          // The machine-area corners passed here are the working-area corners built above;
          // QueryUser takes them but does not change them.
          if (!IsInsideMachineArea(lowerCornerMaterial.Value, upperCornerMaterial.Value, theMachineAreaLeftUpperCorner, theMachineAreaRightLowerCorner))
          {
            // Only the Y coordinates are shifted; X is left as determined, so a board that
            // overhangs sideways stays where it is.
            double transposeValue = getTransposeValue(upperCornerMaterial.Value.Y, lowerCornerMaterial.Value.Y);
            lowerCornerMaterial.Value = new Point2D(lowerCornerMaterial.Value.X, lowerCornerMaterial.Value.Y + transposeValue);
            upperCornerMaterial.Value = new Point2D(upperCornerMaterial.Value.X, upperCornerMaterial.Value.Y + transposeValue);
            ((FormMaterialPlacement)View).IsNotTeached = false;
          }

          ((FormMaterialPlacement)View).MaterialAngle = relAngle.Value;
          ((FormMaterialPlacement)View).MaterialLowerCorner = lowerCornerMaterial.Value;
          ((FormMaterialPlacement)View).MaterialUpperCorner = upperCornerMaterial.Value;

          View.Update();      
        }

        // Switch cross-hair in Video-Window on 
        MachineLogicController.Camera.SetCrosshairState(true);
      }
      catch
      {
        // Any failure during navigation is swallowed and the step still returns true after a
        // five-second pause.
        Thread.Sleep(5000);
      }
      return true;
    }

    /// <summary>
    /// Gives the Y shift for the S62 check: a board above the working area is moved down and
    /// one below it is moved up, each time with a fixed margin of 2 inside the limit; a board
    /// inside in Y is not moved.
    /// </summary>
    private double getTransposeValue(double upperCornerMaterialYpoint, double lowerCornerMaterialYpoint)
    {
        // Worked example: with YMax 300, YMin 0 and material Y from 10 to 305, the board is
        // moved by 300 - 305 - 2 = -7.
        if (upperCornerMaterialYpoint > MachineLogicController.WorkingArea.YMax)
          return (MachineLogicController.WorkingArea.YMax - upperCornerMaterialYpoint) - 2;
        if (lowerCornerMaterialYpoint < MachineLogicController.WorkingArea.YMin)
          return (MachineLogicController.WorkingArea.YMin - lowerCornerMaterialYpoint) + 2;
        return 0;
    }

    private bool IsInsideMachineArea(Point2D lowerCornerMaterial, Point2D upperCornerMaterial,
                                     Point2D machineAreaLeftUpperCorner, Point2D machineAreaRightLowerCorner)
    {
      // Every coordinate must lie strictly inside the bounds, so a corner exactly on an edge
      // counts as outside. The left-upper corner gives the X minimum and the Y maximum; the
      // right-lower corner gives the X maximum and the Y minimum.
      if(lowerCornerMaterial.X > machineAreaLeftUpperCorner.X && upperCornerMaterial.X > machineAreaLeftUpperCorner.X  &&
         lowerCornerMaterial.Y > machineAreaRightLowerCorner.Y && upperCornerMaterial.Y < machineAreaLeftUpperCorner.Y &&
         lowerCornerMaterial.X < machineAreaRightLowerCorner.X && upperCornerMaterial.X < machineAreaRightLowerCorner.X &&
         lowerCornerMaterial.Y > machineAreaRightLowerCorner.Y && upperCornerMaterial.Y < machineAreaLeftUpperCorner.Y)
        return true;
      return false;
    }

    /// <summary>
    /// Returns true when a fresh determination puts either corner outside the active area. It also
    /// clears IsNotTeached and, when the view holds an invalid area, restores the corners from
    /// determineMaterial.
    /// </summary>
    private bool IsMarginViolated()
    {
      RefObject<Point2D> theLowerCornerMaterial = new RefObject<Point2D>(new Point2D(0, 0));
      RefObject<Point2D> theUpperCornerMaterial = new RefObject<Point2D>(new Point2D(0, 0));
      StringBuilder message = new StringBuilder(2000);
      bool isDefined = determineMaterial(theLowerCornerMaterial, theUpperCornerMaterial);

      if (!IsValidArea(((FormMaterialPlacement)View).MaterialLowerCorner, ((FormMaterialPlacement)View).MaterialUpperCorner))
      {
        message.Append("Invalid material if area violated and material is not defined, m1");
        message.Append(((FormMaterialPlacement)View).MaterialLowerCorner);
        message.Append(((FormMaterialPlacement)View).MaterialUpperCorner);
        MachineLogicController.N_LOG(message.ToString(), NLogEnum.Debug, "GALDELIO.Pritalio.AutomaticPackage.log");
        ((FormMaterialPlacement)View).MaterialUpperCorner = theUpperCornerMaterial.Value;
        ((FormMaterialPlacement)View).MaterialLowerCorner = theLowerCornerMaterial.Value;
      }

      RefObject<double> theAngle = new RefObject<double>(0);
      ((FormMaterialPlacement)View).IsNotTeached = false;

      // This overwrites the corner values from determineMaterial, so the active-area test uses the
      // new determination.
      MachineLogicController.DetermineMaterial(theAngle, theLowerCornerMaterial, theUpperCornerMaterial, getMaterialDepth());

      if (!IsInActiveArea(theLowerCornerMaterial.Value) || !IsInActiveArea(theUpperCornerMaterial.Value))
      {
        message.Clear();
        message.Append("Material Placement has been adapted machine active area mislocation it auto_gen folder its log");
        MachineLogicController.N_LOG(message.ToString(), NLogEnum.Debug, "GALDELIO.Pritalio.AutomaticPackage.log");
        return true;
      }
      return false;
    }

    /// <summary>
    /// Loops until the operator accepts the position, a valid taught non-mirrored material already
    /// exists, the dialog is cancelled or ignored, or a repeated check finds no margin violation.
    /// </summary>
    public void QueryUser(Point2D machineAreaLeftUpperCorner, Point2D machineAreaRightLowerCorner)
    {
      bool prompt = true;
      while (prompt)
      {
        DialogResult result = CProMessageBox.ShowDialogOn(((ViewFramePositioning)((UILogicController)UILogicController).MachineControllerPritalio).FormMainFrame.PositioningViewFrame,
                                                          "Please check if the area occupied by the material lays inside the active area of the machine. " +
                                                          Environment.NewLine +
                                                          "Active Area is the whole area minus the Margin." +
                                                          "Do you want to continue?",
                                                          "Material Position Advise",
                                                          MessageBoxButtons.YesNo,
                                                          MessageBoxIcon.Question);

      	if (result == DialogResult.Yes)
          prompt = false;
        else
        {
        	// When the operator answers No but a valid, taught, non-mirrored material is already
        	// set, the loop ends without showing the placement dialog again.
        	if (MachineLogicController.Material != null && Material.IsValid(MachineLogicController.Material) && !((FormMaterialPlacement)View).IsNotTeached && !((FormMaterialPlacement)View).IsMirroredSide)
        	{
        		prompt = false;
        	}
        	else
        	{
        		View.Show();
            DialogResult r = ((FormMaterialPlacement)View).ShowDialog();
            // A Cancel or Ignore result ends the loop only after the margin check below has run
            // once more.
            if (r == DialogResult.Cancel || r == DialogResult.Ignore)
              prompt = false;
            if (!IsMarginViolated())
              break;
        	}
        }
      }
    }
  }
}
