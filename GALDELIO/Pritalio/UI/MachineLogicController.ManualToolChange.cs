/*
 * Runs the manual mill/drill tool change: it syncs the tool controller with the tool library,
 * picks the next tool instance for the class and cycle, and asks the operator to insert a tool
 * until one exists. It then checks tool lifetime, exchanges the tool if needed and readjusts the
 * milling depth. The flags isFirstToolChange, myIgnoreToolChange, IsToolChangeActive and
 * IsMachineActive are shared with other calls and steer whether a later call changes the tool at
 * all.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.ToolLibrary;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Core.ParameterServer;


namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Die Logikschicht zwischen Pritalio (Hardware) und des GUI
    /// </summary>
    public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
    {
        #region ToolChange

        /// <summary>
        /// Führt das manuelle Werkzeugwechsel-Prozedere durch.
        /// </summary>
        /// <param name="theToolClass">Klasse des Werkzeugs, das zur Verfügung gestellt wird.</param>
        /// <param name="theToolID">Library-ID des Werkzeugs, das zur Verfügung gestellt wird.</param>
        /// <param name="theCycle">Bearbeiteter Zyklus.</param>
        /// <param name="theDepth">Fräs/Bohrtiefe.</param>
        /// <returns>Fräser/Bohrer wurde gewechselt oder ist unverändert geblieben.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ToolChangeResult processMillDrillToolChange_Manual(ToolClass theToolClass, int theToolID, double theCycle, double theDepth)
        {
            Result lResult;
            // Syncing first makes CurrentlyLoadedTool and the next-tool lookup reflect the current
            // library state.
            var lTLControl = Pritalio.ToolController;
            lTLControl.SyncWithToolLibrary();

            // On the first change the active tool id is cleared before the loaded tool is read
            // below.
            if (isFirstToolChange)
            {
                lTLControl.ActiveToolId = -1;
            }

            ToolInstance lToolLastUsed = lTLControl.CurrentlyLoadedTool;
            var lNextToolChangeTool = ProcessTools.GetNextToolInstance(theToolClass, theCycle);
            Boolean lWasMachineActive;
            double toolLifeTimeCycleMax;
            DialogResult lContinue;

            // If the next tool is the one already loaded, its life cycle is recorded. The method
            // returns early only when that value is above zero and lifetime is ignored, either
            // globally or by an earlier Ignore answer.
            if (lNextToolChangeTool != null && lNextToolChangeTool.Equals(lToolLastUsed))
            {
                myToolInUseCycle = lToolLastUsed.LifeCycle;

                if (lNextToolChangeTool.LifeCycle > 0 && (ProcessTools.IgnoreToolLifeTime || myIgnoreToolChange))
                {
                    return ToolChangeResult.OK_ToolWasNotChanged;
                }
            }

            // Solange kein passendes Werkzeug vorhanden ist, wird der Anwender zum Einsetzen aufgefordert.
            while (lNextToolChangeTool == null)
            {
                // The spindle is stopped on each prompt, and Cancel aborts the whole change.
                stopSpindle();

                if (PritalioMessages.ErrInsertMissingTool(theToolClass.ToString()) == DialogResult.Cancel)
                {
                    return ToolChangeResult.ERROR_ToolChangeWasAborted;
                }

                // IsToolChangeActive is cleared while the message box is open and then restored.
                // The library is resynced so that a newly inserted tool is found by the next
                // lookup.
                Boolean lWasToolChangeActive = IsToolChangeActive;
                IsToolChangeActive = false;
                string lToastMessageText = GALDELIO.Core.Utility.TranslationController.format("", this, new object[] { theToolClass.ToString() });
                MessageBox.Show(lToastMessageText);
                lTLControl.SyncWithToolLibrary();
                IsToolChangeActive = lWasToolChangeActive;

                lNextToolChangeTool = ProcessTools.GetNextToolInstance(theToolClass, theCycle);
            }

            IsToolChangeActive = false;
            lWasMachineActive = IsMachineActive;
            // From here on, every exit restores IsMachineActive to the value saved here.
            IsMachineActive = false;

            if (!ProcessTools.IgnoreToolLifeTime)
            {
                // Example for the first dialog value: cycle 450 with a maximum of 500 gives 100 *
                // 450 / 500 = 90.
                toolLifeTimeCycleMax = ProcessTools.MaxLifeTimeOfTool(lNextToolChangeTool.ToolClass);

                if (lNextToolChangeTool.LifeCycle > 0)
                {
                    stopSpindle();

                    lContinue = PritalioMessages.MsgToolLifetimeEnded(theToolClass,
                                                        100.0 * theCycle / toolLifeTimeCycleMax,
                                                        lNextToolChangeTool.LifeCycle * 100.0);
                    switch (lContinue)
                    {
                        // Ignore sets myIgnoreToolChange, so later calls whose next tool equals
                        // the loaded one and has a life cycle above zero return without a change.
                        case DialogResult.Ignore:
                            myIgnoreToolChange = true;
                            break;
                        case DialogResult.Yes:
                            // Yes replaces the oldest instance and sets isFirstToolChange, which
                            // forces the exchange below even for an equal tool.
                            isFirstToolChange = true;
                            ProcessTools.DeleteOldestToolInstance(theToolClass);
                            ProcessTools.CreateToolInstanceIfNone(theToolClass);
                            lNextToolChangeTool = ProcessTools.GetNextToolInstance(theToolClass, theCycle);
                            break;
                        default:
                            // Any other answer aborts and restores the machine state.
                            IsMachineActive = lWasMachineActive;
                            return ToolChangeResult.ERROR_ToolChangeWasAborted;
                    }
                }
            }

            IsToolChangeActive = true;

            // The exchange runs only when forced or when the tool differs. The current life cycle
            // is saved before the loaded tool is replaced.
            if (isFirstToolChange || !lNextToolChangeTool.Equals(lToolLastUsed))
            {
                saveCurrentLifeCycle(true);
                isFirstToolChange = false;

                lResult = lTLControl.ExchangeTool(lNextToolChangeTool);
                if (lResult != Result.OK)
                {
                    IsMachineActive = lWasMachineActive;
                    myMessages.ErrToolChange(lResult);
                    return ToolChangeResult.ERROR_Internal;
                }

                // The milling-width check is a one-shot flag. It is cleared before the measure
                // operation starts, and subscribers are then notified with theToolID and false.
                if (isCheckMillingWidth)
                {
                    isCheckMillingWidth = false;
                    UILogicController.OperationStack.StartOperation((int)OperationID.MeasureMillingWidth, null);

                    if (isMeasureManualMillingWidthNecessary && ManualToolChangeActive != null)
                    {
                        ManualToolChangeActive(
                            new Object(),
                            new Core.Utility.EventArgs.IdAndBoolEventArgs(theToolID, false));
                    }
                }

                // The result of updating the tool parameters is passed to fault monitoring instead
                // of aborting the change.
                faultMonitoring(lTLControl.UpdateToolParameters(lNextToolChangeTool), errorUnit.ToolUpdate);
            }

            IsToolChangeActive = true;
            IsMachineActive = lWasMachineActive;

            // These fields track the tool now in use, its cycle and the maximum lifetime for its
            // class.
            myToolInUseID = lNextToolChangeTool.GUID;
            myToolInUseCycle = lNextToolChangeTool.LifeCycle;
            myToolInUseMaxCycle = ProcessTools.MaxLifeTimeOfTool(lNextToolChangeTool.ToolClass);

            // The length sensor is reset before the depth result is checked, so the reset also
            // happens on failure.
            lResult = readjustMillingDepth(lNextToolChangeTool, theDepth);

            if (Pritalio.ToolLengthSensor != null)
            {
                Pritalio.ToolLengthSensor.Reset();
            }

            if (lResult != Result.OK)
            {
                myMessages.ErrAdjustMillingDepth(lResult);
                return ToolChangeResult.ERROR_Internal;
            }

            // The head is switched to drill only after a successful depth adjustment.
            switchHeadType(HeadTypes.Drill);
            return ToolChangeResult.OK_ToolWasChanged;
        }

        #endregion
    }
}
