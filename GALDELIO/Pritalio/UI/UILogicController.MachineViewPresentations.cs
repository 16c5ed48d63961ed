/*
 * Manages the machine view's 2D presentations through the view's primitive displayer, in a
 * lifecycle of four overrides. createPresentationsMachineView requests temporary primitives and
 * keeps their ids in fields and in two tool-holder lists of 30 entries each.
 * drawPresentationsMachineView shows geometry and colours under those ids,
 * erasePresentationsMachineView hides them with EraseTemporary, and clearPresentationsMachineView
 * removes them with RemoveTemporary and empties the tool lists. The ids are the state all four
 * share, so draw and erase depend on create having run first. Topography points follow the same
 * steps through their own list of ids.
 */
using System.Drawing;
using GALDELIO.Core.UI.Common.CoreResources;
using System.Collections.Generic;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.UI;


namespace GALDELIO.Pritalio.UI
{
    public sealed partial class UILogicController : GALDELIO.CPro2DBase.UI.UILogicController
    {
        #region Drawing methods
        /// <summary>
        /// Removes the primitives made by createPresentationsMachineView, topography points first.
        /// The single ids stay in their fields and only the two tool-holder lists are emptied, so
        /// the next create appends 30 fresh ids to each list rather than to stale ones.
        /// </summary>
        protected override void clearPresentationsMachineView(ViewController theView2D)
        {
            PrimitiveDisplayer theMachineViewManager;

            // Ref-Hole 2D-Topo
            this.clearPresentationsTopographyReferenceHoles(theView2D);

            // Clear Limit
            theMachineViewManager = theView2D.DisplayerPrimitives;

            theMachineViewManager.RemoveTemporary(myServiceAreaPrsID);
            theMachineViewManager.RemoveTemporary(myMirrorAxisPrsID);

            // Ref-Hole
            theMachineViewManager.RemoveTemporary(myRefHole1stID);
            theMachineViewManager.RemoveTemporary(myRefHole2ndID);

            // Tool range
            theMachineViewManager.RemoveTemporary(myToolRampID);
            theMachineViewManager.RemoveTemporary(myToolRampBlockID);

            // ToolHolder
            if (myToolsPrsID != null)
            {
                foreach (var theToolSeqID in myToolsPrsID)
                    theMachineViewManager.RemoveTemporary(theToolSeqID);
                myToolsPrsID.Clear();
            }

            if (myToolsPrsFilledID != null)
            {
                foreach (var theToolSeqID in myToolsPrsFilledID)
                    theMachineViewManager.RemoveTemporary(theToolSeqID);
                myToolsPrsFilledID.Clear();
            }
        }

        /// <summary>
        /// Requests one temporary primitive per presentation and keeps each returned id. The tool
        /// lists are appended to without a null check, so both must already exist. Calling this
        /// twice without clearPresentationsMachineView in between leaves 60 ids in each list.
        /// </summary>
        protected override void createPresentationsMachineView(ViewController theView2D)
        {
            PrimitiveDisplayer theMachineViewManager;
            int theToolCounter;

            // create topography presentation
            this.createPresentationsTopographyReferenceHoles(theView2D);

            // Create Limit
            theMachineViewManager = theView2D.DisplayerPrimitives;
            myServiceAreaPrsID = theMachineViewManager.CreateTemporary((PrimitiveType)2, -3);

            myMirrorAxisPrsID = theMachineViewManager.CreateTemporary((PrimitiveType)3, -15);

            // Ref-Hole
            myRefHole1stID = theMachineViewManager.CreateTemporary((PrimitiveType)16, -2);
            myRefHole2ndID = theMachineViewManager.CreateTemporary((PrimitiveType)16, -2);

            // Tool range
            myToolRampID = theMachineViewManager.CreateTemporary((PrimitiveType)17, -3);
            myToolRampBlockID = theMachineViewManager.CreateTemporary((PrimitiveType)2, -3);

            // ToolHolder
            for (theToolCounter = 0; theToolCounter < 30; theToolCounter++)
            {
                // Each of the 30 slots gets two primitives at the same index, an outline one in
                // myToolsPrsID and a filled one in myToolsPrsFilledID; drawToolHolders picks one
                // of them per slot by that index.
                myToolsPrsID.Add(theMachineViewManager.CreateTemporary((PrimitiveType)1, -2));
                myToolsPrsFilledID.Add(theMachineViewManager.CreateTemporary((PrimitiveType)16, -2));
            }
        }

