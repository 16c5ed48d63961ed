using System;
using System.Collections.Generic;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.ToolControlling.RectificationToolControllers;
using GALDELIO.Pritalio.UI.Menu;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// In dieser Klasse wird der Werkzeugmagazin-Dialog verwaltet, der Anwender kann hier Werkzeuge 
    /// laden und entladen.
    /// </summary>
    public partial class OperationToolMagazin : OperationController, IParameterizable
    {
        #region Method-members (private)

        /// <summary>
        /// This method executes the milling width measurement.
        /// </summary>
        private void executeCheckMillingWidth()
        {
            // Any exception is rethrown on the UI thread through doThrow when this runs on a
            // worker thread; otherwise it propagates unchanged to the caller.
            try
            {
                // The magazine or laser-tool view is hidden before the machine moves, and every
                // early return after a failure shows it again through showOperationView.
                hideOperationView();
                PritalioController pritalio = (PritalioController)ControllingCenter;
                List<int> toolIds = new List<int>();
                // A fine-adjustment run measures only the single tool at the fine-adjustment
                // position and ignores any selection in the magazine form.
                if (myIsToolFineAdjustmentTriggered)
                {
                    toolIds.Add(InOutPort.ToolFineAdjustmentPosition);
                }
                else if (myFormToolMagazin != null)
                {
                    toolIds.AddRange(myFormToolMagazin.SelectedTools);
                }

                // With nothing selected, no machine movement happens, and the hidden view is not
                // shown again on this path.
                if (toolIds.Count == 0)
                {
                    return;
                }

                // A magazine already held here is pushed to the controller; otherwise the
                // controller's magazine is deep-copied, so later picks work on a private copy.
                if (myMagazine != null)
                {
                    pritalio.ToolHolderMagazine = myMagazine;
                }
                else
                {
                    myMagazine = new ToolHolderMagazine();
                    ToolHolderMagazine.DeepCopy(pritalio.ToolHolderMagazine, out myMagazine);
                }

                // Move the machine to save-position (Z axcis) [forMRD].
                ControllingCenter.OperationManager.checkSavePosition();

                // Tool box should be open.
                moveToolBox(ToolBoxState.Open);

                // Start measure tool depth. measurement will be stop in coordination operation.
                var measureWidth = ControllingCenter.OperationManager.SelectedOperation as OperationMeasureMillingWidth;
                // Measuring needs the operation manager to have a width-measurement operation
                // selected; if it has not, the loop is skipped and the view stays hidden.
                if (measureWidth == null)
                {
                    return;
                }

                // The counter indexes myMeasureWidthCoords in step with toolIds, so that list
                // needs at least as many entries as tools are measured.
                int i = 0;
                foreach (var id in toolIds)
                {
                    measureWidth.MeasureArea = new AreaD(myMeasureWidthArea, myMeasureWidthCoords[i]);
                    measureWidth.Orientation = myMeasureWidthArea.Orientation;

                    // Check if tool is in the left position in the magazine. if tool ID is in the left, pick the tool and put it in the tool holder.
                    if (checkIfToolInLeftHolder(id) && (pritalio.DepthControllingMode == DepthProcessMode.LaserAutomatic))
                    {
                        // In laser-automatic depth mode, a tool belonging to the left holder is
                        // transferred there instead of being picked into the spindle.
                        transferToolFromMagToLeftHolder(pritalio, id);
                    }
                    else if (pickToolFromMagazine(id, myMagazine, true) < 0)
                    {
                        // A negative pick result means no valid tool at that position; the
                        // remaining tools are not measured.
                        showOperationView();
                        return; // No valid tool at the given position. There is no tool in the tool holder.
                    }

                    ToolShapeType typeTool;
                    Result result;

                    // A tool without tool data is measured with the shape type cast from -1, and
                    // its result is neither stored nor used to stop the loop.
                    if (pritalio.getToolData(id) == null)
                    {
                        typeTool = (ToolShapeType)(-1);
                        result = measureWidth.MeasureWidthAndHeight(id, myNumberOfMeasurements, typeTool);
                    }
                    else
                    {
                        // The bore entry for this id is taken as a tool-database node path, and
                        // its tool data is cast to MillingTool to get the shape type.
                        ToolInstance toolInMagazine = (ToolInstance)ToolDatabase.LoadNode((string)myMagazine.RequestMagazineBores()[id]);
                        typeTool = ((MillingTool)(toolInMagazine.Tooldata)).ShapeType;
                        result = measureWidth.MeasureWidthAndHeight(id, myNumberOfMeasurements, typeTool); //type from tool description xml or tooldata height
                        // Fine adjustment stores the measured data separately; otherwise the data
                        // goes back into the magazine form's row for this id.
                        if (myIsToolFineAdjustmentTriggered)
                        {
                            storeToolFineAdjustment(pritalio.getToolData(id));
                        }
                        else if (myFormToolMagazin != null)
                        {
                            myFormToolMagazin.setToolData(id, pritalio.getToolData(id));
                        }
                    }
                    // Warning message if result is out of tolerance.
                    if (result != Result.OK)
                    {
                        // Outside fine adjustment, the warning shows the stored average width and
                        // the tolerance truncated to an int, for example 0.87 gives 0.
                        if (myIsToolFineAdjustmentTriggered == false)
                        {
                            MeasureToolWidth theWidthDate = pritalio.measureToolWidthData(id);
                            double averageWidth = theWidthDate.Average;
                            double tolerance = theWidthDate.Tolerance;
                            if (pritalio.HeadType != HeadTypes.AlphaLaser)
                            {
                                myMessages.WarningMessage(Result.FAILED_ToolWidthOutOfRangeWithoutFACorrection, averageWidth, (int)tolerance, typeTool);
                            }
                            else
                            {
                                myMessages.WarningMessageForAlphaTools(Result.FAILED_ToolWidthOutOfRangeWithoutFACorrection, averageWidth, (int)tolerance, typeTool);
                            }
                        }
                        else
                        {
                            myMessages.WarningMessage(result);
                        }
                    }

                    // Tools that are not in the left holder are put back (pick id -1) before the
                    // next tool is measured.
                    if (!checkIfToolInLeftHolder(id))
                    {
                        pickToolFromMagazine(-1, myMagazine);
                    }

                    // Move the machine to height of the tool bore (Z axcis) (If the bore depth is greater than the current depth in machine) [forMRD].
                    if (pritalio.getToolData(id) != null)
                    {
                        // Before the next tool, Z is raised to the bore depth of this tool's
                        // shape, converted to machine units.
                        ControllingCenter.OperationManager.checkSavePosition(Convert.ToDouble(pritalio.getToolBoreData(typeTool).Depth).SystemToMachine());
                    }

                    // The counter is increased only after a tool has been measured completely;
                    // early returns leave it unused.
                    i++;
                }

                // After an edit-magazine run the form selection is cleared on its UI thread and
                // the button flag is reset, so the same tools are not measured again.
                if ((myFormToolMagazin != null) && myFormToolMagazin.EditMagButtonPushed.Value)
                {
                    myFormToolMagazin.Invoke(new Action(() => { myFormToolMagazin.SelectedTools = new List<int>(); }));
                    myFormToolMagazin.EditMagButtonPushed.Value = false;
                }

                // The tool that remains in the spindle after the loop is written into the magazine
                // view, provided it has tool data.
                int toolId = pritalio.getCurrentToolId();
                if (pritalio.getToolData(toolId) != null)
                {
                    if (myFormToolMagazin != null)
                    {
                        myFormToolMagazin.setToolDataInMagazine(toolId, pritalio.getToolData(toolId));
                    }
                }

                // Move the machine to height of the tool bore (Z axcis) (If the bore depth is greater than the current depth in machine) [forMRD].
                ControllingCenter.OperationManager.checkSavePosition();
                // The view is shown again only after the final move to the safe Z position.
                showOperationView();
            }
            catch (System.Exception anException)
            {
                // From a worker thread the exception is marshalled to the main form's thread and
                // rethrown there by doThrow.
                if (Application.MainForm.InvokeRequired)
                {
                    var exceptionDelegate = new throwExceptionDelegate(doThrow);
                    Application.MainForm.Invoke(exceptionDelegate, anException);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// This method hides operation views of specific pritalio type.
        /// </summary>
        private void hideOperationView()
        {
            // Alpha-laser heads use the laser-tool form; all other heads use the magazine form.
            switch (((PritalioController)ControllingCenter).HeadType)
            {
                case HeadTypes.AlphaLaser:
                    hideFormLaserTools();
                    break;
                default:
                    hideFormToolMagazin();
                    break;
            }
        }

        /// <summary>
        /// Hide operation views of Tool magazin.
        /// </summary>
        private void hideFormToolMagazin() //hide operation views of tool magazin.
        {
            // Closing a disposed form would throw, so disposed or missing forms are skipped; Close
            // is marshalled onto the form's own thread.
            if ((myFormToolMagazin != null) && !myFormToolMagazin.IsDisposed)
            {
                if (myFormToolMagazin.InvokeRequired)
                {
                    Action closingDelegate = delegate
                    {
                        myFormToolMagazin.Close();
                    };

                    myFormToolMagazin.Invoke(closingDelegate);

                }
                else
                {
                    myFormToolMagazin.Close();
                }
            }
        }

        /// <summary>
        /// Hide operation views of laser tools.
        /// </summary>
        private void hideFormLaserTools() //hide operation views of laser tools.
        {
            if ((myFormLaserTools != null) && !myFormLaserTools.IsDisposed)
            {
                if (myFormLaserTools.InvokeRequired)
                {
                    Action closingDelegate = delegate
                    {
                        myFormLaserTools.Close();
                    };

                    myFormLaserTools.Invoke(closingDelegate);

                }
                else
                {
                    myFormLaserTools.Close();
                }
            }
        }

        /// <summary>
        /// This method shows operation views of specific pritalio type.
        /// </summary>
        private void showOperationView()
        {
            // During fine adjustment no view is shown again.
            if (!myIsToolFineAdjustmentTriggered)
            {
                PritalioController pritalio = (PritalioController)ControllingCenter;
                // S103 and S103_HVi machines also use the laser-tool form, even though their head
                // is not Alpha laser.
                if ((pritalio.HeadType == HeadTypes.AlphaLaser)
                    || (pritalio.Types == PritalioTypes.S103)
                    || (pritalio.Types == PritalioTypes.S103_HVi))
                {
                    showFormLaserTools();
                }
                else
                {
                    // The box is opened so the magazine can be used while the form is shown; when
                    // the form is modal, the closing move runs only after the dialog returns.
                    moveToolBox(ToolBoxState.Open);
                    // With an automatic tool exchanger the magazine form is shown modal; otherwise
                    // it is shown modeless.
                    showFormToolMagazin(pritalio.ToolExchangeType == ToolExchangeType.ToolExchanger);
                    moveToolBox(ToolBoxState.Closing);
                }
            }
        }

        /// <summary>
        /// Show operation views of Tool magazin.
        /// </summary>
        private void showFormToolMagazin(bool theShowModal) //show operation views of tool magazin.
        {
            // Showing a disposed form would throw, so disposed or missing forms are skipped.
            if ((myFormToolMagazin != null) && !myFormToolMagazin.IsDisposed)
            {
                if (myFormToolMagazin.InvokeRequired)
                {
                    Action openingDelegate = delegate
                    {
                        if (theShowModal)
                        {
                            myFormToolMagazin.ShowDialog(Application.MainForm);
                        }
                        else
                        {
                            myFormToolMagazin.Show(Application.MainForm);
                        }
                    };

                    myFormToolMagazin.Invoke(openingDelegate);
                }
                else
                {
                    if (theShowModal)
                    {
                        myFormToolMagazin.ShowDialog(Application.MainForm);
                    }
                    else
                    {
                        myFormToolMagazin.Show(Application.MainForm);
                    }
                }
            }
        }

        /// <summary>
        /// Show operation views of laser tools.
        /// </summary>
        private void showFormLaserTools() //show operation views of laser tools.
        {
            // The laser-tool form is always shown modal, owned by the main form.
            if ((myFormLaserTools != null) && !myFormLaserTools.IsDisposed)
            {
                if (myFormLaserTools.InvokeRequired)
                {
                    Action openingDelegate = delegate
                    {
                        myFormLaserTools.ShowDialog(Application.MainForm);
                    };

                    myFormLaserTools.Invoke(openingDelegate);
                }
                else
                {
                    myFormLaserTools.ShowDialog(Application.MainForm);
                }
            }
        }

        /// <summary>
        /// Handles the all-event, call on releases exceptions.
        /// </summary>
        /// 
        /// <param name="anException">Exception which was thrown.</param>
        /// <remarks>Private method is used as callback delegate in function executeCheckMillingWidth().</remarks>
        private void doThrow(Exception anException)
        {
            // Rethrowing here on the UI thread resets the stack trace of the original exception.
            throw anException;
        }

        /// <summary>
        /// Triggered if cover state changed.
        /// </summary>
        /// 
        /// <param name="theSender">Event sender</param>
        /// <param name="theArgs">CoverStateEventArgs</param>
        private void onCoverStateChanged(object theSender, CoverStateEventArgs theArgs)
        {
            updateView();
        }

        /// <summary>
        /// Moves the box to the given state.
        /// </summary>
        /// 
        /// <param name="theState">Tool Box State</param>
        private Result moveToolBox(ToolBoxState theState)
        {
            // Only machines with a tool exchanger have a tool box to move; all others report OK
            // without any movement.
            if (((PritalioController)ControllingCenter).ToolExchangeType == ToolExchangeType.ToolExchanger)
            {
                return (ControllingCenter as MachineLogicController).ToolBox.MoveToolBox(theState);
            }
            return Result.OK;
        }

        /// <summary>
        /// This method pickes the selected tool or puts the current tool back.
        /// </summary>
        /// 
        /// <param name="theSender">Event sender</param>
        /// <param name="theArgs">IdAndBoolEventArgs</param>
        private void onPickTool(object theSender, IdAndBoolEventArgs theArgs)
        {
            MachineLogicController aMachine = ControllingCenter as MachineLogicController;
            if (aMachine != null)
            {
                // A true value picks the tool with the given id; false returns the current tool to
                // the magazine (pick id -1).
                if (theArgs.Value)
                {
                    pickToolFromMagazine((int)theArgs.Id, myMagazine);
                }
                else
                {
                    pickToolFromMagazine(-1, myMagazine);
                }
            }
            // The view is refreshed even when the controller is not a MachineLogicController.
            updateView();
        }

        #endregion
    }
}
