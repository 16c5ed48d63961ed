using System;
using System.Linq;
using System.ComponentModel;

#pragma warning disable 1591
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Enumerations.Camera;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Layer;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.UI;
using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Calibration;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>Custom Operation für das Aufnehmen von Material.</summary>
    public partial class OperationMaterialPlacement : OperationTransaction, IParameterizable
    {
# pragma warning restore 1591

        #region Input events

        private void onMachineMovingDown(object theSender, CancelEventArgs theArgs)
        {
            HeadTypes aHead = myPritalio.HeadController.GetCurrentMillingHeadType();

            theArgs.Cancel = false;
        }
#if true

        private bool checkToolConditions()
        {
            HeadTypes aHead = myPritalio.HeadController.GetCurrentMillingHeadType();
            switch (aHead)
            {
                case HeadTypes.TeachCamera:
                    return true;

                case HeadTypes.Milling:
                    return false;

                case HeadTypes.Nibbler:
                    // Try to pick up correct tool?
                    return pickLongToolIfNeeded();

                default:
                    return false;
            }
        }

        private bool pickLongToolIfNeeded()
        {
            Point4D aPosition = null;
            Result aRes = ((HeadController)myPritalio.HeadController).GetHeadPosition(CurrentPosition.Machine, ref aPosition);

            if (aRes != Result.OK)
            {
                placementErrorMessages(aRes);
                return false;
            }

            if (aPosition == null)
            {
                placementErrorMessages(aRes);
                return false;
            }

            if (myPritalio.Data.ToolState != TripleState.True)
            {
                // Get rid of the installed tool.
                if (removeTool() != Result.OK)
                {
                    placementErrorMessages(Result.ToolNotInList);
                    return false;
                }

                if (!ApplicationHelper.WaitForMachineIdle(true))
                {
                    placementErrorMessages(Result.ToolNotInList);
                    return false;
                }
            }

            if (isUsableTool((ToolInstance)myPritalio.ToolChanger.CurrentToolInstance))
            {
                // Current tool fine for the job. No changes neccessary.
                return true;
            }

            ToolDataHandler aHandler = (ToolDataHandler)Application.ToolDataHandler;

            // try to pickup any usable tool
            for (int i = 1; i <= myPritalio.ToolChanger.NumberOfReferencePositions; i++)
            {
                string aToolname = myPritalio.ToolChanger.Positions[i].ToolIDExternal;

                ToolInstance anInstance = (ToolInstance)aHandler.GetToolInstance(aToolname);

                if (!isUsableTool(anInstance))
                    continue;

                if (ToolChangerHelper.PickupTool(i) != Result.OK)
                {
                    placementErrorMessages(Result.ToolNotInList);
                    return false;
                }

                // Get head back to the previous position
                aRes = myMachine.Move(aPosition, true);

                if (aRes != Result.OK)
                {
                    placementErrorMessages(aRes);
                    return false;
                }

                return true;
            }

            placementErrorMessages(Result.ToolNotInList);
            return false;
        }

        private Result removeTool()
        {
            bool autoHomingWasOn = myMachine.EnableAutoHoming;
            myMachine.EnableAutoHoming = true;

            Result aResult = myPritalio.ToolChanger.RemoveToolWithOutUpdateToolAndTask();

            myMachine.EnableAutoHoming = autoHomingWasOn;

            return aResult;
        }
#endif
        private void placementErrorMessages(Result theError)
        {
            LayoutTask.Technology.AppendErrorMessages(ApplicationHelper.GetEnum(RXU.tg.sbsbtg.bsfGshQkCGW.bstrBtAZ.sXBdAsZ(39690), this), ApplicationHelper.GetEnum(RXU.tg.sbsbtg.bsfGshQkCGW.bstrBtAZ.sXBdAsZ(39752), this));
        }

        private bool isUsableTool(ToolInstance theInstance)
        {
            if (theInstance == null)
                return false;

            ToolTask aTask = (ToolTask)theInstance.ToolTask;
            if (aTask == null)
            {
                aTask = (ToolTask)Application.ToolList.GetTask(theInstance.Tool);

                if (aTask == null)
                    return false;

                if (!aTask.IsValid)
                    return false;
            }

            if (!theInstance.Tool.Category.IsLong())
            {
                return false;
            }

            if (theInstance.Tool.Geometry.Frontline < 0.8)
                return false;

            return true;
        }

#pragma warning disable 1591

        private void onPritalioInfo(object theSender, InfoEventArgs theArgs)
        {
            Int32 aRes;
            if (theArgs == null)
                return;

            aRes = theArgs.code;

            switch (aRes)
            {
                case 11: //PosCalibration - Pritalio initialisiert
                    updateSurfaceBlock();
                    break;
            }
        }


#pragma warning restore 1591
        private void onTeachZOffsetRequested(object sender, EventArgs e)
        {
            myDialog.Hide();

            OperationManager.Instance.InstallOperation((int)OperationConstants.MATERIAL_SETTINGS_ZOFFSET, TeachCameraSettings.TeachCameraMode.TakeAlignmentImages);

            updateSurfaceBlock();

            myDialog.Show();
        }

        #endregion

        #region Overloads
#pragma warning disable 1591
        /// <summary/>
        public override bool IsValid(Int32 theOtherOperationID)
        {
            switch (theOtherOperationID)
            {
                // erlaubt, soll aber das andere überschreiben
                case (int)OperationConstants.MATERIAL_PLACEMENT:
                    return true;
                // löst diese Aufgabe ab
                case (int)OperationConstants.MATERIAL_SETTINGS_ZOFFSET:
                    return true;

                default:
                    if (OperationHelper.IsMaterialOperation(theOtherOperationID))
                    {
                        return true;
                    }
                    return base.IsValid(theOtherOperationID);
            }
        }
#pragma warning restore 1591
        #endregion

        #region Methods

        private void updateSurfaceBlock()
        {
            if (myDialog == null)
                return;

            if (myDialog.IsDisposed)
                return;

            myDialog.Invoke(new Action(() =>
        {
            myDialog.ToolLength = myPritalio.Data.ToolData.CurrentToolLength;

            HeadTypes aHead = HeadTypes.None;
            if (myMachine.Pritalio.HeadController != null)
            {
                aHead = myMachine.Pritalio.HeadController.GetCurrentMillingHeadType();
            }

            myDialog.ToolPickupOrDepositEnabled = (myMachine != null && myMachine.Pritalio != null && myMachine.Pritalio.Data != null && myMachine.Pritalio.Data.ToolData != null && myMachine.Pritalio.Data.ToolData.Count > 0) || aHead == HeadTypes.Nibbler;

            myDialog.CurrentHeadType = aHead;
        }));
        }

        private void checkValuesDefined()
        {
            //default values
            if (myPritalio.Data.ToolData.OpSubtractFromToolLength < 0)
            {
                myPritalio.Data.ToolData.OpSubtractFromToolLength = 1.55;
            }

            if (myPritalio.Data.OperationData.OpCuttingSafetyDistance < 0)
            {
                myPritalio.Data.OperationData.OpCuttingSafetyDistance = 2.0;
            }
            if (!myPritalio.Data.ToolData.IsTeachCameraStartDepthDefined)
            {
                myPritalio.Data.ToolData.TeachCameraStartDepth = 0.018;
            }

        }

#pragma warning disable 1591
        /// <summary/>
        protected override void onViewOk(object theSender, EventArgs theArgs)
        {
            base.onViewOk(theSender, theArgs);

            double aToolLengthDifference = myPritalio.Data.ToolData.CurrentToolLength - myDialog.ToolLength;
            myMachine.DisableSurfaceCheck = Math.Abs(aToolLengthDifference) > 0.001;

            myPritalio.Data.ToolData.CurrentToolLength = myDialog.ToolLength;

            myPritalio.Data.MaterialData.OpZAxisPos = -1d;

            if (Math.Abs(myPritalio.Data.ToolData.CurrentToolLength - myPritalio.Data.OpMaterialWidth) > 1d && myPritalio.Data.ToolData.EnableTooledBlock)
            {
                // Verschiebung der X Achse zum Hotspot des Blocks
                if (myPritalio.ToolChanger.Settings.IsLaserTest)
                {
                    myPritalio.Data.ToolData.OpXAxisPos += myPritalio.Data.OpMaterialWidth - myPritalio.Data.ToolData.CurrentToolLength - 5d; // Lasertest
                }
                else
                {
                    myPritalio.Data.ToolData.OpXAxisPos += myPritalio.Data.OpMaterialWidth - myPritalio.Data.ToolData.CurrentToolLength - 2.1d; // Padside
                }
            }

            Application.CurrentProject.IsModified = true;

            if (myPritalio.Data.OpMaterialTypeSelection != 0)
            {
                ApplicationHelper.MessageService.ShowMessageDialog(MSG_TYPE.MTYPE_INFORMATION, ApplicationHelper.GetEnum(RXU.tg.sbsbtg.bsfGshQkCGW.bstrBtAZ.sXBdAsZ(39802), this));
            }

            myMachine.ApplySettings();

            ExecutionStatus = ExecutionStatus.Finished;

            CloseView();

            ApplicationHelper.ZoomToArea(((Polyline2D)myMachine.WorkingArea).Points[0], ((Polyline2D)myMachine.WorkingArea).Points[2]);

            ApplicationHelper.RefreshViews();

            Finish();

            Application.MainView.NeedsRedraw = true;
        }

        #endregion

        #region Static Methods

        /// <summary>Callback for Integrity Checks.</summary>
        /// <remarks>
        ///   Called from OperationIntegrityChecks.
        /// </remarks>
        public static void UpdateProjectPlacement()
        {
            Rect2D aMaterialSize = null;

            Polyline2D aMaterialPosition = null;
            double aMaterialDepth = -1;
            if (OperationMaterialProperties.GetMaterialSize(out aMaterialSize, out aMaterialDepth))
            {
                aMaterialPosition = (Polyline2D)LayerConnectionLine.GetMaterialPosition();

                if (aMaterialPosition == null)
                    return;

                if (!LayoutTask.IsLineInsideRim(aMaterialPosition))
                {
                    OperationIntegrityChecks.AutomaticMaterialResizeToFitIntoMachine(new Point2D(aMaterialSize.Width, aMaterialSize.Height), aMaterialPosition);                                        // Umlagern des Materials zwecks Berührungsfreiheit 
                }
            }
        }

#pragma warning restore 1591
        #endregion
    }
}
