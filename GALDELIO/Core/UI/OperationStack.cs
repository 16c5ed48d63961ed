using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Diese Klasse verwaltet Operationen und ermöglicht deren Ausführung
    /// </summary>
    public partial class OperationStack
    {
        /// <summary>
        /// Um ein paralleles Starten zu verhindern brauchen wir eine Lock Variable.
        /// </summary>
        private readonly object myLockObject;

        /// <summary>
        /// Mit Senden einen OperationsID kann die zugehörige Operation in diesem Dictionary schnell nachgeschaut werden.
        /// </summary>
        protected Dictionary<int, IOperationController> myOperationsMap;

        /// <summary>
        /// In diese Liste werden die Operationen geschrieben welche noch nachbehandelt werden müssen.
        /// </summary>
        protected LinkedList<IOperationController> myOperationsQueue;

        /// <summary>
        /// Diese Operation läuft gerade oder ist der letzte Platzhalter (wird nicht entfernt) für schon vorher ausgeführte Operationen.
        /// </summary>
        private IOperationController myCurrentOperation;

        /// <summary>
        /// Diese Liste verwaltet die Operationen welche im Background gestartet wurden.
        /// Diese sind nicht in der Operations Queue und können deshalb verschiedene andere Operationen unterbrechen.
        /// Bei Start einer normalen Operation werden diese immer pausiert, da im allgemeinen nicht behandelt wird
        /// wenn eine Background Operation ihre daten verändert.
        /// </summary>
        protected List<IOperationController> myBackgroundOperations;

        /// <summary>
        /// Im folgenden werden alle durchgeführten Operationen gespeichert
        /// </summary>
        private List<string> myLog;

        /// <summary>
        /// Localization key for operations.
        /// </summary>
        /// <param name="theOperationId">The operation id.</param>
        /// <returns>The localization key.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string OperationLocalizationKey(int theOperationId)
        {
            switch ((OperationID)theOperationId)
            {
                case OperationID.Stack:
                    return "OPERATION_STACK_VIEW";

                case OperationID.NewDocument:
                    return "OPERATION_NEW_DOCUMENT";

                case OperationID.CLOSE_DOCUMENT:
                    return "OPERATION_CLOSE_DOCUMENT";

                case OperationID.Load:
                    return "OPERATION_OPEN_DOCUMENT";

                case OperationID.Save:
                    return "OPERATION_SAVE_DOCUMENT";

                case OperationID.SaveAs:
                    return "OPERATION_SAVE_AS_DOCUMENT";

                case OperationID.Macro:
                    return "OPERATION_MACRO";

                case OperationID.ShowToolbar:
                    return "OPERATION_SHOW_TOOLBAR";

                case OperationID.ApplicationExit:
                    return "OPERATION_EXIT";

                case OperationID.Undo:
                    return "OPERATION_UNDO";

                case OperationID.Redo:
                    return "OPERATION_REDO";

                case OperationID.OBJPROPS:
                    return "OPERATION_OBJPROPS";

                case OperationID.Delete:
                    return "OPERATION_DELETE";

                case OperationID.Cut:
                    return "OPERATION_CUT";

                case OperationID.Copy:
                    return "OPERATION_COPY";

                case OperationID.Paste:
                    return "OPERATION_PASTE";

                case OperationID.ShowView:
                    return "OPERATION_SHOW_VIEW";

                case OperationID.SHOW_ALL:
                    return "OPERATION_SHOW_ALL";

                case OperationID.HIDE_VIEW:
                    return "OPERATION_HIDE_VIEW";

                case OperationID.HIDE_ALL:
                    return "OPERATION_HIDE_ALL";

                case OperationID.SetCustomLayout:
                    return "OPERATION_SET_CUSTOMLAYOUT";

                case OperationID.CustomLayouts:
                    return "OPERATION_SELECT_CUSTOMLAYOUT";

                case OperationID.BACKPROFILERSTEP:
                    return "OPERATION_BACKPROFILERSTEP";

                case OperationID.NEXTPROFILERSTEP:
                    return "OPERATION_NEXTPROFILERSTEP";

                case OperationID.ZOOM_BEST_FIT:
                    return "OPERATION_ZOOM_BEST_FIT";

                case OperationID.Import3D:
                    return "OPERAITON_IMPORT_3D_OUTLINE";

                case OperationID.EXPORT_3D_OUTLINE:
                    return "OPERATION_EXPORT_3D_OUTLINE";

                case OperationID.SET_OUTLINELAYER:
                    return "OPERATION_SET_OUTLINELAYER";

                case OperationID.ClearMessages:
                    return "OPERATION_CLEAR_MESSAGES";

                case OperationID.SaveMessages:
                    return "OPERATION_SAVE_MESSAGES";

                case OperationID.Help:
                    return "OPERATION_HELP";

                case OperationID.About:
                    return "OPERATION_ABOUT";

                case OperationID.SystemInfo:
                    return "OPERATION_SYSTEMINFO";

                case OperationID.UICustomization:
                    return "OPERATION_UI_CUSTOMIZATION";

                case OperationID.ProfilerView:
                    return "OPERATION_PROFILER_VIEW";

                case OperationID.Layers:
                    return "OPERATION_LAYER_VIEW";

                case OperationID.VisualProps:
                    return "OPERATION_VISUAL_PROPS";

                case OperationID.HIDELOWTHRESHHOLD:
                    return "OPERATION_HIDELOWTHRESHHOLD";
            }
            return "OPERATION_UNKNOWN";
        }

        /// <summary>
        /// Gets the operation name.
        /// </summary>
        /// <param name="theOperationId">The operation id.</param>
        /// <returns>The localized operation name.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string OperationName(int theOperationId)
        {
            return TranslationController.tr(OperationLocalizationKey(theOperationId), this);
        }

        /// <summary>
        /// Diese Operation läuft gerade oder ist der letzte Platzhalter (wird nicht entfernt) für schon vorher ausgeführte Operationen.
        /// </summary>
        public IOperationController CurrentOperation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myCurrentOperation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { myCurrentOperation = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OperationStack()
        {
            myLockObject = new Object();

            myOperationsMap = new Dictionary<int, IOperationController>();
            myOperationsQueue = new LinkedList<IOperationController>();
            myBackgroundOperations = new List<IOperationController>();

            myCurrentOperation = null;

            myLog = new List<String>();
        }

        #region logging

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void log(string theMessage)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void message(string theMessage, MSG_TYPE theMessageType)
        {
            log(theMessage);
            UILogicController.MessageController.AddMessage(theMessageType, theMessage);
        }

        #endregion

        /// <summary>
        /// Leitet eine Änderung der Selektion an die laufende Operation oder an die laufenden Hintergrundoperationen weiter.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnSelectionChanged(object theSender, System.EventArgs theArgs)
        {
            if (theArgs == null)
                return;

            if (CurrentOperation != null && CurrentOperation.IsRunning())
            {
                CurrentOperation.SelectionChanged();
                return;
            }

            // The running normal operation takes the selection change exclusively. Background
            // operations get it only when no normal operation is running.
            foreach (IOperationController myBackgroundOperation in myBackgroundOperations)
            {
                if (myBackgroundOperation.IsRunning())
                    myBackgroundOperation.SelectionChanged();
            }
        }

        #region Arbeit mit Operationen

        /// <summary>
        /// Gibt den Zustand der Operation welche eine bestimmte OperationsId hat zurück
        /// </summary>
        /// <param name="theOperationId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OperationState GetOperationState(int theOperationId)
        {
            OperationState state = OperationState.Inactive;
            lock (myLockObject)
            {
                // An ID that has never been created reports STOPPED, the same as an idle
                // operation.
                if (myOperationsMap.ContainsKey(theOperationId))
                    state = myOperationsMap[theOperationId].State;
            }

            return state;
        }

        /// <summary>
        /// Gets the operation.
        /// </summary>
        /// <param name="theOperationId">The operation id.</param>
        /// <returns>The operation.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IOperationController GetOperation(int theOperationId)
        {
            return GetOperation(theOperationId, false);
        }

        /// <summary>
        /// Gets the operation.
        /// </summary>
        /// <param name="theOperationId">The operation id.</param>
        /// <param name="theForceCreate">if set to <c>true</c> an existing operation is discarded and created anew.</param>
        /// <returns>The operation.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IOperationController GetOperation(int theOperationId, bool theForceCreate)
        {
            // Same marshalling as StartOperation. The lock alone does not make creation from
            // worker threads safe for UI-bound operations.
            if (!UILogicController.MainFrame.InvokeRequired)
            {
                IOperationController myOperation = null;
                lock (myLockObject)
                {
                    // Force-create only drops the map entry. The old instance stays in the queue
                    // and in the background list, and its Stopped handler stays attached.
                    if (theForceCreate && myOperationsMap.ContainsKey(theOperationId))
                        myOperationsMap.Remove(theOperationId);

                    if (myOperationsMap.ContainsKey(theOperationId))
                        return myOperationsMap[theOperationId];

                    myOperation = createOperation(theOperationId);
                    string lName = OperationName(theOperationId);
                    // An ID with no operation type is reported and not cached, so each later
                    // lookup creates and reports it again.
                    if (myOperation == null)
                    {
                        message(TranslationController.format("MACRO_OPERATION_UNKOWN", this, new object[1] { lName }), MSG_TYPE.MSG_WARNING);
                        return myOperation;
                    }

                    connectNewOperation(myOperation);

                    myOperationsMap[theOperationId] = myOperation;
                    log(string.Format("NewOperation->{0}", lName));
                }

                return myOperation;
            }
            else
            {
                return UILogicController.MainFrame.Invoke(new GetOperationDelegate(GetOperation), new object[] { theOperationId, theForceCreate }) as IOperationController;
            }
        }

        /// <summary>
        /// Creates the operation.
        /// </summary>
        /// <param name="theOperationId">The operation id.</param>
        /// <returns>The operation.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual IOperationController createOperation(int theOperationId)
        {
            log(string.Format("CreateOperation->{0}", OperationName(theOperationId)));

            IOperationController myOperation;
            switch ((OperationID)theOperationId)
            {
                case OperationID.ShowView:
                {
                    myOperation = new OperationDisplay(theOperationId, ViewType.VIEW);
                    break;
                }
                // Operations returned directly here skip the log line and the common return path.
                // The caller treats them the same way.
                case OperationID.SHOW_VIEWDIALOG:
                {
                    return new OperationShowView();
                }
                case OperationID.SHOW_ALL:
                {
                    myOperation = new OperationDisplay(theOperationId, ViewType.ALL);
                    break;
                }
                case OperationID.HIDE_VIEW:
                {
                    myOperation = new OperationHide(theOperationId, ViewType.VIEW);
                    break;
                }
                case OperationID.HIDE_ALL:
                {
                    myOperation = new OperationHide(theOperationId, ViewType.ALL);
                    break;
                }
                case OperationID.SetCustomLayout:
                {
                    myOperation = new OperationSetCustomLayout();
                    break;
                }
                case OperationID.NewDocument:
                case OperationID.NewDefaultDocument:
                case OperationID.CLOSE_DOCUMENT:
                {
                    myOperation = new OperationNewDocument(theOperationId);
                    break;
                }
                case OperationID.Load:
                {
                    myOperation = new OperationLoadDocument();
                    break;
                }
                case OperationID.Save:
                case OperationID.SaveAs:
                case OperationID.SaveAsTemplate:
                case OperationID.EXPORT_3D_OUTLINE:
                {
                    myOperation = new OperationSaveAs(theOperationId);
                    break;
                }
                case OperationID.Import3D:
                {
                    return new OperationImport3D();
                }
                case OperationID.Macro:
                {
                    myOperation = new OperationMacro();
                    break;
                }
                case OperationID.ShowToolbar:
                {
                    myOperation = new OperationShowToolbar();
                    break;
                }
                case OperationID.ApplicationExit:
                {
                    myOperation = new OperationExit();
                    break;
                }
                case OperationID.Undo:
                case OperationID.Redo:
                {
                    myOperation = new OperationUndoRedo(theOperationId);
                    break;
                }
                case OperationID.Delete:
                {
                    myOperation = new OperationDelete();
                    break;
                }
                case OperationID.OBJPROPS:
                {
                    myOperation = new OperationVisualProps();
                    break;
                }
                case OperationID.Cut:
                case OperationID.Copy:
                case OperationID.Paste:
                {
                    myOperation = new OperationClipboard(theOperationId);
                    break;
                }
                // These IDs have names and entries in the enum but no operation, so GetOperation
                // reports them as unknown.
                case OperationID.ZOOM_BEST_FIT:
                case OperationID.CustomLayouts:
                case OperationID.BACKPROFILERSTEP:
                case OperationID.NEXTPROFILERSTEP:
                case OperationID.VisualProps:
                case OperationID.HIDELOWTHRESHHOLD:
                {
                    myOperation = null;
                    break;
                }
                case OperationID.ClearMessages:
                {
                    myOperation = new OperationClearMessages();
                    break;
                }
                case OperationID.SaveMessages:
                {
                    myOperation = new OperationSaveMessages();
                    break;
                }
                case OperationID.Help:
                {
                    return new OperationHelp();
                }
                case OperationID.About:
                {
                    return new OperationAbout();
                }
                case OperationID.SystemInfo:
                {
                    return new OperationSystemInfo();
                }
                case OperationID.UICustomization:
                {
                    myOperation = new OperationUICustomization(UILogicController.ToolStripCustomizer, UILogicController.MenuCustomizer, UILogicController.UICustomizer);
                    break;
                }
                case OperationID.ProfilerView:
                {
                    return new OperationProfilerView();
                }
                case OperationID.Layers:
                {
                    return new OperationLayers();
                }
                case OperationID.Stack:
                {
                    myOperation = new OperationStackView();
                    break;
                }
                default:
                {
                    myOperation = null;
                    break;
                }
            }

            return myOperation;
        }

        /// <summary>
        /// Entfernt die Operation.
        /// </summary>
        /// <param name="theOperationID">The the operation ID.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RemoveOperation(int theOperationID)
        {
            // Only the cache entry is removed. Queue entries that still point to the instance
            // remain and can still be resumed.
            lock (myLockObject)
                if (myOperationsMap.ContainsKey(theOperationID))
                    myOperationsMap.Remove(theOperationID); ;
        }
        #endregion

        #region Starten/Abbrechen von Operationen

        /// <summary>
        /// Führt die Operation mit dem angegebenen ID aus
        /// </summary>
        /// <param name="theOperationId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartOperation(int theOperationId)
        {
            return StartOperation(theOperationId, null);
        }

        /// <summary>
        /// Führt die Operation mit dem angegebenen ID aus
        /// </summary>
        /// <param name="theOperationId">Die ID der zu startenden Operation</param>
        /// <param name="theParameter">Der Parameter der an die Operation übergeben werden soll. null falls 
        /// die Operation kontextbezogen ist.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool StartOperation(int theOperationId, object theParameter)
        {
            // Every state change runs on the UI thread. Calls from other threads are marshalled
            // synchronously with Invoke and return its result.
            if (UILogicController.MainFrame.InvokeRequired)
                return (bool)UILogicController.MainFrame.Invoke(new StartDelegate(StartOperation), new object[] { theOperationId, theParameter });

            /// Operation durch OperationsId rausfinden
            IOperationController myOperation = GetOperation(theOperationId);
            string operationName = OperationName(theOperationId);

            if (myOperation == null)
            {
                UILogicController.OperationTracker.SetCheckStateOfOperation(false, theOperationId);
                return false;
            }

            /// die Operation läuft bereits
            if (CurrentOperation == myOperation && CurrentOperation.IsRunning())
            {
                message(TranslationController.format("OPERATION_ACTIVE", this, new object[1] { operationName }), MSG_TYPE.MSG_ERROR);
                return false;
            }

            /// überprüft ob die Operation neu gestartet werden kann
            if (!myOperation.IsReadyToStart())
            {
                message(TranslationController.format("START_ERROR", this, new object[1] { operationName }), MSG_TYPE.MSG_WARNING);
                UILogicController.OperationTracker.SetCheckStateOfOperation(false, theOperationId);
                return false;
            }

            lock (myLockObject)
            {
                /// nun können die Regeln für die laufende Operation ausgeführt werden
                if (CurrentOperation != null && CurrentOperation.IsRunning() && !myOperation.IsGranted() && !CurrentOperation.IsValid(myOperation.ID))
                {
                    /// falls eine Operation eine andere ersetzen kann (z.B. siehe <see cref="OperationDisplay"/>)
                    if (!CurrentOperation.CanBeReplaced(myOperation.ID))
                    {
                        message(TranslationController.format("REPLACEMENT_DENIED", this, new object[2] { OperationName(CurrentOperation.ID), operationName }), MSG_TYPE.MSG_ERROR);
                        UILogicController.OperationTracker.SetCheckStateOfOperation(false, theOperationId);
                        return false;
                    }

                    // Before aborting, the operation that would take over after the abort is
                    // checked for whether it accepts the new operation. If it does not, nothing is
                    // aborted and the start is refused.
                    IOperationController operationToInvoke = stopped_OperationToInvoke(CurrentOperation);
                    if (operationToInvoke != null && !operationToInvoke.IsValid(myOperation.ID))
                    {
                        message(TranslationController.format("START_DENIED", this, new object[2] { OperationName(operationToInvoke.ID), operationName }), MSG_TYPE.MSG_ERROR);
                        UILogicController.OperationTracker.SetCheckStateOfOperation(false, theOperationId);
                        return false;
                    }

                    /// Operation abbrechen
                    CurrentOperation.Abort(ExecutionStatus.ABORTED);
                    log(string.Format("ABORT {0}", OperationName(CurrentOperation.ID)));
                }

                /// eine noch laufende Operation anhalten
                if (CurrentOperation != null && CurrentOperation.IsRunning())
                {
                    CurrentOperation.Suspend();
                    log(string.Format("SUSPEND {0}", OperationName(CurrentOperation.ID)));
                }

                // Background operations are always paused before a normal operation starts,
                // because the normal operation may change data they depend on.
                EnableBackgroundOperations(false);

                /// Nun kann die Operation zum bestehenden Ablauf hinzugefügt werden
                myOperationsQueue.AddLast(myOperation);

                CurrentOperation = myOperation;

                /// Änderungen in der Laufbar
                UILogicController.MainFrame.SetStatusMessage(operationName);

                /// die parameter an die Mehodenablauf übergeben
                if (myOperation is IParameterizable && theParameter != null)
                    ((IParameterizable)myOperation).SetParameter(theParameter);

                /// Operation nochmal starten oder das erste mal
                if (myOperation.State == OperationState.Suspended)
                {
                    myOperation.ResumeMe();
                    log(string.Format("RESTART {0}", operationName));
                }
                else
                {
                    myOperation.Start();
                    log(string.Format("START {0}", operationName));
                }
            }

            if (myOperation.IsRunning())
            {
                UILogicController.OperationTracker.SetCheckStateOfOperation(true, theOperationId, false);
                if (myOperation is IVariform)
                {
                    UILogicController.OperationTracker.SetAvailabilityOfOperationModes(true, theOperationId);
                    UILogicController.OperationTracker.UpdateOperationModes(theOperationId);
                }
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int stopped_RunningOperationStartedAfter(IOperationController theStoppedOperation)
        {
            // Searches backward from the newest entry down to the stopped operation. A running
            // entry found there was started later, so it keeps control and the stopped operation
            // does not hand over to anything older.
            LinkedListNode<IOperationController> currentNode = myOperationsQueue.Last;
            while (currentNode != null && currentNode.Value != null)
            {
                /// die gestoppte Operation erreicht
                if (currentNode.Value == theStoppedOperation)
                    break;

                /// gefunden
                if (currentNode.Value.IsRunning())
                {
                    log(string.Format("RunningOperationStartedAfter->{0} ({1})", OperationName(theStoppedOperation.ID), OperationName(currentNode.Value.ID)));
                    return currentNode.Value.ID;
                }

                currentNode = currentNode.Previous;
            }
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IOperationController stopped_OperationToInvoke(IOperationController stoppedOperation)
        {
            LinkedListNode<IOperationController> node = myOperationsQueue.Last;

            // Knoten der gestoppten Operation suchen
            while (node != null && node.Value != null && node.Value != stoppedOperation)
                node = node.Previous;

            LinkedListNode<IOperationController> stoppedNode = node;

            // Typischer Fall: Chronologisch rückwärts gibt die nächstliegende Operation zurück, die weder gestoppt noch ausgeführt ist
            if (node != null && node.Value != null)
            {
                node = node.Previous;
                while (node != null && node.Value != null)
                {
                    // Only operations that are INVOKED or SUSPENDED, or in any state other than
                    // STOPPED or EXECUTED, are candidates to take over. The stopped operation
                    // itself is skipped even if it appears in the queue more than once.
                    if (node.Value != stoppedOperation && node.Value.State != OperationState.Inactive && node.Value.State != OperationState.Inactive)
                        return node.Value;

                    node = node.Previous;
                }
            }

            // Sonst vorwärts suchen
            node = stoppedNode;
            while (node != null && node.Value != null)
            {
                if (node.Value != stoppedOperation && node.Value.State != OperationState.Inactive && node.Value.State != OperationState.Inactive)
                    return node.Value;

                node = node.Next;
            }

            return null;
        }

        /// <summary>
        /// Attaches the stack to a new operation: its end lets the stack go on with the next one.
        /// What the operation creates, modifies or deletes reaches the views through the logic controller.
        /// </summary>
        private void connectNewOperation(IOperationController theOperation)
        {
            theOperation.Stopped += new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(operation_Stopped);
            UILogicController aController = UILogicController.Instance;
            if (theOperation is IObjectsCreator)
                ((IObjectsCreator)theOperation).NewObjectsCreated += aController.DisplayNewObjects;
            if (theOperation is IObjectsModifier)
                ((IObjectsModifier)theOperation).ObjectsModified += aController.OnObjectsModified;
            if (theOperation is IObjectsDeleter)
                ((IObjectsDeleter)theOperation).ObjectsDeleted += aController.OnObjectsDeleted;
        }

        /// <summary>
        /// Zentrale Routine zum abfangen von Operationsbeendigungen
        /// Wichtig: Operation hat erst gestoppt wenn der Aufruf Operation_Stopped erfolgt ist
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void operation_Stopped(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theArgs)
        {
            /// weil der Sender beliebig sein kann
            /// überprüfen ob der Sender eine Operation ist
            if (!(theSender is IOperationController))
            {
                log("Operation_Stopped->sender is no operation");
                return;
            }

            IOperationController currentOperation = theSender as IOperationController;
            if (Stopped != null)
                Stopped(this, theArgs);
            UILogicController.OperationTracker.SetCheckStateOfOperation(false, currentOperation.ID, false);
            if (currentOperation is IVariform)
                UILogicController.OperationTracker.SetAvailabilityOfOperationModes(false, currentOperation.ID);

            /// Prüfen ob es eine Background operation ist, da es in diesem Fall einfach bleibt wie es ist
            if (myBackgroundOperations.Contains(currentOperation))
                return;

            /// Gibt die letztlaufende Operation zurück.
            int runningOperationId = stopped_RunningOperationStartedAfter(currentOperation);
            if (runningOperationId != -1)
            {
                // The returned ID comes from a queued operation. The instance is taken from the
                // queue, because the map entry may have been removed or replaced meanwhile.
                CurrentOperation = Enumerable.Last(myOperationsQueue, o => o != null && o.ID == runningOperationId && o.IsRunning());
                UILogicController.MainFrame.SetStatusMessage(OperationName(runningOperationId));
                return;
            }

            /// Neuen Platzhalter für die letzte Operation ermitteln
            IOperationController operationToInvoke = stopped_OperationToInvoke(currentOperation);
            if (operationToInvoke == null)
            {
                log(string.Format("Operation_Stopped->{0}: OperationToInvoke is null", OperationName(currentOperation.ID)));
                UILogicController.MainFrame.SetStatusMessage(null);

                /// die Anzeigekomponente wieder in den Vordergrund holen
                if (UILogicController.MainFrame.Visible)
                {
                    UILogicController.MainFrame.Focus();
                    UILogicController.MainFrame.BringToFront();
                }

                /// Wenn keine Operation mehr läuft, können die Hintergrundoperationen weiterlaufen
                EnableBackgroundOperations(true);
                return;
            }

            CurrentOperation = operationToInvoke;
            switch (CurrentOperation.State)
            {
                case OperationState.Waiting:
                {
                    log(string.Format("Operation_Stopped->{0} ({1})", OperationName(currentOperation.ID), OperationName(CurrentOperation.ID)));
                    if (CurrentOperation.IsReadyToStart())
                    {
                        UILogicController.MainFrame.SetStatusMessage(OperationName(CurrentOperation.ID));
                        CurrentOperation.Start();
                    }
                    else
                    {
                        message(TranslationController.format("RESTART_ERROR", this, new object[1] { OperationName(CurrentOperation.ID) }), MSG_TYPE.MSG_WARNING);
                        CurrentOperation.State = OperationState.STOPPED;
                        // Recursion: an invoked operation that is not ready is handled as stopped
                        // at once, and the search moves on to the next candidate. A long chain of
                        // operations that are not ready nests one call per operation.
                        operation_Stopped(CurrentOperation, null);
                    }
                    break;
                }
                case OperationState.Suspended:
                {
                    log(string.Format("Operation_Stopped->{0} resumes ({1})", OperationName(currentOperation.ID), OperationName(CurrentOperation.ID)));
                    UILogicController.MainFrame.SetStatusMessage(OperationName(CurrentOperation.ID));
                    CurrentOperation.ResumeMe();
                    break;
                }
                default:
                {
                    break;
                }
            }
        }
        #endregion

        #region Background oder Visible Operations

        #region Hintergrund Operations

        /// <summary>
        /// Startet die angegebene Operation ohne dabei die Hintergrundoperationen zu pausieren
        /// 
        /// !!!!!    is NO THREADING    !!!!!
        /// </summary>
        /// <param name="theOperationId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartBackgroundOperation(int theOperationId)
        {
            return StartBackgroundOperation(theOperationId, null);
        }

        /// <summary>
        /// Startet die angegebene Operation ohne dabei die Hintergrundoperationen zu pausieren
        /// 
        /// !!!!!    is NO THREADING    !!!!!
        /// </summary>
        /// <param name="theOperationId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartBackgroundOperation(int theOperationId, object theParameter)
        {
            if (UILogicController.MainFrame.InvokeRequired)
                return (bool)UILogicController.MainFrame.Invoke(new StartDelegate(StartBackgroundOperation), new object[] { theOperationId, theParameter });

            /// Operation durch OperationsId rausfinden
            IOperationController myOperation = GetOperation(theOperationId);
            string operationName = OperationName(theOperationId);

            if (myOperation == null)
                return false;

            /// überprüft ob die Operation neu gestartet werden kann
            if (myOperation.IsReadyToStart())
            {
                lock (myLockObject)
                {
                    /// Operation in die Backgroundliste aufnehmen
                    if (!myBackgroundOperations.Contains(myOperation))
                        myBackgroundOperations.Add(myOperation);

                    if (myOperation is GALDELIO.Core.IContracts.IParameterizable)
                        ((IParameterizable)myOperation).SetParameter(theParameter);

                    if (myOperation.State == OperationState.Suspended)
                    {
                        myOperation.ResumeMe();
                        log(string.Format("ResumeBackgroundOperation->{0}", operationName));
                    }
                    else
                    {
                        myOperation.Start();
                        log(string.Format("StartBackgroundOperation->{0}", operationName));
                    }
                }
            }
            else
            {
                message(TranslationController.format("HB_ACTIVE", this, new object[1] { operationName }), MSG_TYPE.MSG_WARNING);
                return false;
            }

            if (myOperation is IVariform)
            {
                UILogicController.OperationTracker.SetAvailabilityOfOperationModes(true, theOperationId);
                UILogicController.OperationTracker.UpdateOperationModes(theOperationId);
            }

            return true;
        }

        /// <summary>
        /// Testet Ob es sich um eine Background Operation handelt
        /// </summary>
        /// <param name="theOperation"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBackgroundOperation(IOperationController theOperation)
        {
            return myBackgroundOperations.Contains(theOperation);
        }

        /// <summary>
        /// !!!!!    is NO THREADING    !!!!!
        /// </summary>
        /// <param name="theEnable"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void EnableBackgroundOperations(bool theEnable)
        {
            // Suspend is called on every background operation whatever its state. Resume is called
            // only on suspended ones.
            foreach (IOperationController myBackgroundOperation in myBackgroundOperations)
            {
                string opName = OperationName(myBackgroundOperation.ID);
                if (theEnable)
                {
                    if (myBackgroundOperation.State == OperationState.Suspended)
                    {
                        myBackgroundOperation.ResumeMe();
                        log("Resume Operation " + opName);
                    }
                }
                else
                {
                    myBackgroundOperation.Suspend();
                    log("Suspend Operation " + opName);
                }
            }
        }

        #endregion

        #region Macros

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Stack<IOperationController> macro_GetOperations(int[] operationIDs)
        {
            // A single unknown ID rejects the whole macro, returning null instead of a partial
            // stack. An ID that appears twice yields the same instance twice.
            if (operationIDs != null)
            {
                /// Jede Operation benötigt eine Id
                Stack<IOperationController> myOperationStack = new Stack<IOperationController>(operationIDs.Length);

                /// Nun können alle Operationen der Maco geholt werden
                foreach (int o in operationIDs)
                {
                    IOperationController op = GetOperation(o);

                    /// Falls die Operation nicht gefunden werden kann
                    if (op != null)
                        myOperationStack.Push(op);
                    else
                        return null;
                }

                return myOperationStack;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool macro_CheckOperationsState(Stack<IOperationController> operations)
        {
            if (operations != null)
            {
                foreach (IOperationController o in operations)
                {
                    // Every member must be STOPPED. A member that is already running, suspended or
                    // queued would otherwise be queued a second time.
                    if (o.State != OperationState.Inactive)
                    {
                        message(GALDELIO.Core.Utility.TranslationController.format("OPERATION_WRONG_STATE", this,
                            new object[2] { OperationName(o.ID), o.State }), MSG_TYPE.MSG_WARNING);

                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool macro_CheckPreconditions(int[] operationIDs, out Stack<IOperationController> operations, out bool returnResult)
        {
            operations = macro_GetOperations(operationIDs);
            if (operations == null)
            {
                log("The Macro will be ignored because it contains unknown operations.");
                returnResult = false;
                return false;
            }

            // An empty array counts as success (returnResult true) but starts nothing.
            if (operations.Count == 0)
            {
                log("The Macro will be ignored because it is empty.");
                returnResult = true;
                return false;
            }

            /// Prüft den Vorstatus und meldet ggf von wem der Fehler kommt
            if (!macro_CheckOperationsState(operations))
            {
                returnResult = false;
                return false;
            }

            returnResult = true;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool macro_CanStartNow(Stack<IOperationController> operations)
        {
            // If nothing is running, any macro may start. Otherwise every member that is not
            // granted must be accepted by the current operation, or the macro is queued before it
            // instead of starting.
            if (CurrentOperation != null && CurrentOperation.IsRunning() && operations != null)
            {
                /// nun noch die Torerancen überpürfen
                foreach (IOperationController o in operations)
                {
                    /// ist die Operation bewilligt?
                    if (!o.IsGranted())
                    {
                        /// es können Operationen überschrieben werden welche für diese Sichtbar gültig sind
                        /// so kann z.B. neben laufenden Undo oder redo jede beliebige Operation ausgeführt werden
                        /// so lange diese keine neue Undo redo kette erzeugt
                        if (!CurrentOperation.IsValid(o.ID))
                        {
                            log(string.Format("{0} wird abgelehnt weil {1} läuft!", OperationName(o.ID), OperationName(CurrentOperation.ID)));
                            message(TranslationController.format("MACRO_ACTIVE", this, new object[1] { OperationName(CurrentOperation.ID) }), MSG_TYPE.INFO);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool macro_GetCurrentRunningNode(out LinkedListNode<IOperationController> currentNode)
        {
            currentNode = null;

            /// Falls nichts läuft gibt es keinen Knoten
            if (CurrentOperation == null || !CurrentOperation.IsRunning())
                return true;

            /// nun wird dieser im Log gesucht
            currentNode = myOperationsQueue.Last;
            while (currentNode != null && currentNode.Value != null && currentNode.Value != CurrentOperation)
                currentNode = currentNode.Previous;

            /// Error
            if (currentNode == null || currentNode.Value != CurrentOperation)
            {
                message(TranslationController.tr("MACRO_CURRENT_OPERATION_NOT_FOUND", this), MSG_TYPE.MSG_WARNING);
                return false;
            }

            /// alles fertig
            return true;
        }

        /// <summary>
        /// Mit dieser Funktion kann eine Liste von Operationen die sequenzeil nach einander ablaufen können
        /// verarbeitet werden.
        /// </summary>
        /// <param name="operationIDs">reihenfolge der operationen</param>
        /// <returns>false falls operation ungültig</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartOperations(int[] operationIDs)
        {
            Stack<IOperationController> operations;
            bool isStartPossible, returnResult;
            bool currentFound;
            LinkedListNode<IOperationController> currentNode;

            /// Macro vorbereiten
            if (!macro_CheckPreconditions(operationIDs, out operations, out returnResult))
                return returnResult;

            // All macro members are marked Waiting before they are queued. The Waiting state is
            // what lets operation_Stopped start the next member when the previous one ends.
            foreach (IOperationController i in operations)
                i.State = OperationState.Waiting;

            /// Prüfung ob die Macros nun gestartet werden können
            isStartPossible = macro_CanStartNow(operations);

            /// Knoten der aktuell laufenden Operation suchen
            currentFound = macro_GetCurrentRunningNode(out currentNode);

            /// Failure?
            if (!currentFound)
                return false;

            /// Starten falls möglich
            if (isStartPossible)
            {
                if (currentNode != null)
                {
                    // Each AddAfter inserts behind the previously inserted node. Stack order
                    // {C,B,A} gives the queue order running,C,B,A, and the macro runs in array
                    // order before the running operation resumes.
                    foreach (IOperationController o in operations)
                        currentNode = myOperationsQueue.AddAfter(currentNode, o);

                    CurrentOperation.Suspend();
                }
                else
                {
                    // With nothing running, appending in stack order {C,B,A} puts A last in the
                    // queue, and A is the operation started below.
                    foreach (IOperationController o in operations)
                        myOperationsQueue.AddLast(o);
                }

                // Stack enumeration and ToArray run from the last pushed element, so index Count-1
                // is the first ID of the macro array. With IDs {A,B,C} the stack array is {C,B,A}
                // and A starts first.
                CurrentOperation = operations.ToArray()[operations.Count - 1];
                if (CurrentOperation.IsReadyToStart())
                {
                    UILogicController.MainFrame.SetStatusMessage(OperationName(CurrentOperation.ID));
                    CurrentOperation.Start();
                    return true;
                }

                message(TranslationController.format("MACRO_START_ERROR", this, new object[1] { OperationName(CurrentOperation.ID) }), MSG_TYPE.MSG_WARNING);
                log("The Macro could not be started.");
                // A member that cannot start is treated as stopped, so the next INVOKED or
                // SUSPENDED operation in the queue takes over and control does not stay with a
                // dead operation.
                operation_Stopped(CurrentOperation, null);
                return false;
            }

            /// falls die Operation am eingestigsknoten NULL ist (LOG noch leer)
            if (currentNode == null)
            {
                message(TranslationController.tr("MESSAGES_INSERT_ERROR", this), MSG_TYPE.MSG_WARNING);
                return false;
            }

            /// die Operationen werden vor der laufenden Operation eingereiht
            foreach (IOperationController o in operations)
                myOperationsQueue.AddBefore(currentNode, o);

            return true;
        }

        #endregion

        #endregion

        /// <summary>
        /// Gibt alle Operationen welche aktuell im Log sind.
        /// </summary>
        /// <param name="unique">if true, only unique operations granted.</param>
        /// <returns>An array containing all operations.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IOperationController[] Operations(bool unique)
        {
            /// Ergebnisvariable
            IOperationController[] myOperations;
            int ocount;

            /// sind alle verlangt?
            if (!unique)
            {
                // In non-unique mode the result runs from newest to oldest and may hold
                // duplicates. Unique mode returns each created operation once, in dictionary
                // order.
                myOperations = new IOperationController[myOperationsQueue.Count];
                ocount = 0;

                /// sequenziel zusammentragen
                LinkedListNode<IOperationController> node = myOperationsQueue.Last;
                while (node != null)
                {
                    myOperations[ocount++] = node.Value;

                    /// Die nächste Operation muss geprüft werden!
                    node = node.Previous;
                }
            }
            else
            {
                myOperations = new IOperationController[myOperationsMap.Count];
                ocount = 0;

                /// alle eindeutigen Operationen zusammentragen
                foreach (IOperationController o in myOperationsMap.Values)
                    myOperations[ocount++] = o;
            }

            return myOperations;
        }

        #region logging

        public string[] Log { [MethodImpl(MethodImplOptions.NoInlining)] get { return myLog.ToArray(); } }

        #endregion
        /// <summary>
        /// Gets all operation IDs.
        /// 
        /// This is useful if you want to associate an operation with an UI element
        /// and you want to know which of the existing operations is not associated in the UI.
        /// </summary>
        /// <returns>IEnumerable for all operation IDs</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<int> GetAllOperationIDs()
        {
            List<int> operationIds = new List<int>();
            // This lists every enum value, including IDs that createOperation maps to null.
            foreach (OperationID id in Enum.GetValues(typeof(OperationID)))
            {
                operationIds.Add((int)id);
            }
            return operationIds;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the given operation.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the given operation.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToString(IOperationController op)
        {
            string[] s = new string[6];
            // This depends on the global stack instance. A subclass that overrides OperationName
            // is used only if it is that instance.
            s[0] = UILogicController.OperationStack.OperationName(op.ID);
            s[1] = " - ";
            s[2] = op.State.ToString();
            s[3] = " - (";
            s[4] = op.ExecutionStatus.ToString();
            s[5] = ")";
            return string.Concat(s);
        }

        private delegate IOperationController GetOperationDelegate(int theOperationID, bool theForceCreate);
        private delegate bool StartDelegate(int theOperationID, object theParameter);

        /// <summary>
        /// Puts theItem into the toolbar in front of the button of the given operation; nothing
        /// happens while no toolbar holds that operation.
        /// </summary>
        public void AddOperation(int theOperationId, ToolStripItem theItem)
        {
            ToolStripItem aButton = UILogicController.ToolStripCustomizer == null ? null : UILogicController.ToolStripCustomizer.GetToolStripItem(theOperationId);
            if (aButton != null && aButton.Owner != null)
                aButton.Owner.Items.Insert(aButton.Owner.Items.IndexOf(aButton), theItem);
        }

        #region Stopped operations
        /// <summary>
        /// Raised when an operation of the stack has stopped.
        /// </summary>
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> Stopped;
        #endregion
    }
}