        /// <summary>
        /// Hides the presentations so the next draw can show them again without creating new
        /// primitives. Topography points are the exception: they are hidden and then removed, and
        /// their list is emptied.
        /// </summary>
        protected override void erasePresentationsMachineView(ViewController theView2D)
        {
            PrimitiveDisplayer theMachineViewManager;
            int theToolCounter;

            // Hides the topography primitives first; the loop below then removes the same ids.
            this.erasePresentationsTopographyReferenceHoles(theView2D);

            theMachineViewManager = theView2D.DisplayerPrimitives;

            // Ref-Hole 2D-Topo
            if (myTopographyFiducials != null)
            {
                foreach (var theTopo in myTopographyFiducials)
                    theMachineViewManager.RemoveTemporary(theTopo);
                myTopographyFiducials.Clear();
            }

            // Erase Limit
            theMachineViewManager.EraseTemporary(myServiceAreaPrsID);
            theMachineViewManager.EraseTemporary(myMirrorAxisPrsID);

            // Ref-Hole
            theMachineViewManager.EraseTemporary(myRefHole1stID);
            theMachineViewManager.EraseTemporary(myRefHole2ndID);

            // Tool range
            theMachineViewManager.EraseTemporary(myToolRampID);
            theMachineViewManager.EraseTemporary(myToolRampBlockID);

            // ToolHolder
            if (myToolsPrsID == null || myToolsPrsID.Count != 30)
                return;

            // Reached only when the outline list holds exactly the 30 ids that create adds, and
            // indexing myToolsPrsFilledID at the same positions assumes both lists were filled
            // together.
            for (theToolCounter = 0; theToolCounter < 30; theToolCounter++)
            {
                theMachineViewManager.EraseTemporary(myToolsPrsID[theToolCounter]);
                theMachineViewManager.EraseTemporary(myToolsPrsFilledID[theToolCounter]);
            }
        }

        /// <summary>
        /// Each helper shows geometry under the ids from createPresentationsMachineView, so this
        /// must follow a create; drawToolHolders also calls updateToolInfo once the holders are
        /// shown.
        /// </summary>
        protected override void drawPresentationsMachineView(ViewController theView2D)
        {
            drawMachineAreas(theView2D);
            drawReferenceHoleCollisionArea(theView2D);
            drawToolRamp(theView2D);
            drawToolHolders(theView2D);
            drawMirroringAxis(theView2D);
            drawTopographyPoints(theView2D);
        }
        #endregion

        /// <summary>
        /// The mark of a tool holder without a tool has no colour of its own.
        /// </summary>
        private static readonly Color EmptyColor = Color.Empty;

        /// <summary>
        /// An end of the mirroring axis line: it runs through the machine's home position across the
        /// working area, along the axis the machine mirrors about.
        /// </summary>
        private Point2D mirroringAxisPoint(bool theStart)
        {
            GALDELIO.Pritalio.Machines.SettingsManagement.Settings aSettings = MachineControllerPritalio.Pritalio.Settings;
            // With X_Axis mirroring the line is horizontal: a working area from XMin 0 to XMax 500
            // and a home Y of 120 give (0, 120) for the start and (500, 120) for the end. Any
            // other axis value gives a vertical line at the home X, running from YMin to YMax.
            if (MachineControllerPritalio.Pritalio.MirroringAxis == MirroringAxisType.X_Axis)
                return new Point2D(theStart ? aSettings.WorkingArea_mm.XMin : aSettings.WorkingArea_mm.XMax, aSettings.HomePosition_mm.Y);
            return new Point2D(aSettings.HomePosition_mm.X, theStart ? aSettings.WorkingArea_mm.YMin : aSettings.WorkingArea_mm.YMax);
        }

        #region Topography presentations
        /// <summary>
        /// Removes the topography point presentations from the view.
        /// </summary>
        private void clearPresentationsTopographyReferenceHoles(ViewController theView2D)
        {
            // Tolerates a list that was never created. After removal the list is kept but emptied,
            // so the same ids are not removed a second time.
            if (myTopographyFiducials == null)
                return;
            foreach (var theTopo in myTopographyFiducials)
                theView2D.DisplayerPrimitives.RemoveTemporary(theTopo);
            myTopographyFiducials.Clear();
        }

