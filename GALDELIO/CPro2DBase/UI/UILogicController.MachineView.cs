using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using BaseDescriptorObject = GALDELIO.Core.OCC.Common.BaseDescriptorObject;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// UILogicController
    /// </summary>
    public abstract partial class UILogicController : GALDELIO.Core.UI.UILogicController
    {
        #region Methods

        /// <summary>
        /// Updates the machining view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void updateMachView()
        {
            if (!SystemFunctions.IsTestRunning)
            {
                // re-initialize colors. They depends from preferences controller and machine's abilities.
                Color boundColor = Color.Black;
                // Black is used when the preference holds no border color.
                if (myPrefController.IsValueFound("Machine", "BorderColor"))
                    boundColor = myPrefController.GetColorValue("Machine", "BorderColor");

                myPlacementController.BoundaryColor = boundColor;
			    myPlacementController.RulerOrLinesOnSelected = false;

                DynamicHilightPolicy    dynamicHilightPolicy = (DynamicHilightPolicy)myPrefController.GetIntegerValue("Machine", "DynamicHilightingPolicy"); 

                // Machine 3D View: Only the boundaries of the job should be displayed
                bool    JobViewAllTransparent = true;
                // Without the preference the job is shown with all objects transparent, so only
                // its boundaries appear.
                if (myPrefController.IsValueFound("Machine", "JobViewAllTransparent"))
                    JobViewAllTransparent = myPrefController.GetBoolValue("Machine", "JobViewAllTransparent");

                foreach (IDisplayView theView in myDisplayController.DisplayViews(ViewType.Machine3DView))
                {
                    ViewController vc = (ViewController)theView;

                    this.setViewCaption(vc.VPort, "<unreadable>");

                    // update changed dynamic hilighting policy
                    vc.DynamicHilight = dynamicHilightPolicy;

                    vc.DisplayedAllTransparentObjects(JobViewAllTransparent);

                    // The area presentations are only erased and redrawn once they exist; their
                    // IDs are -1 until createPresentationsMachineView runs, so redrawing earlier
                    // would act on invalid IDs.
                    if (isPresentationsMachineViewCreated(vc))
                    {
                        this.erasePresentationsMachineView(vc);
                        this.drawPresentationsMachineView(vc);
                    }

                    // ask for redisplay
                    vc.UpdateView(true);
                }

                // PositiveInfinity in myActualPositionX marks that no head position has been
                // reported yet; DisplayCurrentPosition sets it, so once a position arrives the
                // head cross is redrawn with the refreshed view settings.
                if (!double.IsPositiveInfinity(this.myActualPositionX))
                {
                    // the position has changed. We can see it in the view.
                    DisplayCurrentPosition(myActualPositionX, myActualPositionY);
                }
            }
        }

        /// <summary>
        /// Updates the user unit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void updateUserUnits()
        {
            // the stored units become the user units
            base.updateUserUnits();

            // update machine view
            updateMachView();

            // get machine2D
            Machine2D machine2D = MachineController.Machine;
            // Only a Machine2D with a camera gets the new length unit for its camera parameters.
            if (machine2D != null && machine2D.Camera != null)
            {
                // set length units to camera parameteres
                CameraController camera = machine2D.Camera;
                if (camera != null)
                    camera.SetCameraParametersLengthUnit(UnitSystem.UserUnits.LengthUnit);
            }

            // update property controller
            this.myPropertyViewController.UpdateView();

            // update machine statusbar
            (myMainFrame as FormMainFrame).UpdateDisplayedValues();
        }

        /// <summary>
        /// Displays the current position in the machine view.
        /// </summary>
        /// <param name="theX">The normalized X coordinate.</param>
        /// <param name="theY">The normalized Y coordinate.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisplayCurrentPosition(double theX, double theY)
        {
            if (SystemFunctions.IsTestRunning == false)
            {
                foreach (IDisplayView theView in myDisplayController.DisplayViews(ViewType.Machine3DView))
                {
                    ViewController          vc = theView as ViewController;
                    PrimitiveDisplayer      primitiveDisplayer = vc.DisplayerPrimitives;

                    // The head marker IDs are created lazily on the first call and then reused, so
                    // later calls only move the existing markers instead of adding new ones.
                    if (myCurrentHeadPositionPrs1 == -1)
                        myCurrentHeadPositionPrs1  = primitiveDisplayer.CreateTemporary(PrimitiveType.Cross, 10);

                    if (myCurrentHeadPositionPrs2 == -1)
                        myCurrentHeadPositionPrs2 = primitiveDisplayer.CreateTemporary(PrimitiveType.Cross, 10);

                    // The temporary point takes its location as a flat list, here X then Y.
                    IList<double> NewLocation = new List<double>(2);
                    NewLocation.Add(theX);
                    NewLocation.Add(theY);
                    primitiveDisplayer.DisplayTemporaryPoint(myCurrentHeadPositionPrs1, NewLocation, HeadColor, HeadSize, MarkerType.Cross, false);
                    // The second marker is drawn at 80% of the head size, e.g. HeadSize 10 gives a
                    // triangle of size 8 inside the cross.
                    primitiveDisplayer.DisplayTemporaryPoint(myCurrentHeadPositionPrs2, NewLocation, HeadColor, HeadSize * 0.8, MarkerType.Tri, false);
                    primitiveDisplayer.UpdateTemporaryContext();

                    // The stored position lets updateMachView redraw the head after a refresh; it
                    // is only updated when at least one machine view exists.
                    myActualPositionX = theX;
                    myActualPositionY = theY;
                }
            }
        }

        /// <summary>
        /// Clears the presentations machine view.
        /// </summary>
        /// <param name="theView2D">The view.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void clearPresentationsMachineView(ViewController theView2D)
        {
            // clear the presentations
            PrimitiveDisplayer theDisplayController = theView2D.DisplayerPrimitives;
            theDisplayController.RemoveTemporary(myMaxWorkAreaPrsID);
            theDisplayController.RemoveTemporary(myWorkAreaPrsID);
            theDisplayController.RemoveTemporary(myMaterialAreaPrsID);
            // The IDs go back to -1 and the flag to false so that a later create starts fresh and
            // isPresentationsMachineViewCreated reports false.
            myMaxWorkAreaPrsID = -1;
            myWorkAreaPrsID = -1;
            myMaterialAreaPrsID = -1;
            myMachPrsCreated = false;
        }

        /// <summary>
        /// Creates the machine view presentations.
        /// </summary>
        /// <param name="theView2D">The view.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void createPresentationsMachineView(ViewController theView2D)
        {
            PrimitiveDisplayer primitiveDisplayer = theView2D.DisplayerPrimitives;

            // Recreating without clearing first would leave the old presentations in the view and
            // lose their IDs.
            if (myMachPrsCreated)
                clearPresentationsMachineView(theView2D);

            // The second argument differs per presentation (-15, -12, -10), so the three areas are
            // created with different values and the material area is the only polygon.
            myMaxWorkAreaPrsID  = primitiveDisplayer.CreateTemporary(PrimitiveType.Drill, -15);
            myWorkAreaPrsID     = primitiveDisplayer.CreateTemporary(PrimitiveType.Drill, -12);
            myMaterialAreaPrsID = primitiveDisplayer.CreateTemporary(PrimitiveType.Polygon, -10);
            myMachPrsCreated = true;
        }

        /// <summary>
        /// Gets if the Machineview presentations are already created.
        /// </summary>
        /// <param name="theView2D"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool isPresentationsMachineViewCreated(ViewController theView2D)
        {
            // The flag is shared by all views, so the view argument does not affect the result.
            return myMachPrsCreated;
        }

        /// <summary>
        /// Erases the machine presentation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void erasePresentationsMachineView(ViewController theView2D)
        {
            PrimitiveDisplayer theDisplayController = theView2D.DisplayerPrimitives;
            // Erasing keeps the IDs valid, unlike clearPresentationsMachineView, so
            // drawPresentationsMachineView can reuse them right after.
            theDisplayController.EraseTemporary(myMaxWorkAreaPrsID);
            theDisplayController.EraseTemporary(myWorkAreaPrsID);
            theDisplayController.EraseTemporary(myMaterialAreaPrsID);
        }

        /// <summary>
        /// Draws the machine presentation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void drawPresentationsMachineView(ViewController theView2D)
        {
            Color machineBorderColor;
            Rect2D theRectangle;

            if (SystemFunctions.IsTestRunning == false)
            {
                // Each rectangle is passed as MinX, MinY, MaxX, MaxY in this order.
                theRectangle = myMachineController.MachineArea.ToRect2D();
                machineBorderColor = myPrefController.GetColorValue(null, "<unreadable>");
                theView2D.DisplayerPrimitives.DisplayTemporary(myMaxWorkAreaPrsID, new List<double>() { theRectangle.XMin, theRectangle.YMin, theRectangle.XMax, theRectangle.YMax }, machineBorderColor);

                theRectangle = myMachineController.WorkingArea;
                machineBorderColor = myPrefController.GetColorValue("Machine", "MachineMaxWorkingColor");
                theView2D.DisplayerPrimitives.DisplayTemporary(myWorkAreaPrsID, new List<double>() { theRectangle.XMin, theRectangle.YMin, theRectangle.XMax, theRectangle.YMax }, machineBorderColor);

                // The material area is drawn only when that preference is on and the machine
                // controller reports a material area; otherwise its presentation stays empty.
                if (myPrefController.GetBoolValue("Machine", "DisplayUnderWorkArea"))
                {
                    theRectangle = myMachineController.MaterialRectangle;
                    if (theRectangle != null)
                    {
                        // display rectangle in the controlled machine view
                        machineBorderColor = myPrefController.GetColorValue("Machine", "MachineBorderColor");
                        theView2D.DisplayerPrimitives.DisplayTemporary(myMaterialAreaPrsID, new List<double>() { theRectangle.XMin, theRectangle.YMin, theRectangle.XMax, theRectangle.YMax }, machineBorderColor);
                    }
                }
            }
        }

        /// <summary>
        /// Activates geometry update and recompute presentations for new machining attributes.
        /// </summary>
        /// <param name="theIsNeedRecomputePlacement"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void recomputeProccessedPresentations(bool theIsNeedRecomputePlacement)
        {
        }

        /// <summary>
        /// Updates machining toolpaths in machine view using geometry update.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void updateMachiningToolpaths(IList<int> theToolpathList)
        {
            if (!SystemFunctions.IsTestRunning)
            {
                // create list of toolpath group numbers - if toolpath list is null we have to update all toolpaths
                IList<int>    groupList = new List<int>();
                // A null or empty list means all toolpaths, so every toolpath group ID known to
                // the placement controller is collected.
                if (theToolpathList == null || theToolpathList.Count == 0)
                {
                    // get all group numbers
                    IList<BaseDescriptorObject> toolpathGroups = this.myPlacementController.GetToolpathProjects();
                    if (toolpathGroups != null && toolpathGroups.Count > 0)
                        foreach (BaseDescriptorObject toolpathGroup in toolpathGroups)
                            groupList.Add(toolpathGroup.ID);
                }
                else
                {
                    Int32 group;
                    // create group list of toolpaths
                    foreach (Int32 toolpath in theToolpathList)
                    {
                        group = myProcessDatas.ToolpathModel.GetGroup(toolpath);
                        // insert group number if not already in the list
                        if (!groupList.Contains(group))
                            groupList.Add(group);
                    }
                }
                
                // invalidate
                myProcessDatas.InvalidateJobData();
                myPlacementController.InvalidateGeometryData(groupList);

                // if a job is a 3D job no toolpaths must be calculated and displayed
                if (!MachineProcessDatas.Is3DJob)
                {
                    // turn spacing convention on
                    myPlacementController.CheckSpacingEcho = true;
                    myPlacementController.UpdatePlacementData(groupList);
                }

                IOperationController theOperation = OperationStack.CurrentOperation;

                // While the current operation is the delete or fiducials operation the views are not refitted; with
                // no current operation they are.
                if (theOperation == null || (theOperation.ID != (int)OperationID.Delete && theOperation.ID != (int)OperationID2DBase.Fiducials))
                {
                    // update HoleFit Machview and fit view
                    foreach (IDisplayView theView in DisplayController.DisplayViews(ViewType.Machine3DView))
                    {
                        MachViewController theMachView = theView as MachViewController;

                        // ask for redisplay
                        if (theMachView != null && theMachView.VPort.IsHandleCreated == true)
                        {
                            theMachView.ViewFitJobAndMachine();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deactivate all drawn phases like phase 1-3 (Erase them)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateMachiningPhases()
        {
            // erase all phases
            foreach (LayerViewController machView2D in DisplayController.DisplayViews(ViewType.UntransformableView))
            {
                // Every untransformable view is erased before the machining data is invalidated,
                // so the phases are drawn again from fresh data.
                machView2D.EraseAll();
            }

            // refresh drawings 
            myProcessDatas.InvalidateJobData();
            myProcessDatas.UpdateProcessingPhases();
        }

        #endregion
    }
}

/*
 *  END OF FILE - UILogicController.cs
 */
