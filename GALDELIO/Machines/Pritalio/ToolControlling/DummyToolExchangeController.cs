/*
 * Connects a service dialog for dummy tools to a ToolController. The dialog raises OperationCalled
 * with an Operations value, and the handler turns it into controller calls, motion helpers or a
 * write-back of edited values. Every handled operation ends with updateView, which copies the
 * controller's current state into one shared CurrentToolInformation snapshot that the dialog
 * displays. The exchange operations build a DummyTools from the selected type, exchange it into
 * the selected holder and can then adjust width or depth. ShowDialog rebuilds the form after it
 * has been disposed and sets the mode before refreshing.
 */
using System;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Windows.Forms;


namespace GALDELIO.Machines.Pritalio.ToolControlling
{
    public class DummyToolExchangeController
    {
        /// <summary>
        /// Created in the constructor and replaced in ShowDialog once disposed; updateView does
        /// nothing while it is disposed.
        /// </summary>
        private DummyToolExchangeForm m_Dialog;
        private ToolController m_Controller;
        /// <summary>
        /// Created lazily by updateView and then reused, so the dialog always holds this same
        /// instance, and copyValuesFromToolInfo writes its current values back to the controller.
        /// </summary>
        private CurrentToolInformation m_Information;

        /// <summary>
        /// Pushed to the dialog through SetMode on every updateView; ShowDialog overwrites it
        /// before showing.
        /// </summary>
        private SetUpControllerMode m_Mode;

        public SetUpControllerMode Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        /// <summary>
        /// Requests the dialog can raise; Refresh does no work of its own but still leads to
        /// updateView in the handler.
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

        /// <summary>
        /// Carries the single Operations value that m_Dialog_OperationCalled switches on.
        /// </summary>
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




        /// <summary>
        /// Snapshot of the controller's tool state, filled by updateView; the Category attributes
        /// group its properties when shown in a property grid, and ToolPattern is marked read-only,
        /// matching that copyValuesFromToolInfo never writes it back.
        /// </summary>
        public class CurrentToolInformation
        {
            private int m_CurrentToolId;
            private PritalioToolType m_CurrentToolType;
            private DummyTools.DummyToolTypes m_ToolPattern;
            private double m_LastUsedDistanceForMillingWidthAdjustment_mm;
            private double m_CurrentAdjustedWidth_mm;
            private double m_AdjustedHeight_mm;
            private bool m_AdjustedHeightSpecified;
            private double m_LastUsedOffsetOnRamp_mm;
            private double m_OffsetOnRamp_mm;
            private double m_CurrentAdjustedDepth_mm;

            [System.ComponentModel.Category("(01) Main Info")]
            public int CurrentToolId
            {
                get { return m_CurrentToolId; }
                set { m_CurrentToolId = value; }
            }
            [System.ComponentModel.Category("(01) Main Info")]
            public PritalioToolType CurrentToolType
            {
                get { return m_CurrentToolType; }
                set { m_CurrentToolType = value; }
            }
            [System.ComponentModel.ReadOnly(true)]
            [System.ComponentModel.Category("(02) Dummy Tool Pattern")]
            public DummyTools.DummyToolTypes ToolPattern
            {
                get { return m_ToolPattern; }
                set { m_ToolPattern = value; }
            }

            [System.ComponentModel.Category("(03) Adjust Information")]
            public double LastUsedDistanceForMillingWidthAdjustment_mm
            {
                get { return m_LastUsedDistanceForMillingWidthAdjustment_mm; }
                set { m_LastUsedDistanceForMillingWidthAdjustment_mm = value; }
            }
            [System.ComponentModel.Category("(03) Adjust Information")]
            public double CurrentAdjustedWidth_mm
            {
                get { return m_CurrentAdjustedWidth_mm; }
                set { m_CurrentAdjustedWidth_mm = value; }
            }
            [System.ComponentModel.Category("(03) Adjust Information")]
            public double AdjustedHeight_mm
            {
                get { return m_AdjustedHeight_mm; }
                set { m_AdjustedHeight_mm = value; }
            }
            [System.ComponentModel.Category("(03) Adjust Information")]
            public bool AdjustedHeightSpecified
            {
                get { return m_AdjustedHeightSpecified; }
                set { m_AdjustedHeightSpecified = value; }
            }
            [System.ComponentModel.Category("(03) Adjust Information")]
            public double LastUsedOffsetOnRamp_mm
            {
                get { return m_LastUsedOffsetOnRamp_mm; }
                set { m_LastUsedOffsetOnRamp_mm = value; }
            }
            [System.ComponentModel.Category("(04) Adjust Configuration")]
            public double OffsetOnRamp_mm
            {
                get { return m_OffsetOnRamp_mm; }
                set { m_OffsetOnRamp_mm = value; }
            }
            [System.ComponentModel.Category("(03) Adjust Information")]
            public double CurrentAdjustedDepth_mm
            {
                get { return m_CurrentAdjustedDepth_mm; }
                set { m_CurrentAdjustedDepth_mm = value; }
            }

