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
            // Manual tool change: finds a tool of theToolClass whose life cycle is below theCycle,
            // asks the operator to insert or replace it, changes it, then readjusts the milling
            // depth; OK_ToolWasNotChanged only when the same used tool stays in and life time is
            // ignored.
            Result lResult;
            var lTLControl = Pritalio.ToolController;
            lTLControl.Refresh();

            // On the first change the tool in use is cleared, so the tool found below never equals
            // it and the change is always carried out.
            if (isFirstToolChange)
            {
                lTLControl.ToolInUseIndex = -1;
            }

            ToolInstance lToolLastUsed = lTLControl.ToolInUse;
            var lNextToolChangeTool = ProcessTools.getFirstToolWithLifeTimeCycleLessThan(theToolClass, theCycle);
            Boolean lWasMachineActive;
            double toolLifeTimeCycleMax;
            DialogResult lContinue;

            if (lNextToolChangeTool != null && lNextToolChangeTool.Equals(lToolLastUsed))
            {
                // Same tool as before: keep its life time as the current cycle count before any
                // early return.
                myToolInUseCycle = lToolLastUsed.LifeTime;

                if (lNextToolChangeTool.IsUsed && (ProcessTools.IsToolLifeTimeIgnored || myIgnoreToolChange))
                {
                    return ToolChangeResult.OK_ToolWasNotChanged;
                }
            }

            // Solange kein passendes Werkzeug vorhanden ist, wird der Anwender zum Einsetzen aufgefordert.
            while (lNextToolChangeTool == null)
            {
                stopSpindle();

                if (PritalioMessages.ToolWasNotFoundQuestion(theToolClass.ToString()) == DialogResult.Cancel)
                {
                    return ToolChangeResult.ERROR_ToolChangeWasAborted;
                }

                // IsToolChangeActive is switched off only while the message box is open and
                // restored afterwards.
                Boolean lWasToolChangeActive = IsToolChangeActive;
                IsToolChangeActive = false;
                string lToastMessageText = CoreResources.GetString("", this, new object[] { theToolClass.ToString() });
                MessageBox.Show(lToastMessageText);
                lTLControl.Refresh();
                IsToolChangeActive = lWasToolChangeActive;

                lNextToolChangeTool = ProcessTools.getFirstToolWithLifeTimeCycleLessThan(theToolClass, theCycle);
            }

            // Both flags are cleared during operator dialogs; IsMachineActive is restored on every
            // later return except the final depth error.
            IsToolChangeActive = false;
            lWasMachineActive = IsMachineActive;
            IsMachineActive = false;

            if (!ProcessTools.IsToolLifeTimeIgnored)
            {
                toolLifeTimeCycleMax = lNextToolChangeTool.Definition.LifeTimeCycleMax;

                if (lNextToolChangeTool.IsUsed)
                {
                    stopSpindle();

                    // The first percentage is the requested cycle over the maximum, e.g. 30 of 150
                    // gives 20; the second is LifeTime times 100.
                    lContinue = PritalioMessages.insertToolConfirmationMsg(theToolClass,
                                                        100.0 * theCycle / toolLifeTimeCycleMax,
                                                        lNextToolChangeTool.LifeTime * 100.0);
                    switch (lContinue)
                    {
                        case DialogResult.Ignore:
                            // Ignore keeps the used tool and sets myIgnoreToolChange, so later
                            // calls with the same tool return early.
                            myIgnoreToolChange = true;
                            break;
                        case DialogResult.Yes:
                            // Yes locks the old tools, adds a new one and forces a real change
                            // through isFirstToolChange.
                            isFirstToolChange = true;
                            ProcessTools.lockToolsWithToolClass(theToolClass);
                            ProcessTools.addNewToolWithToolClass(theToolClass);
                            lNextToolChangeTool = ProcessTools.getFirstToolWithLifeTimeCycleLessThan(theToolClass, theCycle);
                            break;
                        default:
                            IsMachineActive = lWasMachineActive;
                            return ToolChangeResult.ERROR_ToolChangeWasAborted;
                    }
                }
            }

            IsToolChangeActive = true;

            if (isFirstToolChange || !lNextToolChangeTool.Equals(lToolLastUsed))
            {
                // The life cycle of the outgoing tool is saved before ChangeTool replaces it.
                saveCurrentLifeCycle(true);
                isFirstToolChange = false;

                lResult = lTLControl.ChangeTool(lNextToolChangeTool);
                if (lResult != Result.OK)
                {
                    IsMachineActive = lWasMachineActive;
                    myMessages.ErrorOccured(lResult);
                    return ToolChangeResult.ERROR_Internal;
                }

                if (isCheckMillingWidth)
                {
                    // The width check runs only on the first change after it was requested, since
                    // the flag is cleared here.
                    isCheckMillingWidth = false;
                    HTerminal.Instance.ShowDialog(1049, null);

                    if (isMeasureManualMillingWidthNecessary && ManualToolChangeActive != null)
                    {
                        ManualToolChangeActive(
                            new Object(),
                            new Core.Utility.EventArgs.IdAndBoolEventArgs(theToolID, false));
                    }
                }

                faultMonitoring(lTLControl.CheckTool(lNextToolChangeTool), errorUnit.ToolUpdate);
            }

            IsToolChangeActive = true;
            IsMachineActive = lWasMachineActive;

            // These fields describe the tool now in use whether or not a change took place.
            myToolInUseID = lNextToolChangeTool.IDStr;
            myToolInUseCycle = lNextToolChangeTool.LifeTime;
            myToolInUseMaxCycle = lNextToolChangeTool.Definition.LifeTimeCycleMax;

            lResult = readjustMillingDepth(lNextToolChangeTool, theDepth);

            // The length sensor is reset whether or not the depth readjustment succeeded.
            if (Pritalio.ToolLengthSensor != null)
            {
                Pritalio.ToolLengthSensor.Reset();
            }

            if (lResult != Result.OK)
            {
                myMessages.ProcessResult(lResult);
                return ToolChangeResult.ERROR_Internal;
            }

            switchHeadType(HeadTypes.Drill);
            return ToolChangeResult.OK_ToolWasChanged;
        }

        #endregion
    }
}