        /// <summary>
        /// The topography points are created as they are drawn; only their list is prepared here.
        /// </summary>
        private void createPresentationsTopographyReferenceHoles(ViewController theView2D)
        {
            // Keeps an existing list and its ids; only a missing list is allocated.
            if (myTopographyFiducials == null)
                myTopographyFiducials = new List<int>();
        }

        /// <summary>
        /// Hides the topography point presentations.
        /// </summary>
        private void erasePresentationsTopographyReferenceHoles(ViewController theView2D)
        {
            // Unlike the clear step, the ids stay in the list, so the same primitives can be shown
            // again.
            if (myTopographyFiducials == null)
                return;
            foreach (var theTopo in myTopographyFiducials)
                theView2D.DisplayerPrimitives.EraseTemporary(theTopo);
        }
        #endregion

        #region Drawing methods - single parts
        private void drawMirroringAxis(ViewController theView2d)
        {
            if (MachineControllerPritalio == null)
                return;

            if (MachineControllerPritalio.Pritalio == null)
                return;

            // No axis line is drawn for this axis value, nor when the controller or its machine is
            // missing; the axis primitive is then left untouched.
            if (MachineControllerPritalio.Pritalio.MirroringAxis == (MirroringAxisType)3)
                return;

            List<double> theMirrorAxis;

            // The colour is read from the preferences on every draw, so a changed preference shows
            // on the next draw.
            Color theAxisColor =
                myPrefController.GetColorValue("Machine", "MachineArea_Mirroring_Color");

            // create point for mirroring axis
            theMirrorAxis = new List<double>();

            // The displayer takes the line as a flat list x1, y1, x2, y2. mirroringAxisPoint is
            // called once per coordinate and reads the current settings each time.
            theMirrorAxis.Add(mirroringAxisPoint(true).X);
            theMirrorAxis.Add(mirroringAxisPoint(true).Y);
            theMirrorAxis.Add(mirroringAxisPoint(false).X);
            theMirrorAxis.Add(mirroringAxisPoint(false).Y);

            // draw mirroring axis
            theView2d.DisplayerPrimitives.DisplayTemporary(myMirrorAxisPrsID, theMirrorAxis, theAxisColor);
        }

        /// <summary>
        /// Shows one mark per holder, for at most 30 holders (the number of slots created) even
        /// when ToolCount is larger. Each mark's coordinates are the holder's X and Y followed by a
        /// fixed third value of 5.0. theDimension is reused across holders, which works because
        /// each new List copies its values.
        /// </summary>
        private void drawToolHolders(ViewController theView2d)
        {
            GALDELIO.Core.Utility.Point3D thePosition;
            List<double> thePlotCoord;
            double[] theDimension = new double[3];
            MachineLogicController.ToolOfToolHolder theToolOfToolHolder;

            for (var i = 0; i < this.MachineControllerPritalio.ToolCount && i < 30; i++)
            {
                theToolOfToolHolder = this.MachineControllerPritalio.GetToolFromHolder(i);

                thePosition = theToolOfToolHolder.Position;
                theDimension[0] = thePosition.X;
                theDimension[1] = thePosition.Y;
                theDimension[2] = 5.0;

                thePlotCoord = new List<double>(theDimension);

                // Three cases share a slot index. A filled holder whose tool is not active gets
                // the filled primitive in its tool colour, and an empty holder gets the filled
                // primitive with Color.Empty. A filled, active holder gets the outline primitive
                // in its tool colour. Only one of the slot's two primitives is updated per draw.
                if (!theToolOfToolHolder.IsActiv && theToolOfToolHolder.IsFilled)
                    theView2d.DisplayerPrimitives.DisplayTemporary(myToolsPrsFilledID[i], thePlotCoord, theToolOfToolHolder.ColorMark);
                else if (!theToolOfToolHolder.IsFilled)
                    theView2d.DisplayerPrimitives.DisplayTemporary(myToolsPrsFilledID[i], thePlotCoord, EmptyColor);
                else
                    theView2d.DisplayerPrimitives.DisplayTemporary(myToolsPrsID[i], thePlotCoord, theToolOfToolHolder.ColorMark);
            }
            // Runs after all holders are shown, and also when ToolCount is zero.
            updateToolInfo(theView2d);
        }
        #endregion
    }
}