            /// <summary>
            /// A tool id of -1 matches the handler's rule that a negative ActiveToolId means no
            /// tool is loaded; -1.0 for width, depth and distance marks values not yet known.
            /// </summary>
            public CurrentToolInformation()
            {
                m_CurrentToolId = -1;
                m_CurrentToolType = PritalioToolType.NONE;
                m_ToolPattern = DummyTools.DummyToolTypes.Unknown;
                m_LastUsedDistanceForMillingWidthAdjustment_mm = -1.0;
                m_CurrentAdjustedWidth_mm = -1.0;
                m_CurrentAdjustedDepth_mm = -1.0;
                m_AdjustedHeight_mm = 0.0;
                m_AdjustedHeightSpecified = false;
                m_LastUsedOffsetOnRamp_mm = 0.0;
                m_OffsetOnRamp_mm = 0.0;
            }
        }

        /// <summary>
        /// The handler is wired before the first updateView, so the snapshot is ready before the
        /// dialog is ever shown; showing waits for ShowDialog.
        /// </summary>
        public DummyToolExchangeController(ToolController theController)
        {
            m_Controller = theController;
            m_Dialog = new DummyToolExchangeForm();
            m_Dialog.OperationCalled += new EventHandler<OperationEventArgs>(m_Dialog_OperationCalled);
            updateView();
        }

