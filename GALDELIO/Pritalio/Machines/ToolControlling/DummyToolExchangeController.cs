/*
 * Drives a service dialog for dummy tools: it fills a DummyToolExchangeForm from a ToolController,
 * then carries out whatever operation the form raises against that controller, its
 * MillingDepthAdjuster or its ToolExchange. Every OperationCalled event goes through
 * m_Dialog_OperationCalled, which dispatches on the operation and then calls updateView.
 * updateView copies the controller state into one shared CurrentToolInformation object that the
 * form shows and edits. UseChangedValues writes that object back to the controller and saves it.
 * ShowDialog rebuilds the form if it was disposed, sets the mode, refreshes and shows it.
 */
using System;
using System.ComponentModel;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;
using DummyToolTypes = GALDELIO.Pritalio.Machines.Common.DummyTools.DummyToolTypes;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    public class DummyToolExchangeController
    {
        #region Constructors
        
        /// <summary>
        /// m_Dialog and m_Controller must both be set before updateView runs, because updateView
        /// returns early without a form and otherwise reads the controller; the first SetMode call
        /// gets m_Mode's default value.
        /// </summary>
        public DummyToolExchangeController(ToolController theController)
        {
            m_Dialog = new DummyToolExchangeForm();
            m_Controller = theController;
            this.updateView();
            m_Dialog.OperationCalled += new EventHandler<OperationEventArgs>(m_Dialog_OperationCalled);
        }
        
        #endregion Constructors

        #region Properties

        /// <summary>
        /// ShowDialog replaces this form when it is null or disposed, and hooks the handler again
        /// on the new instance.
        /// </summary>
        private DummyToolExchangeForm m_Dialog;
        
        private ToolController m_Controller;

        /// <summary>
        /// Created lazily by updateView and then reused, so the form always holds this same
        /// instance; copyValuesFromToolInfo reads the user's edits back from it.
        /// </summary>
        private CurrentToolInformation m_Information;

        /// <summary>
        /// Passed to the form's SetMode on every updateView; set through Mode or by ShowDialog.
        /// </summary>
        private SetUpControllerMode m_Mode;
        
        public SetUpControllerMode Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }
        
        #endregion Properties

        #region Enumerations

        /// <summary>
        /// Raised by the form inside OperationEventArgs; each value has its own case in
        /// m_Dialog_OperationCalled.
        /// </summary>
        public enum Operations
        {
            Refresh,
            SetCurrentTool,
            SetCurrentLoadedTooltype,
            RemoveTool,
            Exchange,
            ExchangeAndAdjustToDefault,
            ExchangeAndAdjustToSpecificValue,
            AdjustWidthToValue,
            MoveToLayDownPos,
            MoveToDropPos,
            MoveTowardsMagazine,
            MoveFromMagazine,
            UseChangedValues,
            ChangeOffset,
            AbortExecution
        }

        #endregion Enumerations

        #region Nested Types

        /// <summary>
        /// A property bag whose Category and ReadOnly attributes group and lock entries in a
        /// property grid; updateView overwrites these defaults before the form sees them.
        /// </summary>
        public class CurrentToolInformation
        {
            private int m_CurrentToolId = -1;
            private PritalioToolType m_CurrentToolType = PritalioToolType.NONE;
            private DummyToolTypes m_ToolPattern = DummyToolTypes.Unknown;
            private double m_LastUsedDistanceForMillingWidthAdjustment_mm = -1;
            private double m_CurrentAdjustedWidth_mm = -1;
            private double m_AdjustedHeight_mm = 0;
            private bool m_AdjustedHeightSpecified = false;
            private double m_LastUsedOffsetOnRamp_mm = 0;
            private double m_OffsetOnRamp_mm = 0;
            private double m_CurrentAdjustedDepth_mm = -1;

            [Category("(01) Main Info")]
            public int CurrentToolId
            {
                get { return m_CurrentToolId; }
                set { m_CurrentToolId = value; }
            }

            [Category("(01) Main Info")]
            public PritalioToolType CurrentToolType
            {
                get { return m_CurrentToolType; }
                set { m_CurrentToolType = value; }
            }

            [ReadOnly(true)]
            [Category("(02) Dummy Tool Pattern")]
            public DummyToolTypes ToolPattern
            {
                get { return m_ToolPattern; }
                set { m_ToolPattern = value; }
            }

            /// <summary>
            /// Mirrors the controller's LastUsedDistanceForMillingDepthAdjustment_mm in both
            /// directions, despite the different name.
            /// </summary>
            [Category("(03) Adjust Information")]
            public double LastUsedDistanceForMillingWidthAdjustment_mm
            {
                get { return m_LastUsedDistanceForMillingWidthAdjustment_mm; }
                set { m_LastUsedDistanceForMillingWidthAdjustment_mm = value; }
            }

            [Category("(03) Adjust Information")]
            public double CurrentAdjustedWidth_mm
            {
                get { return m_CurrentAdjustedWidth_mm; }
                set { m_CurrentAdjustedWidth_mm = value; }
            }

            [Category("(03) Adjust Information")]
            public double AdjustedHeight_mm
            {
                get { return m_AdjustedHeight_mm; }
                set { m_AdjustedHeight_mm = value; }
            }

            [Category("(03) Adjust Information")]
            public bool AdjustedHeightSpecified
            {
                get { return m_AdjustedHeightSpecified; }
                set { m_AdjustedHeightSpecified = value; }
            }

            [Category("(03) Adjust Information")]
            public double LastUsedOffsetOnRamp_mm
            {
                get { return m_LastUsedOffsetOnRamp_mm; }
                set { m_LastUsedOffsetOnRamp_mm = value; }
            }

            /// <summary>
            /// The only entry in the configuration category; copyValuesFromToolInfo writes it to
            /// ActiveToolOffsetOnRamp_mm, and changeOffset also sets that controller value.
            /// </summary>
            [Category("(04) Adjust Configuration")]
            public double OffsetOnRamp_mm
            {
                get { return m_OffsetOnRamp_mm; }
                set { m_OffsetOnRamp_mm = value; }
            }

            [Category("(03) Adjust Information")]
            public double CurrentAdjustedDepth_mm
            {
                get { return m_CurrentAdjustedDepth_mm; }
                set { m_CurrentAdjustedDepth_mm = value; }
            }
        }

        public class OperationEventArgs : EventArgs
        {
            private Operations m_Operation;

            public Operations Operation
            {
                get { return m_Operation; }
                set { m_Operation = value; }
            }

            public OperationEventArgs(Operations theOperation)
            {
                m_Operation = theOperation;
            }
        }

        #endregion Nested Types

        private void m_Dialog_OperationCalled(object sender, OperationEventArgs e)
        {
            Result aDefaultHolderResult;

            switch (e.Operation)
            {
                // Nothing to do here, because the updateView call after the switch re-reads the
                // controller.
                case Operations.Refresh:
                    break;

                case Operations.SetCurrentTool:
                    aDefaultHolderResult = m_Controller.SetCurrentlyLoadedTool(m_Dialog.SelectedHolderForSetTool);
                    if (aDefaultHolderResult != Result.Ok)
                        UIHelper.ShowServiceInfo(m_Dialog, "SetCurrentTool.Result = " + aDefaultHolderResult.ToString());
                    break;

                case Operations.SetCurrentLoadedTooltype:
                // The else belongs to this test: the message appears only when no holder is
                // active, and an Unknown type selection does nothing.
                if (m_Controller.ActiveToolId >= 0)
                {
                DummyToolTypes anType = m_Dialog.SelectedTypeForSetTool; 
                if (anType != DummyToolTypes.Unknown)
                {
                    // Loads a fresh dummy tool of the chosen type into the active holder without
                    // any machine movement.
                    DummyTools aTool = new DummyTools(anType, m_Controller.Pritalio);
                    Result aSetCurrentToolResult = m_Controller.SetCurrentlyLoadedTool(m_Controller.ActiveToolId, aTool);
                    if (aSetCurrentToolResult != Result.Ok)
                        UIHelper.ShowServiceInfo(m_Dialog, "SetCurrentLoadedTooltype.Result = " + aSetCurrentToolResult.ToString());
                }
                }
                else
                    UIHelper.ShowServiceInfo(m_Dialog, "Please Select a Dummy Type to Set Current Loaded Tool");
                    break;

                case Operations.RemoveTool:
                    Result aRemoveToolResult = m_Controller.RemoveTool();
                    if (aRemoveToolResult != Result.Ok)
                        UIHelper.ShowServiceInfo(m_Dialog, "Remove tool result: " + aRemoveToolResult.ToString());
                    break;

                case Operations.Exchange:
                    // The -1 width is never used because doAdjust is false.
                    this.executeExchangeTool(false, -1);
                    break;

                case Operations.ExchangeAndAdjustToDefault:
                    // A negative width makes executeAdjust adjust to the new tool's own diameter.
                    this.executeExchangeTool(true, -1);
                    break;

                case Operations.ExchangeAndAdjustToSpecificValue:
                    this.executeExchangeTool(true, m_Dialog.AdjustValue);
                    break;

                case Operations.AdjustWidthToValue:
                    // Uses the controller's CurrentToolAngle rather than the shape angle of a
                    // newly built tool, as executeAdjust does.
                    m_Controller.MillingDepthAdjuster.AdjustWidth(m_Dialog.AdjustValue, m_Controller.CurrentToolAngle);
                    break;

                case Operations.MoveToLayDownPos:
                    this.moveToLayDownPos();
                    break;

                case Operations.MoveToDropPos:
                    this.moveToDropPos();
                    break;

                case Operations.MoveTowardsMagazine:
                    this.moveMagazine(true);
                    break;

                case Operations.MoveFromMagazine:
                    this.moveMagazine(false);
                    break;

                case Operations.UseChangedValues:
                    copyValuesFromToolInfo();
                    break;

                case Operations.ChangeOffset:
                    this.changeOffset();
                    break;

                case Operations.AbortExecution:
                    m_Controller.Pritalio.AbortExecution(AbortReason.AbortByUser);
                    break;

                default:
                    UIHelper.ShowServiceInfo(m_Dialog, "Unexpected Operation: " + e.Operation.ToString());
                    break;
            }

            // Runs after every case, including failures, so the form always shows the controller's
            // current values.
            this.updateView();
        }

        /// <summary>
        /// Returns silently when there is no adjuster or it has no ramp. The target diameter is the
        /// tool diameter minus the dialog value. For example, a 2.0 mm diameter and a 0.3 mm offset
        /// ask the adjuster for 1.7 mm. The resulting depth becomes the active tool's ramp offset
        /// and is saved.
        /// </summary>
        private void changeOffset()
        {
            MillingDepthAdjuster anAdjuster = m_Controller.MillingDepthAdjuster;
            if ((anAdjuster == null) || (anAdjuster.HasAdjusterRamp == false))
                return;

            // Only a DummyTools instance provides the ToolClass and CurrentToolTask values used
            // for the compensation.
            DummyTools aTool = m_Controller.CurrentlyLoadedTool as DummyTools;
            if (aTool == null)
            {
                UIHelper.ShowServiceInfo(m_Dialog, "Current Tool is no Dummy Tool.");
                return;
            }

            double aDepth_mm;
            Result anAdjustResult = anAdjuster.CalculateToolCompensation(aTool.ToolClass.ShapeAngle, aTool.CurrentToolTask.CurrentParameterSet.Diameter, aTool.CurrentToolTask.CurrentParameterSet.Diameter - m_Dialog.SelectedValueForChangeOffset_mm, out aDepth_mm);
            if (anAdjustResult != Result.Ok)
            {
                UIHelper.ShowServiceInfo(m_Dialog, "Calculate Tool Compensation failed.");
                return;
            }

            m_Controller.ActiveToolOffsetOnRamp_mm = aDepth_mm;
            m_Controller.SaveToolHolderMagazineSettings();
        }

        /// <summary>
        /// Jogs the head one fifth of the exchange's step-down vector, with a negative sign towards
        /// the magazine. With a step of (10, 0) the move is (-2, 0). The move runs only if a point
        /// 5% further, (-2.1, 0), from the expected position is still behind the magazine. Any
        /// other exchange type does nothing.
        /// </summary>
        private void moveMagazine(bool isTowardsMagazine)
        {
            if (m_Controller.ToolExchange is ToolExchangeFromSide)
            {
                ToolExchangeFromSide aToolExchange = m_Controller.ToolExchange as ToolExchangeFromSide;
                Point2D aMagazineTravelDistance = new Point2D(aToolExchange.RelativeStepMoveDownX_mm, aToolExchange.RelativeStepMoveDownY_mm);

                if (isTowardsMagazine == true)
                    aMagazineTravelDistance = -0.2 * aMagazineTravelDistance;
                else
                    aMagazineTravelDistance = 0.2 * aMagazineTravelDistance;

                Movement2DMachines aMovement = ((Machine2D)m_Controller.Pritalio).Movement;
                if (aToolExchange.isHeadBehindMagazine(aMovement.GetExpectedPosition() + 1.05 * aMagazineTravelDistance) == true)
                {
                    aMovement.MoveRel(aMagazineTravelDistance.X, aMagazineTravelDistance.Y, false);
                }
            }
        }

        private void moveToDropPos()
        {
            // Only the S63 adjuster has a drop position; with any other adjuster this does
            // nothing.
            if (m_Controller.MillingDepthAdjuster is MillingDepthAdjusterS63)
            {
                MillingDepthAdjusterS63 aMillingAdjuster = m_Controller.MillingDepthAdjuster as MillingDepthAdjusterS63;
                double aDepth_mm;
                double aWidth_mm;
                Result aMoveDropResult = aMillingAdjuster.MoveToDropPosition(0, out aDepth_mm, out aWidth_mm);
                // The width output is ignored; only the result and the depth are reported.
                UIHelper.ShowServiceInfo(m_Dialog, string.Format("Move to Drop Pos: {0}\nDepth: {1} mm", aMoveDropResult, aDepth_mm));
            }
        }

        private void moveToLayDownPos()
        {
            // Only the side exchange has a lay-down position behind the magazine.
            if (m_Controller.ToolExchange is ToolExchangeFromSide)
            {
                ToolExchangeFromSide aToolExchange = m_Controller.ToolExchange as ToolExchangeFromSide;
                aToolExchange.MoveBehindMagazine();
            }
        }

        private void updateView()
        {
            // Returns without touching the controller when the form is missing or closed, so
            // callers can invoke it at any time.
            if ((m_Dialog == null) || (m_Dialog.IsDisposed == true))
                return;

            if (m_Information == null)
                m_Information = new CurrentToolInformation();

            m_Information.CurrentToolId = m_Controller.ActiveToolId;
            m_Information.CurrentToolType = m_Controller.Pritalio.Pen.CurrentToolType;
            // Any loaded tool that is not a DummyTools shows as Unknown.
            if (m_Controller.CurrentlyLoadedTool is DummyTools)
                m_Information.ToolPattern = ((DummyTools)m_Controller.CurrentlyLoadedTool).DummyType;
            else
                m_Information.ToolPattern = DummyToolTypes.Unknown;

            m_Information.LastUsedDistanceForMillingWidthAdjustment_mm = m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm;
            m_Information.CurrentAdjustedWidth_mm = m_Controller.CurrentAdjustedWidthValue_mm;
            m_Information.AdjustedHeight_mm= m_Controller.ActiveToolAdjustedHeight;
            m_Information.AdjustedHeightSpecified = m_Controller.ActiveToolAdjustedHeightSpecified;

            m_Information.LastUsedOffsetOnRamp_mm = m_Controller.LastUsedToolOffsetOnRamp_mm;
            m_Information.OffsetOnRamp_mm = m_Controller.ActiveToolOffsetOnRamp_mm;

            m_Information.CurrentAdjustedDepth_mm = m_Controller.CurrentAdjustedDepthValue_mm;
            
            // Assigns the same instance each time, so edits made in the form land in
            // m_Information.
            m_Dialog.CurrentToolInformation = m_Information;
            m_Dialog.SetMode(m_Mode);
        }

        /// <summary>
        /// Writes every edited value except ToolPattern back to the controller.
        /// SaveToolHolderMagazineSettings runs before LastUsedToolOffsetOnRamp_mm is assigned. The
        /// view refresh and the exchange's SaveRestoreConfig run even when no information object
        /// exists yet.
        /// </summary>
        private void copyValuesFromToolInfo()
        {
            if (m_Information != null)
            {
                m_Controller.ActiveToolAdjustedHeight = m_Information.AdjustedHeight_mm;
                m_Controller.ActiveToolAdjustedHeightSpecified = m_Information.AdjustedHeightSpecified;
                m_Controller.ActiveToolId = m_Information.CurrentToolId;
                m_Controller.Pritalio.Pen.CurrentToolType = m_Information.CurrentToolType;

                m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm = m_Information.LastUsedDistanceForMillingWidthAdjustment_mm;
                m_Controller.CurrentAdjustedWidthValue_mm = m_Information.CurrentAdjustedWidth_mm;
                m_Controller.CurrentAdjustedDepthValue_mm = m_Information.CurrentAdjustedDepth_mm;     
                m_Controller.ActiveToolOffsetOnRamp_mm = m_Information.OffsetOnRamp_mm;

                m_Controller.SaveToolHolderMagazineSettings();
                m_Controller.LastUsedToolOffsetOnRamp_mm = m_Information.LastUsedOffsetOnRamp_mm;
            }

            this.updateView();
            m_Controller.ToolExchange.SaveRestoreConfig();
        }

        /// <summary>
        /// Takes the holder number and the tool type from the form. An Unknown type only produces a
        /// prompt. On failure the error box reports the magazine's last defined position and, when
        /// the holder number is between 1 and Count, that holder's position. It then returns with
        /// CurrentlyLoadedTool unchanged.
        /// </summary>
        private void executeExchangeTool(bool doAdjust, double theAdjustWidth_mm)
        {
            int aTool;
            Result anExchangeToolResult;

            aTool = m_Dialog.SelectedHolderForExchangeTool;
            DummyToolTypes aType = m_Dialog.SelectedTypeForExchangeTool;
            if (aType != DummyToolTypes.Unknown)
            {
                // Built before the exchange only to supply its PritalioToolType; it becomes the
                // loaded tool only after the exchange succeeds.
                DummyTools aNewTool = new DummyTools(aType, m_Controller.Pritalio);

                // Calls the ExchangeTool
                anExchangeToolResult = m_Controller.ExchangeTool(aTool, aNewTool.PritalioToolType);
                if (anExchangeToolResult != Result.Ok)
                {
                    string aMessage = string.Format("Result of Exchange {0}", anExchangeToolResult);
                    ToolHolderMagazine aMagazine = m_Controller.ToolHolderMagazine;
                    if (aMagazine != null)
                    {
                        aMessage = aMessage + string.Format("{0}Last defined position: {1}", Environment.NewLine, aMagazine.LastDefinedPos);
                        // Guards the indexer, which is addressed by holder number, so 0, negative
                        // or too-large numbers skip this line.
                        if ((aMagazine.Count >= aTool) && (aTool > 0))
                            aMessage = aMessage + string.Format("{0}Position of tool holder {1}: {2}", Environment.NewLine, aTool, aMagazine[aTool].Position);
                    }

                    UIHelper.ShowServiceMessageBox(m_Dialog, aMessage, "Exchange Tool", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // The tool is set and synced before any adjustment, so the adjuster works with the
                // new tool in place.
                m_Controller.CurrentlyLoadedTool = aNewTool;
                m_Controller.SyncToolParameters();

                // Plain dummy tools and dispensers are never adjusted, even when an adjust
                // operation was chosen.
                if ((doAdjust == true) && (aType != DummyToolTypes.DummyTool) && (aType != DummyToolTypes.DummyDispenser))
                    this.executeAdjust(theAdjustWidth_mm, aNewTool);
            }
            else
                UIHelper.ShowServiceInfo(m_Dialog, "Please select a dummy tool type.");
        }

        /// <summary>
        /// Short milling tools get a width adjustment at their shape angle. A negative width means
        /// using the tool diameter, which is also written to the form's AdjustValue. Long tools get
        /// a depth adjustment instead, and any other type only shows an error box.
        /// </summary>
        private void executeAdjust(double theAdjustWidth_mm, DummyTools aTool)
        {
            if ((aTool.PritalioToolType.IsMillingTool() == true) && (aTool.PritalioToolType.IsLongTool() == false))
            {
                if (theAdjustWidth_mm < 0)
                {
                    m_Controller.MillingDepthAdjuster.AdjustWidth(aTool.CurrentToolTask.CurrentParameterSet.Diameter, aTool.ToolClass.ShapeAngle);
                    m_Dialog.AdjustValue = aTool.CurrentToolTask.CurrentParameterSet.Diameter;
                }
                else
                    m_Controller.MillingDepthAdjuster.AdjustWidth(theAdjustWidth_mm, aTool.ToolClass.ShapeAngle);
            }
            else if (aTool.PritalioToolType.IsLongTool() == true)
                m_Controller.MillingDepthAdjuster.AdjustDepth(-1);
            else
                UIHelper.ShowServiceMessageBox(m_Dialog, "Only Milling tool allows also Milling Adjust", "Milling Adjust", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// A closed form is disposed, so a new one is created and the handler hooked again. The
        /// mode is stored before updateView so that SetMode receives it, and the owner is set after
        /// the form is shown.
        /// </summary>
        internal void ShowDialog(Form theOwner, SetUpControllerMode theMode)
        {
            if ((m_Dialog == null) || (m_Dialog.IsDisposed == true))
            {
                m_Dialog = new DummyToolExchangeForm();
                m_Dialog.OperationCalled += new EventHandler<OperationEventArgs>(m_Dialog_OperationCalled);
            }

            m_Mode = theMode;
            this.updateView();

            GALDELIO.Core.Utility.UI.ThreadSafeAccess.SafeShow(m_Dialog, theOwner);
            m_Dialog.Owner = theOwner;
        }
    }
}
