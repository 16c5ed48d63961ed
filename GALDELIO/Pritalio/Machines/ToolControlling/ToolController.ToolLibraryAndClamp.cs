using System;
using System.Collections.Generic;
using System.Linq;

using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.Pritalio.Machines.ToolControlling {
    public partial class ToolController {
        #region Methods

        #region Private

        /// <summary>
        /// Resets the last calibrated Z position of the tool base
        /// </summary>
        private void resetLastCalibratedZATB() {
            // LastCalibratedZ2_mm (the Z at the tool base) is cleared to -1 only when a tool depth
            // sensor is configured and the adjuster has one; otherwise the setting is left as it is.
            if (m_Pritalio.PritalioSettings.ToolDepthSensor != null && m_MillingDepthAdjuster.HasToolSensor) {
                Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = -1;
            }
        }

        #endregion Private

        #region Internal

        /// <summary>Synchronizes tooldata from laser storage and globalstate laser with the library.</summary>
        /// <returns></returns>
        public GALDELIO.Core.Client.IContracts.Enumerations.Result SyncWithToolLibrary() {
            // Every failure is swallowed and the method always returns OK, so a broken or missing
            // tool table never stops the caller; the magazine keeps whatever state it had.
            try {
                // if active settings are not set we are in problem: because we can't read data into globalstate laser!!!
                if (m_Pritalio == null || m_Pritalio.ToolLibrary == null || m_Pritalio.ToolLibrary.ToolDataHandler == null ||
                    m_Pritalio.PritalioSettings == null || m_Pritalio.PritalioSettings.ToolHolderMagazine == null) {
                    // Without the library or the magazine there is nothing to match against, so
                    // the sync is skipped and OK is still returned.
                    return GALDELIO.Core.Client.IContracts.Enumerations.Result.OK; // continue without sync
                }

                // run through toolholders and load external stored toolholderdata into internal globalstate
                for (int i = 1; i <= m_Pritalio.PritalioSettings.ToolHolderMagazine.Count; i++) {
                    // An exception on one spot only skips that spot; the loop goes on with the
                    // next index.
                    try {
                        if (m_Pritalio.PritalioSettings.ToolHolderMagazine[i] == null) {
                            continue;
                        }

                        ToolHolderMagazineSpot aSpot = m_Pritalio.PritalioSettings.ToolHolderMagazine[i];
                        if (aSpot == null || string.IsNullOrEmpty(aSpot.ToolInstance_GUID)) { // if ther is no toolname set in global state -> ignore this one.
                            continue;
                        }

                        GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState currentToolIn = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.Undefined;
                        GALDELIO.Core.ToolLibrary.ToolInstance aToolFromLibrary = m_Pritalio.ToolLibrary.ToolDataHandler.FindToolInstancesByGUID(aSpot.ToolInstance_GUID);
                        if (aToolFromLibrary == null) {
                            // currentToolIn is always Undefined here, so the material check always
                            // runs. The spot becomes unknown only when the library lists at least
                            // one non-null material; with no materials, or only null ones, the
                            // spot is left unchanged and is not written back.
                            if (currentToolIn == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.Undefined) {
                                IEnumerable<GALDELIO.Core.ToolLibrary.Material> materials = m_Pritalio.ToolLibrary.ToolDataHandler.GetAvailableMaterials();
                                if (materials != null) {
                                    foreach (GALDELIO.Core.ToolLibrary.Material aMaterial in materials) {
                                        if (aMaterial != null) {
                                            currentToolIn = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.No;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (currentToolIn == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.No) {
                                // we are not allowed to add custom tools to tool-library - just use presets.
                                aSpot.ToolInstance_GUID = UnknownToolInToolHolder;
                                aSpot.Tool = UnknownToolInToolHolder;
                                aSpot.ToolType_ClassId = UnknownToolInToolHolder;
                                aSpot.PresentCycle = 0;
                                aSpot.OffsetOnRamp_mm = 0;
                            } else {
                                continue;
                            }
                        } else {
                            // A known tool copies its ramp offset and life time; the class id is
                            // overwritten only when the library tool has a class.
                            aSpot.OffsetOnRamp_mm = aToolFromLibrary.OffsetOnRamp;
                            aSpot.PresentCycle = aToolFromLibrary.LifeCycle;
                            if (aToolFromLibrary.ToolClass != null) {
                                aSpot.ToolType_ClassId = aToolFromLibrary.ToolClass.ClassID;
                            }

                            // everything went well - we are in symc with tll.
                            if (i == ActiveToolId) {
                                m_ActiveToolOffsetOnRamp_mm = aToolFromLibrary.OffsetOnRamp;
                                m_LifeCycleOfCurrentTool = aToolFromLibrary.LifeCycle;

                                if (m_CurrentlyLoadedTool != null && m_CurrentlyLoadedTool.CurrentToolTask != null) {
                                    GALDELIO.Core.ToolLibrary.ToolTask theCurrentTask = m_CurrentlyLoadedTool.CurrentToolTask;
                                    // GetToolTask hands its task back through theCurrentTask,
                                    // which is a local, so the value it sets is not kept once this
                                    // block ends.
                                    Common.ToolControllerUtility.GetToolTask(m_CurrentlyLoadedTool, m_Pritalio, out theCurrentTask);
                                }
                            }
                        }

                        // The spot is written back into its index so the magazine holds the
                        // updated values.
                        m_Pritalio.PritalioSettings.ToolHolderMagazine[i] = aSpot;
                    } catch (System.Exception) {
                        //some weird tool handling. Next!
                    }
                }
            } catch (System.Exception) {
                //tooltable is broken - try to take the laser over as it is.
            }

            return GALDELIO.Core.Client.IContracts.Enumerations.Result.OK;
        }

        /// <summary>Get state of clamp(s)</summary>
        /// <param name="theClamp">Clamp to get state from</param>
        /// <param name="theState">theState provides a state value</param>
        /// <returns>Result</returns>
        internal GALDELIO.Core.Client.IContracts.Enumerations.Result GetClampState(ClampTypes theClamp, out ToolClampState theState) {
            GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers.ToolClamp clampController = null;

            switch (theClamp) {
            case ClampTypes.Main:
                clampController = m_Pritalio.Clamp;
                break;

            case ClampTypes.Auxiliary:
                ToolExchangeWithAuxiliaryClamp toolExchangeWithAuxiliaryClamp = m_ToolExchange as ToolExchangeWithAuxiliaryClamp;
                if (toolExchangeWithAuxiliaryClamp != null) {
                    clampController = toolExchangeWithAuxiliaryClamp.AuxiliaryClamp;
                }
                break;

            case ClampTypes.ExchangePosition:
                ToolExchangeWithAuxiliaryClamp toolExchangeWithAuxiliaryClampExchange = m_ToolExchange as ToolExchangeWithAuxiliaryClamp;
                if (toolExchangeWithAuxiliaryClampExchange != null) {
                    clampController = toolExchangeWithAuxiliaryClampExchange.ExchangePositionClamp;
                }
                break;
            }

            // A clamp type with no controller, for example auxiliary or exchange position when the
            // exchange has no auxiliary clamp, is reported as NotAvailable with OK rather than as
            // an error.
            if (clampController == null) {
                theState = ToolClampState.NotAvailable;
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.OK;
            }

            theState = clampController.State;
            // The cached state is trusted unless it is Unknown. Only then is the machine asked,
            // and a failed read returns its error while theState keeps whatever the read left in
            // it.
            if (theState == ToolClampState.Unknown) {
                GALDELIO.Core.Client.IContracts.Enumerations.Result restult =  clampController.ReadClampStateFromMachine(out theState);
                clampController = null;

                if (restult != GALDELIO.Core.Client.IContracts.Enumerations.Result.OK) {
                    return restult;
                }
            }

            return GALDELIO.Core.Client.IContracts.Enumerations.Result.OK;
        }

        /// <summary>Set state of clamp(s)</summary>
        /// <param name="theClamp">Clamp to set state to</param>
        /// <param name="theState">Value of state to set</param>
        /// <returns>Result</returns>
        internal GALDELIO.Core.Client.IContracts.Enumerations.Result SetClampState(ClampTypes theClamp, ToolClampState theState) {
            // The result starts as -1 cast to Result, so when no controller exists for the clamp
            // the caller gets this value back instead of OK.
            GALDELIO.Core.Client.IContracts.Enumerations.Result result = (GALDELIO.Core.Client.IContracts.Enumerations.Result) (-1);
            GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers.ToolClamp clampController = null;

            // Only Open and Closed can be requested; any other state is refused before a clamp is
            // looked up.
            if (theState != ToolClampState.Open && theState != ToolClampState.Closed) {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.InvalidParameter;
            }

            switch (theClamp) {
            case ClampTypes.Main:
                clampController = m_Pritalio.Clamp;
                break;

            case ClampTypes.Auxiliary:
                ToolExchangeWithAuxiliaryClamp toolExchangeWithAuxiliaryClamp = m_ToolExchange as ToolExchangeWithAuxiliaryClamp;
                if (toolExchangeWithAuxiliaryClamp != null) {
                    clampController = toolExchangeWithAuxiliaryClamp.AuxiliaryClamp;
                }
                break;

            case ClampTypes.ExchangePosition:
                ToolExchangeWithAuxiliaryClamp toolExchangeWithAuxiliaryClampExchange = m_ToolExchange as ToolExchangeWithAuxiliaryClamp;
                if (toolExchangeWithAuxiliaryClampExchange != null) {
                    clampController = toolExchangeWithAuxiliaryClampExchange.ExchangePositionClamp;
                }
                break;
            }

            if (clampController != null) {
                if (theState == ToolClampState.Open) {
                    result = clampController.Open();
                } else if (theState == ToolClampState.Closed) {
                    result = clampController.Close();
                }
                clampController = null;
            }

            return result;
        }

        /// <summary>Create a TransactionID for a specific Operation and add it to submitted TransactionTable</summary>
        /// <param name="theOperationInfo">Operation specific information</param>
        /// <param name="theLocker">Thread locking object</param>
        /// <param name="theTransactions">Dictionary containing pending machine commands</param>
        internal void SetTransactionId(string theOperationInfo, object theLocker, Dictionary<uint, TransactionData> theTransactions) {
            uint aTransactionId = m_Pritalio.Transactions.GetUnusedTransactionId();

            lock (theLocker) {
                // Only ids below 1000 are checked against the pending table and redrawn until
                // free; an id of 1000 or more is added without this check, so Dictionary.Add
                // throws if that id is already pending.
                if (aTransactionId < 1000u) {
                    while (theTransactions.ContainsKey(aTransactionId)) {
                        aTransactionId = m_Pritalio.Transactions.GetUnusedTransactionId();
                    }
                }

                // Every id made here is recorded as an OpenClamp transaction, whatever operation
                // theOperationInfo describes. Creating and adding happen under the same lock, so
                // another thread using the same locker cannot slip a duplicate in between.
                m_Pritalio.Transactions.CurrentTransactionData = new TransactionData(TransactionOperations.OpenClamp, aTransactionId, theOperationInfo);
                theTransactions.Add(aTransactionId, m_Pritalio.Transactions.CurrentTransactionData);
            }
        }

        #endregion
        #endregion Methods
    }
}