        /// <summary>
        /// Each case either calls the controller directly or delegates to a helper; failures are
        /// reported to the user through service info boxes and never thrown.
        /// </summary>
        private void m_Dialog_OperationCalled(object sender, OperationEventArgs e)
        {
            switch (e.Operation)
            {
                case Operations.Exchange:
                    executeExchangeTool(false, -1.0);
                    break;
                case Operations.AdjustWidthToValue:
                    // Uses the dialog's value together with the controller's current tool angle,
                    // unlike executeAdjust, which takes the angle from the tool class.
                    m_Controller.MillingDepthAdjuster.AdjustWidth(m_Dialog.AdjustValue, m_Controller.CurrentToolAngle);
                    break;
                case Operations.ExchangeAndAdjustToDefault:
                    executeExchangeTool(true, -1.0);
                    break;
                case Operations.ExchangeAndAdjustToSpecificValue:
                    executeExchangeTool(true, m_Dialog.AdjustValue);
                    break;
                case Operations.RemoveTool:
                    // A failed removal is only reported; the view is still refreshed below.
                    Result r = m_Controller.RemoveTool();
                    if (r != Result.NoError)
                        UIHelper.ShowServiceInfo(m_Dialog, "Lay Down failed. Code: " + r.ToString());
                    break;
                case Operations.SetCurrentLoadedTooltype:
                    // A negative ActiveToolId means nothing is loaded, so there is nothing to
                    // retype; the break still reaches updateView.
                    if (m_Controller.ActiveToolId < 0)
                    {
                        UIHelper.ShowServiceInfo(m_Dialog, "No tool loaded!");
                        break;
                    }
                    DummyTools.DummyToolTypes selectedDummyType = m_Dialog.SelectedTypeForSetTool;
                    // An Unknown selection is ignored without a message.
                    if (selectedDummyType == DummyTools.DummyToolTypes.Unknown)
                        break;
                    DummyTools dummyTool = new DummyTools(selectedDummyType, m_Controller.Pritalio);
                    // Keeps the active holder id and replaces only the tool description with a
                    // dummy of the chosen type.
                    var rs = m_Controller.SetCurrentlyLoadedTool(m_Controller.ActiveToolId, dummyTool);
                    if (rs != Result.NoError)
                        UIHelper.ShowServiceInfo(m_Dialog, "Setting parameters failed. Code: " + rs.ToString());
                    break;
                case Operations.SetCurrentTool:
                    // Sets the loaded tool from the holder selected in the dialog, as opposed to
                    // the type-based case above.
                    var result = m_Controller.SetCurrentlyLoadedTool(m_Dialog.SelectedHolderForSetTool);
                    if (result != Result.NoError)
                        UIHelper.ShowServiceInfo(m_Dialog, "Setting holder failed. Code: " + result.ToString());
                    break;
                case Operations.MoveToLayDownPos:
                    moveToLayDownPos();
                    break;
                case Operations.MoveToDropPos:
                    moveToDropPos();
                    break;
                case Operations.MoveFromMagazine:
                    moveMagazine(false);
                    break;
                case Operations.MoveTowardsMagazine:
                    moveMagazine(true);
                    break;
                case Operations.UseChangedValues:
                    copyValuesFromToolInfo();
                    break;
                case Operations.ChangeOffset:
                    changeOffset();
                    break;
                case Operations.AbortExecution:
                    // Aborts whatever the machine is executing, attributing the abort to the user.
                    m_Controller.Pritalio.AbortExecution(AbortReason.AbortByUser);
                   break;
                case Operations.Refresh:
                    break;
                // Reached only if Operations gains a value that this switch does not handle.
                default:
                    UIHelper.ShowServiceInfo(m_Dialog, "Unknown operation " + e.Operation.ToString());
                    break;
            }
            // Runs after every case, including the early breaks, so the dialog always shows the
            // state left by the operation.
            updateView();
        }


        private void changeOffset()
        {
            // Only the S63 adjuster can compute the compensation; with any other adjuster the
            // request is dropped silently.
            MillingDepthAdjusterS63 milli = m_Controller.MillingDepthAdjuster as MillingDepthAdjusterS63;
            if (milli == null)
                return;
            DummyTools curr = m_Controller.CurrentlyLoadedTool as DummyTools;
            if (curr == null)
            {
                UIHelper.ShowServiceInfo(m_Dialog, "Please select dummy tool type first");
                return;
            }
            double r;
            // The target diameter is the current diameter minus the selected value times 1e-3, so
            // the value is in thousandths of the diameter's unit; for a diameter of 2.0 and a
            // selected 50 the target is 1.95. On success the computed compensation becomes the
            // ramp offset and is saved at once.
            if (milli.CalculateToolCompensation(curr.ToolClass.ShapeAngle, curr.CurrentToolTask.CurrentParameterSet.Diameter, curr.CurrentToolTask.CurrentParameterSet.Diameter - 1e-3 * m_Dialog.SelectedValueForChangeOffset, out r) == Result.NoError)
            {
                m_Controller.ActiveToolOffsetOnRamp_mm = r;
                m_Controller.SaveToolHolderMagazineSettings();
            }
            else
            {
                UIHelper.ShowServiceInfo(m_Dialog, "Something went wrong.");
            }
        }

        private void moveMagazine(bool isTowardsMagazine)
        {
            // Manual magazine steps exist only for side exchange; for other exchange types nothing
            // moves.
            if (m_Controller.ToolExchange is ToolExchangeFromSide)
            {
                ToolExchangeFromSide exch = (ToolExchangeFromSide)m_Controller.ToolExchange;
                // Each step is 20% of the exchange's relative move-down vector, negated when
                // moving towards the magazine; for a vector of (10, 0) that is (-2, 0) towards and
                // (2, 0) away.
                Point2D steps = new Point2D(exch.RelativeStepMoveDownX_mm, exch.RelativeStepMoveDownY_mm);
                if (isTowardsMagazine)
                    steps = -0.2 * steps;
                else
                    steps = .2 * steps;
                // The check uses 1.05 times the step as a margin, so for a step of (2, 0) the
                // position expected + (2.1, 0) must still be behind the magazine; otherwise the
                // move is skipped without a message.
                if (exch.isHeadBehindMagazine(m_Controller.Pritalio.Movement.GetExpectedPosition() + 1.05 * steps))
                {
                    m_Controller.Pritalio.Movement.MoveRel(steps, false);
                }
            }
        }

