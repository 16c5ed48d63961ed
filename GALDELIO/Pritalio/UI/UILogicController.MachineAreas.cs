/*
 * Draws the machine overlays into a 2D view as temporary display primitives, each under a stored
 * primitive ID: the maximum machine area, the active head's working area, the material outline,
 * the tool ramp and its block, the service area and topography fiducial points. Each method reads
 * geometry from the machine controller, its settings or the operation stack and gets its colors
 * from preferences. Most methods return early when a link in the object chain is missing.
 * Rectangles are passed to DisplayTemporary as four values (left, bottom, right, top), while the
 * material outline is passed as x,y,z triples. ShowServiceArea switches the service area between
 * drawn and erased, and the topography IDs collect in a list held by the controller.
 */
#region Using Directives

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

#endregion Using Directives

namespace GALDELIO.Pritalio.UI
{
    #region class UILogicController ==========================================

    public sealed partial class UILogicController : GALDELIO.CPro2DBase.UI.UILogicController
    {
        //
        // Draws all Machine areas
        //
        #region drawMachineAreas
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void drawMachineAreas(GALDELIO.Core.UI.View3D.ViewController theView2d)
        {
            Rect2D rectangle;
            System.Drawing.Color color;
            GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes headtype;
            Point2D b;

            // Maximales Maschinengebiet anzeigen
            rectangle = myMachineController.MachineArea.ToRect2D();
            // The maximum area always uses the MachineMaxWorkingColor preference and is drawn
            // before any of the head or material checks, so it appears even when those later steps
            // return early.
            color = myPrefController.GetColorValue("Machine", "MachineMaxWorkingColor");
            theView2d.DisplayerPrimitives.DisplayTemporary(myMaxWorkAreaPrsID,
              new List<double>(new double[] { rectangle.Left, rectangle.Bottom, rectangle.Right, rectangle.Top }),
              color);

            // Arbeitsbereich des aktiven Kopfes anzeigen
            if (MachineControllerPritalio.Pritalio != null && MachineControllerPritalio.Pritalio.Head != null)
            {
                // For a drill head on E33, E34, E43, E44 or C40 machines, the working area of the
                // mill head is looked up instead. For example, an E34 with the drill active shows
                // the mill's rectangle, while other machine types keep the drill's own area.
                headtype = MachineControllerPritalio.Pritalio.Head.ActiveHead;
                if (headtype == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Drill)
                {
                    switch (MachineControllerPritalio.ConnectedMachine)
                    {
                        case PritalioTypes.E33:
                        case PritalioTypes.E34:
                        case PritalioTypes.E43:
                        case PritalioTypes.E44:
                        case PritalioTypes.C40:
                            headtype = GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Mill;
                            break;
                    }
                }

                // The head's area is drawn only when GetWorkingArea reports NoError. On any other
                // result nothing is sent for myWorkAreaPrsID in this call.
                if (MachineControllerPritalio.Pritalio.Head.GetWorkingArea(headtype, out rectangle) == GALDELIO.Core.Client.IContracts.Enumerations.Result.NoError)
                {
                    if (headtype == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Dispenser)
                        color = myPrefController.GetColorValue("Machine", "MachineMaxWorkingColor");
                    else
                        color = myPrefController.GetColorValue("Machine", "MachineMaxWorkingColor");
                    theView2d.DisplayerPrimitives.DisplayTemporary(myWorkAreaPrsID,
                        new List<double>(new double[] { rectangle.Left, rectangle.Bottom, rectangle.Right, rectangle.Top }),
                        color);
                }
            }

            // Materialbereich anzeigen
            if (!myPrefController.GetBoolValue("Machine", "DisplayUnderWorkArea"))
                return;
            // These three checks must pass before materialOutline runs, because that method reads
            // MaterialRectangle's bounds without any checks of its own.
            if (myMachineController.MaterialRectangle == null)
                return;
            if (myMachineController.MaterialRectangle.IsVoid())
                return;

            color = myPrefController.GetColorValue("Machine", "MachineBorderColor");
            List<double> points = new List<double>();
            // Each corner becomes an x,y,0 triple. For a four-corner outline that is 12 values,
            // and the closing repeat brings the list to 15.
            foreach (Point2D p in materialOutline().Points)
            {
                b = p;
                points.Add(b.X);
                points.Add(b.Y);
                points.Add(0d);
            }
            // Den ersten Punkt wiederholen wegen Linienanzeige
            points.Add(points[0]);
            points.Add(points[1]);
            points.Add(0d);
            theView2d.DisplayerPrimitives.DisplayTemporary(myMaterialAreaPrsID, points,
                color);
        }
        /// <summary>
        /// The outline of the machine controller's material rectangle, corner by corner.
        /// </summary>
        private GALDELIO.Core.Utility.Polyline2D materialOutline()
        {
            // The corners start at the minimum corner and follow the edges in turn. For example, a
            // rectangle spanning 0..100 in X and 0..50 in Y yields (0,0), (100,0), (100,50),
            // (0,50).
            Rect2D aRect = myMachineController.MaterialRectangle;
            return new GALDELIO.Core.Utility.Polyline2D(new List<Point2D> {
                new Point2D(aRect.XMin, aRect.YMin), new Point2D(aRect.XMax, aRect.YMin),
                new Point2D(aRect.XMax, aRect.YMax), new Point2D(aRect.XMin, aRect.YMax) });
        }
        #endregion drawMachineAreas

