/*
 * Edits the alignment (fiducial) setup kept in the preferences controller and turns it into
 * fiducial positions for the machine. saveAlignmentParameters writes the settings and a
 * colon-joined list of fiducial source IDs. isAlignmentSet, getRegisteredFiducialSources and
 * updateParametersInForm read them back, so the preferences are the state shared between the
 * dialog and later fiducial queries. startOperation either opens FormAlignment, whose OK or
 * manual-centering events save and commit, or, when given object IDs through SetParameter, saves
 * default values for them and commits at once. GetFiducialDescriptions expands the stored sources
 * to toolpaths, takes their transformed centres, optionally sorts them into step-and-repeat
 * corners and filters them, then reduces multi-group data to the farthest pair.
 */
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type;
using BaseDescriptorObject = GALDELIO.Core.OCC.Common.BaseDescriptorObject;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Alignment operation
    /// </summary>
    public partial class OperationAlignment : GALDELIO.Core.UI.OperationTransaction, IParameterizable
    {
        /// <summary>
        /// Both models are built on the document that is active at construction and are rebound in
        /// OnDocumentSet. They expand layers and phases to their objects and list the fiducial
        /// containers offered in the dialog.
        /// </summary>
        private readonly LayerModel myLayerModel;
        private readonly PhaseModel myPhaseModel;
        /// <summary>
        /// Restricts selection to geoms, pads, layers and phases, the object types
        /// getToolpathOrGeomFiducials can expand. It is installed while the dialog is shown and
        /// removed in stopOperation.
        /// </summary>
        private readonly FilterObjectType myFilter = new FilterObjectType();
        /// <summary>
        /// Collects the values passed through SetParameter; startOperation acts only on the last
        /// one.
        /// </summary>
        private readonly OperationParametersContainer myParameters = new OperationParametersContainer();
        /// <summary>
        /// Set by startOperation from a bool parameter and handed to the form in
        /// updateParametersInForm.
        /// </summary>
        private bool myIsManualCenteringMode;
        /// <summary>
        /// Outcome of a run. It is reset to None when the dialog opens and set to Cancel on cancel
        /// or on a parameter-driven start. The manual centering events set it to OK, Retry or
        /// Abort.
        /// </summary>
        private System.Windows.Forms.DialogResult myManualCenteringResult = System.Windows.Forms.DialogResult.None;

        public OperationAlignment()
            : base((int)OperationID2DBase.Alignment)
        {
            // The cast yields null if the current document is not an OccDocument; the models and
            // filter then hold null until OnDocumentSet supplies one.
            OccDocument aDocument = GALDELIO.Core.UI.UILogicController.Document as OccDocument;
            myLayerModel = new LayerModel(aDocument);
            myPhaseModel = new PhaseModel(aDocument);
            myFilter.Document = aDocument;
            // The objects the fiducials are taken from (getToolpathOrGeomFiducials).
            foreach (ObjectType aType in new ObjectType[] { ObjectType.Geom, ObjectType.Pad, ObjectType.Layer, ObjectType.Phase })
                myFilter.ObjectTypes.Add(aType);
            FormAlignment aForm = new FormAlignment();
            // Both handlers cast OperationView to FormAlignment, so the view assigned below must
            // stay this form.
            aForm.FiducialLayerChanged += onFiducialContainerObjectChanged;
            aForm.ManualCenteringOperationCalled += onManualCenteringOperationCalled;
            OperationView = aForm;
            // Keeps the models and filter on the current document, and fills in default alignment
            // settings when a new document lacks them.
            GALDELIO.Core.UI.UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        /// <summary>
        /// Shows the dialog with the fiducial sources and the stored parameters; while it is open
        /// only fiducial sources are selected. The dialog is shown before it is filled: it sets its
        /// fiducial list through Invoke, which needs its window.
        /// </summary>
        private void showOperationView()
        {
            // Cleared so that a result from an earlier run is not reported for this one.
            myManualCenteringResult = System.Windows.Forms.DialogResult.None;
            OperationView.ShowView(GALDELIO.Core.UI.UILogicController.MainFrame);
            ((FormAlignment)OperationView).InitializeFiducialLayers(getSourceFiducialContainers());
            updateParametersInForm();
            // Removed again in stopOperation, so selection is restricted only while the operation
            // runs.
            GALDELIO.Core.UI.UILogicController.SelectionController.InstallFilter(myFilter);
        }

        #region methods

        /// <summary>
        /// Gets or sets the is manual centering mode.
        /// </summary>
        /// <value>The is manual centering mode.</value>
        public bool IsManualCenteringMode
        {
            // The setter only stores the flag; an open dialog sees the new value only on the next
            // updateParametersInForm.
            get
            {
                return myIsManualCenteringMode;
            }
            set
            {
                myIsManualCenteringMode = value;
            }
        }
        /// <summary>
        /// returns the result of the operation
        /// </summary>
        public System.Windows.Forms.DialogResult ManualCenteringResult
        {
            // Holds the value described at myManualCenteringResult. It is meaningful once the
            // operation has committed or been cancelled.
            get
            {
                return myManualCenteringResult;
            }
        }
        #endregion
        #region interface ICamOperation

        public override bool IsValid(int theOtherOperationID)
        {
            // Camera operations are accepted alongside this one, so the camera can be used while
            // aligning or centering; every other operation is left to the base rules.
            if (OperationCamera.IsCameraOperation(theOtherOperationID) || (IsManualCenteringMode && OperationCamera.IsCameraOperation(theOtherOperationID)))
            {
                return true;
            }

            return base.IsValid(theOtherOperationID);
        }

        #endregion
        #region private methods


        /// <summary>
        /// Updates the parameters and the fiducial objects shown in the form.
        /// </summary>
        private void updateParametersInForm()
        {
            var formAlignment = OperationView as FormAlignment;
            // Starts from a new parameter object; which fields are filled depends on whether the
            // settings are stored.
            AlignmentParameters _Parameters = new AlignmentParameters();
            // The stored source objects are ignored here, so stored values are shown even when no
            // source is saved yet. The check also writes a tolerance of 0.3 if none is stored.
            if (isAlignmentSet(false))
            {
                PreferencesController preferencesController = GALDELIO.Core.UI.UILogicController.PreferencesController;
                // The null is cast to string to select the string overload of the getter; the same
                // pattern is used for every preference access below.
                _Parameters.SearchAreaLength_mm = preferencesController.GetDoubleValue((string)null, (int)Parameter2DBase.AlignmentSearchAreaLength_mm);
                _Parameters.MinFiducialQuality_percent = preferencesController.GetDoubleValue((string)null, (int)Parameter2DBase.AlignmentMinFiducialQuality_percent);
                _Parameters.DistanceForDirectAcceptance_mm = preferencesController.GetDoubleValue((string)null, (int)Parameter2DBase.AlignmentDistanceForDirectAcceptance_mm);
                _Parameters.ShowFiducialTime_s = preferencesController.GetDoubleValue((string)null, (int)Parameter2DBase.AlignmentShowFiducialTime_s);
                _Parameters.MaxCenteringTries = preferencesController.GetIntegerValue((string)null, (int)Parameter2DBase.AlignmentMaxCenteringTries);
                _Parameters.ManualCentering = preferencesController.GetBoolValue((string)null, (int)Parameter2DBase.AlignmentManualCentering);
                _Parameters.AskForAcceptance = preferencesController.GetBoolValue((string)null, (int)Parameter2DBase.AlignmentAskForAcceptance);
                _Parameters.StepAndRepeatFiducials = preferencesController.GetBoolValue((string)null, (int)Parameter2DBase.AlignmentStepAndRepeatFiducials);
                _Parameters.DiameterTolerance_mm = preferencesController.GetDoubleValue((string)null, (int)Parameter2DBase.AlignmentDiameterTolerance_mm);

                // Stored source IDs are turned into id/name descriptors so the form can list them;
                // with none stored, the form gets null instead of an empty array.
                IList<int> registeredFiducials = getRegisteredFiducialSources();
                object[] fiducialContainerDescriptions = getDescriptorObjects(registeredFiducials);
                if (fiducialContainerDescriptions != null && fiducialContainerDescriptions.Length == 0)
                {
                    fiducialContainerDescriptions = null;
                }
                formAlignment.SetFiducialObjects(fiducialContainerDescriptions);
            }
            else
            {
                // Without complete stored settings, the form starts from the built-in defaults of
                // initDefaultValues.
                initDefaultValues(_Parameters);
                // In the welding scenario any stored sources are still shown; otherwise the form's
                // fiducial list is cleared.
                if (isWeldingScenario)
                {
                    IList<int> registeredFiducials = getRegisteredFiducialSources();
                    object[] fiducialContainerDescriptions = getDescriptorObjects(registeredFiducials);
                    if (fiducialContainerDescriptions != null && fiducialContainerDescriptions.Length == 0)
                    {
                        fiducialContainerDescriptions = null;
                    }
                    formAlignment.SetFiducialObjects(fiducialContainerDescriptions);
                }
                else
                {
                    formAlignment.SetFiducialObjects(null);
                }
            }

            // With the NT search, the threshold comes from the machine's fiducial settings, which
            // saveAlignmentParameters also writes, instead of from the preferences.
            if (isFiducialSearchNT)
            {
                _Parameters.MinFiducialScore = UILogicController.Instance2DBase.MachineController.Machine.Settings2D.FiducialSettings.FiducialParameters.FiducialQuality;
            }
            formAlignment.Parameters = _Parameters;
            // The search kind decides which threshold is typed, as it decides which one is saved.
            formAlignment.ShowScore = isFiducialSearchNT;
            formAlignment.IsManualCenteringMode = myIsManualCenteringMode;
        }

        /// <summary>
        /// Initializes the default values.
        /// </summary>
        /// <param name="aParameters">a parameters.</param>
        static private void initDefaultValues(object aParameters)
        {
            // Does nothing for any other type. These values are what initDefaultAlignment and a
            // parameter-driven startOperation save.
            if (aParameters is AlignmentParameters)
            {
                ((AlignmentParameters)aParameters).SearchAreaLength_mm = 10.0;
                ((AlignmentParameters)aParameters).MinFiducialQuality_percent = 90.0;
                ((AlignmentParameters)aParameters).DistanceForDirectAcceptance_mm = 0.100;
                ((AlignmentParameters)aParameters).ShowFiducialTime_s = 0;
                ((AlignmentParameters)aParameters).MaxCenteringTries = 3;
                ((AlignmentParameters)aParameters).AskForAcceptance = false;
                ((AlignmentParameters)aParameters).ManualCentering = true;
                ((AlignmentParameters)aParameters).StepAndRepeatFiducials = true;
                ((AlignmentParameters)aParameters).DiameterTolerance_mm = 0.2;
                ((AlignmentParameters)aParameters).MinFiducialScore = 20;
            }
        }

        /// <summary>
        /// Gets the registered fiducial sources.
        /// </summary>
        /// <returns>list of object ids of the fiducial source</returns>
        static private IList<int> getRegisteredFiducialSources()
        {
            // Returns an empty list when the preference is missing or empty. Example: a stored
            // value of "12:34:" splits into "12" and "34", because the trailing empty piece is
            // dropped, and gives [12, 34]. A piece that is not an integer is skipped without
            // error.
            List<int> fiducialSources = new List<int>();

            string[] fiducialSourceStrings;
            PreferencesController preferencesController = GALDELIO.Core.UI.UILogicController.PreferencesController;
            if (preferencesController.IsValueFound((string)null, (int)Parameter2DBase.AlignmentObjects))
            {
                string results = preferencesController.GetStringValue((string)null, (int)Parameter2DBase.AlignmentObjects);
                if (!String.IsNullOrEmpty(results))
                {
                    fiducialSourceStrings = results.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < fiducialSourceStrings.Length; ++i)
                    {
                        string anID = fiducialSourceStrings[i];
                        int id = -1;
                        if (int.TryParse(anID, out id))
                        {
                            fiducialSources.Add(id);
                        }
                    }
                }
            }
            return fiducialSources;
        }


        /// <summary>
        /// Gets the fiducial descriptions for manual centering.
        /// </summary>
        /// <param name="thePhase">the phase.</param>
        /// <param name="theIsMirroredPhase">whether the phase is mirrored.</param>
        /// <returns>A list containing all fiducial descriptions.</returns>
        public IList<FiducialDescription> GetFiducialDescriptions(PhaseDescriptorObject thePhase, bool theIsMirroredPhase)
        {
            // The suspicion flag is computed but not returned by this overload.
            bool isSuspectedData = false;
            return GetFiducialDescriptions(thePhase, theIsMirroredPhase, ref isSuspectedData);
        }

        /// <summary>
        /// Gets the fiducial descriptions for manual centering.
        /// </summary>
        /// <param name="thePhase">the phase.</param>
        /// <param name="theIsMirroredPhase">whether the phase is mirrored.</param>
        /// <param name="IsSuspectedData">set to true if the only fiducial source is a phase that is not a drill fiducial phase</param>
        /// <returns>A list containing all fiducial descriptions.</returns>
        public IList<FiducialDescription> GetFiducialDescriptions(PhaseDescriptorObject thePhase, bool theIsMirroredPhase, ref bool IsSuspectedData)
        {
            // In the welding scenario, missing settings are first filled from the document's
            // fiducial phase; if there is no such phase, the check below still fails.
            if (isWeldingScenario && !IsAlignmentSet())
            {
                initDefaultAlignment();

            }
            if (!IsAlignmentSet())
            {
                // Null, not an empty list, tells callers that no alignment is configured.
                return null;
            }

            bool isFromDifferentProjects;
            // isFromDifferentProjects comes from the phase expansion and decides the reduction at
            // the end; IsSuspectedData is only ever raised, never cleared.
            List<ExtendedFiducialDescription> originalFiducialDescriptions = getOriginalFiducialLocations(theIsMirroredPhase, out isFromDifferentProjects, ref IsSuspectedData);

            var newFiducialDescriptions = new List<FiducialDescription>();
            var preferencesController = GALDELIO.Core.UI.UILogicController.PreferencesController;
            // The step-and-repeat preference decides whether fiducials are corner-ordered and
            // checked one by one by the placement converter.
            bool doWeldingOrder = preferencesController.GetBoolValue((string)null, (int)Parameter2DBase.AlignmentStepAndRepeatFiducials);
            // With one fiducial or none there is nothing to order, so all of them pass through
            // unchecked.
            if (!doWeldingOrder || originalFiducialDescriptions.Count < 2)
            {
                //take them in the order as they are
                foreach (var aFid in originalFiducialDescriptions)
                {
                    newFiducialDescriptions.Add(aFid.FidDescription);
                }
            }
            else
            {
                // Assigns each fiducial a corner Location, which AlignFiducial then receives
                // together with the fiducial.
                orderFiducials(originalFiducialDescriptions);

                foreach (ExtendedFiducialDescription anExtendedFiducialDescription in originalFiducialDescriptions)
                {
                    // Only fiducials for which the placement converter returns true are kept, in
                    // the order produced by getOriginalFiducialLocations.
                    bool addFiducilDescription =
                        UILogicController.Instance2DBase.ProcessDatas.PlacementConverter.AlignFiducial(
                            anExtendedFiducialDescription, theIsMirroredPhase);



                    if (addFiducilDescription && (object)anExtendedFiducialDescription != null && (object)anExtendedFiducialDescription.FidDescription != null)
                    {
                        newFiducialDescriptions.Add(anExtendedFiducialDescription.FidDescription);
                    }
                }
            }

            // Runs on both paths, after ordering and filtering.
            doMultiProjectCorrection(isFromDifferentProjects, ref newFiducialDescriptions);

            return newFiducialDescriptions;
        }


        /// <summary>
        /// Reduces the fiducials to the two with the largest distance to each other if they are from different projects.
        /// </summary>
        /// <param name="isFromDifferentProjects">the fid's are from the selection of objects outside a phase or group </param>
        /// <param name="anOutList">the list of fiducials to correct</param>
        private static void doMultiProjectCorrection(bool isFromDifferentProjects, ref List<FiducialDescription> anOutList)
        {
            // Example: with points (0,0), (10,0) and (3,4), the distances are 10, 5 and about
            // 8.06, so (0,0) and (10,0) remain. With two or fewer entries, or without the flag,
            // nothing happens.
            if (isFromDifferentProjects && anOutList.Count > 2)
            {
                double maxDistance = 0.0;
                FiducialDescription firstFid = null;
                FiducialDescription secondFid = null;
                // Each unordered pair is visited once because col starts after row; entries that
                // are null or have no position are skipped.
                for (int row = 0; row < anOutList.Count - 1; row++)
                {
                    for (int col = row + 1; col < anOutList.Count; col++)
                    {
                        if (anOutList[row] != null && anOutList[row].Position_mm != null
                            && anOutList[col] != null && anOutList[col].Position_mm != null)
                        {
                            double localDistance = anOutList[row].Position_mm.DistanceTo(anOutList[col].Position_mm);
                            // The comparison is strict, so among equally distant pairs the first
                            // found wins; if no pair has a positive distance, no pair is chosen.
                            if (localDistance > maxDistance)
                            {
                                maxDistance = localDistance;
                                firstFid = anOutList[row];
                                secondFid = anOutList[col];
                            }
                        }
                    }
                }
                if (firstFid != null && secondFid != null)
                {
                    // The list is changed in place, so the caller's list object is the one
                    // reduced.
                    anOutList.Clear();
                    anOutList.Add(firstFid);
                    anOutList.Add(secondFid);
                }
            }
        }

        /// <summary>
        /// Assigns the step and repeat location to each fiducial.
        /// </summary>
        /// <param name="theFiducials">the list containing the fiducial information.</param>
        private void orderFiducials(List<ExtendedFiducialDescription> theFiducials)
        {
            PlacementController placementController = UILogicController.Instance2DBase.PlacementController;
            // The current placement angle decides whether corners are swapped below; it is read
            // even when the list is empty.
            PlacementData placementData = placementController.GetCurrentPlacement(-1);
            double anAngle = placementData.Angle;


            // Every entry needs a FidDescription with a Position_mm, as they are read without null
            // checks.
            if (theFiducials != null && theFiducials.Count > 0)
            {
                double x_min = double.MaxValue;
                double y_min = double.MaxValue;
                double x_max = double.MinValue;
                double y_max = double.MinValue;

                foreach (var anFiducial in theFiducials)
                {
                    x_min = Math.Min(x_min, anFiducial.FidDescription.Position_mm.X);
                    y_min = Math.Min(y_min, anFiducial.FidDescription.Position_mm.Y);
                    x_max = Math.Max(x_max, anFiducial.FidDescription.Position_mm.X);
                    y_max = Math.Max(y_max, anFiducial.FidDescription.Position_mm.Y);
                }
                // The centre of the bounding box splits the fiducials into four corners. Example:
                // for (0,0) and (100,80) the centre is (50,40), so the first is BottomLeft and the
                // second TopRight. A coordinate equal to the centre counts as right or top.
                double x_center = (x_min + x_max) * 0.5;
                double y_center = (y_min + y_max) * 0.5;
                foreach (var anFiducial in theFiducials)
                {

                    if (anFiducial.FidDescription.Position_mm.X < x_center)
                    {
                        if (anFiducial.FidDescription.Position_mm.Y < y_center)
                        {
                            anFiducial.Location = StepAndRepeatLocation.BottomLeft;
                            // A negative angle, or one exactly equal to pi by exact double
                            // comparison, replaces the corner with the diagonally opposite one. In
                            // the example above, the two fiducials then become TopRight and
                            // BottomLeft.
                            if (anAngle < 0.0 || anAngle == 3.14159265358979323846)
                            {
                                anFiducial.Location = StepAndRepeatLocation.TopRight;
                            }
                        }
                        else
                        {
                            anFiducial.Location = StepAndRepeatLocation.TopLeft;
                            if (anAngle < 0.0 || anAngle == 3.14159265358979323846)
                            {
                                anFiducial.Location = StepAndRepeatLocation.BottomRight;
                            }
                        }
                    }
                    else
                    {
                        if (anFiducial.FidDescription.Position_mm.Y < y_center)
                        {
                            anFiducial.Location = StepAndRepeatLocation.BottomRight;
                            if (anAngle < 0.0 || anAngle == 3.14159265358979323846)
                            {
                                anFiducial.Location = StepAndRepeatLocation.TopLeft;
                            }
                        }
                        else
                        {
                            anFiducial.Location = StepAndRepeatLocation.TopRight;
                            if (anAngle < 0.0 || anAngle == 3.14159265358979323846)
                            {
                                anFiducial.Location = StepAndRepeatLocation.BottomLeft;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Gets the toolpath or geom fiducials.
        /// </summary>
        /// <param name="theDocument">The document.</param>
        /// <param name="theObjectIDs">The object IDs.</param>
        /// <param name="isFromDifferentProjects">returns if thedata is from different projects</param>
        /// <returns>list of ids of the toolpath respectively the geom objects</returns>
        private IList<int> getToolpathOrGeomFiducials(IDocument theDocument, IEnumerable<int> theObjectIDs, out bool isFromDifferentProjects)
        {
            // The flag starts false and is set only by phases. Each phase overwrites it, so with
            // several phases the last one decides.
            isFromDifferentProjects = false;
            System.Collections.Generic.List<int> toolpaths = new System.Collections.Generic.List<int>();
            if (theObjectIDs != null)
            {
                foreach (int anObjectID in theObjectIDs)
                {
                    ObjectType sourceObjectType = theDocument.GetObjectType(anObjectID);
                    // Geoms and pads are fiducials themselves, while layers and phases are
                    // expanded. Other types are ignored, and IDs are not deduplicated, so an
                    // object reached twice is listed twice.
                    if (ObjectType.Geom == sourceObjectType || ObjectType.Pad == sourceObjectType)
                    {
                        toolpaths.Add(anObjectID);
                    }
                    else if (ObjectType.Layer == sourceObjectType)
                    {
                        // A layer contributes the objects the layer model reports as referenced by
                        // it.
                        toolpaths.AddRange(myLayerModel.GetReferencedObjects(anObjectID));
                    }
                    else if (ObjectType.Phase == sourceObjectType)
                    {
                        IList<int> innerToolpaths = myPhaseModel.GetToolpaths(anObjectID);
                        toolpaths.AddRange(innerToolpaths);
                        // The phase's toolpaths count as coming from different projects when
                        // ToolpathModel.GetGroup reports more than one distinct group for them.
                        HashSet<int> projectIDs = new HashSet<int>();
                        ToolpathModel toolpathModel = new ToolpathModel(GALDELIO.Core.UI.UILogicController.Document as OccDocument);

                        foreach (int toolpathID in innerToolpaths)
                        {
                            projectIDs.Add(toolpathModel.GetGroup(toolpathID));
                        }
                        isFromDifferentProjects = projectIDs.Count > 1;
                    }
                }
            }



            return toolpaths;
        }

        /// <summary>
        /// Gets the original fiducial locations.
        /// </summary>
        /// <param name="theIsMirroredPhase">if set to <c>true</c> [the dot is mirrored phase].</param>
        /// <param name="isFromDifferentProjects">returns if thedata is from different projects</param>
        /// <param name="IsSuspectedData">set to true if the only fiducial source is a phase that is not a drill fiducial phase</param>
        /// <returns>List of extended fiducial descriptions</returns>   
        private List<ExtendedFiducialDescription> getOriginalFiducialLocations(bool theIsMirroredPhase, out bool isFromDifferentProjects, ref bool IsSuspectedData)
        {
            PlacementModel placementModel = UILogicController.Instance2DBase.ProcessDatas.PlacementConverter;

            List<ExtendedFiducialDescription> originalFiducialPositions = new List<ExtendedFiducialDescription>();
            // originalFiducialPositions is a buffer reused for each toolpath; fiducialPositions
            // collects the valid results across all toolpaths.
            List<ExtendedFiducialDescription> fiducialPositions = new List<ExtendedFiducialDescription>();

            IEnumerable<int> toolpathIDs;

            IEnumerable<int> fiducialSources = getRegisteredFiducialSources();
            // getRegisteredFiducialSources returns a List<int>, so this cast succeeds.
            List<int> listSources = fiducialSources as List<int>;

            // Only a single source is checked: if it is a phase whose technology is not the drill
            // fiducial one, the data is flagged as suspected.
            if (listSources != null && listSources.Count == 1)
            {
                var document = placementModel.Document;
                int index = listSources[0];
                if (document.GetObjectType(index) == ObjectType.Phase && myPhaseModel.GetTechDescriptor(index) != Convert.ToInt32(PhaseID.DrillFiducial))
                {
                    IsSuspectedData = true;
                }
            }
            toolpathIDs = getToolpathOrGeomFiducials(placementModel.Document, fiducialSources, out isFromDifferentProjects);

            foreach (int toolpathId in toolpathIDs)
            {
                // Cleared before each call so that only the current toolpath's results are added.
                originalFiducialPositions.Clear();
                // A toolpath's results are dropped when the converter reports them invalid; the
                // mirrored flag is passed through.
                bool isValid = placementModel.GetTransformedCenterAndDiameter(toolpathId, theIsMirroredPhase, originalFiducialPositions);
                if (isValid)
                {
                    fiducialPositions.AddRange(originalFiducialPositions);
                }
            }

            return fiducialPositions;
        }

        /// <summary>
        /// Determines whether alignment is set.
        /// </summary>
        /// <returns>true if alignemnt objects are framework parameter are every fullfiled</returns>        
        static public bool IsAlignmentSet()
        {
            // Unlike updateParametersInForm's check, this one also requires stored source objects.
            return isAlignmentSet(true);
        }

        /// <summary>
        /// Determines whether the alignment parameters are set.
        /// </summary>
        /// <param name="theIncludeObjects">if true the alignment objects must be set as well, otherwise they are ignored</param>
        /// <returns>true if alignemnt objects are framework parameter are every fullfiled</returns>  
        static private bool isAlignmentSet(bool theIncludeObjects)
        {
            // Only the presence of each listed preference is checked, not its value.
            Parameter2DBase[] alignmentParameters = new Parameter2DBase[]{
                    Parameter2DBase.AlignmentSearchAreaLength_mm,
                    Parameter2DBase.AlignmentMinFiducialQuality_percent,
                    Parameter2DBase.AlignmentDistanceForDirectAcceptance_mm,
                    Parameter2DBase.AlignmentShowFiducialTime_s,
                    Parameter2DBase.AlignmentMaxCenteringTries,
                    Parameter2DBase.AlignmentManualCentering,
                    Parameter2DBase.AlignmentAskForAcceptance,
                    Parameter2DBase.AlignmentStepAndRepeatFiducials,
                    Parameter2DBase.AlignmentObjects,
                    Parameter2DBase.AlignmentDiameterTolerance_mm
                };
            bool retval = true;
            PreferencesController preferencesController = GALDELIO.Core.UI.UILogicController.PreferencesController;
            foreach (Parameter2DBase parameter in alignmentParameters)
            {
                // A missing diameter tolerance is written as 0.3 before the check, so calling this
                // method can change the preferences.
                if (parameter == Parameter2DBase.AlignmentDiameterTolerance_mm && !preferencesController.IsValueFound((string)null, (int)parameter))
                {
                    preferencesController.SetValue((string)null, (int)Parameter2DBase.AlignmentDiameterTolerance_mm, 0.3);
                }
                if (preferencesController.IsValueFound((string)null, (int)parameter) == false)
                {
                    // Only the source list may be missing, and only when objects are excluded; the
                    // first other missing value ends the loop with false.
                    if (parameter == Parameter2DBase.AlignmentObjects && theIncludeObjects == false)
                    {
                        continue;
                    }
                    retval = false;
                    break;
                }
            }
            return retval;
        }

        /// <summary>
        /// Called when a document has been set.
        /// </summary>
        private void OnDocumentSet(object theSender, DocumentEventArgs theArgs)
        {
            // Null arguments or a document that is not an OccDocument leave the models and filter
            // without a document.
            OccDocument myDocument = null;
            if (theArgs != null)
            {
                myDocument = theArgs.Document as OccDocument;
            }

            myLayerModel.Document = myDocument;
            myPhaseModel.Document = myDocument;
            myFilter.Document = myDocument;

            // Defaults are written only for a real document whose alignment, including sources, is
            // incomplete.
            if (myDocument != null && !IsAlignmentSet())
            {
                initDefaultAlignment();
            }
        }
        /// <summary>
        /// Initializes the default alignment.
        /// </summary>
        private void initDefaultAlignment()
        {
            // Phases are visited in list order and the first qualifying one wins; with no match
            // nothing is saved and the alignment stays incomplete.
            IList<PhaseDescriptorObject> phaseDescriptors = myPhaseModel.GetPhases(true);
            foreach (PhaseDescriptorObject phaseDescriptor in phaseDescriptors)
            {
                // A standard fiducial phase qualifies in any scenario; the defaults are saved with
                // that phase as the only source.
                if (PhaseID.StandardFiducial == (PhaseID)phaseDescriptor.Technology)
                {
                    AlignmentParameters aDefaultAlignment = new AlignmentParameters();
                    initDefaultValues(aDefaultAlignment);
                    saveAlignmentParameters(aDefaultAlignment, new int[] { phaseDescriptor.ID });
                    break;
                }
                else if (isWeldingScenario)
                {
                    // In the welding scenario, a phase of the fiducial technical type qualifies
                    // too.
                    if ((PhaseTDTypes)phaseDescriptor.Technology == PhaseTDTypes.Fiducial)
                    {
                        AlignmentParameters aDefaultAlignment = new AlignmentParameters();
                        initDefaultValues(aDefaultAlignment);
                        saveAlignmentParameters(aDefaultAlignment, new int[] { phaseDescriptor.ID });
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Called when the toolpath container object has changed.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The <see cref="GALDELIO.Core.Utility.EventArgs.IdEventArgs"/> instance containing the event data.</param>
        private void onFiducialContainerObjectChanged(object theSender, IdEventArgs theArgs)
        {
            IList<int> toolpathIds;
            // -1001 is the entry that getSourceFiducialContainers puts first. Choosing it takes
            // the current selection as the fiducial objects; any other ID is a single layer or
            // phase.
            if (theArgs.ID == -1001)
            {
                toolpathIds = GALDELIO.Core.UI.UILogicController.SelectionController.Selected();
            }
            else
            {
                int[] objectIds = new int[1];
                objectIds[0] = theArgs.ID;
                toolpathIds = new List<int>(objectIds);
            }
            ((FormAlignment)OperationView).SetFiducialObjects(getDescriptorObjects(toolpathIds));
        }
        /// <summary>
        /// Starts the operation.
        /// </summary>
        protected override void startOperation()
        {
            // SetParameter must be called before the operation starts for a parameter to take
            // effect; with none, the dialog opens in normal mode.
            object parameter = myParameters.GetLastParameter();
            if (parameter == null)
            {
                myIsManualCenteringMode = false;
                showOperationView();
                return;
            }
            // A bool opens the dialog with manual centering mode set to that value.
            if (parameter is bool)
            {
                myIsManualCenteringMode = (bool)parameter;
                showOperationView();
                return;
            }
            // Any other parameter skips the dialog: default settings are saved and callers see
            // Cancel as the result.
            myManualCenteringResult = System.Windows.Forms.DialogResult.Cancel;
            AlignmentParameters alignmentParameters = new AlignmentParameters();
            initDefaultValues(alignmentParameters);
            // An int is one source object and an IEnumerable<int> several; for any other type
            // nothing is saved, but the operation still commits.
            if (parameter is int)
            {
                saveAlignmentParameters(alignmentParameters, new int[] { (int)parameter });
            }
            else if (parameter is IEnumerable<int>)
            {
                saveAlignmentParameters(alignmentParameters, parameter as IEnumerable<int>);
            }
            Commit();
        }

        /// <summary>
        /// Stops the operation.
        /// </summary>
        protected override void stopOperation()
        {
            // Undoes the filter installed in showOperationView.
            GALDELIO.Core.UI.UILogicController.SelectionController.RemoveFilter(myFilter);
        }

        /// <summary>
        /// Takes the selected objects as fiducial objects if the selection is the fiducial source.
        /// </summary>
        public override void SelectionChanged()
        {
            FormAlignment formAlignment = OperationView as FormAlignment;
            // The selection is mirrored into the form only while the -1001 entry is chosen; with a
            // layer or phase chosen, selection changes are ignored.
            if (formAlignment.GetFiducialLayer() == -1001)
            {
                IList<int> selectedIds = GALDELIO.Core.UI.UILogicController.SelectionController.Selected();
                object[] descriptors = getDescriptorObjects(selectedIds);
                formAlignment.SetFiducialObjects(descriptors);
            }
        }

        /// <summary>
        /// Gets the descriptor objects of the given objects.
        /// </summary>
        /// <param name="theObjectIds">The object ids.</param>
        /// <returns>descriptor objects with id and name</returns>
        private object[] getDescriptorObjects(IList<int> theObjectIds)
        {
            // Both branches advance index, so the array has one filled slot per input ID in input
            // order. Objects without a name get the text from TranslationController.tr instead; a
            // null list throws.
            BaseDescriptorObject[] descriptors = new BaseDescriptorObject[theObjectIds.Count];
            int index = 0;
            foreach (int anObjectId in theObjectIds)
            {
                string name = myLayerModel.Document.GetObjectName(anObjectId);
                if (!string.IsNullOrEmpty(name))
                {
                    descriptors[index++] = new BaseDescriptorObject(anObjectId, name);
                }
                else
                {
                    descriptors[index++] = new BaseDescriptorObject(anObjectId, TranslationController.tr("", ""));
                }
            }
            return descriptors;
        }

        /// <summary>
        /// Called when the view is cancelled.
        /// </summary>
        protected override void onViewCancel(object theSender, System.EventArgs theArgs)
        {
            // Recorded before the base handler runs.
            myManualCenteringResult = System.Windows.Forms.DialogResult.Cancel;
            base.onViewCancel(theSender, theArgs);
        }

        /// <summary>
        /// Called when the view is confirmed; saves the parameters and commits.
        /// </summary>
        protected override void onViewOk(object theSender, System.EventArgs theArgs)
        {
            FormAlignment formAlignment = OperationView as FormAlignment;
            // The form's parameters and chosen objects replace all stored settings before
            // committing; ManualCenteringResult is left as it was.
            saveAlignmentParameters(formAlignment.Parameters, formAlignment.GetFiducialObjects());
            Commit();
        }

        /// <summary>
        /// Saves the alignment parameters to the preference controller.
        /// </summary>
        /// <param name="theParams">The parameters.</param>
        /// <param name="theFiducilObjects">The fiducial objects.</param>
        private void saveAlignmentParameters(AlignmentParameters theParams, IEnumerable<int> theFiducilObjects)
        {
            PreferencesController preferencesController = GALDELIO.Core.UI.UILogicController.PreferencesController;
            preferencesController.SetValue((string)null, (int)Parameter2DBase.AlignmentSearchAreaLength_mm, theParams.SearchAreaLength_mm);
            preferencesController.SetValue((string)null, (int)Parameter2DBase.AlignmentMinFiducialQuality_percent, theParams.MinFiducialQuality_percent);
            preferencesController.SetValue((string)null, (int)Parameter2DBase.AlignmentDistanceForDirectAcceptance_mm, theParams.DistanceForDirectAcceptance_mm);
            preferencesController.SetValue((string)null, (int)Parameter2DBase.AlignmentShowFiducialTime_s, theParams.ShowFiducialTime_s);
            preferencesController.SetValue((string)null, (int)Parameter2DBase.AlignmentMaxCenteringTries, theParams.MaxCenteringTries);
            preferencesController.SetValue((string)null, (int)Parameter2DBase.AlignmentManualCentering, theParams.ManualCentering);
            preferencesController.SetValue((string)null, (int)Parameter2DBase.AlignmentAskForAcceptance, theParams.AskForAcceptance);
            preferencesController.SetValue((string)null, (int)Parameter2DBase.AlignmentStepAndRepeatFiducials, theParams.StepAndRepeatFiducials);
            preferencesController.SetValue((string)null, (int)Parameter2DBase.AlignmentDiameterTolerance_mm, theParams.DiameterTolerance_mm);
            // IDs are joined with a colon after each one: 12 and 34 give "12:34:", which
            // getRegisteredFiducialSources reads back. No objects store an empty string.
            string fiducialObjects = string.Empty;
            foreach (int anObjectId in theFiducilObjects)
            {
                fiducialObjects = fiducialObjects + anObjectId.ToString() + ':';
            }
            preferencesController.SetValue((string)null, (int)Parameter2DBase.AlignmentObjects, fiducialObjects);
            // With the NT search, the score and a diameter window also go into the machine's
            // fiducial settings.
            if (isFiducialSearchNT)
            {
                UILogicController.Instance2DBase.MachineController.Machine.Settings2D.FiducialSettings.FiducialParameters.FiducialQuality = theParams.MinFiducialScore;
                // The window is centred on the nominal diameter: with 1.0 mm and a tolerance of
                // 0.2 mm, it spans 0.9 to 1.1 mm.
                UILogicController.Instance2DBase.MachineController.Machine.Settings2D.FiducialSettings.FiducialParameters.FiducialMinDiameter_mm = UILogicController.Instance2DBase.MachineController.Machine.Settings2D.FiducialSettings.FiducialParameters.FiducialDiameter_mm - theParams.DiameterTolerance_mm / 2.0;
                UILogicController.Instance2DBase.MachineController.Machine.Settings2D.FiducialSettings.FiducialParameters.FiducialMaxDiameter_mm = UILogicController.Instance2DBase.MachineController.Machine.Settings2D.FiducialSettings.FiducialParameters.FiducialDiameter_mm + theParams.DiameterTolerance_mm / 2.0;
                // The quality preference written above is then overwritten with the score.
                preferencesController.SetValue(null, (int)Parameter2DBase.AlignmentMinFiducialQuality_percent, (double)theParams.MinFiducialScore);
            }
        }

        /// <summary>
        /// Determines whether [is phase good fiducial container] [the specified the technology].
        /// </summary>
        /// <param name="theTechnology">The the technology.</param>
        /// <returns>
        ///   <c>true</c> if [is phase good fiducial container] [the specified the technology]; otherwise, <c>false</c>.
        /// </returns>
        private bool isPhaseGoodFiducialContainer(int theTechnology)
        {
            // Accepts standard fiducial, drill fiducial and RFID phases and the drilling technical
            // type; the fiducial technical type is accepted only in the welding scenario.
            if (theTechnology != (int)PhaseID.StandardFiducial)
            {
                if (theTechnology != (int)PhaseID.DrillFiducial)
                {
                    if (theTechnology != (int)PhaseID.RFID)
                    {
                        if (theTechnology != (int)PhaseTDTypes.Drilling)
                        {
                            return theTechnology == (int)PhaseTDTypes.Fiducial && isWeldingScenario;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the source fiducial containers.
        /// </summary>
        /// <returns>all fiducial containers that can be attached</returns>
        private object[] getSourceFiducialContainers()
        {
            BaseDescriptorObject[] props;
            List<BaseDescriptorObject> bdl = new List<BaseDescriptorObject>();
            // After the selection entry come the fiducial layers, then the phases that
            // isPhaseGoodFiducialContainer accepts.
            foreach (int id in myLayerModel.GetLayersByTech(LayerModel.TD_FIDUCIALS))
            {
                bdl.Add(new BaseDescriptorObject(id, TranslationController.format(TID.AlignmentObject, this, new object[] { myLayerModel.Document.GetObjectName(id) })));
            }
            foreach (PhaseDescriptorObject phase in myPhaseModel.GetPhases(true))
            {
                if (this.isPhaseGoodFiducialContainer(phase.Technology))
                {
                    // The phase descriptor's own Name is replaced with the formatted text before
                    // it is listed.
                    phase.Name = TranslationController.format(TID.AlignmentObject, this, new object[] { phase.Name });
                    bdl.Add(phase);
                }
            }
            // The extra slot at index 0 holds the -1001 entry that stands for the current
            // selection; the collected containers are copied in after it.
            props = new BaseDescriptorObject[bdl.Count + 1];
            props[0] = new BaseDescriptorObject(-1001, TranslationController.tr(TID.Miscellaneous_ingroup, this));
            bdl.CopyTo(props, 1);
            return props;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is welding scenario.
        /// </summary>
        /// <value><c>true</c> if this instance is welding scenario; otherwise, <c>false</c>.</value>
        private bool isWeldingScenario
        {
            get
            {
                // False when no machine controller exists.
                return UILogicController.Instance2DBase.MachineController != null && UILogicController.Instance2DBase.MachineController.IsWeldingScenario;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is fiducial search NT.
        /// </summary>
        /// <value><c>true</c> if this instance is fiducial search NT; otherwise, <c>false</c>.</value>
        private bool isFiducialSearchNT
        {
            get
            {
                // Without a controller or machine, the NT search counts as absent; otherwise it is
                // present unless the camera's NT search controller is Imaging_None.
                if (UILogicController.Instance2DBase.MachineController == null || UILogicController.Instance2DBase.MachineController.Machine == null)
                {
                    return false;
                }
                return UILogicController.Instance2DBase.MachineController != null && !(UILogicController.Instance2DBase.MachineController.Machine.Camera.SearchControllerNT is Imaging_None);
            }
        }

        /// <summary>
        /// Finds the fiducital and center.
        /// </summary>
        /// <param name="isFiducialFound">if set to <c>true</c> [is fiducial found].</param>
        /// <returns>Result of the find operation</returns>
        private Result findFiducialAndCenter(out bool isFiducialFound)
        {
            // Returns the first result that is not OK from the search, moves, synchronisation or
            // second search. A fiducial missed on the first search returns OK with isFiducialFound
            // false and no movement.
            isFiducialFound = false;
            FiducialSearchResult searchResult = default(FiducialSearchResult);
            Result retResult = UILogicController.Instance2DBase.MachineController.Machine.Camera.SearchControllerNT
                .FindCircle(Imaging_Base.CircleType.Fiducial, Imaging_Base.AlgoType.Manual, out isFiducialFound, out searchResult);
            if (retResult != Result.OK)
            {
                return retResult;
            }
            if (!isFiducialFound)
            {
                return Result.OK;
            }
            // The total relative move equals the found offset. It is made in two steps that first
            // pass one unit beyond in X and Y and then come back, so the final position is always
            // approached from the same side.
            retResult = UILogicController.Instance2DBase.MachineController.Machine.Movement.
                MoveRel(new Point2D(searchResult.PosX, searchResult.PosY) + new Point2D(1.0, 1.0));
            if (retResult == Result.OK)
            {
                retResult = UILogicController.Instance2DBase.MachineController.Machine.Movement.MoveRel(new Point2D(-1.0, -1.0));
                if (retResult == Result.OK)
                {
                    // After synchronising and a 150 ms pause, the search is repeated, and its
                    // found flag is what the caller sees.
                    retResult = UILogicController.Instance2DBase.MachineController.Machine.SynchronizeMachine();
                    if (retResult == Result.OK)
                    {
                        Thread.Sleep(150);
                        retResult = UILogicController.Instance2DBase.MachineController.Machine.Camera.SearchControllerNT
                            .FindCircle(Imaging_Base.CircleType.Fiducial, Imaging_Base.AlgoType.Manual, out isFiducialFound, out searchResult);
                    }
                }
            }
            return retResult;
        }

        /// <summary>
        /// Called when [manual centering operation called].
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theEventArgs">The <see cref="GALDELIO.Core.Utility.EventArgs.IdEventArgs"/> instance containing the event data.</param>
        private void onManualCenteringOperationCalled(object theSender, IdEventArgs theEventArgs)
        {
            FormAlignment formAlignment;
            // IDs 0 and 2 save the form and commit with OK or Retry. ID 1 centres without ending
            // the operation, ID 3 commits Abort without saving, and other IDs do nothing.
            switch (theEventArgs.ID)
            {
                case 0:
                    GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Info, TranslationController.tr("", this));
                    myManualCenteringResult = System.Windows.Forms.DialogResult.OK;
                    formAlignment = OperationView as FormAlignment;
                    this.saveAlignmentParameters(formAlignment.Parameters, formAlignment.GetFiducialObjects());
                    Commit();
                    return;
                case 1:
                    {
                        bool isFiducialFound = false;
                        CameraController camera = UILogicController.Instance2DBase.MachineController.Machine.Camera;
                        // Without an NT search, the camera's other search controller centres
                        // directly; otherwise findFiducialAndCenter searches and moves.
                        if (camera.SearchControllerNT is Imaging_None)
                        {
                            camera.SearchController.FindFiducialAndCenter(ref isFiducialFound);
                        }
                        else
                        {
                            this.findFiducialAndCenter(out isFiducialFound);
                        }
                        // If no fiducial was found, the communication controller is asked for
                        // manual centering data, with the form passed along.
                        if (!isFiducialFound)
                        {
                            UILogicController.Instance2DBase.MachineController.Machine.BaseCommunicationController
                                .ExecuteMessageWithDataNeeded(this, OperationView as FormAlignment, Type.InfoType.FiducialNotFound, MessageWithDataType.ManualCentering, null);
                        }
                        return;
                    }
                case 2:
                    GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Info, TranslationController.tr("", this));
                    myManualCenteringResult = System.Windows.Forms.DialogResult.Retry;
                    formAlignment = OperationView as FormAlignment;
                    this.saveAlignmentParameters(formAlignment.Parameters, formAlignment.GetFiducialObjects());
                    Commit();
                    return;
                case 3:
                    GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Info, TranslationController.tr(TID.Alignment_ManualCentering_MachineBusy, this));
                    // Nothing is saved in this case; the stored settings stay as they were.
                    myManualCenteringResult = System.Windows.Forms.DialogResult.Abort;
                    Commit();
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Sets the parameter.
        /// </summary>
        /// <param name="theParameter">The new parameter.</param>
        public void SetParameter(object theParameter)
        {
            // Values accumulate; startOperation uses only the last one.
            myParameters.AddParameter(theParameter);
        }
        #endregion

        #region layers shown while centering
        public bool SetLayersVisible { get; set; }
        #endregion
    }
}
