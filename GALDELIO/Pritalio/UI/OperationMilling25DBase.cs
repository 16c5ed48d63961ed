using System;
using System.Collections.Generic;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.UI.Wizard;
using PritalioMachines = GALDELIO.Pritalio.Machines.PritalioTypes;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// The base class for most of the Milling operations for Milling2.5D.
    /// </summary>
    internal class OperationMilling25DBase : OperationMillingBase
    {
                /// <summary>
        /// Model for phases.
        /// </summary>
        private PhaseModel myPhaseModel;

        /// <summary>
        /// Model for brep.
        /// </summary>
        private BRepModel myBrepModel;

        /// <summary>
        /// Model measure.
        /// </summary>
        private TransformModel myMeasureModel;
        

                /// <summary>
        /// Initializes a new instance of the <see cref="OperationMilling25DBase"/> class.
        /// </summary>
        /// <param name="theOperationID">Operation ID</param>
        public OperationMilling25DBase(int theOperationID)
            : base(theOperationID)
        {
            OccDocument lDocument = UILogicController.Document as OccDocument;

            // Create models
            AlgoModel = new Milling25DToolpathAlgo(lDocument);
            myPhaseModel = new PhaseModel(lDocument);
            myBrepModel = new BRepModel(lDocument);
            myMeasureModel = new TransformModel(lDocument);
        }

        /// <summary>
        ///  Convert into tools used in Milling25D 
        /// </summary>
        /// <param name="theTools"> List of tools from the DIALOG </param>
        /// <returns> Tools with the ZStep and DepthPenetration </returns>
        protected IList<Milling25DTool> convertToMilling25DTools(IList<ToolClass> theTools)
        {
            IList<Milling25DTool> lMillTools = new List<Milling25DTool>();
            Milling25DTool lMillTool = null;

            ToolDataHandler lDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
            Material lCurrentMaterial = getCurrentMaterial();
            SpindleType lCurrentMaterialMode = getCurrentSpindleType();

            double lMaxPenetrateDepth;
            double lMinZStepDepth;

            foreach (ToolClass lToolClass in theTools)
            {
                lMillTool = new Milling25DTool();
                // Start values that any matching task replaces. If no task matches the current
                // material, or FindTasks returns null, the tool keeps ZStep double.MaxValue and
                // DepthPenetration double.MinValue.
                lMaxPenetrateDepth = double.MinValue;
                lMinZStepDepth = double.MaxValue;
                IEnumerable<ToolTask> lTasks = lDataHandler.FindTasks(lToolClass);

                if (lTasks != null)
                {
                    foreach (ToolTask lToolTask in lTasks)
                    {
                        // Over all tasks for the current material, keep the largest penetration
                        // depth and the smallest Z step. The two values may come from different
                        // tasks.
                        if (lToolTask.Material.Equals(lCurrentMaterial) && (lToolTask.MaxPenetrationDepth > lMaxPenetrateDepth))
                            lMaxPenetrateDepth = lToolTask.MaxPenetrationDepth;
                        if (lToolTask.Material.Equals(lCurrentMaterial) && (lToolTask.ZPenetrationOffset < lMinZStepDepth))
                            lMinZStepDepth = lToolTask.ZPenetrationOffset;

                        // A task matching the current spindle type takes precedence
                        if (lCurrentMaterialMode != SpindleType.Undefined && lToolTask.Material.Equals(lCurrentMaterial) && lToolTask.SpindleType == lCurrentMaterialMode)
                        {
                            lMinZStepDepth = lToolTask.ZPenetrationOffset;
                            lMaxPenetrateDepth = lToolTask.MaxPenetrationDepth;
                            break;
                        }
                    }
                }

                // The tool is registered or updated in the tool model, and the returned ID links
                // the Milling25D tool to it.
                lMillTool.ID = ToolModel.UpdateTool(lToolClass, true);
                lMillTool.ZStep = lMinZStepDepth;
                lMillTool.DepthPenetration = lMaxPenetrateDepth;
                lMillTools.Add(lMillTool);
            }

            return lMillTools;
        }

        /// <summary>
        /// Returns the current project material
        /// </summary>
        /// <returns></returns>
        private Material getCurrentMaterial()
        {
            Material lMaterial = null;
            OperationMaterialProperties.GetProjectMaterial(out lMaterial);
            return lMaterial;
        }
        #region Constants

        private const int PrefRampDistance = 2001;
        private const int PrefOverlapDistance = 2002;
        private const int PrefSafetyDistance = 2003;
        private const int PrefArcDirection = 2004;
        private const int PrefTolerance = 2007;
        private const int PrefMaterialSizeX = 2022;
        private const int PrefMaterialSizeY = 2023;
        private const int PrefMaterialSizeZ = 2024;
        private const int PrefMaterialSizeZFallback = 2029;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the PhaseModel
        /// </summary>
        protected PhaseModel PhaseModel
        {
            get { return myPhaseModel; }
            set { myPhaseModel = value; }
        }

        #endregion

        #region Method declarations

        /// <summary>
        /// Gets the MillingAlgo.
        /// </summary>
        protected Milling25DToolpathAlgo millingAlgo()
        {
            // Null when the algo model is not a Milling25DToolpathAlgo; performPocketing then
            // throws inside its try and reports a failed algorithm.
            return this.AlgoModel as Milling25DToolpathAlgo;
        }

        /// <summary>
        /// On Document Set this method will be called.
        /// </summary>
        /// <param name="theSender">The sender</param>
        /// <param name="theArgs">The Document event arguments</param>
        protected override void onDocumentSet(object theSender, DocumentEventArgs theArgs)
        {
            base.onDocumentSet(theSender, theArgs);

            OccDocument pDoc = null;
            if (null != theArgs)
            {
                pDoc = theArgs.Document as OccDocument;
            }
            // The models are always assigned, so a null event argument or a non-OccDocument
            // document sets them to null.
            myPhaseModel.Document = pDoc;
            myBrepModel.Document = pDoc;
            myMeasureModel.Document = pDoc;
        }

        /// <summary>
        /// Sets the default 25D parameters.
        /// </summary>
        /// <param name="theParameter">The parameter data structure.</param>
        protected void setDefault25DParameters(ref Milling25DToolpathParameter theParameter)
        {
            // A null parameter is replaced by a new instance, which reaches the caller through
            // ref; an existing instance has these fields overwritten.
            if (theParameter == null)
            {
                theParameter = new Milling25DToolpathParameter();
            }
            PreferencesController preferences = UILogicController.PreferencesController;
            theParameter.IsAllDrill = false;
            theParameter.IsClimbDir = false;
            theParameter.ProcessingSide = ProcessingSide.Top;

            theParameter.RampDistance = preferences.GetDoubleValue(null, PrefRampDistance);
            theParameter.SafetyDistance = preferences.GetDoubleValue(null, PrefSafetyDistance);
            theParameter.OverlapDistance = preferences.GetDoubleValue(null, PrefOverlapDistance);
            // The stored integer is cast straight to GeomArcDirection; any value other than
            // Clockwise gives counter-clockwise routing.
            var routeDirection = (GeomArcDirection)preferences.GetIntegerValue(null, PrefArcDirection);
            theParameter.IsClockWise = routeDirection == GeomArcDirection.Clockwise;
            theParameter.Tolerance = preferences.GetDoubleValue(null, PrefTolerance);
            theParameter.MaterialSizeX = preferences.GetDoubleValue(null, PrefMaterialSizeX);
            theParameter.MaterialSizeY = preferences.GetDoubleValue(null, PrefMaterialSizeY);
            theParameter.MaterialSizeZ = preferences.GetDoubleValue(null, PrefMaterialSizeZ);
            // A negative Z size from the primary preference means it is unset; the value is then
            // read from the fallback preference, which is used as is even if negative too.
            if (theParameter.MaterialSizeZ < 0)
            {
                theParameter.MaterialSizeZ = preferences.GetDoubleValue(null, PrefMaterialSizeZFallback);
            }
        }

        /// <summary>
        /// Converts a list of tool class objects to a list of the special 2.5D tool data structure.
        /// </summary>
        /// <param name="theTools">The tool list.</param>
        /// <param name="theMaterial">The material.</param>
        /// <returns></returns>
        protected IList<Milling25DTool> convertToMilling25DTools(IList<ToolClass> theTools, Material theMaterial) 
        {
            IList<Milling25DTool> resultTools = new List<Milling25DTool>();

            Milling25DTool tool = null;
            var toolDataHandler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

            var spindleType = this.getCurrentSpindleType();

            // Depths are chosen per tool: the first task with matching material and current
            // spindle wins outright; otherwise the deepest MaxPenetrationDepth and the smallest
            // ZPenetrationOffset over all matching-material tasks are combined, possibly from
            // different tasks.
            foreach (ToolClass tool_class in theTools)
            {
                tool = new Milling25DTool();
                // Sentinels for "no matching task": if no task matches the material, or FindTasks
                // returns null, the tool keeps double.MinValue as depth and double.MaxValue as Z
                // step.
                double penetrationDepth = double.MinValue;
                double zStep = double.MaxValue;

                var tasks = toolDataHandler.FindTasks(tool_class);
                if (tasks != null)
                {
                    foreach (var task in tasks)
                    {
                        if (task.Material.Equals(theMaterial) && task.MaxPenetrationDepth > penetrationDepth)
                        {
                            penetrationDepth = task.MaxPenetrationDepth;
                        }
                        if (task.Material.Equals(theMaterial) && task.ZPenetrationOffset < zStep)
                        {
                            zStep = task.ZPenetrationOffset;
                        }

                        // A spindle match overrides the running extremes and stops the scan, so
                        // later tasks cannot change the values. With an UNKNOWN spindle this
                        // branch never fires.
                        if (spindleType != SpindleType.UNKNOWN && task.Material.Equals(theMaterial) && task.SpindleType == spindleType)
                        {
                            zStep = task.ZPenetrationOffset;
                            penetrationDepth = task.MaxPenetrationDepth;
                            break;
                        }
                    }
                }
                
                // The tool ID comes from ToolModel.UpdateTool, so every converted tool is also
                // registered there, whether or not a matching task was found.
                tool.ID = ToolModel.UpdateTool(tool_class, true);
                tool.ZStep = zStep;
                tool.DepthPenetration = penetrationDepth;
                resultTools.Add(tool);
            }
            return resultTools;
        }

        private SpindleType getCurrentSpindleType()
        {
            return GALDELIOToolLibrary.PritalioSpindleType;
        }

        /// <summary>
        /// Pocketing wrapper
        /// </summary>
        /// <returns>Result</returns>
        protected int performPocketing(Milling25DToolpathParameter theParameters)
        {
            AlgoResult lRes = AlgoResult.OK;
            int lAlgoId = 0;
            int lObjID = -1;
            try
            {
                lRes = millingAlgo().PerformComputation(ref lObjID, theParameters);
                myErrorMessage = millingAlgo().ErrorMessage;
                if (lRes == AlgoResult.OK)
                {
                    PlacementModel lModel = UILogicController.InstanceRP.ProcessDatas.PlacementConverter;
                    double dBorderZ = 0;
                    // The configured Z thickness counts only when both X and Y material sizes are
                    // positive; otherwise dBorderZ stays 0 and the fallback below applies.
                    if (theParameters.MaterialSizeX > 0 && theParameters.MaterialSizeY > 0)
                    {
                        dBorderZ = theParameters.MaterialSizeZ;
                    }

                    double dMatSizeZ = dBorderZ;
                    //if no material size is defined then take the size of the processed area
                    if (dMatSizeZ <= 0)
                    {
                        double xmin, ymin, xmax, ymax, zmin, zmax;
                        myMeasureModel.GetBox(theParameters.SourceObjectIDs, out xmin, out ymin, out zmin, out xmax, out ymax, out zmax);
                        dMatSizeZ = zmax - zmin;
                    }
                    // A height of zero or less leaves the toolpaths without a top level, so the
                    // computation is turned into an error with a message.
                    if (dMatSizeZ > 0)
                    {
                        // Every toolpath produced for this object gets the same top Z level.
                        foreach (var lAlgo in millingAlgo().GetToolpaths(lObjID))
                        {
                            lAlgoId = lAlgo;
                            lModel.SetTop25DToolpathZLevel(lAlgoId, dMatSizeZ);
                        }
                    }
                    else
                    {
                        lRes = AlgoResult.AlgorithmFailure;
                        myErrorMessage = TranslationController.format("PCBOpErrorNoZValues", getOperationName(), this);
                    }
                }
            }
            catch (Exception _sys_err)
            {
                lRes = AlgoResult.InternalError;
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, TranslationController.format("PCBOpErrorAlgoFailed", getOperationName(), this), _sys_err);
            }
            // The progress display is reset on every path, including after an exception.
            UILogicController.Progressable.Reset();
            //if an operation fails - return no valid operation id
            if (lRes != AlgoResult.OK)
            {
                return -1;
            }
            return lObjID;
        }

        /// <summary>
        /// After an operation is done this method will get the name.
        /// </summary>
        /// <returns>A operation name</returns>
        protected string getOperationName()
        {
            return UILogicController.OperationStack.OperationName(UILogicController.OperationStack.CurrentOperation.ID);
        }

        /// <summary>
        /// Determines whether [is valid for pockets].
        /// </summary>
        /// <param name="theToolType">Type of the tool.</param>
        /// <returns>
        /// 	<c>true</c> if the specified tool type has valid data for pockets; otherwise, <c>false</c>.
        /// </returns>
        protected bool isValidForPockets(ToolType theToolType)
        {
            switch (theToolType)
            {
                case ToolType.CIRCLE_TOOL:
                case ToolType.SURFACE_TOOL:
                    return true;
            }

            // Pockets accept circle, surface and end mill tools; only the end mill is the default,
            // per isDefaultForPockets.
            return theToolType == ToolType.END_MILL;
        }

        /// <summary>
        /// Determines whether [is valid for fiducials] [the specified tool type].
        /// </summary>
        /// <param name="theType">Type of the tool.</param>
        /// <returns>
        /// 	<c>true</c> if [is valid for fiducials] [the specified tool type]; otherwise, <c>false</c>.
        /// </returns>
        protected bool isValidForFiducials(ToolType theType)
        {
            if (theType == ToolType.CIRCLE_TOOL ||
                theType == ToolType.SURFACE_TOOL ||
                theType == ToolType.REC_CUTTER ||
                theType == ToolType.END_MILL ||
                theType == ToolType.MILL_AND_DRILL ||
                theType == ToolType.BALL_CUTTER)
            {
                return true;
            }
            return theType == ToolType.WEDGE_TOOL;
        }

        /// <summary>
        /// Determines whether [is default for pockets] [the specified tool type].
        /// </summary>
        /// <param name="theToolType">Type of the tool.</param>
        /// <returns>
        /// 	<c>true</c> if [is default for pockets] [the specified tool type]; otherwise, <c>false</c>.
        /// </returns>
        protected bool isDefaultForPockets(ToolType theToolType)
        {
            return theToolType == ToolType.END_MILL;
        }

        /// <summary>
        /// Gets the technology layer.
        /// </summary>
        /// <param name="thePhaseTechnology">The phase technology.</param>
        /// <returns>The phase for the given technology</returns>
        protected int getPhase(PhaseID thePhaseTechnology)
        {
            // Returns the ID of the first phase whose technology matches, in the order GetPhases
            // yields them; -1 when none match.
            foreach (PhaseDescriptorObject lPhase in myPhaseModel.GetPhases(true))
            {
                var id = lPhase.ID;
                if (lPhase.Technology != (int)thePhaseTechnology)
                {
                    //skip all Phases with another technology
                    continue;
                }
                return id;
            }
            return -1;
        }

        /// <summary>
        /// Determines whether [is objects on layer] [the specified technology IDs].
        /// </summary>
        /// <param name="theTechnologies">The technology IDs.</param>
        /// <returns>true if a Gerber object is on a layer of the given technologies</returns>
        protected bool isObjectsOnLayer(int[] theTechnologies)
        {
            foreach (var lTechId in theTechnologies)
            {
                foreach (var lLayerID in LayerModel.GetLayersByTech(lTechId))
                {
                    foreach (var lObjectId in LayerModel.GetReferencedObjects(lLayerID))
                    {
                        // Only Gerber objects count; layers that hold only other object types give
                        // false.
                        if (ObjectType.GeomObject != LayerModel.Document.GetObjectType(lObjectId))
                            continue;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Determnes whether [a machine is selected] for the operation enforcement.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is machine selected]; otherwise, <c>false</c>.
        /// </returns>
        protected bool checkMachine()
        {
            // The connected machine; without one, the machine chosen in the equipment
            // configuration wizard (which itself takes the connected machine as its choice).
            PritalioMachines lMachine = UILogicController.InstanceRP.MachineControllerPritalio.ConnectedMachine;
            if (lMachine == PritalioMachines.UNDEFINED)
                lMachine = OperationECWizard.MachineSelected;

            // Both ERROR and CONFIG_ERROR mean no usable machine; the message is set only on
            // failure and left untouched on success.
            if ((lMachine == PritalioMachines.UNDEFINED) ||
                (lMachine == PritalioMachines.UNDEFINED))
            {
                myErrorMessage = TranslationController.tr("OpErrorMachineNotSelected", this);
                return false;
            }
            return true;
        }

        #endregion
    }
}
