/*
 * Moves a tool along a calibrated adjusting ramp so that it ends up at a wanted milling depth or
 * width, and records the tool height that results. AdjustDepth and AdjustWidth turn the wanted
 * value into a distance along the ramp, using linear interpolation between calibration points and
 * optional corrections. Both then call adjustAtDistance, which takes clamp control and runs
 * executeAdjusting on a pool thread through delegate BeginInvoke, pumping UI messages until it
 * ends. executeAdjusting drives Z, XY and the clamp and tags each command as a transaction in a
 * dictionary guarded by m_DictionaryLocker; the TransactionFinished handler removes the tags, and
 * synchronizeMachine waits until none remain. The calibration lives in the settings, with an XML
 * file as fallback, and the config and teaching dialogs edit it live, keeping a deep copy so that
 * a cancel can restore it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;
using GALDELIO.Core.Client;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.StateControlling.TransactionHandling;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
    /// <summary>
    /// Ramp adjuster variant that reports both depth variants, width adjustment and a ramp as
    /// supported. It uses the inherited m_Controller, IsCurrentlyAdjusting, HasAdjustingBeenAborted
    /// and m_AbortExecutionEventHandler for all machine access and run state.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class MillingDepthAdjusterS63 : MillingDepthAdjuster
    {
        #region members...

        /// <summary>
        /// Handle of the executeAdjusting call that is in flight. While it is non-null,
        /// adjustAtDistance answers SERVICE_BUSY instead of starting a second run, and its finally
        /// block sets it back to null.
        /// </summary>
        protected IAsyncResult m_AdjustState;

        /// <summary>
        /// Lock object for m_AdjustTransactions. The TransactionFinished handler and
        /// synchronizeMachine take it, and it is passed with the dictionary to every
        /// SetTransactionId call, because those callers may run on different threads.
        /// </summary>
        private readonly Object m_DictionaryLocker;
        /// <summary>
        /// Transaction ids still pending for the current adjustment. Ids are added through
        /// SetTransactionId before each machine command and removed when TransactionFinished
        /// reports them, and synchronizeMachine treats an empty dictionary as all commands done.
        /// executeAdjusting replaces it with a new dictionary at the start of every run.
        /// </summary>
        private Dictionary<UInt32, TransactionData> m_AdjustTransactions;
        /// <summary>
        /// Both handlers are created once and kept, so that the same delegate instances can be
        /// detached with -=. A newly built delegate would not match the subscribed one and would
        /// leave it attached.
        /// </summary>
        private EventHandler<TransactionEventArgs> m_TransactionHandler;
        private EventHandler<GALDELIO.Machines.Pritalio.Machine.ErrorEventArgs> m_ErrorOccuredHandler;

        /// <summary>
        /// Deep copy of the calibration taken when a dialog opens, put back if the dialog closes
        /// without OK and cleared after every close. It stays null when no copy was taken, and a
        /// cancel then sets the calibration to null.
        /// </summary>
        private MillingDepthComponent m_PreviousComponent;

        /// <summary>
        /// Set while the config dialog is open. ShowConfigDialog and ShowTeachingDialog both refuse
        /// to open while it is set, so the two dialogs never edit the calibration at the same time.
        /// </summary>
        private bool isCurrentlyShowingConfig;

        /// <summary>
        /// Set while the teaching dialog is open; it blocks a second teaching dialog as well as the
        /// config dialog.
        /// </summary>
        private bool isCurrentlyShowingTeaching; 

        #endregion

        #region properties...

        /// <summary>
        /// The calibration lives in the settings as MillingWidthAdjusterConfig. It reads as null
        /// while the controller, Pritalio or settings are missing, and a set is then silently
        /// dropped.
        /// </summary>
        public MillingDepthComponent MillingDepthComponent
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Any missing link in the controller-to-settings chain counts as no calibration;
                // callers such as AdjustDepth and ShowConfigDialog rely on this null.
                if ((m_Controller == null) || (m_Controller.Pritalio == null) ||
                    (m_Controller.Pritalio.PritalioSettings == null))
                    return null;
                else
                    return m_Controller.Pritalio.PritalioSettings.MillingWidthAdjusterConfig;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // With no settings there is nowhere to store the value, so the assignment has no
                // effect and a later get still returns null.
                if ((m_Controller == null) || (m_Controller.Pritalio == null) ||
                    (m_Controller.Pritalio.PritalioSettings == null))
                    return;
                else
                    m_Controller.Pritalio.PritalioSettings.MillingWidthAdjusterConfig = value;
            }
        }


        /// <summary>
        /// Reported as supported unconditionally; neither depth property depends on the
        /// calibration.
        /// </summary>
        public override bool SupportsDepthAdjustment_36mm
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public override bool SupportsDepthAdjustment_38mm
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        #endregion

        #region methods...
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MillingDepthAdjusterS63(ToolController theController)
            : base(theController)
        {
            // Fields are set before LoadMillingDepthSettings runs, because loading writes through
            // the MillingDepthComponent property. The load result is ignored, so a missing or
            // invalid file only leaves the calibration as the settings already had it.
            m_PreviousComponent = null;
            isCurrentlyShowingConfig = false;
            isCurrentlyShowingTeaching = false;
            m_AdjustState = null;
            // The lock object must exist before the dictionary, since every later access to the
            // dictionary goes through it.
            m_DictionaryLocker = new Object();
            lock (m_DictionaryLocker)
            {
                m_AdjustTransactions = new Dictionary<UInt32, TransactionData>();
            }

            m_TransactionHandler =
                new EventHandler<TransactionEventArgs>(EventsAndMessages_TransactionFinished);

            // The error handler sets the abort state, which every step of a running adjustment
            // checks.
            m_ErrorOccuredHandler =
                new EventHandler<GALDELIO.Machines.Pritalio.Machine.ErrorEventArgs>(EventsAndMessages_ErrorOccured);
            
            // Returns at once when the settings already hold a calibration; otherwise it reads the
            // XML file named in the settings, or the default file name if none is set.
            LoadMillingDepthSettings();
        }

        public override bool SupportsWidthAdjustment { [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
        {
            return true;
        } }

        /// <summary>
        /// Checks whether there this hardware supports adjusting ramps.
        /// </summary>
        public override bool HasAdjusterRamp { [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get
        {
            return true;
        } }

        /// <summary>
        /// Turns a machine error into an abort of the running adjustment. It sets
        /// WaitForAbortFailed only for ErrorType Error with a non-zero id, and only if no abort
        /// state is set yet. executeAdjusting and synchronizeMachine then stop with PROCESS_ABORTED
        /// at their next check.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EventsAndMessages_ErrorOccured(object theSender, GALDELIO.Machines.Pritalio.Machine.ErrorEventArgs theArgs)
        {
            if (theArgs == null)
                return;

            if (theArgs.ErrorType != GALDELIO.Machines.Pritalio.Machine.ErrorEventArgs.Type.Error)
                return;

            if (theArgs.ErrorId == 0)
                return;

            // An abort state that is already set is left unchanged, so a later error cannot
            // overwrite an earlier abort reason.
            if (HasAdjustingBeenAborted != ToolExchange.AbortState.NotAborted)
                return;

            HasAdjustingBeenAborted = ToolExchange.AbortState.WaitForAbortFailed;
        }

        /// <summary>
        /// Removes a finished transaction from the pending set under the lock. Ids this adjuster
        /// did not register are not in the dictionary and are ignored, so other machine activity
        /// does not shorten the wait in synchronizeMachine.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EventsAndMessages_TransactionFinished(object theSender, TransactionEventArgs theArgs)
        {
            lock (m_DictionaryLocker)
            {
                if ((m_AdjustTransactions != null) && (m_AdjustTransactions.Count > 0) &&
                    (theArgs != null) && m_AdjustTransactions.ContainsKey(theArgs.TransactionId))
                {
                    m_AdjustTransactions.Remove(theArgs.TransactionId);
                }
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result ShowConfigDialog(Form theWindowOwner)
        {
            // If either dialog is open, the call reports SUCCESS without opening another window.
            if (isCurrentlyShowingConfig || isCurrentlyShowingTeaching)
                return Result.SUCCESS;
            
            // With a calibration present, a deep copy is kept so that closing without OK can
            // restore the values the form changed in place.
            if (MillingDepthComponent != null)
            {
                MillingDepthComponent.DeepCopy(MillingDepthComponent, out m_PreviousComponent);
            }
            else if ((m_Controller.Pritalio != null) && (m_Controller.Pritalio.PritalioSettings != null) &&
                !string.IsNullOrEmpty(m_Controller.Pritalio.PritalioSettings.MillingDepthAdjusterFile))
            {
                // No calibration in the settings but a file is named: the file is read. If reading
                // fails, the dialog starts from a default-constructed calibration. No backup
                // exists here, so a cancel sets the calibration back to null.
                if (LoadMillingDepthSettings() != Result.SUCCESS)
                    MillingDepthComponent = new MillingDepthComponent();

                m_PreviousComponent = null;
            }
            else
            {
                // Without settings or a file name there is nothing to edit. The calibration is
                // cleared and the method returns SETTINGS_FILE_NOT_FOUND without showing a form.
                MillingDepthComponent = null;
                m_PreviousComponent = null;
            }

            if (MillingDepthComponent != null)
            {
                // The form is non-modal and edits the live calibration object.
                // MillingDepthForm_Closing later either saves it or rolls it back.
                MillingDepthAdjustForm aMillingDepthForm =
                    new MillingDepthAdjustForm(m_Controller, MillingDepthComponent);
                
                aMillingDepthForm.FormClosing += new FormClosingEventHandler(MillingDepthForm_Closing);
                // The flag is set before the form is shown, so a call that arrives while the form
                // opens is already rejected.
                isCurrentlyShowingConfig = true;
                aMillingDepthForm.SafeShow(theWindowOwner);
                
                if (theWindowOwner != null)
                    aMillingDepthForm.Owner = theWindowOwner;

                // Activate is marshalled to the form's UI thread when this runs on another thread,
                // because WinForms controls must be touched from their own thread.
                if (aMillingDepthForm.InvokeRequired)
                {
                    ThreadSafeAccess.ParameterlessVoidFunctionDelegate aFunctionDelegate =
                        new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(aMillingDepthForm.Activate);
                    aMillingDepthForm.Invoke(aFunctionDelegate);
                }
                else
                    aMillingDepthForm.Activate();
            }
            else
            {
                return Result.SETTINGS_FILE_NOT_FOUND;
            }
            
            return Result.SUCCESS;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MillingDepthForm_Closing(object theSender, FormClosingEventArgs theEventArgs)
        {
            // Only a MillingDepthAdjustForm sender changes state. An OK result saves the edited
            // calibration; any other result restores the backup, or sets the calibration to null
            // when there is none.
            MillingDepthAdjustForm aMillingDepthAdjustForm = theSender as MillingDepthAdjustForm;
            if (aMillingDepthAdjustForm != null)
            {
                isCurrentlyShowingConfig = false;
                if (aMillingDepthAdjustForm.DialogResult == DialogResult.OK)
                    writeComponentFile();
                else
                    MillingDepthComponent = m_PreviousComponent;

                m_PreviousComponent = null;
            }
            // The dialog-closed event is raised for every sender, including one that is not the
            // config form.
            m_Controller.Pritalio.EventsAndMessages.fireDialogClosed(Dialogs.MillingDepthAdjusterConfig, false);
        }

        /// <summary>
        /// Persists the calibration only when a file name is set and a calibration exists. When
        /// settings are present, the calibration is saved as part of them and any standalone XML
        /// file is deleted, so later loads take the copy in the settings. Any exception is shown to
        /// the user and not rethrown.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override void writeComponentFile()
        {
            // if no config file is specified, we don't save anything
            if ((m_Controller.Pritalio.PritalioSettings.MillingDepthAdjusterFile != string.Empty) && 
                (MillingDepthComponent != null))
            {
                try
                {
                    /// Save the settings at the specified location
                    string aPattern = m_Controller.Pritalio.PritalioSettings.MillingDepthAdjusterFile;
                    if (aPattern == string.Empty)
                    {
                        aPattern = "MillingDepth.xml";
                        m_Controller.Pritalio.PritalioSettings.MillingDepthAdjusterFile = "MillingDepth.xml";
                    }

                    if (aPattern != string.Empty)
                    {
                        // check whether there is any absolut path
                        m_Controller.Pritalio.AddPathInformation(ref aPattern);
                        
                        // only save if settings existing
                        if (m_Controller.Pritalio.PritalioSettings != null)
                        {
                            // The calibration lives in the settings object, so saving the settings
                            // stores it. Deleting the XML afterwards stops
                            // LoadMillingDepthSettings(true) from reading stale values from the
                            // file.
                            m_Controller.Pritalio.PritalioSettings.SaveSettings();
                            if (System.IO.File.Exists(aPattern))
                                System.IO.File.Delete(aPattern);
                        }
                        else
                        {
                            // if no settings are present (e.g. GetOldS63Settings) always save 
                            System.IO.FileStream aStream = new System.IO.FileStream(aPattern, System.IO.FileMode.Create);
                            // The XML file is written only when no settings object exists;
                            // FileMode.Create truncates any earlier file.
                            writeToStream(aStream);
                            aStream.Close();
                        }
                    }
                }
                catch (Exception aException)
                {
                    m_Controller.Pritalio.EventsAndMessages.ShowException(m_Controller.Pritalio.InvokableForm,
                         m_Controller.Pritalio.ApplicationMainForm, aException,
                         "Saving Milling Depth Adjuster: Exception!");
                }
            }
        }

        /// <summary>
        /// Serializes the current calibration as XML with XmlSerializer; the caller owns the stream
        /// and closes it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void writeToStream(Stream theStream)
        {
            XmlSerializer mySerializer =
                new XmlSerializer(typeof(MillingDepthComponent));

            mySerializer.Serialize(theStream, MillingDepthComponent);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result LoadMillingDepthSettings()
        {
            // Loads without forcing, so a calibration already in the settings takes priority over
            // the file.
            return LoadMillingDepthSettings(false);
        }


        /// <summary>
        /// Method to deserialize a device config.
        /// 
        /// The device config is a simple XML file that may be modified easily by the user.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result LoadMillingDepthSettings(bool theForceLoadFromXml)
        {
            // The result stays SUCCESS only if the file is found and read.
            Result resultOfFunction = Result.SUCCESS;
            // Unless a file load is forced, a calibration already in the settings ends the call
            // with SUCCESS and the file is not touched.
            if (!theForceLoadFromXml && (m_Controller != null) && (m_Controller.Pritalio != null) &&
                (m_Controller.Pritalio.PritalioSettings != null) &&
                (m_Controller.Pritalio.PritalioSettings.MillingWidthAdjusterConfig != null))
            {
                return Result.SUCCESS;
            }
            
            // From here on the controller, Pritalio and its settings are used without checks.
            string aFileToReadFrom = m_Controller.Pritalio.PritalioSettings.MillingDepthAdjusterFile;
            
            if (aFileToReadFrom == string.Empty)
            {
                // An empty file name is replaced by the default name, and the default is written
                // back to the settings so that later saves use the same file.
                aFileToReadFrom = "MillingDepth.xml";
                m_Controller.Pritalio.PritalioSettings.MillingDepthAdjusterFile = "MillingDepth.xml";
            }

            if (aFileToReadFrom != string.Empty)
            {
                // AddPathInformation may rewrite the name through ref before the file test.
                m_Controller.Pritalio.AddPathInformation(ref aFileToReadFrom);
                // A missing file gives SETTINGS_FILE_NOT_FOUND. Any exception while opening,
                // deserializing or checking gives SETTINGS_FILE_INVALID, and in both cases the
                // previous calibration is kept.
                if (System.IO.File.Exists(aFileToReadFrom))
                {
                    try
                    {
                        MillingDepthComponent aMillingDepthToSet;
                        // deserialize
                        XmlSerializer mySerializer =
                            new XmlSerializer(typeof(MillingDepthComponent));

                        // open the file the file for reading...
                        FileStream aFileStream =
                        new FileStream(aFileToReadFrom, FileMode.Open);

                        // read it...
                        aMillingDepthToSet = (MillingDepthComponent)mySerializer.Deserialize(aFileStream);
                        aFileStream.Close();
                        // checkValidity runs on the new object before it is assigned, so if it
                        // throws, the old calibration stays in place.
                        aMillingDepthToSet.checkValidity();
                        // The assignment goes through the property setter, so it has no effect
                        // when the settings are missing.
                        MillingDepthComponent = aMillingDepthToSet;
                    }
                    catch (Exception)
                    {
                        resultOfFunction = Result.SETTINGS_FILE_INVALID;
                    }
                }
                else
                    resultOfFunction = Result.SETTINGS_FILE_NOT_FOUND;
            }
            else
                resultOfFunction = Result.SETTINGS_FILE_NAME_REQUIRED;

            return resultOfFunction;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result AdjustDepth(double theDepth, bool theForceOperation)
        {
            // A non-negative depth is used as given and first tried on the calibration curves. A
            // negative depth marks that the tool type's default adjusting depth should be used; it
            // replaces theDepth below.
            bool measureMaterialDistance = (theDepth >= 0.0);
            PritalioToolType aCurrentPritalioToolType = PritalioToolType.UNKNOWN;

            // If the tool type cannot be read, the method carries on with theDepth as passed, even
            // when it is negative.
            if (m_Controller.GetCurrentToolType(ref aCurrentPritalioToolType) == Result.SUCCESS)
            {
                if ((aCurrentPritalioToolType == PritalioToolType.NONE) ||
                    (aCurrentPritalioToolType == PritalioToolType.BLIND))
                {
                    // With no tool or a blind tool there is nothing to adjust, so the call
                    // succeeds without moving.
                    return Result.SUCCESS;
                }
                else if (!measureMaterialDistance)
                {
                    Result aResult = m_Controller.GetDefaultAdjustingDepth(aCurrentPritalioToolType, out theDepth);
                    if (aResult != Result.SUCCESS)
                        return aResult;
                }
            }
            

            // A calibration with a non-negative lowest pick height is required; otherwise the
            // adjustment fails before any motion.
            if ((MillingDepthComponent == null) || (MillingDepthComponent.LowestPositionPickHeight_mm < 0.0))
            {
                return Result.TOOL_SET_DEPTH_FAILED;
            }

            Result theFunctionResult = Result.TOOL_SET_DEPTH_FAILED;

            // -1 means no ramp distance was found. It stays -1 when the depth limiter is DISABLED,
            // which sends the tool to the lowest position.
            double aDistance = -1.0;

            if (m_Controller.Pritalio.Pen.IsDepthLimiterMounted != GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.DISABLED)
            {
                // First attempt, made only for depths given by the caller. A failed calculation
                // resets the distance to -1 so that the next check can try again.
                if (measureMaterialDistance && !CalculateDepthAdjustingPosition(theDepth, ref aDistance))
                {
                    aDistance = -1.0;
                }

                // A second calculation is made only when depth plus clamp offset lies below the
                // lowest pick height, and its failure ends the call. Example: depth 1.0, offset
                // 0.2, lowest 2.0 gives 1.2 < 2.0, so the ramp is used. Depth 1.9 gives 2.1, which
                // is not below 2.0, so the distance stays -1 and the lowest position is used.
                if ((aDistance < 0.0) && ((theDepth + MillingDepthComponent.OffsetUpwardMovingWhenClosingClamp_mm) <
                    MillingDepthComponent.LowestPositionPickHeight_mm))
                {
                    if (!CalculateDepthAdjustingPosition(theDepth, ref aDistance))
                    {
                        return Result.TOOL_SET_DEPTH_FAILED;
                    }
                }

                if (aDistance > 0.0)
                {
                    // For tools that are not milling tools, half the default diameter scaled by
                    // DeriveCylindrical_FactorForDiameterInclusion is added. Example: factor 1.0
                    // and diameter 2.0 move the point 1.0 mm further along the ramp.
                    if (!m_Controller.Pritalio.Pen.CurrentToolType.IsMillingTool() &&
                        (m_Controller.CurrentlyLoadedTool != null) &&
                        (m_Controller.CurrentlyLoadedTool.ToolClass != null) &&
                        (m_Controller.CurrentlyLoadedTool.ToolClass.DefaultParameterSet != null))
                    {
                        aDistance += MillingDepthComponent.DeriveCylindrical_FactorForDiameterInclusion * 0.5 *
                            m_Controller.CurrentlyLoadedTool.ToolClass.DefaultParameterSet.Diameter;
                    }
                }
            }

            // Only a distance strictly between 0 and the ramp length is used on the ramp. Not
            // found, zero, or at or past the end all go to the lowest position, where the missing
            // depth is made up by an extra pick-up offset.
            if ((aDistance > 0.0) && (aDistance < MillingDepthComponent.LengthOfAdjustingRamp))
            {
                theFunctionResult = AdjustAtDistance(aDistance, theForceOperation);
            }
            else
            {
                theFunctionResult = adjustDepthAtLowestPosition(theDepth, theForceOperation);
            }

            if (theFunctionResult == Result.SUCCESS)
            {
                // On success the depth is recorded and the width is marked unset with -1;
                // adjustAtDistance compares against these values on the next call. The recorded
                // depth is the default depth when the caller passed a negative value.
                m_Controller.CurrentAdjustedWidthValue_mm = -1.0;
                m_Controller.CurrentAdjustedDepthValue_mm = theDepth;
            }

            return theFunctionResult;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result adjustDepthAtLowestPosition(double theDepth, bool theForceOperation)
        {
            // Drops at the end of the ramp and shifts the pick-up height by depth minus lowest
            // pick height plus clamp offset. Example: depth 3.0, lowest 2.0, offset 0.2 gives 1.2
            // mm, which executeAdjusting subtracts from the block height. theDepth is passed as
            // the target so that the re-adjust test can compare it with the recorded depth.
            return adjustAtDistance(MillingDepthComponent.LengthOfAdjustingRamp, theForceOperation,
                theDepth - MillingDepthComponent.LowestPositionPickHeight_mm + 
                MillingDepthComponent.OffsetUpwardMovingWhenClosingClamp_mm, theDepth);
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result AdjustAtDistance(double theDistance_mm, bool theForceOperation)
        {
            // Public ramp-distance entry: there is no extra pick-up offset, and the target -1
            // forces the depth comparison in adjustAtDistance to count as changed.
            return adjustAtDistance(theDistance_mm, theForceOperation, 0.0, -1.0);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result adjustAtDistance(double theDistance_mm, bool theForceOperation, double theAdditionalPickUpOffset_mm,
            double theValueToAdjustTo_mm)
        {
            // This check sits outside the try, so a rejected call does not run the finally block
            // that would clear the flags of the adjustment already running. Re-entry is possible
            // because the wait loop below pumps UI messages.
            if (IsCurrentlyAdjusting)
                return Result.SERVICE_BUSY;

            try
            {
                // Detaching before attaching means repeated calls never stack abort subscriptions;
                // the finally block detaches again.
                m_Controller.Pritalio.AbortExecutionCalled -= m_AbortExecutionEventHandler;
                m_Controller.Pritalio.AbortExecutionCalled += m_AbortExecutionEventHandler;

                IsCurrentlyAdjusting = true;
                HasAdjustingBeenAborted = ToolExchange.AbortState.NotAborted;

                // The 0.001 mm tolerance lets a distance computed as exactly the ramp length pass
                // despite rounding.
                if ((theDistance_mm < 0.0) || (theDistance_mm > (MillingDepthComponent.LengthOfAdjustingRamp + 0.001)))
                {
                    return Result.VALUE_MUST_BE_IN_RANGE;
                }

                bool isReAdjustingRequired = true;
                // is the distance approximately unchanged?
                isReAdjustingRequired = (
                        Math.Abs(m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm - theDistance_mm) >= 0.1);
                
                // for drilling tools we also re-adjust if the milling depth/width has been changed
                
                if (theAdditionalPickUpOffset_mm <= 0.0)
                {                    
                    // Without an extra offset, a run at the ramp end is also repeated whenever a
                    // depth value is currently recorded (greater than 0), because the earlier run
                    // may have used a depth offset.
                    isReAdjustingRequired = isReAdjustingRequired || (
                        ((Math.Abs(theDistance_mm - MillingDepthComponent.LengthOfAdjustingRamp) < 0.001) &&
                        (m_Controller.CurrentAdjustedDepthValue_mm > 0.0)));
                }
                else
                {
                    // With an extra offset, the run is repeated when no depth is recorded, when
                    // the target is unknown (negative), or when the target differs from the
                    // recorded depth by more than 0.001 mm. Example: recorded 3.0 and target
                    // 3.0005 do not trigger this clause.
                    isReAdjustingRequired = isReAdjustingRequired || 
                        (m_Controller.CurrentAdjustedDepthValue_mm <= 0.0) ||
                        (theValueToAdjustTo_mm < 0.0) ||
                        (Math.Abs(m_Controller.CurrentAdjustedDepthValue_mm - theValueToAdjustTo_mm) > 0.001);
                }

                // theForceOperation overrides the skip, so a forced call runs even when nothing
                // has changed.
                if (!isReAdjustingRequired && !theForceOperation)
                {

                    return Result.SUCCESS;
                }
                bool shouldAlreadyPickedToolBeUsed = false;
                // RePickTool is called only when an earlier adjustment distance exists and
                // re-adjusting is really needed. A forced call with nothing changed skips it.
                if (m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm >= 0.0)
                {
                    shouldAlreadyPickedToolBeUsed = isReAdjustingRequired;
                }


                if (HasAdjustingBeenAborted != ToolExchange.AbortState.NotAborted)
                    return Result.PROCESS_ABORTED;

                if (shouldAlreadyPickedToolBeUsed)
                {
                    Result aRePickResult = m_Controller.RePickTool();
                    if (aRePickResult != Result.SUCCESS)
                        return aRePickResult;
                }

                // The mode is switched to asynchronous for the run; executeAdjusting's finally
                // block puts back the saved mode.
                ProcessingMode aCurrentMode = m_Controller.Pritalio.ProcessingMode;
                m_Controller.Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;
                
                // -1 marks that no Z velocity has been saved yet.
                double aPreviousVelocityZ_mm_s = -1.0;

                // Preset value written through ref by executeAdjusting. It only selects the failed
                // or succeeded message there; the result returned to the caller comes from
                // EndInvoke.
                Result aResult1 = Result.SETTINGS_FILE_INVALID;
                
                // The live calibration is corrected before use but not saved here: a highest pick
                // height below -0.5 becomes 0, and a lowest pick height below the highest becomes
                // 2.0. Example: highest -1 becomes 0; then a lowest of -0.3 becomes 2.0.
                if (MillingDepthComponent.HighestPositionPickHeight_mm < -0.5)
                    MillingDepthComponent.HighestPositionPickHeight_mm = 0.0;

                if (MillingDepthComponent.LowestPositionPickHeight_mm < MillingDepthComponent.HighestPositionPickHeight_mm)
                    MillingDepthComponent.LowestPositionPickHeight_mm = 2.0;
                
                // Clamp control must be obtained; if it is refused, the call returns SERVICE_BUSY.
                // The finally block releases control again.
                if (!(m_Controller.Pritalio.Clamp.GetControl() == true))
                {
                    return Result.SERVICE_BUSY;
                }

                if (HasAdjustingBeenAborted != ToolExchange.AbortState.NotAborted)
                    return Result.PROCESS_ABORTED;

                if (m_AdjustState != null)
                    return Result.SERVICE_BUSY;

                // The lambda captures both locals, so the ref writes inside executeAdjusting land
                // in the closure and stay visible here.
                Func<Result> anExecuteAdjustMethod =
                    () => executeAdjusting(theDistance_mm, theAdditionalPickUpOffset_mm, 
                    aCurrentMode, ref aPreviousVelocityZ_mm_s, ref aResult1);
                // BeginInvoke runs executeAdjusting on a thread-pool thread. The loop polls every
                // 20 ms and pumps messages so that the UI and abort requests stay responsive;
                // EndInvoke returns the result and rethrows any exception from the worker.
                m_AdjustState = anExecuteAdjustMethod.BeginInvoke(null, null);
                while (!m_AdjustState.IsCompleted)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Result aResult = anExecuteAdjustMethod.EndInvoke(m_AdjustState);
                return aResult;
            }
            finally
            {
                // Runs on every exit, including early returns: releases the clamp, detaches the
                // abort handler, clears the busy and abort state, and drops the handle so that the
                // next call can start.
                m_Controller.Pritalio.Clamp.ReleaseControl();

                m_Controller.Pritalio.AbortExecutionCalled -= m_AbortExecutionEventHandler;
                IsCurrentlyAdjusting = false;
                HasAdjustingBeenAborted = ToolExchange.AbortState.NotAborted;
                m_AdjustState = null;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result synchronizeMachine()
        {
            // Polls every 50 ms, pumping messages, until the pending set is empty (SUCCESS), an
            // abort is set (PROCESS_ABORTED), or one minute has passed since the start
            // (TIMEOUT_OCCURED).
            DateTime aStartTime = DateTime.Now;
            DateTime aLogTime = new DateTime(1666, 1, 2);
            while (true)
            {
                if (HasAdjustingBeenAborted != ToolExchange.AbortState.NotAborted)
                    return Result.PROCESS_ABORTED;

                int aCount;
                // The count is read under the lock because the TransactionFinished handler removes
                // entries concurrently.
                lock (m_DictionaryLocker)
                {
                    aCount = m_AdjustTransactions.Count;
                }

                if (m_AdjustTransactions == null)
                {
                    return Result.TRANSACTION_ERROR;
                }

                if (aCount < 1)
                {
                    return Result.SUCCESS;
                }
                else
                {
                    if ((DateTime.Now - aLogTime) > new TimeSpan(0, 0, 2))
                    {
                        aLogTime = DateTime.Now;
                    }
                }

                // The one-minute limit is counted from the first poll, not from the last finished
                // transaction.
                if ((DateTime.Now - aStartTime) > new TimeSpan(0, 1, 0))
                {
                    return Result.TIMEOUT_OCCURED;
                }

                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result executeAdjusting(double theDistance_mm, double theAdditionalPickUpOffset_mm,
            ProcessingMode aCurrentMode, ref double aPreviousVelocityZ_mm_s, ref Result aResult)
        {
            try
            {
                // Each run starts with an empty pending set, and the handlers are detached and
                // re-attached so that each is subscribed once. The finally block detaches both
                // even on early returns.
                m_AdjustTransactions = new Dictionary<uint, TransactionData>();
                m_Controller.Pritalio.EventsAndMessages.TransactionFinished -= m_TransactionHandler;
                m_Controller.Pritalio.EventsAndMessages.TransactionFinished += m_TransactionHandler;
                m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
                m_Controller.Pritalio.EventsAndMessages.ErrorOccured += m_ErrorOccuredHandler;
                IsCurrentlyAdjusting = true;
                
                // Announces the start of the adjustment; the finally block sends either Failed or
                // Succeeded according to aResult.
                m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this,
                    TemporaryMessageEventArgs.Type.WaitWhileAdjustTool,
                    TemporaryMessageEventArgs.Status.Starting);

                // SERVICE_OFF is accepted like SUCCESS; any other vacuum result ends the run and
                // is passed on. Early returns that do not assign aResult leave its preset value,
                // which produces the Failed message.
                Result aResult1 = switchVacuumToAdjustingState();
                if (aResult1 != Result.SUCCESS && aResult1 != Result.SERVICE_OFF)
                {
                    aResult = aResult1;
                    return aResult1;
                }
                if (HasAdjustingBeenAborted != ToolExchange.AbortState.NotAborted)
                    return Result.PROCESS_ABORTED;

                // drive to drop position
                double aBaseHeightToDropTool;
                double aZLevelToDrop;
                // Both output heights must be non-negative for the run to continue;
                // MoveToDropPosition leaves them at -1 when a step fails.
                aResult = MoveToDropPosition(theDistance_mm, out aBaseHeightToDropTool, out aZLevelToDrop);
                if ((aResult != Result.SUCCESS) || (aBaseHeightToDropTool < 0.0) || (aZLevelToDrop < 0.0))
                {
                    return aResult;
                }

                // The pick-up height is the block height minus the extra offset, and it must not
                // be below the Z level used for the drop. Example: block 30, offset 1.2 gives
                // 28.8, which is valid for a drop level of 25.
                double aPickUpHeight_mm = MillingDepthComponent.BlockHeight - theAdditionalPickUpOffset_mm;

                if (aPickUpHeight_mm < aZLevelToDrop)
                {
                    return Result.VALUE_MUST_BE_IN_RANGE;
                }

                if (HasAdjustingBeenAborted != ToolExchange.AbortState.NotAborted)
                    return Result.PROCESS_ABORTED;

                // Every machine command is preceded by SetTransactionId with the shared lock and
                // dictionary, so that synchronizeMachine can wait for it to finish.
                m_Controller.SetTransactionId("Open Clamp", m_DictionaryLocker, m_AdjustTransactions);
                aResult = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Open, false, true);
                if (aResult != Result.SUCCESS)
                {
                    return aResult;
                }

                // Optional pause after opening the clamp, in seconds and converted to
                // milliseconds. Example: 0.5 s blocks the worker for 500 ms.
                if (MillingDepthComponent.WaitingAfterDropping_Sec > 0.0)
                    System.Threading.Thread.Sleep((int)(1000.0 *
                        MillingDepthComponent.WaitingAfterDropping_Sec));

                // Z speed is limited for the pick-up move, and the old value is kept in the ref
                // variable so that the finally block can restore it even if the move fails.
                SettingSynchronization.limitVelocityForDepthAdjusting(m_Controller.Pritalio, out aPreviousVelocityZ_mm_s);
                m_Controller.SetTransactionId("move pick up height", m_DictionaryLocker, m_AdjustTransactions);
                aResult = m_Controller.Pritalio.ZAxis.MoveAbsZ(aPickUpHeight_mm);
                if (aResult != Result.SUCCESS)
                {
                    return aResult;
                }

                SettingSynchronization.restoreVelocity(m_Controller.Pritalio, -1.0,
                    aPreviousVelocityZ_mm_s);

                // After the restore the variable is set back to -1, the same value it held before
                // the limit, so the finally block does not apply the saved speed again.
                aPreviousVelocityZ_mm_s = -1.0;


                m_Controller.SetTransactionId("close clamp", m_DictionaryLocker, m_AdjustTransactions);
                aResult = m_Controller.Pritalio.Clamp.SetClampState(ToolClampState.Closed, false, true);
                if (aResult != Result.SUCCESS)
                {
                    return aResult;
                }

                // Waits for every tagged command in this run, including the earlier moves and both
                // clamp operations, before the result is taken as final.
                aResult = synchronizeMachine();
                if (aResult != Result.SUCCESS)
                {
                    return aResult;
                }

                // New tool height = pick-up height − base drop height − laying-down offset, minus
                // a further offset chosen below. Example: 30 − 10 − 0.5 with a clamp offset of 0.2
                // gives 19.3.
                double aNewToolHeight = aPickUpHeight_mm -
                    aBaseHeightToDropTool -
                    MillingDepthComponent.OffsetLayingDownTool_mm;

                // Plain ramp runs (extra offset ≤ 0.001) and short milling tools subtract the
                // clamp offset; runs with an extra pick-up offset subtract the drilling-tool
                // offset instead.
                if ((theAdditionalPickUpOffset_mm <= 0.001) ||
                    m_Controller.Pritalio.Pen.CurrentToolType.IsShortMillingTool())
                {
                    aNewToolHeight -= MillingDepthComponent.OffsetUpwardMovingWhenClosingClamp_mm;
                }
                else
                {
                    aNewToolHeight -= MillingDepthComponent.AdditionalOffsetDrillingTools_mm;
                }


                m_Controller.ActiveToolAdjustedHeight = aNewToolHeight;

                // Stores the distance that adjustAtDistance compares against next time, together
                // with the ramp offset used, so that an unchanged request can be skipped.
                m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm = theDistance_mm;
                m_Controller.LastUsedToolOffsetOnRamp_mm = m_Controller.ActiveToolOffsetOnRamp_mm;

                // the exchange can be done 'safe' as the tool can't move when the clamp is closed...
                m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
                // The restore configuration is saved after the exchange state changes to SAFE.
                m_Controller.ToolExchange.SaveRestoreConfig();

                if (HasAdjustingBeenAborted != ToolExchange.AbortState.NotAborted)
                    return Result.PROCESS_ABORTED;

                // Z returns to 0 after the tool height has been recorded; if this move fails, the
                // recorded height stays.
                aResult = m_Controller.Pritalio.ZAxis.MoveAbsZ(0.0);

                if (aResult != Result.SUCCESS)
                {
                    return aResult;
                }

                if ((m_Controller.Pritalio.PritalioSettings != null) && (m_Controller.Pritalio.PritalioSettings.LifeTimeData != null))
                {
                    // The lifetime counter is raised only when every step has succeeded.
                    m_Controller.Pritalio.PritalioSettings.LifeTimeData.ToolAdjustmentsOnRamp++;
                }

                aResult = Result.SUCCESS;
            }
            finally
            {
                // Runs on the worker thread for every exit: it detaches the handlers, restores the
                // Z speed and processing mode, reports Failed or Succeeded from aResult, and
                // clears the busy flag.
                m_Controller.Pritalio.EventsAndMessages.TransactionFinished -= m_TransactionHandler;
                m_Controller.Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;

                SettingSynchronization.restoreVelocity(m_Controller.Pritalio, -1.0, aPreviousVelocityZ_mm_s);

                m_Controller.Pritalio.ProcessingMode = aCurrentMode;

                if (aResult != Result.SUCCESS)
                {
                    m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this,
                        TemporaryMessageEventArgs.Type.WaitWhileAdjustTool,
                        TemporaryMessageEventArgs.Status.Failed);
                }
                else
                {
                    m_Controller.Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this,
                        TemporaryMessageEventArgs.Type.WaitWhileAdjustTool,
                        TemporaryMessageEventArgs.Status.Succeeded);
                }
                IsCurrentlyAdjusting = false;
            }
            // Reached only when the try block completes; every failure has already returned its
            // own result.
            return Result.SUCCESS;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result switchVacuumToAdjustingState()
        {
            // Off and Automatic (and any unknown value) behave the same: the vacuum is activated
            // if a vacuum table is mounted and forced off otherwise. On always activates it.
            switch (MillingDepthComponent.VacuumStateAtTeaching)
            {
                case ActivityState.Off:
                    if (m_Controller.Pritalio.PritalioSettings.IsVacuumTableMounted)
                        return m_Controller.Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.ACTIVATED);
                    else
                        return m_Controller.Pritalio.VacuumCleaner.ForceSwitchOff();

                case ActivityState.On:
                    return m_Controller.Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.ACTIVATED);

                case ActivityState.Automatic:
                default:
                    if (m_Controller.Pritalio.PritalioSettings.IsVacuumTableMounted)
                        return m_Controller.Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.ACTIVATED);
                    else
                        return m_Controller.Pritalio.VacuumCleaner.ForceSwitchOff();
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result MoveToDropPosition(double theDistance_mm, out double theBaseHeightToDropTool_mm,
            out double theZLevel_mm)
        {
            // The outputs are preset to -1 so that any early return leaves them negative, which
            // executeAdjusting treats as failure.
            theBaseHeightToDropTool_mm = -1.0;
            theZLevel_mm = -1.0;

            Point2D aPoint = new Point2D();
            // X, Y and pick height are interpolated linearly from the highest point (distance 0)
            // to the lowest point (distance = ramp length). Example: length 100, distance 25,
            // highest X 10, lowest X 50 gives X = 20.
            aPoint.X = MillingDepthComponent.HighestPositionX +
                (theDistance_mm / MillingDepthComponent.LengthOfAdjustingRamp) *
                (MillingDepthComponent.LowestPositionX - MillingDepthComponent.HighestPositionX);
            aPoint.Y = MillingDepthComponent.HighestPositionY +
                (theDistance_mm / MillingDepthComponent.LengthOfAdjustingRamp) *
                (MillingDepthComponent.LowestPositionY - MillingDepthComponent.HighestPositionY);

            double aPickHeight = MillingDepthComponent.HighestPositionPickHeight_mm +
                (theDistance_mm / MillingDepthComponent.LengthOfAdjustingRamp) *
                (MillingDepthComponent.LowestPositionPickHeight_mm - MillingDepthComponent.HighestPositionPickHeight_mm);

            PritalioController aPritalio = m_Controller.Pritalio;

            // The spindle is stopped first. The XY move is issued only after the Z move to 0 and
            // before the move to drop height.
            Result aResult = aPritalio.SpindleMotor.SetRotation(0);
            if (aResult != Result.SUCCESS)
            {
                return aResult;
            }

            m_Controller.SetTransactionId("move z 0", m_DictionaryLocker, m_AdjustTransactions);
            aResult = aPritalio.ZAxis.MoveAbsZ(0.0);
            if (aResult != Result.SUCCESS)
            {
                return aResult;
            }

            m_Controller.SetTransactionId("move to start", m_DictionaryLocker, m_AdjustTransactions);
            aResult = aPritalio.Movement.MoveAbs(aPoint.X, aPoint.Y, true);
            if (aResult != Result.SUCCESS)
            {
                return aResult;
            }

            aResult = MoveToDropHeight(aPickHeight, out theBaseHeightToDropTool_mm,
                out theZLevel_mm);

            if (aResult != Result.SUCCESS)
            {
                return aResult;
            }
            
            return Result.SUCCESS;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Result MoveToDropHeight(double theDepth_mm, out double theBaseHeightToDropTool_mm,
            out double theZLevelToDrop_mm)
        {
            // The base drop height comes straight from the calibration; the Z target adds the
            // interpolated pick height to it.
            theBaseHeightToDropTool_mm = MillingDepthComponent.DropHeight;
            theZLevelToDrop_mm = theBaseHeightToDropTool_mm + theDepth_mm;

            // Long tools go 2 mm lower and then add a pick-up offset from the settings. The offset
            // depends on whether the tool is REFHOLEDRILLING and on
            // ToolExchange_UseAdjustmentForLongTools. Example: 10 + 1.5 − 2 + 0.3 gives 9.8.
            if (m_Controller.Pritalio.Pen.CurrentToolType.IsLongTool())
            {
                theZLevelToDrop_mm = theZLevelToDrop_mm - 2;

                if (m_Controller.Pritalio.Pen.CurrentToolType == PritalioToolType.REFHOLEDRILLING)
                {
                    if (m_Controller.Pritalio.PritalioSettings.ToolExchange_UseAdjustmentForLongTools)
                    {
                        theZLevelToDrop_mm = theZLevelToDrop_mm +
                            m_Controller.Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForRefHoleTools_mm;
                    }
                    else
                    {
                        theZLevelToDrop_mm = theZLevelToDrop_mm +
                            m_Controller.Pritalio.PritalioSettings.ToolExchangePickUpOffsetForRefHole_mm;
                    }
                }
                else
                {
                    if (m_Controller.Pritalio.PritalioSettings.ToolExchange_UseAdjustmentForLongTools)
                    {
                        theZLevelToDrop_mm = theZLevelToDrop_mm +
                            m_Controller.Pritalio.PritalioSettings.ToolExchangeWithAdjustment_PickUpOffsetForDrillingTools_mm;
                    }
                    else
                    {
                        theZLevelToDrop_mm = theZLevelToDrop_mm +
                            m_Controller.Pritalio.PritalioSettings.ToolExchangePickUpOffsetForDrillingTools_mm;
                    }
                }
            }

            // The drop-height move is tagged like the other moves; the result of MoveAbsZ is
            // returned unchanged.
            m_Controller.SetTransactionId("move drop height", m_DictionaryLocker, m_AdjustTransactions);
            return m_Controller.Pritalio.ZAxis.MoveAbsZ(theZLevelToDrop_mm);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CalculateDepthAdjustingPosition(double thePickHeight, ref double theDistance_mm)
        {
            // The first calibration that applies is used: the cylindrical depth points if they are
            // well defined, then the 90° points if both depths are positive, and otherwise the
            // ramp pick heights.
            if (MillingDepthComponent == null)
                return false;

            if (MillingDepthComponent.IsDepthWellDefined)
                return calculateFromCylindrical(thePickHeight, ref theDistance_mm);

            else if ((MillingDepthComponent.MillingDepthLowest_90_deg_mm > 0.0) &&
                (MillingDepthComponent.MillingDepthUpper_90_deg_mm > 0.0))
                return calculateFrom90deg(thePickHeight, ref theDistance_mm);

            return calculateFromRampDepth(thePickHeight, ref theDistance_mm);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool calculateFrom90deg(double thePickHeight, ref double theDistance_mm)
        {
            // Uses the 90° calibration points as depth/distance pairs for the interpolation.
            return interpolateDistanceForDepthAdjustment(thePickHeight,
                MillingDepthComponent.DistanceUpperCalibrationPoint_90deg_mm,
                MillingDepthComponent.MillingDepthUpper_90_deg_mm,
                MillingDepthComponent.DistanceLowerCalibrationPoint_90deg_mm,
                MillingDepthComponent.MillingDepthLowest_90_deg_mm,
                ref theDistance_mm);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool interpolateDistanceForDepthAdjustment(double thePickHeight,
            double theDistanceUpper_mm, double theDepthUpper_mm,
            double theDistanceLower_mm, double theDepthLower_mm,
            ref double theDistance_mm)
        {
            try
            {
                // Linear interpolation through two depth/distance points. Example: depth 0.1 at 10
                // mm and 0.5 at 90 mm; pick height 0.3 gives factor 0.5 and 50 mm. Values outside
                // the two points are extrapolated without a range check; callers check the result
                // against the ramp.
                double aFactor = (thePickHeight - theDepthUpper_mm) / (theDepthLower_mm - theDepthUpper_mm);
                theDistance_mm = theDistanceUpper_mm + aFactor * (theDistanceLower_mm - theDistanceUpper_mm);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool calculateFromCylindrical(double thePickHeight, ref double theDistance_mm)
        {
            // Uses the depth points measured for cylindrical tools.
            return interpolateDistanceForDepthAdjustment(thePickHeight,
                MillingDepthComponent.DistanceUpperPoint_Depth_mm,
                MillingDepthComponent.DepthUpperPoint_mm,
                MillingDepthComponent.DistanceLowerPoint_Depth_mm,
                MillingDepthComponent.DepthLowerPoint_mm,
                ref theDistance_mm);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool calculateFromRampDepth(double thePickHeight, ref double theDistance_mm)
        {
            // The clamp offset is added first. The result must lie between the highest and lowest
            // pick heights and be positive, and the height span must be at least 0.00001,
            // otherwise the method returns false.
            double aPickHeight = thePickHeight + MillingDepthComponent.OffsetUpwardMovingWhenClosingClamp_mm;

            if ((aPickHeight > MillingDepthComponent.LowestPositionPickHeight_mm) ||
                (aPickHeight < MillingDepthComponent.HighestPositionPickHeight_mm) || 
                 (aPickHeight <= 0.0))
                return false;

            double heightDifference = MillingDepthComponent.LowestPositionPickHeight_mm -
                MillingDepthComponent.HighestPositionPickHeight_mm;

            if (heightDifference < 0.00001)
                return false;

            // The distance is proportional to the height. Example: highest 0, lowest 2, length
            // 100; pick height 0.8 plus offset 0.2 gives 1.0, so factor 0.5 and 50 mm.
            double factor = (aPickHeight - MillingDepthComponent.HighestPositionPickHeight_mm) / heightDifference;
            theDistance_mm = factor * MillingDepthComponent.LengthOfAdjustingRamp;
            return true;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result ShowTeachingDialog()
        {
            // Refuses, still reporting SUCCESS, when teaching is already open, there is no
            // calibration, or the config dialog is open.
            if (isCurrentlyShowingTeaching)
                return Result.SUCCESS;

            if (MillingDepthComponent == null)
                return Result.SUCCESS;

            if (isCurrentlyShowingConfig)
                return Result.SUCCESS;

            isCurrentlyShowingTeaching = true;

            // The backup is taken before the non-modal form starts editing the live calibration;
            // TeachingForm_FormClosing decides whether to keep or restore it.
            MillingDepthComponent.DeepCopy(MillingDepthComponent, out m_PreviousComponent);

            MillingDepthAdjusterTeachingForm aTeachingForm = 
                new MillingDepthAdjusterTeachingForm(m_Controller, MillingDepthComponent);
            aTeachingForm.FormClosing += new FormClosingEventHandler(TeachingForm_FormClosing);
            aTeachingForm.Show();
            aTeachingForm.Activate();

            return Result.SUCCESS;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TeachingForm_FormClosing(object theSender, FormClosingEventArgs theEventArgs)
        {
            // Same rule as the config dialog: OK saves the calibration, anything else restores the
            // backup. Unlike the config dialog, no dialog-closed event is raised.
            if (theSender is MillingDepthAdjusterTeachingForm)
            {
                isCurrentlyShowingTeaching = false;

                if ((theSender as MillingDepthAdjusterTeachingForm).DialogResult == DialogResult.OK)
                    writeComponentFile();
                else
                    MillingDepthComponent = m_PreviousComponent;

                m_PreviousComponent = null;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg, bool theForceOperation)
        {
            PritalioToolType aCurrentToolType = PritalioToolType.UNKNOWN;

            if (m_Controller.GetCurrentToolType(ref aCurrentToolType) == Result.SUCCESS)
            {
                // Long tools and tools that are not milling tools are rejected with
                // VALUE_NOT_ALLOWED. If the tool type cannot be read, the width adjustment still
                // goes ahead.
                if ((aCurrentToolType.IsLongTool() || !aCurrentToolType.IsMillingTool()))
                { 
                    return Result.VALUE_NOT_ALLOWED;
                    
                }
                else if (aCurrentToolType == PritalioToolType.NONE)
                {
                    return Result.SUCCESS;
                }
            }

            // The angle class is stored on the controller before the width check, so even a
            // zero-width call updates it; calculateAdjustDistanceForWidth reads it from there.
            setCurrentToolAngle(theToolAngle_deg);

            // A width of zero or less is a no-op that succeeds and leaves the recorded width and
            // depth unchanged.
            if (theMillingWidth_mm <= 0.0)
                return Result.SUCCESS;
            double aDistance_mm;
            Result aResult = calculateAdjustDistanceForWidth(theMillingWidth_mm, theToolAngle_deg, 
                out aDistance_mm);
            if (aResult != Result.SUCCESS)
                return aResult;
            
            Result theFunctionResult = AdjustAtDistance(aDistance_mm, theForceOperation);
            
            if (theFunctionResult == Result.SUCCESS)
            {
                // On success the width is recorded and the depth is marked unset with -1, the
                // reverse of AdjustDepth.
                m_Controller.CurrentAdjustedWidthValue_mm = theMillingWidth_mm;
                m_Controller.CurrentAdjustedDepthValue_mm = -1.0;
            }
            
            return theFunctionResult;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result calculateAdjustDistanceForWidth(double theMillingWidth_mm, double theToolAngle_deg, out double theDistance_mm)
        {
            // checkValidity runs before the border widths are read. widthAtBorderPositions then
            // gives the widths this tool angle produces at the two ends of the ramp.
            MillingDepthComponent.checkValidity();

            double aCurrentToolWidth_Low_mm, aCurrentToolWidth_High_mm;
            bool isValid = MillingDepthComponent.widthAtBorderPositions(theToolAngle_deg,
                out aCurrentToolWidth_Low_mm, out aCurrentToolWidth_High_mm);

            if (!isValid)
            {
                m_Controller.Pritalio.EventsAndMessages.ShowError(m_Controller.Pritalio.InvokableForm,
                    TranslationController.tr("MSG_DATA_INVALID_FOR_TOOL", this));
                theDistance_mm = -1.0;
                return Result.TOOL_SET_DEPTH_FAILED;
            }

            // Unless an end mill is derived from the 90° calibration, the width must lie between
            // the two border widths, and those must differ by at least 0.001 mm. The branch is
            // chosen from the controller's CurrentToolAngle, not from theToolAngle_deg.
            if ((m_Controller.CurrentToolAngle != ToolShapeType.TOOL_180_DEGREE) || !MillingDepthComponent.DeriveCylindricalFrom90deg)
            {

                if ((theMillingWidth_mm < aCurrentToolWidth_Low_mm) ||
                    (theMillingWidth_mm > aCurrentToolWidth_High_mm) ||
                    (Math.Abs(aCurrentToolWidth_Low_mm - aCurrentToolWidth_High_mm) < 0.001))
                {
                    m_Controller.Pritalio.EventsAndMessages.ShowError(m_Controller.Pritalio.InvokableForm,
                        TranslationController.tr("MSG_VALUE_OUT_OF_RANGE", this));
                    theDistance_mm = -1.0;
                    return Result.TOOL_SET_DEPTH_FAILED;
                }
            }

            if ((m_Controller.CurrentToolAngle == ToolShapeType.TOOL_180_DEGREE) && MillingDepthComponent.DeriveCylindricalFrom90deg)
            {
                // The derived end-mill path ignores the wanted width and computes its own distance
                // from the 90° data.
                theDistance_mm = calculateDistanceForEndMillFrom90deg(aCurrentToolWidth_Low_mm, aCurrentToolWidth_High_mm);
            }
            else
            {
                theDistance_mm = calculateWidthAdjustingPosition(theMillingWidth_mm, aCurrentToolWidth_Low_mm, aCurrentToolWidth_High_mm);
            }

            // The final distance, corrections included, must lie on the ramp from 0 to its length.
            if ((theDistance_mm < 0.0) || (theDistance_mm > MillingDepthComponent.LengthOfAdjustingRamp))
            {
                return Result.VALUE_MUST_BE_IN_RANGE;
            }

            return Result.SUCCESS;
        }

        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void setCurrentToolAngle(double theToolAngle_deg)
        {
            // Angles within ±5° of 60 or 90 map to those classes, and angles near 180 or near 0
            // count as 180; everything else is special. Example: 87.5 maps to 90°, 3 maps to 180°,
            // 45 maps to special.
            if (Math.Abs(theToolAngle_deg - 60.0) < 5.0)
            {
                m_Controller.CurrentToolAngle = ToolShapeType.TOOL_60_DEGREE;
            }
            else if (Math.Abs(theToolAngle_deg - 90.0) < 5.0)
            {
                m_Controller.CurrentToolAngle = ToolShapeType.TOOL_90_DEGREE;
            }
            else if ((Math.Abs(theToolAngle_deg - 180.0) < 5.0) || (Math.Abs(theToolAngle_deg - 0.0) < 5.0))
            {
                m_Controller.CurrentToolAngle = ToolShapeType.TOOL_180_DEGREE;
            }
            else
            {
                m_Controller.CurrentToolAngle = ToolShapeType.TOOL_SPECIAL_ANGLE;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private double calculateDistanceForEndMillFrom90deg(double the90degToolWidth_High_mm, double the90degToolWidth_Low_mm)
        {
            double aReturn;
            // When the equivalent width flag is set, the equivalent 90° width is placed on the
            // ramp like a normal width. Otherwise the lower 90° calibration distance is used with
            // the copper and tool corrections. The parameter named High receives the low-end width
            // from the caller.
            if (MillingDepthComponent.DeriveCylindricalTo90degWidthEquivalent_mmSpecified)
            {
                aReturn = calculateWidthAdjustingPosition(MillingDepthComponent.DeriveCylindricalFrom90degWidthEquivalent_mm,
                    the90degToolWidth_High_mm, the90degToolWidth_Low_mm);
            }
            else
            {
                aReturn = MillingDepthComponent.DistanceLowerCalibrationPoint_90deg_mm;
                addCopperThicknessCorrection(ref aReturn);
                addToolCompensation(ref aReturn);
            }

            if (m_Controller.CurrentlyLoadedTool != null)
            {
                // Adds half the current parameter set's diameter, scaled by the inclusion factor,
                // whenever a tool is loaded.
                aReturn += MillingDepthComponent.DeriveCylindrical_FactorForDiameterInclusion * 0.5 * 
                    m_Controller.CurrentlyLoadedTool.CurrentToolTask.CurrentParameterSet.Diameter;
            }

            return aReturn;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private double calculateWidthAdjustingPosition(double theMillingWidth_mm, double aCurrentToolWidth_High_mm,
            double aCurrentToolWidth_Low_mm)
        {
            // The first bound maps to distance 0 and the second to the full ramp length; callers
            // pass the low-end width first. Example: bounds 0.2 and 1.0, length 100, width 0.6
            // gives 50 mm before corrections.
            double factor = (theMillingWidth_mm - aCurrentToolWidth_High_mm) /
                (aCurrentToolWidth_Low_mm - aCurrentToolWidth_High_mm);
            double aReturn = factor * MillingDepthComponent.LengthOfAdjustingRamp;
            addCopperThicknessCorrection(ref aReturn);
            addToolCompensation(ref aReturn);
            return aReturn;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addToolCompensation(ref double aDistance_mm)
        {
            // Shifts the distance by the per-tool ramp offset. IsOffsetOnRampForWidthPossible
            // changes this offset temporarily to test candidate values.
            aDistance_mm += m_Controller.ActiveToolOffsetOnRamp_mm;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void addCopperThicknessCorrection(ref double theDistance_mm)
        {
            // The correction applies only when a material surface thickness is specified, a
            // teaching thickness above 0 was stored, and the lowest pick height is above the
            // highest.
            if ((m_Controller.Pritalio != null) && (m_Controller.Pritalio.PritalioSettings != null) &&
                m_Controller.Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mmSpecified &&
                (MillingDepthComponent.TeachingCopperThickness_mm > 0.0) &&
                (MillingDepthComponent.LowestPositionPickHeight_mm >
                MillingDepthComponent.HighestPositionPickHeight_mm))
            {
                // The thickness difference is converted to a ramp distance through the
                // height-to-length ratio. Example: current 0.035, taught 0.018, heights 2 and 0,
                // length 100 gives 0.017 / 2 × 100 = 0.85 mm.
                double aCorrection_mm = (m_Controller.Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm -
                    MillingDepthComponent.TeachingCopperThickness_mm) / (MillingDepthComponent.LowestPositionPickHeight_mm -
                MillingDepthComponent.HighestPositionPickHeight_mm) * MillingDepthComponent.LengthOfAdjustingRamp;

                theDistance_mm += aCorrection_mm;
            }
        }

        public override double AdjusterLength
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Reports 0 when no calibration is loaded.
                if (MillingDepthComponent != null)
                    return MillingDepthComponent.LengthOfAdjustingRamp;
                else
                    return 0.0;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result CalculateToolCompensation(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType theToolType, double theWantedValue_mm, double theMeasuredValue_mm, out double theCompensationOffset_mm)
        {
            double aMillingWidthLowest_mm = -1.0;
            double aMillingWidthUpper_mm = -1.0;
            double aDistanceLowerCalibrationPoint_mm = -1.0;
            double aDistanceUpperCalibrationPoint_mm = -1.0;
            // The output is 0 unless the calculation succeeds, and every other value starts at -1
            // so that an unknown shape fails the check below.
            theCompensationOffset_mm = 0.0;

            switch (theToolType)
            {
                case ToolShapeType.TOOL_60_DEGREE:
                    aMillingWidthLowest_mm = MillingDepthComponent.MillingWidthLowest_60deg_mm;
                    aMillingWidthUpper_mm = MillingDepthComponent.MillingWidthUpper_60deg_mm;
                    aDistanceLowerCalibrationPoint_mm = MillingDepthComponent.DistanceLowerCalibrationPoint_60deg_mm;
                    aDistanceUpperCalibrationPoint_mm = MillingDepthComponent.DistanceUpperCalibrationPoint_60deg_mm;
                    break;
                case ToolShapeType.TOOL_90_DEGREE:
                    aMillingWidthLowest_mm = MillingDepthComponent.MillingWidthLowest_90deg_mm;
                    aMillingWidthUpper_mm = MillingDepthComponent.MillingWidthUpper_90deg_mm;
                    aDistanceLowerCalibrationPoint_mm = MillingDepthComponent.DistanceLowerCalibrationPoint_90deg_mm;
                    aDistanceUpperCalibrationPoint_mm = MillingDepthComponent.DistanceUpperCalibrationPoint_90deg_mm;
                    break;
                case ToolShapeType.TOOL_180_DEGREE:
                    aMillingWidthLowest_mm = MillingDepthComponent.DepthLowerPoint_mm;
                    aMillingWidthUpper_mm = MillingDepthComponent.DepthUpperPoint_mm;
                    aDistanceLowerCalibrationPoint_mm = MillingDepthComponent.DistanceLowerPoint_Depth_mm;
                    aDistanceUpperCalibrationPoint_mm = MillingDepthComponent.DistanceUpperPoint_Depth_mm;
                    // End mills fall back to the ramp ends and the lowest and highest pick heights
                    // when any depth calibration point is negative.
                    if ((aDistanceLowerCalibrationPoint_mm < 0.0) || (aDistanceUpperCalibrationPoint_mm < 0.0) ||
                        (aMillingWidthLowest_mm < 0.0) || (aMillingWidthUpper_mm < 0.0))
                    {
                        aDistanceLowerCalibrationPoint_mm = MillingDepthComponent.LengthOfAdjustingRamp;
                        aDistanceUpperCalibrationPoint_mm = 0.0;
                        aMillingWidthLowest_mm = MillingDepthComponent.LowestPositionPickHeight_mm;
                        aMillingWidthUpper_mm = MillingDepthComponent.HighestPositionPickHeight_mm;
                    }
                    break;
                default:
                    // An unknown shape shows an error and leaves every value at -1, so the method
                    // returns TOOL_COMPENSATION_FAILED.
                    m_Controller.Pritalio.EventsAndMessages.ShowError(m_Controller.Pritalio.InvokableForm,
                        TranslationController.tr("MSG_TOOL_SHAPE_UNKNOWN", this));
                    break;
            }

            if ((aDistanceLowerCalibrationPoint_mm < 0.0) || (aDistanceUpperCalibrationPoint_mm < 0.0) ||
                (aMillingWidthLowest_mm < 0.0) || (aMillingWidthUpper_mm < 0.0))
            {
                return Result.TOOL_COMPENSATION_FAILED;
            }

            // The offset is the ramp slope in distance per mm times the error. Example: distances
            // 80 and 20, widths 1.0 and 0.4 give 100; wanted 0.50 and measured 0.48 give 2.0 mm.
            theCompensationOffset_mm =
                (aDistanceLowerCalibrationPoint_mm - aDistanceUpperCalibrationPoint_mm) /
                (aMillingWidthLowest_mm - aMillingWidthUpper_mm) *
                (theWantedValue_mm - theMeasuredValue_mm);
            return Result.SUCCESS;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result IsOffsetOnRampForWidthPossible(double theOffsetOnRamp_mm, GALDELIO.Core.ToolLibrary.ToolInstance theTool, out bool theIsPossible)
        {
            // A negative angle from convertToolShapeType means the shape cannot be checked, so the
            // result is VALUE_NOT_ALLOWED and not possible.
            double aToolAngle = convertToolShapeType(theTool.ToolClass.ShapeAngle);
            if (aToolAngle < 0)
            {
                theIsPossible = false;
                return Result.VALUE_NOT_ALLOWED;
            }

            // The controller's ramp offset is replaced by the candidate for the width calculations
            // and restored in the finally block on every exit.
            double anOffsetBeforeCheck = m_Controller.ActiveToolOffsetOnRamp_mm;
            try
            {
                m_Controller.ActiveToolOffsetOnRamp_mm = theOffsetOnRamp_mm;

                // A negative minimum or maximum diameter falls back to the default parameter set's
                // diameter.
                double aMinDiameter = theTool.ToolClass.DiameterMin;
                if (aMinDiameter < 0)
                    aMinDiameter = theTool.ToolClass.DefaultParameterSet.Diameter;

                double aDistanceForMinDiameter;
                Result aResult;
                if (theTool.ToolClass.ShapeAngle == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.TOOL_180_DEGREE)
                {
                    aDistanceForMinDiameter = 0.0;
                    // For end mills a fixed pick height of 0.1 is used instead of the diameter,
                    // plus half the default diameter scaled by the inclusion factor. A failed
                    // calculation gives VALUE_MUST_BE_IN_RANGE.
                    bool isPossible = CalculateDepthAdjustingPosition(0.1, ref aDistanceForMinDiameter);
                    if (isPossible)
                        aResult = Result.SUCCESS;
                    else
                        aResult = Result.VALUE_MUST_BE_IN_RANGE;
                    
                    if ((aDistanceForMinDiameter > 0.0) && (theTool.ToolClass.DefaultParameterSet != null))
                    {
                        aDistanceForMinDiameter += MillingDepthComponent.DeriveCylindrical_FactorForDiameterInclusion * 0.5 * 
                            theTool.ToolClass.DefaultParameterSet.Diameter;
                    }
                }
                else
                    aResult = calculateAdjustDistanceForWidth(aMinDiameter,
                    aToolAngle, out aDistanceForMinDiameter);

                // A distance off the ramp after a successful calculation returns SUCCESS with
                // theIsPossible false; the caller must check the flag, not only the result.
                if ((aResult != Result.SUCCESS) || (aDistanceForMinDiameter < 0.0) ||
                        (aDistanceForMinDiameter > MillingDepthComponent.LengthOfAdjustingRamp))
                {
                    theIsPossible = false;
                    return aResult;
                }

                double aMaxDiameter = theTool.ToolClass.DiameterMax;
                if (aMaxDiameter < 0)
                    aMaxDiameter = theTool.ToolClass.DefaultParameterSet.Diameter;

                double aDistanceForMaxDiameter;
                
                // for end mills
                if (theTool.ToolClass.ShapeAngle == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.TOOL_180_DEGREE)
                {
                    aDistanceForMaxDiameter = 0.0;
                    // The upper end is checked the same way as the lower end, with a fixed pick
                    // height of 1.2 for end mills.
                    bool isPossible = CalculateDepthAdjustingPosition(1.2, ref aDistanceForMaxDiameter);
                    if (isPossible)
                        aResult = Result.SUCCESS;
                    else
                        aResult = Result.VALUE_MUST_BE_IN_RANGE;
                    
                    if ((aDistanceForMaxDiameter > 0.0) && (theTool.ToolClass.DefaultParameterSet != null))
                    {
                        aDistanceForMaxDiameter += MillingDepthComponent.DeriveCylindrical_FactorForDiameterInclusion * 0.5 * 
                            theTool.ToolClass.DefaultParameterSet.Diameter;
                    }
                }
                else
                {
                    aResult = calculateAdjustDistanceForWidth(aMaxDiameter,
                    aToolAngle, out aDistanceForMaxDiameter);
                }

                if ((aResult != Result.SUCCESS) || (aDistanceForMaxDiameter < 0.0) ||
                        (aDistanceForMaxDiameter > MillingDepthComponent.LengthOfAdjustingRamp))
                {
                    theIsPossible = false;
                    return aResult;
                }

                // Possible only when both the minimum and maximum diameters map onto the ramp with
                // the candidate offset.
                theIsPossible = true;
                return Result.SUCCESS;
            }
            catch
            {
                theIsPossible = false;
                // Any exception, such as missing tool class data, counts as not possible and
                // returns SETTINGS_FILE_INVALID.
                return Result.SETTINGS_FILE_INVALID;
            }
            finally
            {
                m_Controller.ActiveToolOffsetOnRamp_mm = anOffsetBeforeCheck;
            }
        }
        #endregion
        
    }
}