        // Anzeigen der Toolrampe
        #region drawToolRamp
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void drawToolRamp(GALDELIO.Core.UI.View3D.ViewController theView2d)
        {
            // Nothing is drawn unless the whole chain is present and the milling depth adjuster
            // reports a ramp. Any earlier ramp or block primitives are not touched when one of
            // these checks returns.
            if (MachineControllerPritalio == null)
                return;
            if (MachineControllerPritalio.Machine == null)
                return;
            if (MachineControllerPritalio.Pritalio.Settings == null)
                return;
            if (MachineControllerPritalio.Pritalio.ToolController == null)
                return;
            if (MachineControllerPritalio.Pritalio.ToolController.MillingDepthAdjuster == null)
                return;
            if (!MachineControllerPritalio.Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp)
                return;
            if (MachineControllerPritalio.Pritalio.Settings.MillingWidthAdjusterConfig == null)
                return;
            // The milling width adjuster config supplies the lowest and highest ramp positions
            // that both shapes below use.
            var pipette = MachineControllerPritalio.Pritalio.Settings.MillingWidthAdjusterConfig;
            System.Drawing.Color color = myPrefController.GetColorValue(null, (int)ParameterPritalio.ToolRampColor);
            List<double> points;
            double gr;

            // Rampe
            gr = MachineControllerPritalio.Pritalio.Settings.MillingWidthAdjusterConfig.WidthOfDropDownArea_mm;
            // The ramp strip runs in X from the lowest to the highest position and is widened in Y
            // by half the drop-down width on each side. For example, with LowestPositionY 10,
            // HighestPositionY 30 and a width of 4, it spans Y 8 to 32. A width of zero or less
            // skips the strip.
            if (gr > 0)
            {
                double[] ptsramp = new double[4];
                ptsramp[0] = pipette.LowestPositionX;
                ptsramp[1] = pipette.LowestPositionY - 0.5 * gr;
                ptsramp[2] = pipette.HighestPositionX;
                ptsramp[3] = pipette.HighestPositionY + 0.5 * gr;

                points = new List<double>(ptsramp);
                theView2d.DisplayerPrimitives.DisplayTemporary(myToolRampID, points,
                    color, 0d);
            }

            // Block
            gr = MachineControllerPritalio.Pritalio.Settings.MillingWidthAdjusterConfig.WidthOfWholeBlock_mm;
            // The block keeps the same Y logic but uses the whole-block width. In X it spans the
            // tool holder magazine's area, inset by 2 on each side, so a magazine from 0 to 200
            // gives 2 to 198.
            if (gr > 0)
            {
                Rect2D rampArea = MachineControllerPritalio.Pritalio.ToolController.ToolHolderMagazine.Area;
                double[] ptsrect = new double[4];
                ptsrect[0] = rampArea.Left + 2;
                ptsrect[1] = pipette.LowestPositionY - 0.5 * gr;
                ptsrect[2] = rampArea.Right - 2;
                ptsrect[3] = pipette.HighestPositionY + 0.5 * gr;

                points = new List<double>(ptsrect);
                theView2d.DisplayerPrimitives.DisplayTemporary(myToolRampBlockID, points,
                    color);
            }
        }
        #endregion drawToolRamp

