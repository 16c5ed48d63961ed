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
        /// Releases every machine-view primitive, unlike erasing, which only hides them. The holder
        /// ID lists are emptied afterwards, so the view must be created again before drawing.
        /// </summary>
        protected override void clearPresentationsMachineView(ViewController theView2D)
        {
            PrimitiveDisplayer theMachineViewManager;

            // Ref-Hole 2D-Topo
            this.clearPresentationsTopographyReferenceHoles(theView2D);

            // Clear Limit
            theMachineViewManager = (PrimitiveDisplayer)theView2D;

            theMachineViewManager.Clear(myServiceAreaPrsID);
            theMachineViewManager.Clear(myMirrorAxisPrsID);

            // Ref-Hole
            theMachineViewManager.Clear(myRefHole1stID);
            theMachineViewManager.Clear(myRefHole2ndID);

            // Tool range
            theMachineViewManager.Clear(myToolRampID);
            theMachineViewManager.Clear(myToolRampBlockID);

            // ToolHolder
            if (myToolsPrsID != null)
            {
                foreach (var theToolSeqID in myToolsPrsID)
                    theMachineViewManager.Clear(theToolSeqID);
                // Emptying the list keeps a second clear from releasing the same IDs twice and
                // makes a later erase skip the holder loop.
                myToolsPrsID.Clear();
            }

            if (myToolsPrsFilledID != null)
            {
                foreach (var theToolSeqID in myToolsPrsFilledID)
                    theMachineViewManager.Clear(theToolSeqID);
                myToolsPrsFilledID.Clear();
            }
        }

        protected override void createPresentationsMachineView(ViewController theView2D)
        {
            PrimitiveDisplayer theMachineViewManager;
            int theToolCounter;

            // create topography presentation
            this.createPresentationsTopographyReferenceHoles(theView2D);

            // Create Limit
            theMachineViewManager = (PrimitiveDisplayer)theView2D;
            // Each overlay is created with a primitive type and a second numeric argument; the
            // returned ID is kept so draw, erase and clear can address the same primitive later.
            myServiceAreaPrsID = theMachineViewManager.Create((PrimitiveType)2, -3);

            myMirrorAxisPrsID = theMachineViewManager.Create((PrimitiveType)3, -15);

            // Ref-Hole
            myRefHole1stID = theMachineViewManager.Create((PrimitiveType)16, -2);
            myRefHole2ndID = theMachineViewManager.Create((PrimitiveType)16, -2);

            // Tool range
            myToolRampID = theMachineViewManager.Create((PrimitiveType)17, -3);
            myToolRampBlockID = theMachineViewManager.Create((PrimitiveType)2, -3);

            // ToolHolder
            for (theToolCounter = 0; theToolCounter < 30; theToolCounter++)
            {
                // Each of the 30 holder slots gets two primitives at the same index: an outline
                // for the active tool and a filled mark for inactive or empty holders. Both lists
                // must stay in step, because drawing and erasing index them with the same counter.
                myToolsPrsID.Add(theMachineViewManager.Create((PrimitiveType)1, -2));
                myToolsPrsFilledID.Add(theMachineViewManager.Create((PrimitiveType)16, -2));
            }
        }

        protected override void erasePresentationsMachineView(ViewController theView2D)
        {
            PrimitiveDisplayer theMachineViewManager;
            int theToolCounter;

            this.erasePresentationsTopographyReferenceHoles(theView2D);

            theMachineViewManager = (PrimitiveDisplayer)theView2D;

            // Ref-Hole 2D-Topo
            if (myTopographyFiducials != null)
            {
                // Topography fiducials are released here, not just hidden, and their list is
                // emptied, so they have to be rebuilt before they can be shown again.
                foreach (var theTopo in myTopographyFiducials)
                    theMachineViewManager.Clear(theTopo);
                myTopographyFiducials.Clear();
            }

            // Erase Limit
            theMachineViewManager.Erase(myServiceAreaPrsID);
            theMachineViewManager.Erase(myMirrorAxisPrsID);

            // Ref-Hole
            theMachineViewManager.Erase(myRefHole1stID);
            theMachineViewManager.Erase(myRefHole2ndID);

            // Tool range
            theMachineViewManager.Erase(myToolRampID);
            theMachineViewManager.Erase(myToolRampBlockID);

            // ToolHolder
            if (myToolsPrsID == null || myToolsPrsID.Count != 30)
                return;

            for (theToolCounter = 0; theToolCounter < 30; theToolCounter++)
            {
                theMachineViewManager.Erase(myToolsPrsID[theToolCounter]);
                theMachineViewManager.Erase(myToolsPrsFilledID[theToolCounter]);
            }
        }

        protected override void drawPresentationsMachineView(ViewController theView2D)
        {
            // Order of the calls sets draw order; the mirroring axis and topography points come
            // after the holders.
            drawMachineAreas(theView2D);
            drawReferenceHoleCollisionArea(theView2D);
            drawToolRamp(theView2D);
            drawToolHolders(theView2D);
            drawMirroringAxis(theView2D);
            drawTopographyPoints(theView2D);
        }
        #endregion

        #region Drawing methods - single parts
        private void drawMirroringAxis(ViewController theView2d)
        {
            if (MachineControllerPritalio == null)
                return;

            if (MachineControllerPritalio.MirroringAxis == null)
                return;

            // Axis type 3 draws nothing; the primitive keeps whatever it last showed.
            if (MachineControllerPritalio.MirroringAxis.AxisType == (MirroringAxisType)3)
                return;

            List<double> theMirrorAxis;

            Color theAxisColor =
                myPrefController.RetrieveColorPreference(null, PreferenceKey.MachineArea_Mirroring_Color);

            // create point for mirroring axis
            theMirrorAxis = new List<double>();

            // The axis is passed as a flat list: start X, start Y, end X, end Y.
            theMirrorAxis.Add(myMachineController.MirroringAxisStart.X);
            theMirrorAxis.Add(myMachineController.MirroringAxisStart.Y);
            theMirrorAxis.Add(myMachineController.MirroringAxisEnd.X);
            theMirrorAxis.Add(myMachineController.MirroringAxisEnd.Y);

            // draw mirroring axis
            ((PrimitiveDisplayer)theView2d).DisplayTemporary(myMirrorAxisPrsID, theMirrorAxis, theAxisColor);
        }

        private void drawToolHolders(ViewController theView2d)
        {
            GALDELIO.Core.Utility.Point3D thePosition;
            List<double> thePlotCoord;
            double[] theDimension = new double[3];
            MachineLogicController.ToolOfToolHolder theToolOfToolHolder;

            // The loop stops at 30 even if the machine reports more holders, because only 30
            // holder primitives exist.
            for (var i = 0; i < this.MachineControllerPritalio.ToolHolderCount && i < 30; i++)
            {
                theToolOfToolHolder = this.MachineControllerPritalio.GetTools(i);

                thePosition = theToolOfToolHolder.Position;
                theDimension[0] = thePosition.X;
                theDimension[1] = thePosition.Y;
                // The third value is fixed at 5.0 for every holder; only the position comes from
                // the tool data.
                theDimension[2] = 5.0;

                thePlotCoord = new List<double>(theDimension);

                // An inactive filled holder shows the filled mark in the tool color. An empty
                // holder shows the same mark in EmptyColor. Only an active filled holder uses the
                // outline primitive. The primitive not chosen is left untouched, so it can still
                // show an earlier state.
                if (!theToolOfToolHolder.IsActiv && theToolOfToolHolder.IsFilled)
                    ((PrimitiveDisplayer)theView2d).DisplayTemporary(myToolsPrsFilledID[i], thePlotCoord, theToolOfToolHolder.ColorMark);
                else if (!theToolOfToolHolder.IsFilled)
                    ((PrimitiveDisplayer)theView2d).DisplayTemporary(myToolsPrsFilledID[i], thePlotCoord, EmptyColor);
                else
                    ((PrimitiveDisplayer)theView2d).DisplayTemporary(myToolsPrsID[i], thePlotCoord, theToolOfToolHolder.ColorMark);
            }
            // Tool info is refreshed after every holder has been drawn, even when no holders were
            // drawn.
            updateToolInfo(theView2d);
        }
        #endregion
    }
}