        private void moveToDropPos()
        {
            // Only the S63 adjuster offers a drop position; it is asked for position 0 and its
            // result code and the first output value, labeled BaseHeight_mm, are shown to the
            // user.
            if (m_Controller.MillingDepthAdjuster != null && m_Controller.MillingDepthAdjuster is MillingDepthAdjusterS63)
            {
                MillingDepthAdjusterS63 mill = m_Controller.MillingDepthAdjuster as MillingDepthAdjusterS63;
                double down;
                double up;
                Result rc = mill.MoveToDropPosition(0, out down, out up);
                UIHelper.ShowServiceInfo(m_Dialog, string.Format("MoveToDropPosition returned {0}, BaseHeight_mm: {1}", rc, down));
            }
        }

        private void moveToLayDownPos()
        {
            // Moves behind the magazine only for side exchange; other exchange types do nothing
            // here.
            if (m_Controller.ToolExchange is ToolExchangeFromSide)
            {
                ToolExchangeFromSide exch = (ToolExchangeFromSide)m_Controller.ToolExchange;
                exch.MoveBehindMagazine();
            }
        }




        private void updateView()
        {
            // Skips the refresh once the user has closed the form; ShowDialog then recreates it
            // and refreshes again.
            if (m_Dialog != null && !m_Dialog.IsDisposed)
            {
                if (m_Information == null)
                    m_Information = new CurrentToolInformation();
                m_Information.CurrentToolId = m_Controller.ActiveToolId;
                m_Information.CurrentToolType = m_Controller.Pritalio.Pen.CurrentToolType;
                // ToolPattern is Unknown whenever the loaded tool is absent or is not a
                // DummyTools.
                if (m_Controller.CurrentlyLoadedTool != null && m_Controller.CurrentlyLoadedTool is DummyTools)
                {
                    m_Information.ToolPattern = (m_Controller.CurrentlyLoadedTool as DummyTools).DummyType;
                }
                else
                {
                    m_Information.ToolPattern = DummyTools.DummyToolTypes.Unknown;
                }
                m_Information.LastUsedDistanceForMillingWidthAdjustment_mm = m_Controller.LastUsedDistanceForMillingDepthAdjustment_mm;
                m_Information.CurrentAdjustedWidth_mm = m_Controller.CurrentAdjustedWidthValue_mm;
                m_Information.CurrentAdjustedDepth_mm = m_Controller.CurrentAdjustedDepthValue_mm;
                m_Information.AdjustedHeight_mm = m_Controller.ActiveToolAdjustedHeight;
                m_Information.AdjustedHeightSpecified = m_Controller.ActiveToolAdjustedHeightSpecified;

                m_Information.LastUsedOffsetOnRamp_mm = m_Controller.LastUsedToolOffsetOnRamp_mm;
                m_Information.OffsetOnRamp_mm = m_Controller.ActiveToolOffsetOnRamp_mm;

                // Assigns the same reused instance each time, handing the dialog the freshly
                // copied values.
                m_Dialog.CurrentToolInformation = m_Information;

                m_Dialog.SetMode(m_Mode);

            }
        }

