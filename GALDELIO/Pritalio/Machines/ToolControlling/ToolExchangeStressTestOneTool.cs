/*
 * Describes one tool's part in the stress test: whether it takes part, its id, name, type and
 * dummy pattern, how often it is moved in and out, whether it mills or drills after pick-up, an
 * optional milling width adjustment and a pick-up height offset. Lists of these instances make up
 * the configuration's StressTestToolInstructions. The constructor calls the initializeFields hook
 * and then sets placeholder defaults, so a fresh instance is left out of the run and has no id,
 * type or width until a caller fills them in.
 */
using static GALDELIO.Pritalio.Machines.Common.DummyTools;
using System.ComponentModel;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    public partial class ToolExchangeStressTestOneTool
    {
        /// <summary>
        /// False by default, so a tool is left out of the run until a caller opts it in.
        /// </summary>
        bool m_UseThisToolForTestRun;
        /// <summary>
        /// Starts at -1 until a caller assigns an id.
        /// </summary>
        int m_ToolId;
        string m_NameOfTool;
        PritalioToolType m_ToolType;
        /// <summary>
        /// These two flags are not set in the constructor and so start at false, meaning no width
        /// adjustment and no milling or drilling after pick-up.
        /// </summary>
        bool m_MakeMillingWidthAdjustment;
        bool m_MillOrDrillAfterPickingUp;
        /// <summary>
        /// Zero by default, so no in-and-out cycles unless a caller sets a count.
        /// </summary>
        int m_NumberOfMovingInAndOut;
        /// <summary>
        /// Measured in micrometres, unlike the millimetre fields; the default of -1 means no width
        /// has been chosen.
        /// </summary>
        double m_WantedMillingWidth_um;
        DummyToolTypes m_ToolTypePattern;
        /// <summary>
        /// Measured in millimetres. The default of 0 picks up at the same height the tool was laid
        /// down at.
        /// </summary>
        double m_PickUpHeightOffset_mm;

        // The fields have no initializers, so this hook has no body.
        static partial void initializeFields(ToolExchangeStressTestOneTool theInstance);

        #region Construction and Destruction

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ToolExchangeStressTestOneTool()
        {
            // The hook runs first, so each assignment below overrides whatever it might set.
            initializeFields(this);
            m_ToolType = PritalioToolType.UNKNOWN;
            m_NumberOfMovingInAndOut = 0;
            m_UseThisToolForTestRun = false;
            m_ToolId = -1;
            m_NameOfTool = string.Empty;
            m_ToolTypePattern = DummyToolTypes.Unknown;
            m_WantedMillingWidth_um = -1;
            m_PickUpHeightOffset_mm = 0;
        }
        #endregion
        public bool UseThisToolForTestRun { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_UseThisToolForTestRun; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_UseThisToolForTestRun = value; }

        public int ToolId { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_ToolId; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_ToolId = value; }

        public string NameOfTool { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_NameOfTool; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_NameOfTool = value; }

        public PritalioToolType ToolType { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_ToolType; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_ToolType = value; }

        public bool MakeMillingWidthAdjustment { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_MakeMillingWidthAdjustment; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_MakeMillingWidthAdjustment = value; }

        public bool MillOrDrillAfterPickingUp { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_MillOrDrillAfterPickingUp; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_MillOrDrillAfterPickingUp = value; }

        public int NumberOfMovingInAndOut { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_NumberOfMovingInAndOut; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_NumberOfMovingInAndOut = value; }

        /// <summary>
        /// The display name carries the micrometre unit for property views, since the value itself
        /// has no unit attached.
        /// </summary>
        [DisplayName("Wanted Milling Width in µm")]
        public double WantedMillingWidth_um { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_WantedMillingWidth_um; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_WantedMillingWidth_um = value; }

        public DummyToolTypes ToolTypePattern { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_ToolTypePattern; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_ToolTypePattern = value; }

        /// <summary>
        /// The label tells users the value is relative to the lay-down height, not an absolute
        /// height.
        /// </summary>
        [DisplayName("Change of pick up height compared to lay down height (mm)")]
        public double PickUpHeightOffset_mm { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get => m_PickUpHeightOffset_mm; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set => m_PickUpHeightOffset_mm = value; }
    }
}