        #region Service area Anzeige

        /// <summary>
        /// The property has only a setter. True draws the service area, false erases its primitive,
        /// and neither happens when the machining view is not available.
        /// </summary>
        public bool ShowServiceArea
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                GALDELIO.Core.UI.View3D.ViewController view2d;
                view2d = MachiningDisplay.MachiningView;
                if (view2d == null)
                    return;
                if (value == true)
                    drawServiceArea();
                else
                    view2d.DisplayerPrimitives.EraseTemporary(myServiceAreaPrsID);
            }
        }

        /// <summary>
        /// Shows the dispenser's size measurement area in the ServiceAreaColor preference. Nothing
        /// is drawn if the view, any settings link, or the rectangle is missing or void.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void drawServiceArea()
        {
            GALDELIO.Core.UI.View3D.ViewController view2d;
            Rect2D rectangle;

            view2d = MachiningDisplay.MachiningView;
            if (view2d == null)
                return;
            // Wird vom MachineController zur Verfuegung gestellt.
            if (MachineControllerPritalio == null)
                return;
            if (MachineControllerPritalio.Machine == null)
                return;
            if (MachineControllerPritalio.Pritalio.Settings == null)
                return;
            if (MachineControllerPritalio.Pritalio.Settings.Dispenser == null)
                return;
            // Service Area
            rectangle = MachineControllerPritalio.Pritalio.Settings.Dispenser.DispenseSizeMeasurementArea_mm;
            if (rectangle == null)
                return;
            if (rectangle.IsVoid())
                return;
            view2d.DisplayerPrimitives.DisplayTemporary(myServiceAreaPrsID,
                new List<double>(new double[] { rectangle.Left, rectangle.Bottom, rectangle.Right, rectangle.Top }),
                myPrefController.GetColorValue(null, (int)ParameterPritalio.ServiceAreaColor));
        }
        #endregion

        #region Display topography points
        /// <summary>
        /// Fetches the ReadTopography operation from the operation stack and creates one new point
        /// primitive per fiducial. Each point sits at the fiducial's X and Y with a fixed height of
        /// 3.5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void drawTopographyPoints(GALDELIO.Core.UI.View3D.ViewController theView2d)
        {
            OperationReadTopography topographyOperation;
            System.Drawing.Color color;

            topographyOperation = myOperationStack.GetOperation((int)OperationID.ReadTopography, false) as OperationReadTopography;

            if (topographyOperation != null)
            {
                if (topographyOperation.Fiducials != null)
                {
                    // The ID list is created on first use and never cleared here. Every call
                    // therefore appends new IDs, and repeated calls create further primitives for
                    // the same fiducials.
                    if (myTopographyFiducials == null)
                        myTopographyFiducials = new List<int>();

                    // Red is the fallback, used only when no TopographyDisplayColor preference is
                    // found.
                    color = Color.Red;
                    if (myPrefController.IsValueFound(null, (int)ParameterPritalio.TopographyDisplayColor))
                        color = myPrefController.GetColorValue(null, (int)ParameterPritalio.TopographyDisplayColor);

                    foreach (var fid in topographyOperation.Fiducials)
                    {
                        int primitiveId = theView2d.DisplayerPrimitives.CreateTemporary(GALDELIO.Core.UI.View3D.PrimitiveType.PRIMITIVE_POINT, -5);
                        theView2d.DisplayerPrimitives.DisplayTemporary(primitiveId,
                            new List<double>(new double[] { fid.Position_mm.X, fid.Position_mm.Y, 3.5 }), color);
                        // The ID of each created primitive is kept so the points can be addressed
                        // again after this method returns.
                        myTopographyFiducials.Add(primitiveId);
                    }
                }
            }
        }
        #endregion
    }
    #endregion class UILogicController
}