        private void copyValuesFromToolInfo()
        {
            if (m_Information != null)
            {
                // Writes every edited snapshot value except ToolPattern back to the controller,
                // then saves the magazine settings.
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
            // Runs even when no snapshot exists, re-reading the controller so the view shows the
            // values as the controller now holds them, and then saves the exchange's restore
            // configuration.
            updateView();
            m_Controller.ToolExchange.SaveRestoreConfig();
        }

        private void executeExchangeTool(bool doAdjust, double theAdjustWidth_mm)
        {
            // Holder and type are read from the dialog's exchange selections, separate from the
            // selections used by the set-tool operations.
            int newHolder = m_Dialog.SelectedHolderForExchangeTool;
            DummyTools.DummyToolTypes dummyType = m_Dialog.SelectedTypeForExchangeTool;

            // A dummy tool of Unknown type cannot supply a PritalioToolType, so the exchange is
            // refused before any machine motion.
            if (dummyType == DummyTools.DummyToolTypes.Unknown)
            {
                UIHelper.ShowServiceInfo(m_Dialog, "Select a valid tool type first!");
                return;
            }
            DummyTools dummyTool = new DummyTools(dummyType, m_Controller.Pritalio);
            // The exchange only needs the PritalioToolType derived from the dummy type; the
            // DummyTools object is kept for the adjustment afterwards.
            Result rs = m_Controller.ExchangeTool(newHolder, dummyTool.PritalioToolType);
            if (rs != Result.NoError)
            {
                string info = string.Format("Exchanging tool failed. Error: {0}", rs);
                // Adds magazine details to the error text when a magazine exists.
                if (m_Controller.ToolHolderMagazine != null)
                {
                    info += string.Format("{0}Number of valid defined positions: {1}", Environment.NewLine, m_Controller.ToolHolderMagazine.LastDefinedPos);
                    // The position is added only for a holder above zero and not above Count; with
                    // Count 8, holder 8 is included and holder 0 is not.
                    if (m_Controller.ToolHolderMagazine.Count >= newHolder && newHolder > 0)
                        info += string.Format("{0}Position at tool index {1}: {2}", Environment.NewLine, newHolder, m_Controller.ToolHolderMagazine[newHolder].Position);
                }
                UIHelper.ShowServiceMessageBox(m_Dialog, info, "Error Exchanging tool", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // On success the dummy becomes the loaded tool and its parameters are synced
                // before any adjustment runs.
                m_Controller.CurrentlyLoadedTool = dummyTool;
                m_Controller.SyncToolParameters();
                if (doAdjust)
                    executeAdjust(theAdjustWidth_mm, dummyTool);
            }
        }
        private void executeAdjust(double theAdjustWidth_mm, DummyTools aTool)
        {
            // Short milling tools get a width adjustment, long tools a depth adjustment, and every
            // other type only an error box. A negative width, such as the -1.0 passed by
            // ExchangeAndAdjustToDefault, means use the tool's diameter, which is then also
            // written to the dialog's AdjustValue; a width of 0 or above is used as given.
            if (aTool.PritalioToolType.IsMillingTool() && !aTool.PritalioToolType.IsLongTool())
            {
                if (theAdjustWidth_mm < 0)
                {
                    m_Controller.MillingDepthAdjuster.AdjustWidth(aTool.CurrentToolTask.CurrentParameterSet.Diameter, aTool.ToolClass.ShapeAngle);
                    m_Dialog.AdjustValue = aTool.CurrentToolTask.CurrentParameterSet.Diameter;
                }
                else
                {
                    m_Controller.MillingDepthAdjuster.AdjustWidth(theAdjustWidth_mm, aTool.ToolClass.ShapeAngle);
                }
            }
            else if (aTool.PritalioToolType.IsLongTool())
            {
                double m_expected;
                // The expected depth is the controller's default for this tool type and is passed
                // straight to AdjustDepth.
                m_Controller.GetDefaultAdjustingDepth(aTool.PritalioToolType, out m_expected);

                m_Controller.MillingDepthAdjuster.AdjustDepth(m_expected);
            }
            else
            {
                UIHelper.ShowServiceMessageBox(m_Dialog, "Tool type can not be adjusted", "Adjusting not possible", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A form disposed by closing is rebuilt and its handler rewired; the mode is stored before
        /// updateView so SetMode receives the new mode, and the owner is set after SafeShow.
        /// </summary>
        internal void ShowDialog(Form theOwner, SetUpControllerMode theMode)
        {
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                m_Dialog = new DummyToolExchangeForm();
                m_Dialog.OperationCalled += new EventHandler<OperationEventArgs>(m_Dialog_OperationCalled);
            }
            m_Mode = theMode;
            updateView();
            m_Dialog.SafeShow(theOwner);
            m_Dialog.Owner = theOwner;
        }
        
    }
}
