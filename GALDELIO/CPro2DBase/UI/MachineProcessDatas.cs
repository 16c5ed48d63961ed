/*
 * Holds the machine job data: it binds four models (phase, toolpath, tool, placement) to whichever
 * document the UI logic controller sets, and answers queries about phases, toolpaths, fiducials,
 * bounding boxes and process lengths. The abort state of a job is written to and read from the
 * preferences controller under fixed integer keys, and a flag limits how often the save prompt
 * before processing appears. InitializeProcessingDatas builds a cached snapshot in myJobDatas:
 * phase infos, each phase's non-empty toolpaths with their flattened elements, and summed cycles.
 * A cursor of phase, toolpath and element index into that snapshot drives the remaining-cycle
 * queries. A document change or InvalidateJobData marks the snapshot invalid, so
 * InitializeProcessingDatas must run again before the snapshot-based queries are used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.CPro2DBase.Machines;
using BaseDescriptorObject = GALDELIO.Core.OCC.Common.BaseDescriptorObject;


namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Datenhaltung der Maschinenjobdaten.
    /// </summary>
    public class MachineProcessDatas
    {
        /// <summary>
        /// One non-empty toolpath in the snapshot: its tool, the summed CalculateCycleOfElement
        /// value of its elements, and all its curves flattened into a single element list.
        /// </summary>
        protected struct sToolpath
        {
            internal int ToolID;
            internal Double Cycle;
            internal IList<Toolpath2DElement> Element;
        }

        /// <summary>
        /// The job snapshot plus a cursor into it. PhaseInfos, CycleOfPhase and Toolpath are
        /// parallel lists indexed by phase position, and Toolpath[p][t].Element[e] is the element
        /// that PhaseIndex p, ToolpathIndex t and ElementIndex e point at. As a struct field it is
        /// changed in place through myJobDatas.
        /// </summary>
        protected struct sProcessDatas
        {
            internal Int32 PhaseIndex;
            internal Int32 ToolpathIndex;
            internal Int32 ElementIndex;
            /// <summary>
            /// True only after InitializeProcessingDatas produced non-null lists. It is reset by a
            /// document change and by InvalidateJobData.
            /// </summary>
            internal Boolean DatasValid;
            internal IList<PhaseInfo> PhaseInfos;
            internal IList<Double> CycleOfPhase;
            internal IList<IList<sToolpath>> Toolpath;
        }

        #region Datenmember

        /// <summary>
        /// Preference keys for the abort state, always read and written with a null first argument.
        /// Only the info key decides whether a job counts as aborted.
        /// </summary>
        private const int CjobStatusKey_AbortInfo = 1084;
        private const int CjobStatusKey_AbortedPhase = 1085;
        private const int CjobStatusKey_AbortedTask = 1086;
        private const int CjobStatusKey_AbortedToolpath = 1087;
        private const int CjobStatusKey_AbortedToolpathElement = 1088;
        private const int CjobStatusKey_AbortedTransaction = 1089;
        private const int CjobStatusKey_AbortedDepth = 1090;

        /// <summary>
        /// Raised only by InvalidateJobData, not when a document change invalidates the snapshot.
        /// </summary>
        public event EventHandler DatasModified;

        protected PhaseModel myPhaseModel;
        protected ToolpathModel myToolpathModel;
        protected ToolModel myToolModel;
        protected PlacementModel myPlacementModel;
        protected sProcessDatas myJobDatas;
        /// <summary>
        /// While false, Check4Saving skips the save prompt. IniAskSaveFile sets it back to true.
        /// </summary>
        private Boolean myAskSaveFile;
        private Boolean myIsSurfaceLevelDefined;

        #endregion Datenmember

        /// <summary>
        /// The models start without a document and receive one in onDocumentSet each time the UI
        /// logic controller raises DocumentSet.
        /// </summary>
        public MachineProcessDatas()
		{
            myAskSaveFile = true;

			myPhaseModel = new PhaseModel(null);
			myToolpathModel = new ToolpathModel(null);
			myToolModel = new ToolModel(null);
			myPlacementModel = new PlacementModel(null);

			UILogicController.Instance.DocumentSet += onDocumentSet;
		}

        #region Normale Public-Member

        public PhaseModel PhaseModel
        {
            get { return myPhaseModel; }
        }

        public ToolpathModel ToolpathModel
        {
            get { return myToolpathModel; }
        }

        public ToolModel ToolModel
        {
            get { return myToolModel; }
        }

        public PlacementModel PlacementConverter
        {
            get { return myPlacementModel; }
        }

        /// <summary>
        /// A job counts as aborted when the abort info text stored in the preferences is non-empty.
        /// SaveAbortStatus does not write this text, so it must be set elsewhere for this to become
        /// true.
        /// </summary>
        public bool WasProcessAborted
        {
            get 
            {
                PreferencesController propertyPage = UILogicController.PreferencesController;
                return !String.IsNullOrEmpty(propertyPage.GetStringValue(null, CjobStatusKey_AbortInfo));
            }
        }

        public string AbortInfos
        {
            get 
            {
                PreferencesController propertyPage = UILogicController.PreferencesController;
                return propertyPage.GetStringValue(null, CjobStatusKey_AbortInfo);
            }
        }

        /// <summary>
        /// Enum.Parse throws if the stored task name is null, empty or not a ProcessTask name, so
        /// this should only be read when abort data were saved.
        /// </summary>
        public ProcessTask AbortedTask
        {
            get
            {
                PreferencesController propertyPage = UILogicController.PreferencesController;
                String taskName = propertyPage.GetStringValue(null, CjobStatusKey_AbortedTask);
                return (ProcessTask)Enum.Parse(typeof(ProcessTask), taskName);
            }
        }

        /// <summary>
        /// Matches the stored integer against each phase's Technology and returns the first hit, or
        /// null if no current phase has that technology.
        /// </summary>
        public PhaseDescriptorObject AbortedPhase
        {
            get
            {
                PreferencesController propertyPage = UILogicController.PreferencesController;
                PhaseID abortedPhase = (PhaseID)propertyPage.GetIntegerValue(null, CjobStatusKey_AbortedPhase);
                IList<PhaseDescriptorObject> phaseList = PhaseModel.GetPhases(true);
                foreach (PhaseDescriptorObject phase in phaseList)
                {
                    if ((int)abortedPhase == phase.Technology)
                    {
                        return phase;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Empties only the info text, which makes WasProcessAborted false. The phase, task,
        /// toolpath, element, transaction and depth values stay stored. The document is marked
        /// modified so the cleared state gets saved.
        /// </summary>
        public void ClearAbortStaus()
        {
            if (WasProcessAborted)
            {
                PreferencesController propertyPage = UILogicController.PreferencesController;
                propertyPage.SetValue(null, CjobStatusKey_AbortInfo, String.Empty);
                UILogicController.Document.SetModified(true);
            }
        }

        /// <summary>
        /// Returns true when there is no abort info or the user confirms with OK. Cancel or closing
        /// the box returns false.
        /// </summary>
        public Boolean AllowDeletingAbortStatus()
        {
            if (WasProcessAborted)
            {
                DialogResult result = CProMessageBox.ShowDialogOn(UILogicController.MainFrame, TranslationController.tr("This job was aborted at {0}. Are you sure that you want to delete the abort information for this job ?", this), TranslationController.tr("Job was aborted", this), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result != DialogResult.OK)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stores where processing stopped so that GetAbortValues and AbortedPhase can read it back
        /// later. With a null phase nothing is written. The phase is stored by its Technology
        /// value, not by its ID.
        /// </summary>
        public virtual void SaveAbortStatus(ProcessTask theTask, PhaseDescriptorObject thePhase, Int32 theToolpath, Int32 theElement, UInt32 theTransactionID, Double theCurrentDepth)
        {
            if (thePhase == null)
            {
                return;
            }

            PreferencesController propertyPage = UILogicController.PreferencesController;
            propertyPage.SetValue(null, CjobStatusKey_AbortedPhase, thePhase.Technology);
            propertyPage.SetValue(null, CjobStatusKey_AbortedTask, theTask.ToString());
            propertyPage.SetValue(null, CjobStatusKey_AbortedToolpath, theToolpath);
            propertyPage.SetValue(null, CjobStatusKey_AbortedToolpathElement, theElement);
            propertyPage.SetValue(null, CjobStatusKey_AbortedTransaction, theTransactionID);
            propertyPage.SetValue(null, CjobStatusKey_AbortedDepth, theCurrentDepth);

            UILogicController.Document.SetModified(true);
        }

        /// <summary>
        /// Reads back the four position values written by SaveAbortStatus. The transaction ID is
        /// stored as an integer and cast back to uint.
        /// </summary>
        public void GetAbortValues(ref int theToolpath, ref int theElement, ref uint theTransactionID, ref double theDepth)
        {
            PreferencesController propertyPage = UILogicController.PreferencesController;
            theToolpath = propertyPage.GetIntegerValue(null, CjobStatusKey_AbortedToolpath);
            theElement = propertyPage.GetIntegerValue(null, CjobStatusKey_AbortedToolpathElement);
            theTransactionID = (uint)propertyPage.GetIntegerValue(null, CjobStatusKey_AbortedTransaction);
            theDepth = propertyPage.GetDoubleValue(null, CjobStatusKey_AbortedDepth);
        }

        /// <summary>
        /// Returns whether processing may go on. With a modified document and the prompt enabled,
        /// Cancel returns false, Yes saves and returns true whatever the save result, and No
        /// returns true and suppresses the prompt until IniAskSaveFile. Any other dialog result
        /// returns false.
        /// </summary>
        public Boolean Check4Saving()
        {
            DialogResult result;
            CProMessageBox msgBox;

            // Wenn das Projekt modified ist, fragen ob gespeichert werden muss
            if (UILogicController.Document.IsModified() && myAskSaveFile)
            {
                msgBox = new CProMessageBox();
                msgBox.UpdateButtons(CProStdButton.Yes | CProStdButton.No | CProStdButton.Cancel);
                msgBox.UpdateButtonText(CProStdButton.Yes, TranslationController.tr("Save Project"));
                msgBox.HeaderText = TranslationController.tr("Project not saved");
                msgBox.InfoText = TranslationController.tr("Do you want to save the project before processing it?");
                result = msgBox.ShowDialog();

                if (result == DialogResult.Cancel)
                {
                    return false;

                }
                if (result == DialogResult.Yes)
                {
                    //Projekt speichern
                    saveCurrentFile();
                    return true;
                }
                if (result == DialogResult.No)
                {
                    myAskSaveFile = false;
                    return true;
                }

                return false;
            }

            // An unmodified document of an aborted job also turns the prompt off, so a later
            // modification is not asked about until IniAskSaveFile.
            if (WasProcessAborted && myAskSaveFile)
            {
                myAskSaveFile = false;
            }

            return true;
        }

        public void IniAskSaveFile()
        {
            myAskSaveFile = true;
        }

        /// <summary>
        /// Runs the save operation through the operation stack and reports success only if it
        /// started and ended with ExecutionStatus.Success.
        /// </summary>
        private Boolean saveCurrentFile()
        {
            Boolean result = false;

            if (UILogicController.OperationStack.StartOperation((int)OperationID.Save))
            {
                IOperationController operation = UILogicController.OperationStack.GetOperation((int)OperationID.Save);
                result = operation.ExecutionStatus == ExecutionStatus.Success;
            }

            return result;
        }

        #endregion Normale Public-Member

        #region Protected functions

        /// <summary>
        /// A null argument or a document that is not an OccDocument unbinds all four models (they
        /// get null). The snapshot is marked invalid without raising DatasModified, the
        /// surface-level flag is cleared, and then the phase model checks its phase order against
        /// the new document.
        /// </summary>
        protected virtual void onDocumentSet(Object theSender, DocumentEventArgs theArgs)
        {
            OccDocument childDoc = null;

            if (theArgs != null)
            {
                childDoc = theArgs.Document as OccDocument;
            }

            myToolpathModel.Document = (childDoc);
            myToolModel.Document = (childDoc);
            myPlacementModel.Document = (childDoc);
            myPhaseModel.Document = (childDoc);

            myJobDatas.DatasValid = false;
            IsSurfaceLevelDefined = false;

            myPhaseModel.CheckPhaseOrders();
        }
        
        #endregion

        /// <summary>
        /// Liefert True, wenn entweder das 2.5D-Material identifiziert werden konnte oder das 2.5D-Bohren 
        /// erkannt worden ist.
        /// </summary>
        public Boolean IsSurfaceLevelDefined
        {
            // A plain stored flag. Nothing here computes it, and onDocumentSet resets it to false.
            get { return myIsSurfaceLevelDefined; }
            set { myIsSurfaceLevelDefined = value; }
        }

        /// <summary>
        /// Diese Methode erzwingt eine Validierung einer ggf. vorhandenen 
        /// Informations- und Störphase.
        /// </summary>
        public void UpdateProcessingPhases()
        {
            // Passes true as theSaveSelected.
            UpdateProcessingPhases(true);
        }
        /// <summary>
        /// Empty in this class, so calling it here has no effect. Derived classes supply the
        /// behaviour.
        /// </summary>
        public virtual void UpdateProcessingPhases(Boolean theSaveSelected)
        {
          
        }

		/// <summary>
		/// Setzt das Flag füre die Gültigkeit der Daten ausser Kraft. 
		/// </summary>
		public void InvalidateJobData()
		{
			// Marks the snapshot invalid first so that DatasModified handlers see
			// ProcessingDatasValid as false.
			myJobDatas.DatasValid = false;
			raiseDatasModified();
		}

		/// <summary>
		/// Löst ein Event aus, falls es angehaengte Eventhandler gibt.
		/// </summary>
		private void raiseDatasModified()
		{
			// The null check skips raising the event when no handler is attached.
			if (DatasModified != null)
			{
				DatasModified(this, EventArgs.Empty);
			}
		}

        /// <summary>
        /// Liefert true falls der Maschinenjob ein 3D-Job ist
        /// </summary>
        public static Boolean Is3DJob
        {
            // Static, so it builds its own PhaseModel on the current UI document instead of using
            // the instance models. It is true as soon as any phase is one of the two Process25D
            // phases checked by IsPhaseWithoutDepthLimiter.
            get 
            {
                PhaseModel myPhaseModel = new PhaseModel(UILogicController.Document as OccDocument);
                IList<PhaseDescriptorObject> phaseList = myPhaseModel.GetPhases(false);
                if (phaseList != null)
                {
                    foreach (PhaseDescriptorObject phase in phaseList)
                    {
                        if (phase != null && IsPhaseWithoutDepthLimiter((PhaseID)phase.Technology))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Abfrage, ob die Maschinenjobdaten gültig sind
        /// </summary>
        public Boolean ProcessingDatasValid { get { return myJobDatas.DatasValid; } }

        public IList<PhaseInfo> PhaseInfos
        {
            // Returns null instead of stale lists while the snapshot is invalid.
            get { return myJobDatas.DatasValid ? myJobDatas.PhaseInfos : null; }
        }

        /// <summary>
        /// A phase with a positive ID and Technology 1000 yields a one-element list holding the
        /// phase's own ID. Otherwise the model's toolpath list is used, and the cast needs the
        /// model to return a List&lt;int&gt;.
        /// </summary>
        public IList<int> GetToolpathsOfPhase(PhaseDescriptorObject thePhase)
        {
            if (thePhase.ID > 0 && thePhase.Technology == 1000)
            {
                return new List<int>(new int[] { thePhase.ID });
            }

            return (List<int>)myPhaseModel.GetToolpaths(thePhase.ID, true, true); 
        }

        /// <summary>
        /// Keeps phases whose technology is one of the four 2.5D IDs and for which IsPhaseUsable
        /// finds a non-empty toolpath.
        /// </summary>
        public IList<PhaseDescriptorObject> Get3DPhases()
        {
            IList<PhaseDescriptorObject> result = new List<PhaseDescriptorObject>();
            IList<PhaseDescriptorObject> phaseList = PhaseModel.GetPhases(true);
            foreach (PhaseDescriptorObject phase in phaseList)
            {
                if (Is3DPhase((PhaseID)phase.Technology) && IsPhaseUsable((PhaseID)phase.Technology))
                {
                    result.Add(phase);
                }
            }

            return result;
        }

        /// <summary>
        /// Concatenates the toolpaths of every 3D phase in phase order. Duplicates are kept.
        /// </summary>
        public IList<int> Get3DToolpaths()
        {
            IList<int> result = new List<int>();
            IList<PhaseDescriptorObject> phaseList = Get3DPhases();
            foreach (PhaseDescriptorObject phase in phaseList)
            {
                IList<int> toolpaths = GetToolpathsOfPhase(phase);
                foreach (int toolpath in toolpaths)
                {
                    result.Add(toolpath);
                }
            }

            return result;
        }

        /// <summary>
        /// True if any phase with this technology has at least one toolpath that the placement
        /// model reports as non-empty. Several phases may share the technology, and all of them are
        /// checked.
        /// </summary>
        public Boolean IsPhaseUsable(PhaseID thePhase)
        {
            IList<PhaseDescriptorObject> phaseList = PhaseModel.GetPhases(true);
            foreach (PhaseDescriptorObject phase in phaseList)
            {
                if ((int)thePhase == phase.Technology)
                {
                    IList<int> toolpathIds = PhaseModel.GetToolpaths(phase.ID);
                    foreach (int toolpath in toolpathIds)
                    {
                        if (!PlacementConverter.IsToolpathEmpty(toolpath))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The four 2.5D milling and process phases count as 3D. Every other ID gives false.
        /// </summary>
        public Boolean Is3DPhase(PhaseID thePhase)
        {
            switch (thePhase)
            {
                case PhaseID.Milling25DTop:
                case PhaseID.Milling25DBottom:
                case PhaseID.Process25DTop:
                case PhaseID.Process25DBottom:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Resolves the toolpath to its phase index and then to that phase's technology before
        /// applying the PhaseID overload.
        /// </summary>
        public Boolean Is3DPhase(int theToolpathID)
        {
            int phaseIndex = myPhaseModel.GetPhaseOfToolpath(theToolpathID);
            PhaseID phaseID = (PhaseID)myPhaseModel.GetPhaseInfo(phaseIndex).Technology;

            return Is3DPhase(phaseID);
        }

        /// <summary>
        /// Only the two Process25D phases qualify, a subset of Is3DPhase.
        /// </summary>
        public static Boolean IsPhaseWithoutDepthLimiter(PhaseID thePhase)
        {
            switch (thePhase)
            {
                case PhaseID.Process25DTop:
                case PhaseID.Process25DBottom:
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        public Boolean IsPhaseWithoutDepthLimiter(int theToolpathID)
        {
            int phaseIndex = myPhaseModel.GetPhaseOfToolpath(theToolpathID);
            PhaseID phaseID = (PhaseID)myPhaseModel.GetPhaseInfo(phaseIndex).Technology;

            return IsPhaseWithoutDepthLimiter(phaseID);
        }

        /// <summary>
        /// Only the top and bottom dispense phases give true.
        /// </summary>
        public Boolean IsDispensingPhase(PhaseID thePhase)
        {
            if (thePhase == PhaseID.DispenseTop || thePhase == PhaseID.DispenseBottom)
            {
                return true;
            }

            return false;
        }

        public Boolean IsDispensingPhase(int theToolpathID)
        {
            int phaseIndex = myPhaseModel.GetPhaseOfToolpath(theToolpathID);
            PhaseID phaseID = (PhaseID)myPhaseModel.GetPhaseInfo(phaseIndex).Technology;

            return IsDispensingPhase(phaseID);
        }

        /// <summary>
        /// True as soon as any phase is one of the eight read-topography phases, from top through
        /// layers 2 to 7 to bottom.
        /// </summary>
        public Boolean IsReadTopographyExisting
        {
            get
            {
                IList<PhaseDescriptorObject> phases = PhaseModel.GetPhases(true);
                foreach (PhaseDescriptorObject phase in phases)
                {
                    switch ((PhaseID)phase.Technology)
                    {
                        case PhaseID.ReadTopographyTop:
                        case PhaseID.ReadTopographyLayer2:
                        case PhaseID.ReadTopographyLayer3:
                        case PhaseID.ReadTopographyLayer4:
                        case PhaseID.ReadTopographyLayer5:
                        case PhaseID.ReadTopographyLayer6:
                        case PhaseID.ReadTopographyLayer7:
                        case PhaseID.ReadTopographyBottom:
                            {
                                return true;
                            }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Same scan as IsReadTopographyExisting, for the eight read-fiducial phases.
        /// </summary>
        public Boolean IsReadFiducialExisting
        {
            get
            {
                IList<PhaseDescriptorObject> phases = PhaseModel.GetPhases(true);
                foreach (PhaseDescriptorObject phase in phases)
                {
                    switch ((PhaseID)phase.Technology)
                    {
                        case PhaseID.ReadFiducialsTop:
                        case PhaseID.ReadFiducialLayer2:
                        case PhaseID.ReadFiducialLayer3:
                        case PhaseID.ReadFiducialLayer4:
                        case PhaseID.ReadFiducialLayer5:
                        case PhaseID.ReadFiducialLayer6:
                        case PhaseID.ReadFiducialLayer7:
                        case PhaseID.ReadFiducialsBottom:
                            {
                                return true;
                            }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Example with phases Top (not mirrored), A (not mirrored), B (mirrored), C (mirrored). A
        /// returns 0. B also returns 0, because the match is tested before B's own mirroring change
        /// raises the count. C returns 1.
        /// </summary>
        public int GetPhysicalLayer(PhaseID thePhase)
        {
            IList<PhaseDescriptorObject> phases = PhaseModel.GetPhases(true);
            if (phases == null || phases.Count <= 0)
            {
                return -1;
            }

            // The first phase defines the top layer and the starting mirroring. Each later phase
            // whose mirroring differs from the phase before it, other than a repeat of the top
            // phase, advances the layer count. Returns -1 for no phases or an unknown phase.
            Boolean isMirrored = phases[0].IsMirrored;
            int topLayer = phases[0].Technology;
            int layer = 0;

            foreach (PhaseDescriptorObject phase in phases)
            {
                if ((int)thePhase == phase.Technology)
                {
                    return layer;
                }

                // Further phases with the top phase's technology neither change the count nor
                // update the tracked mirroring.
                if (phase.Technology == topLayer)
                {
                    continue;
                }

                if (phase.IsMirrored != isMirrored)
                {
                    layer++;
                    isMirrored = phase.IsMirrored;
                }
            }

            return -1;
        }

        /// <summary>
        /// Includes the opposite side, the same as passing false.
        /// </summary>
        public GALDELIO.Core.Utility.Maths.Rect2D GetFiducialRect()
        {
            return GetFiducialRect(false);
        }

        public GALDELIO.Core.Utility.Maths.Rect2D GetFiducialRect(bool theIgnoreMirroring)
        {
            // Starts with XMin and YMin at Double.MaxValue and XMax and YMax at Double.MinValue,
            // so the first fiducial sets all four edges. Without fiducials this unset box is
            // returned as it is.
            GALDELIO.Core.Utility.Maths.Rect2D bbox = new Rect2D(Double.MaxValue, Double.MinValue, Double.MaxValue, Double.MinValue);

            IList<PhaseDescriptorObject> phases = myPhaseModel.GetPhases(false);
            foreach (PhaseDescriptorObject phase in phases)
            {
                // DerFiduciallayer nachsehen
                if (PhaseCheck.IsReadFiducialPhase(phase.Technology))
                {
                    // Each fiducial widens the box by its radius around its centre. A fiducial at
                    // (10, 5) with diameter 2 covers X 9 to 11 and Y 4 to 6.
                    IList<FiducialDescription> fiducialDescription = getFiducialDescriptions(phase, phase.IsMirrored);
                    if (fiducialDescription != null)
                    {
                        foreach (FiducialDescription fiducial in fiducialDescription)
                        {
                            bbox.XMax = Math.Max(bbox.XMax, fiducial.Position_mm.X + fiducial.Diameter_mm / 2.0);
                            bbox.YMax = Math.Max(bbox.YMax, fiducial.Position_mm.Y + fiducial.Diameter_mm / 2.0);
                            bbox.XMin = Math.Min(bbox.XMin, fiducial.Position_mm.X - fiducial.Diameter_mm / 2.0);
                            bbox.YMin = Math.Min(bbox.YMin, fiducial.Position_mm.Y - fiducial.Diameter_mm / 2.0);
                        }
                    }

                    // Im Drehtisch bzw Drehmaschinenmode muss auch die ander Seite herangezogen werden
                    fiducialDescription = getFiducialDescriptions(phase, !phase.IsMirrored && !theIgnoreMirroring);
                    if (fiducialDescription != null)
                    {
                        foreach (FiducialDescription fiducial in fiducialDescription)
                        {
                            bbox.XMax = Math.Max(bbox.XMax, fiducial.Position_mm.X + fiducial.Diameter_mm / 2.0);
                            bbox.YMax = Math.Max(bbox.YMax, fiducial.Position_mm.Y + fiducial.Diameter_mm / 2.0);
                            bbox.XMin = Math.Min(bbox.XMin, fiducial.Position_mm.X - fiducial.Diameter_mm / 2.0);
                            bbox.YMin = Math.Min(bbox.YMin, fiducial.Position_mm.Y - fiducial.Diameter_mm / 2.0);
                        }
                    }
                }
            }

            return bbox;
        }

        /// <summary>
        /// Gets the descriptions from the alignment operation on the operation stack. Returns null
        /// if that operation is missing or has another type, and callers skip null.
        /// </summary>
        private IList<FiducialDescription> getFiducialDescriptions(PhaseDescriptorObject thePhase, bool theIsMirrored)
        {
            OperationAlignment op = UILogicController.OperationStack.GetOperation((int)OperationID2DBase.Alignment) as OperationAlignment;
            if (op != null)
            {
                return op.GetFiducialDescriptions(thePhase, theIsMirrored);
            }

            return null;
        }

		/// <summary>
		/// Lists matches from the current PhaseIndex onward first, then the rest from 0, skipping
		/// duplicates. With PhaseIndex 3 and matches at 1 and 4 the result is [4, 1]. The first
		/// pass runs only for a PhaseIndex above 0. PhaseInfos must not be null.
		/// </summary>
		public List<int> GetIndicesOfPhase(PhaseID thePhase)
		{
		    List<int> result = new List<int>();
			if (myJobDatas.PhaseIndex > 0 && myJobDatas.PhaseIndex < myJobDatas.PhaseInfos.Count)
            {
				for (int i = myJobDatas.PhaseIndex; i < myJobDatas.PhaseInfos.Count; ++i)
                {
					if (myJobDatas.PhaseInfos[i].PhaseID == thePhase)
					{
						result.Add(i);
					}
				}
			}

			for (int i = 0; i < myJobDatas.PhaseInfos.Count; ++i)
            {
				if (myJobDatas.PhaseInfos[i].PhaseID == thePhase && !result.Contains(i))
				{
					result.Add(i);
				}
			}

			return result;
		}

		/// <summary>
		/// Returns -1 for an index outside the snapshot instead of throwing.
		/// </summary>
		public Double GetProcessingCycle(int theIndex)
		{
			if (theIndex >= 0 && theIndex < myJobDatas.CycleOfPhase.Count)
			{
				return myJobDatas.CycleOfPhase[theIndex];
			}

			return -1.0;
		}

		/// <summary>
		/// Uses the same search order as GetIndicesOfPhase, so with repeated phases the first match
		/// at or after the cursor wins.
		/// </summary>
		public double GetProcessingCycle(PhaseID thePhase)
		{
			int index = getPhaseIndexOfJobDatas(thePhase);
			if (index >= 0)
			{
				return myJobDatas.CycleOfPhase[index];
			}
			return -1.0;
		}

		/// <summary>
		/// Liefert die Bearbeitungsdauer aller Phasen in Sekunden.
		/// </summary>
		/// <returns>Bearbeitungsdauer in Sekunden. Falls keine gültigen Bearbeitungsdaten vorliegen, wird 0 zurückgeliefert.</returns>
		public double AllProcessingCycle
		{
			get
			{
				double cycle = 0.0;
				if (myJobDatas.DatasValid)
				{
					// Adds the per-phase cycles. Every index is in range here, so the -1 fallback
					// of GetProcessingCycle never applies.
					for (int i = 0; i < myJobDatas.PhaseInfos.Count; ++i)
					{
						cycle += GetProcessingCycle(i);
					}
				}
				return cycle;
			}
		}

        /// <summary>
        /// Errechnet die gesamte Bearbeitungszeit von allen Toolpathelementen, 
        /// die mit einem Werkzeug der angegebenen Klasse hergestellt werden 
        /// sollen.
        /// </summary>
        /// <param name="theToolClassId">Id der Werkzeugklasse, die benoetigt 
        /// werden soll.</param>
        /// <param name="theToolpathIds">Alle mit diesem Werkzeug herzustellenden 
        /// Toolpaths. Falls diese Liste null ist werden alle Toolpaths des aktuellen 
        /// Projekts/Platte genommen.</param>
        /// <returns>Der Berechnungswert in Sekunden.</returns>
        public Double ProcessCycleOfTool(String theToolClassId, IList<int> theToolpathIds)
        {
            double processCycle = 0.0;

            // A null list is replaced by every toolpath of every phase. The caller's argument is
            // not changed.
            if (theToolpathIds == null)
            {
                theToolpathIds = new List<int>();
                IList<PhaseDescriptorObject> phases = myPhaseModel.GetPhases(true);
                foreach (PhaseDescriptorObject phase in phases)
                {
                    IList<int> toolpaths = myPhaseModel.GetToolpaths(phase.ID);
                    foreach(int toolpath in toolpaths)
                    {
                        theToolpathIds.Add(toolpath);
                    }
                }
            }

            foreach(int toolpath in theToolpathIds)
            {
                int toolId = myToolpathModel.GetTool(toolpath);

                // Class IDs are compared as strings, so toolpaths whose tool maps to another
                // class, or to null, are skipped.
                if (theToolClassId != myToolModel.GetClassID(toolId))
                {
                    continue;
                }

                if (myPlacementModel.IsToolpathEmpty(toolpath))
                {
                    continue;
                }

                // Curves of 3D-phase toolpaths come from the 2.5D view of the placement model, and
                // the others from the plain 2D curves.
                IList<IList<Toolpath2DElement>> curveList = getCurves(toolpath);
                if (curveList != null)
                {
                    foreach (IList<Toolpath2DElement> list in curveList)
                    {
                        foreach (Toolpath2DElement element in list)
                        {
                            processCycle += CalculateCycleOfElement(element);
                        } 
                    }
                }
            }

            return processCycle;
        }

        /// <summary>
        /// Return the processlength of all toolpathes given in a list or the whole project. 
        /// </summary>
        /// <param name="theToolpathIds"></param>
        /// <returns></returns>
        public Double GetToolpathsProcessLenght(IList<int> theToolpathIds)
        {
            double processCycle = 0.0;

            if (theToolpathIds == null)
            {
                theToolpathIds = new List<int>();
                IList<PhaseDescriptorObject> phases = myPhaseModel.GetPhases(true);
                foreach (PhaseDescriptorObject phase in phases)
                {
                    IList<int> toolpaths = myPhaseModel.GetToolpaths(phase.ID);
                    foreach (int toolpath in toolpaths)
                    {
                        theToolpathIds.Add(toolpath);
                    }
                }
            }


            foreach (int toolpath in theToolpathIds)
            {

                if (myPlacementModel.IsToolpathEmpty(toolpath))
                {
                    continue;
                }

                IList<IList<Toolpath2DElement>> curveList = getCurves(toolpath);
                if (curveList != null)
                {
                    foreach (IList<Toolpath2DElement> list in curveList)
                    {
                        foreach (Toolpath2DElement element in list)
                        {
                            processCycle += CalculateCycleOfElement(element);
                        }
                    }
                }
            }

            return processCycle;
        }

        /// <summary>
        /// Wraps the single ID in a list so the multi-toolpath method does the work.
        /// </summary>
        public Double GetToolpathProcessLenght(int theToolpathIds)
        {
            return GetToolpathsProcessLenght(new List<int>{theToolpathIds});
        }

        /// <summary>
        /// A null list gives 0. This is also how each snapshot toolpath gets its Cycle.
        /// </summary>
        public Double GetToolpathElementProcessLenght(IList<Toolpath2DElement> theElements)
        {
            Double cycle = 0.0;
            
            if (theElements != null)
            {
                foreach (Toolpath2DElement element in theElements)
                {
                    cycle += CalculateCycleOfElement(element);
                }
            }

            return cycle;
        } 

        /// <summary>
        /// Merges the boxes of every toolpath project from the placement controller. The phase
        /// parameter does not take part in the selection. Returns null when no usable box was
        /// found.
        /// </summary>
        public Rect2D GetBoundingBox(PhaseID thePhase)
        {
            Rect2D bbox = new Rect2D(Double.MaxValue, Double.MinValue, Double.MaxValue, Double.MinValue);
            
            IList<BaseDescriptorObject> boxes = UILogicController.Instance2DBase.PlacementController.GetToolpathProjects();
            if (boxes != null && boxes.Count > 0)
            {
                foreach (BaseDescriptorObject phase in boxes)
                {
                    if (phase == null)
                    {
                        continue;
                    }

                    int id = phase.ID;
                    IList<double> dbounding = UILogicController.Instance2DBase.PlacementController.GetBoundingBox(id);
                    // A fifth value is taken as a rotation angle. The two corners are rotated
                    // about the box centre before the min/max below. A null list is skipped here
                    // and by the check below.
                    if (dbounding != null && dbounding.Count > 4)
                    {
                        // Indices 0 and 2 are X and 1 and 3 are Y, so the centre is the midpoint
                        // of the two corners.
                        Point2D center = new Point2D((dbounding[0] + dbounding[2]) / 2, (dbounding[1] + dbounding[3]) / 2);
                        Point2D corner = new Point2D(dbounding[0], dbounding[1]);
                        OperationUtilities.RotatePoint(ref corner, center, dbounding[4]);
                        dbounding[0] = corner.X;
                        dbounding[1] = corner.Y;

                        // The second corner is rotated about the same centre before the min and
                        // max are taken.
                        corner.SetCoords(dbounding[2], dbounding[3]);
                        OperationUtilities.RotatePoint(ref corner, center, dbounding[4]);
                        dbounding[2] = corner.X;
                        dbounding[3] = corner.Y;
                    }

                    // Lists with fewer than four values cannot form two corners and are skipped.
                    if (dbounding == null || dbounding.Count <= 3)
                    {
                        continue;
                    }

                    bbox.XMin = Math.Min(bbox.XMin, Math.Min(dbounding[0], dbounding[2]));
                    bbox.YMin = Math.Min(bbox.YMin, Math.Min(dbounding[1], dbounding[3]));
                    bbox.XMax = Math.Max(bbox.XMax, Math.Max(dbounding[0], dbounding[2]));
                    bbox.YMax = Math.Max(bbox.YMax, Math.Max(dbounding[1], dbounding[3]));
                }
            }

            // An edge still within 1.0 of its start sentinel means nothing was merged, so null is
            // returned instead of the unset box.
            if (Math.Abs(bbox.XMin - Double.MaxValue) < 1.0 || Math.Abs(bbox.YMin - Double.MaxValue) < 1.0)
            {
                return null;
            }

            if (Math.Abs(bbox.XMax - Double.MinValue) < 1.0 || Math.Abs(bbox.YMax - Double.MinValue) < 1.0)
            {
                return null;
            }

            return bbox;
        }

        /// <summary>
        /// True only if a box exists and theArea.IsInside(bbox) accepts the whole box. A missing
        /// box gives false.
        /// </summary>
        public Boolean AreProcessDataInArea(PhaseID thePhase, GALDELIO.Core.Utility.Maths.Rect2D theArea)
        {
            Rect2D bbox = GetBoundingBox(thePhase);
            if (bbox == null)
            {
                return false;
            }

            if (theArea.IsInside(bbox))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Return the phase of the chosen toolpath as job(with filter) interpreted Curves
        /// </summary>
        /// <param name="theToolpathID"></param>
        /// <returns></returns>
        private IList<IList<Toolpath2DElement>> getCurves(int theToolpathID)
        {
            if (Is3DPhase(theToolpathID))
            {
                return myPlacementModel.GetCurves25DMode(theToolpathID);
            }

            return myPlacementModel.GetCurves(theToolpathID);
        }

        /// <summary>
        /// Maps every selected toolpath in the 2D view to its phase and keeps each usable phase
        /// once. Other selected object types are ignored.
        /// </summary>
        public IList<PhaseDescriptorObject> GetSelectedPhases()
        {
            IList<PhaseDescriptorObject> selectedPhases = new List<PhaseDescriptorObject>();
            IList<int> selectedToolpathElements = UILogicController.SelectionController.Selected(ViewType.VIEWTYPE_2DVIEW);

            foreach (int selectedElement in selectedToolpathElements)
            {
                if (UILogicController.Document.GetObjectType(selectedElement) == ObjectType.TOOLPATH)
                {
                    int phaseId = myPhaseModel.GetPhaseOfToolpath(selectedElement);
                    PhaseDescriptorObject phaseInfo = myPhaseModel.GetPhaseInfo(phaseId);
                    if (phaseInfo != null && IsPhaseUsable((PhaseID)phaseInfo.Technology))
                    {
                        if (!selectedPhases.Contains(phaseInfo))
                        {
                            selectedPhases.Add(phaseInfo);
                        }
                    }
                }
            }

            return selectedPhases;
        }

        /// <summary>
        /// Keeps the phase's toolpath order and returns only those that are selected in the 2D
        /// view. A null selection or toolpath list gives an empty result.
        /// </summary>
        public IList<int> GetSelectedToolpathsOfPhase(PhaseDescriptorObject thePhase)
        {
            IList<int> result = new List<int>();
            IList<int> selectedToolpathElements = UILogicController.SelectionController.Selected(ViewType.VIEWTYPE_2DVIEW);
            IList<int> toolpathsOfPhase = myPhaseModel.GetToolpaths(thePhase.ID, true, true);

            if (selectedToolpathElements != null && toolpathsOfPhase != null)
            {
                foreach (int toolpath in toolpathsOfPhase)
                {
                    if (selectedToolpathElements.Contains(toolpath))
                    {
                        result.Add(toolpath);
                    }
                }
            }            

            return result;
        }

        /// <summary>
        /// True when at least one selected toolpath belongs to a usable phase.
        /// </summary>
        public Boolean IsSelectedToolpathUsable()
        {
            IList<PhaseDescriptorObject> phases = GetSelectedPhases();
            if (phases != null && phases.Count > 0)
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// Liefert die Bearbeitungsdauer der Phase, die sich noch vor einem befindet, inklusive der angefangenen Phase.
		/// Der zurückgelieferte Wert kann 0-sek dauern, falls es sich bei der angefangenen Phase um eine reine '
		/// Datenphase handelt.
		/// </summary>
		/// <returns>Die Bearbeitungsdauer in Sekunden der verbleibenden Phase oder -1 falls es keine gültigen Daten gibt.</returns>
		public double GetRemainingProcessingCycle(PhaseID thePhase)
		{
			// Only PhaseIndex is saved and restored. ToolpathIndex and ElementIndex are used as
			// they are, against the looked-up phase's lists. An unknown phase makes PhaseIndex -1,
			// and the result is -1.
			int oldPhaseIndex = myJobDatas.PhaseIndex;
			ActualPhase = thePhase;
			double cycle = RemainingProcessingCycleOfPhase;
			myJobDatas.PhaseIndex = oldPhaseIndex;
			return cycle;
		}

		public double RemainingProcessingCycleOfPhase
		{
			get
			{
				// A negative cursor part, which includes a phase not found by ActualPhase, gives
				// -1.
				if (myJobDatas.PhaseIndex < 0 || myJobDatas.ToolpathIndex < 0 || myJobDatas.ElementIndex < 0)
				{
					return -1.0;
				}

				// PhaseInfos must be non-null here. An index past the end of the snapshot lists
				// gives -1 instead of throwing.
				if (myJobDatas.PhaseIndex >= myJobDatas.PhaseInfos.Count
					|| myJobDatas.ToolpathIndex >= myJobDatas.Toolpath[myJobDatas.PhaseIndex].Count
					|| myJobDatas.ElementIndex >= myJobDatas.Toolpath[myJobDatas.PhaseIndex][myJobDatas.ToolpathIndex].Element.Count)
				{
					return -1.0;
				}

				// Example: phase cycle 100, toolpath cycles 30, 20 and 50, ToolpathIndex 2,
				// ElementIndex 1, and the elements of toolpath 2 have cycles 10, 15 and 25. The
				// result is 100 - 30 - 20 - 10 - 15 = 25, so the element at the cursor counts as
				// done.
				double cycle = myJobDatas.CycleOfPhase[myJobDatas.PhaseIndex];
				for (int i = 0; i < myJobDatas.ToolpathIndex; ++i)
				{
					cycle -= myJobDatas.Toolpath[myJobDatas.PhaseIndex][i].Cycle;
				}

				for (int j = 0; j <= myJobDatas.ElementIndex; ++j)
				{
					cycle -= CalculateCycleOfElement(myJobDatas.Toolpath[myJobDatas.PhaseIndex][myJobDatas.ToolpathIndex].Element[j]);
				}

				return cycle;
			}
		}

        public PhaseID ActualPhase
        {
            // Throws if PhaseIndex is -1 or outside PhaseInfos, for example after setting a phase
            // that is not in the snapshot.
            get { return myJobDatas.PhaseInfos[myJobDatas.PhaseIndex].PhaseID; }
            // Looks up the first matching phase at or after the current position, wrapping to the
            // start. If none is found it stores -1.
            set { myJobDatas.PhaseIndex = this.getPhaseIndexOfJobDatas(value); }
        }

        /// <summary>
        /// Plain cursor parts, not checked against the snapshot. The remaining-cycle query
        /// validates them when it reads them.
        /// </summary>
        public int ActualToolpathIndex
        {
            get{ return myJobDatas.ToolpathIndex; }
            set{ myJobDatas.ToolpathIndex = value; }
        }

        public int ActualToolpathElementIndex
        {
            get{ return myJobDatas.ElementIndex; }
            set{ myJobDatas.ElementIndex = value; }
        }

		/// <summary>
		/// The snapshot is rebuilt only when invalid, so InvalidateJobData must be called first to
		/// pick up changed toolpaths. The cursor is always reset to the first element of the first
		/// toolpath of the first phase.
		/// </summary>
		public void InitializeProcessingDatas()
		{
			if (myJobDatas.DatasValid == false)
			{
				this.initializeJobDatas();
			}

			myJobDatas.PhaseIndex = 0;
			myJobDatas.ToolpathIndex = 0;
			myJobDatas.ElementIndex = 0;
			// DatasValid is set to true only when initializeJobDatas built the lists.
			myJobDatas.DatasValid = myJobDatas.PhaseInfos != null;
		}

		/// <summary>
		/// Clears the lists first so that a null phase list leaves them null, which
		/// InitializeProcessingDatas then reports as invalid. Otherwise each phase adds one entry
		/// to all three lists in phase order, keeping them parallel.
		/// </summary>
		private void initializeJobDatas()
		{
			myJobDatas.PhaseInfos = null;
			myJobDatas.Toolpath = null;
			myJobDatas.CycleOfPhase = null;

			IList<PhaseDescriptorObject> phases = myPhaseModel.GetPhases(false);
			if (phases == null)
			{
				return;
			}
			myJobDatas.PhaseInfos = new List<PhaseInfo>();
			myJobDatas.Toolpath = new List<IList<sToolpath>>(phases.Count);
			myJobDatas.CycleOfPhase = new List<double>(phases.Count);

			foreach (PhaseDescriptorObject phase in phases)
			{
				PhaseInfo phaseInfo = new PhaseInfo();
				phaseInfo.PhaseID = (PhaseID)phase.Technology;
				phaseInfo.Typ = this.getPhaseTyp(phase);
				phaseInfo.Mirrored = phase.IsMirrored;
				myJobDatas.PhaseInfos.Add(phaseInfo);

				// Empty toolpaths are left out, so toolpath positions in the snapshot differ from
				// the model's toolpath list.
				IList<sToolpath> toolpaths = this.getToolpathOfPhase(phase);
				double cycle = 0;
				foreach (sToolpath toolpath in toolpaths)
				{
                    cycle += toolpath.Cycle;
				}

				myJobDatas.Toolpath.Add(toolpaths);
				myJobDatas.CycleOfPhase.Add(cycle);
			}
			return;
		}

        /// <summary>
        /// A non-data phase is UserAction for material settings or placement, ReadFiducial for the
        /// eight fiducial phases, and UserInfo otherwise. A data phase with any non-empty toolpath
        /// is Data. Without one it is ReadFiducial for fiducial phases and EmptyData otherwise.
        /// </summary>
        private PhaseTyp getPhaseTyp(PhaseDescriptorObject thePhase)
        {
            if (thePhase.IsDataPhase == false)
            {
                switch ((PhaseID)thePhase.Technology)
                {
                    case PhaseID.MaterialSettings:
                    case PhaseID.Placement:
                        {
                            return PhaseTyp.UserAction;
                        }
                    case PhaseID.ReadFiducialsTop:
                    case PhaseID.ReadFiducialLayer2:
                    case PhaseID.ReadFiducialLayer3:
                    case PhaseID.ReadFiducialLayer4:
                    case PhaseID.ReadFiducialLayer5:
                    case PhaseID.ReadFiducialLayer6:
                    case PhaseID.ReadFiducialLayer7:
                    case PhaseID.ReadFiducialsBottom:
                        {
                            return PhaseTyp.ReadFiducial;
                        }
                    case PhaseID.MarkingDrills:
                        {
                            return PhaseTyp.UserInfo;
                        }

                    default:
                        {
                            return PhaseTyp.UserInfo;
                        }
                }
            }


        	// Returns Data as soon as one toolpath is non-empty.
        	foreach (int toolpath in myPhaseModel.GetToolpaths(thePhase.ID))
        	{
				if (myPlacementModel.IsToolpathEmpty(toolpath))
				{
					continue;
				}

				return PhaseTyp.Data;
			}

			switch ((PhaseID)thePhase.Technology)
			{
				case PhaseID.ReadFiducialsTop:
				case PhaseID.ReadFiducialLayer2:
				case PhaseID.ReadFiducialLayer3:
				case PhaseID.ReadFiducialLayer4:
				case PhaseID.ReadFiducialLayer5:
				case PhaseID.ReadFiducialLayer6:
				case PhaseID.ReadFiducialLayer7:
				case PhaseID.ReadFiducialsBottom:
					{
						return PhaseTyp.ReadFiducial;
					}
				default:
					{
						return PhaseTyp.EmptyData;
					}
			}
        }

        /// <summary>
        /// Builds the snapshot toolpaths of one phase from GetToolpathsOfPhase, skipping empty
        /// ones.
        /// </summary>
        private IList<sToolpath> getToolpathOfPhase(PhaseDescriptorObject thePhase)
        {
            IList<sToolpath> toolpaths = new List<sToolpath>();

            List<int> toolpathIds = (List<int>)GetToolpathsOfPhase(thePhase);

            foreach (int toolpathId in toolpathIds)
            {
                if (myPlacementModel.IsToolpathEmpty(toolpathId))
                {
                    continue;
                }

                sToolpath tmpToolpath = new sToolpath();

                tmpToolpath.ToolID = myToolpathModel.GetTool(toolpathId);
                // The 2.5D curves are used if either the phase is a 2.5D phase or the toolpath
                // model marks this single toolpath as 3D.
                if (Is3DPhase((PhaseID)thePhase.Technology) || myToolpathModel.Is3D(toolpathId))
                {
                    tmpToolpath.Element = getToolpath3DElements(toolpathId);
                }
                else
                {
                    tmpToolpath.Element = getToolpath2DElements(toolpathId);
                }

                tmpToolpath.Cycle = GetToolpathElementProcessLenght(tmpToolpath.Element);
                toolpaths.Add(tmpToolpath);
            } 

            return toolpaths;
        }

        /// <summary>
        /// Flattens all 2D curves of the toolpath into one list, keeping curve order and element
        /// order. The placement model must not return null here.
        /// </summary>
        private IList<Toolpath2DElement> getToolpath2DElements(int theToolpathID)
        {
            IList<Toolpath2DElement> result = new List<Toolpath2DElement>();
            IList<IList<Toolpath2DElement>> projectedCurves;

            projectedCurves = myPlacementModel.GetCurves(theToolpathID);

            foreach (IList<Toolpath2DElement> curve in projectedCurves)
            {
				foreach (Toolpath2DElement element in curve)
				{
					result.Add(element);
				}
            }

            return result;
        }

        /// <summary>
        /// Same flattening as getToolpath2DElements, but over the 2.5D-mode curves.
        /// </summary>
        private IList<Toolpath2DElement> getToolpath3DElements(int aToolpathID)
        {
            IList<Toolpath2DElement> result = new List<Toolpath2DElement>();
            IList<IList<Toolpath2DElement>> projectedCurves;

            projectedCurves = this.PlacementConverter.GetCurves25DMode(aToolpathID);

            foreach (IList<Toolpath2DElement> curve in projectedCurves)
            {
				foreach (Toolpath2DElement element in curve)
				{
					result.Add(element);
				}
            }

            return result;
        }
        
        /// <summary>
        /// Lines and points give the distance between their two points. A circle gives radius times
        /// the absolute angle span: radius 2 with angles 0 and 1.5 gives 3.0. Each bore counts as
        /// 1.0, and any other type counts as 0.
        /// </summary>
        public Double CalculateCycleOfElement(Toolpath2DElement theElement)
        {
            switch(theElement.Type)
            {
                case Toolpath2DElementType.Line:
                case Toolpath2DElementType.Point:
                    {
                        return theElement.SecondPoint.DistanceTo(theElement.FirstPoint);
                    }
                case Toolpath2DElementType.Circle:
                    {
                        double radius = theElement.SecondPoint.DistanceTo(theElement.CenterPoint);
                        return Math.Abs(radius * (theElement.Angle.Y - theElement.Angle.X));
                    }
                case Toolpath2DElementType.Bore:
                    {
                        return 1.0;
                    }
                default:
                    {
                        return 0.0;
                    }
            }
        }

        /// <summary>
        /// Searches from the cursor to the end first, then from the start, and returns -1 if no
        /// phase matches. PhaseInfos must not be null.
        /// </summary>
        private int getPhaseIndexOfJobDatas(PhaseID thePhase)
        {
            int phaseIndex;

            if (myJobDatas.PhaseIndex >= 0 && myJobDatas.PhaseIndex < myJobDatas.PhaseInfos.Count)
            {
                for (phaseIndex = myJobDatas.PhaseIndex; phaseIndex < myJobDatas.PhaseInfos.Count; ++phaseIndex)
                {
                    if (myJobDatas.PhaseInfos[phaseIndex].PhaseID == thePhase)
                    {
                        return phaseIndex;
                    }
                }
            }

            for (phaseIndex = 0; phaseIndex < myJobDatas.PhaseInfos.Count; ++phaseIndex)
            {
                if (myJobDatas.PhaseInfos[phaseIndex].PhaseID == thePhase)
                {
                    return phaseIndex;
                }
            }

            return -1;
        }
    }
}
