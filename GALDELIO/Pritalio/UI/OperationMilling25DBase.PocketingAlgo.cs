using System;
using System.Collections.Generic;
using System.Linq;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.UI.Wizard;
using GALDELIO.Machines.Pritalio;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Base for operations, which use milling toolpaths for 2.5D operations.
    /// </summary>
    internal class OperationMilling25DBase : OperationMillingBase
    {
        #region -- attributes --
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
        #endregion

        #region -- properties --
        /// <summary>
        /// Get or set the model for phases.
        /// </summary>
        protected PhaseModel PhaseModel
        {
            get { return myPhaseModel; }
            set { myPhaseModel = value; }
        }
        #endregion


        #region -- methods --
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
        /// Retrieves the Milling25DToolpathAlgo.
        /// </summary>
        /// <returns>milling algo</returns>
        protected Milling25DToolpathAlgo millingAlgo()
        {
            // Yields null if AlgoModel is not a Milling25DToolpathAlgo. The calls in
            // performPocketing would then throw, and the catch block reports SystemError.
            return AlgoModel as GALDELIO.Pritalio.OCC.Algo.Milling25DToolpathAlgo;
        }

        /// <summary>
        /// Event handler after setting a new document.
        /// </summary>
        /// <param name="theSender">Sender of event.</param>
        /// <param name="theArgs">Arguments of event.</param>
        protected override void onDocumentSet(object theSender, DocumentEventArgs theArgs)
        {
            base.onDocumentSet(theSender, theArgs);

            OccDocument lDocument = null;

            // With null event args, all three models get a null document.
            if (theArgs != null)
            {
                lDocument = theArgs.Document as OccDocument;
            }

            // Change document of models.
            myPhaseModel.Document = lDocument;
            myBrepModel.Document = lDocument;
            myMeasureModel.Document = lDocument;
        }

        /// <summary>
        /// Set default 2.5D parameter.
        /// </summary>
        /// <param name="theParameter">Milling parameter</param>
        protected void setDefault25DParameters(ref Milling25DToolpathParameter theParameter)
        {
            // Because the parameter is passed by ref, a null argument is replaced and the caller
            // receives the new instance.
            if (theParameter == null)
                theParameter = new Milling25DToolpathParameter();
            PreferencesController lPreferences = GALDELIO.Core.UI.UILogicController.PreferencesController;

            theParameter.StartLevel = 9999d;
            theParameter.IsClimbDir = true;
            theParameter.IsAllDrill = false;

            // No stock material object is set by default. performPocketing then decides the stock
            // bottom from the source object's BRep type alone.
            theParameter.StockMaterialObjectID = BaseModel.InvalidID;

            theParameter.RampDistance = lPreferences.GetDoubleValue(null, 1097);
            theParameter.OverlapDistance = lPreferences.GetDoubleValue(null, 1098);
            theParameter.SafetyDistance = lPreferences.GetDoubleValue(null, 1099);

            GeomArcDirection lDirection = (GeomArcDirection)lPreferences.GetIntegerValue(null, 1100);
            // Only geom_cw from the stored arc direction yields clockwise. Any other value yields
            // counter-clockwise.
            theParameter.IsClockWise = lDirection == GeomArcDirection.geom_cw ? true : false;

            theParameter.Tolerance = lPreferences.GetDoubleValue(null, 1103);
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


        private SpindleType getCurrentSpindleType()
        {
            return GALDELIOToolLibrary.PritalioSpindleType;
        }

        /// <summary>
        ///  Do Pocket Computation, because most Milling25D Ops. are depending on it 
        /// </summary>
        /// <param name="theParameters"> Parameters to override </param>
        /// <returns> Returns the ID of the pocketmilling toolpathobjects </returns>
        protected int performPocketing(Milling25DToolpathParameter theParameters)
        {
            AlgoResult lResult = AlgoResult.Done;
            int lResultID = BaseModel.InvalidID;

            try
            {
                // lResultID is filled by the algorithm through ref. It is returned only when the
                // final result is still Done.
                lResult = millingAlgo().PerformComputation(ref lResultID, theParameters);
                myErrorMessage = millingAlgo().ErrorMessage;

                if (lResult == AlgoResult.Done)
                {
                    PlacementModel lPlacementModel = UILogicController.InstanceRP.ProcessDatas.PlacementConverter;
                    double lStockBottomZ = default(double);
                    double lXMin, lXMax, lYMin, lYMax, lZMin, lZMax;
                    // Every box value starts at 0. lZMin is still 0 when lStockHeight is first
                    // computed, so that height equals the stock bottom Z from preferences.
                    lStockBottomZ = lZMax = lZMin = lYMax = lYMin = lXMax = lXMin = 0;

                    // if chosen  object is type of BRep set the stock bottom to material bottom
                    if ((BRepType.MaterialStock == myBrepModel.GetType(theParameters.SourceObjectID) ||
                        (theParameters.StockMaterialObjectID != BaseModel.InvalidID)))
                    {
                        // it is a stock object -> get stock bottom which the user entered on preferences dialog
                        PreferencesController lPreferences = UILogicController.PreferencesController;
                        // The stock bottom is read only when a value is found. Otherwise it stays
                        // 0, and the bounding box below is used.
                        if (lPreferences.IsValueFound(null, 1122))
                            lStockBottomZ = lPreferences.GetDoubleValue(null, 1122);
                    }

                    // Continue with bounding box, because of HW ECs and/or if pocketbit is to small and all of the geometry needs Milling25D
                    double lStockHeight = lStockBottomZ - lZMin;
                    // A zero height means either that the source is not a stock object or that the
                    // preference is missing or 0. In that case the height comes from the box of
                    // the source object.
                    if (lStockHeight == 0)
                    {
                        // The box's maximum Z is written into lStockBottomZ. For example, zMin
                        // -0.2 and zMax 1.5 give a height of 1.7.
                        myMeasureModel.GetBox(new int[] { theParameters.SourceObjectID }, out lXMin, out lYMin, out lZMin, out lXMax, out lYMax, out lStockBottomZ);
                        lStockHeight = lStockBottomZ - lZMin;   // stock height as the difference of bottom Z and mininmum Z (e.g. outline can have Z less than 0)
                    }

                    // Only a positive height is applied to the toolpaths. Zero or negative height
                    // turns a successful computation into InternalError.
                    if (lStockHeight > 0)
                    {
                        // set 25D toolpath Z Level to 25D toolpaths
                        foreach (int lToolpathID in millingAlgo().GetToolpaths(lResultID))
                        {
                            // set the stock height to milling toolpath
                            lPlacementModel.SetTop25DToolpathZLevel(lToolpathID, lStockHeight);
                        }
                    }
                    else
                    {
                        // height 25D stock is wrong
                        lResult = AlgoResult.InternalError;
                        myErrorMessage = string.Format(TranslationController.tr("MSG_FAILED_COMPUTE_BND_BOX", getOperationName()), this);
                    }
                }
            }
            catch (Exception lException)
            {
                lResult = AlgoResult.SystemError;
                UILogicController.MessageController.AddMessage(MSG_TYPE.MTYPE_INFORMATION,
                    string.Format(TranslationController.tr("MSG_EXCEPTION_IN_THE_CONVERSION_ALGORITHM", getOperationName()), this), lException);
            }

            // The progress display is reset on every path, including failures and exceptions.
            UILogicController.Progressable.Reset();

            // Callers get BaseModel.InvalidID for any result other than Done, including a bad
            // stock height.
            if (lResult == AlgoResult.Done)
                return lResultID;

            return BaseModel.InvalidID;
        }

        /// <summary>
        /// Retrieve current operation name (customer title) from operation stack controller
        /// </summary>
        /// <returns> customer title of the operation </returns>
        protected string getOperationName()
        {
            return UILogicController.OperationStack.OperationName(UILogicController.OperationStack.CurrentOperation.ID);
        }

        /// <summary>
        /// Check whether to add Bit to the Pocket Tool List 
        /// </summary>
        /// <param name="theToolType"> Type of the tool we want to add to Pocket Tool List </param>
        /// <returns></returns>
        protected bool isValidForPockets(ToolType theToolType)
        {
            // Tools of these types may be added to the pocket tool list. All other types are
            // refused.
            switch (theToolType)
            {
                case ToolType.PocketMilling:
                case ToolType.Engraving:
                case ToolType.Mill:
                case ToolType.Drill:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Check whether the new bit added to the pocket tool list should be default 
        /// </summary>
        /// <param name="theToolType"></param>
        /// <returns></returns>
        protected bool isDefaultForPockets(ToolType theToolType)
        {
            switch (theToolType)
            {
                // Only PocketMilling tools become the default pocket tool.
                case ToolType.PocketMilling:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Get id of phase with a given phase technology.
        /// </summary>
        /// <param name="thePhaseTechnology">Phase technology</param>
        /// <returns>Phase id</returns>
        protected int getPhase(PhaseID thePhaseTechnology)
        {
            // The first phase whose technology matches is returned. If none matches, the result is
            // BaseModel.InvalidID.
            foreach (PhaseDescriptorObject lDescriptor in myPhaseModel.GetPhases(true))
            {
                if (lDescriptor.Technology == (int)thePhaseTechnology)
                {
                    return lDescriptor.ID;
                }
            }

            return BaseModel.InvalidID;
        }

        protected bool checkMachine()
        {
            PritalioTypes lMachineSelected = OperationECWizard.MachineSelected;
            
            // These two machine models are rejected. The error message is set so the caller can
            // report why the check returned false.
            if (lMachineSelected == PritalioTypes.PritaLio_E44 ||
                lMachineSelected == PritalioTypes.PritaLio_S63)
            {
                myErrorMessage = TranslationController.tr("MSG_MACHINE_TYPE_NOT_SUPPORTED", this);
                return false;
            }
            return true;
        }
        #endregion
    }
}
