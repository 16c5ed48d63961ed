/*
 * Builds a tool task whose machining parameters are fixed presets chosen by tool kind. The
 * constructor first sets shared defaults: the 60000 spindle, enabled, the near-surface working
 * mode, zero Z travel and position, and a feed speed of 1. A switch then overwrites feed,
 * head-down time, life cycle, rotation and Z speeds for each tool. The three Z values are plain
 * properties declared on this class.
 */
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;

namespace GALDELIO.Pritalio.Machines.Common
{
    public class DummyPritalioTask : ToolTask
    {
        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="DummyPritalioTask"/> class.
        /// </summary>
        public DummyPritalioTask(DummyTools.DummyToolTypes theTool)
        {
            base.SpindleType = SpindleType.Spindle60000;
            this.Enabled = (true);
            WorkingMode = WorkingMode.ProcessToolNearSurface;
            ZAutoTravel_mm = (0.0);
            ZPosition_mm = (0);
            ZTravel_mm = 0;
            // This feed speed of 1 stays in effect for tool kinds whose case never sets FeedSpeed:
            // both spiral drills, the reference-hole drill and the dummy tool.
            FeedSpeed = 1;

            // An enum value with no case here keeps the defaults above plus whatever the base
            // class gives head-down time, life cycle, rotation and Z speeds.
            switch (theTool)
            {
                case DummyTools.DummyToolTypes.MicroCutter:
                    {
                        FeedSpeed = 15;
                        HeadDownTime = 0;
                        MaxLifeCycle = 6000;
                        RotationSpeed = 60000;
                        RotationSpeedPrecise = 60000;
                        ZSpeed = 20;
                        ZSpeedPrecise = 20;
                        break;
                    }
                case DummyTools.DummyToolTypes.UniCutter0_2:
                    {
                        FeedSpeed = 21;
                        HeadDownTime = 0;
                        MaxLifeCycle = 30000;
                        RotationSpeed = 51000;
                        RotationSpeedPrecise = 51000;
                        ZSpeed = 20;
                        ZSpeedPrecise = 20;
                        break;
                    }
                // All four end mill sizes fall through to one preset, so size changes none of
                // these values.
                case DummyTools.DummyToolTypes.EndMill0_8:
                case DummyTools.DummyToolTypes.EndMill1_0:
                case DummyTools.DummyToolTypes.EndMill2_0:
                case DummyTools.DummyToolTypes.EndMill3_0:
                    {
                        HeadDownTime = 0;
                        MaxLifeCycle = 40000;
                        RotationSpeed = 54000;
                        RotationSpeedPrecise = 54000;
                        ZSpeed = 10;
                        ZSpeedPrecise = 10;
                        FeedSpeed = 10;
                        break;
                    }
                // The 1.0 and 1.5 spiral drills set identical values: 500 head-down time, 4000
                // life cycle, 46000 rotation and 7.5 Z speed, with feed left at 1.
                case DummyTools.DummyToolTypes.SpiralDrill1_0:
                    {
                        HeadDownTime = 500;
                        MaxLifeCycle = 4000;
                        RotationSpeed = 46000;
                        RotationSpeedPrecise = 46000;
                        ZSpeed = 7.5;
                        ZSpeedPrecise = 7.5;
                        break;
                    }
                case DummyTools.DummyToolTypes.SpiralDrill1_5:
                    {
                        HeadDownTime = 500;
                        MaxLifeCycle = 4000;
                        RotationSpeed = 46000;
                        RotationSpeedPrecise = 46000;
                        ZSpeed = 7.5;
                        ZSpeedPrecise = 7.5;
                        break;
                    }
                case DummyTools.DummyToolTypes.RefHoleDrill:
                    {
                        HeadDownTime = 50;
                        MaxLifeCycle = 1000;
                        RotationSpeed = 30000;
                        RotationSpeedPrecise = 30000;
                        ZSpeed = 15;
                        ZSpeedPrecise = 15;
                        break;
                    }
                case DummyTools.DummyToolTypes.DummyTool:
                    {
                        HeadDownTime = 0.5;
                        MaxLifeCycle = 1000;
                        RotationSpeed = 1000;
                        RotationSpeedPrecise = 1000;
                        ZSpeed = 0.1;
                        ZSpeedPrecise = 0.1;
                        break;
                    }
                // Unlike the other cases, ZSpeedPrecise is not set here, so it keeps the
                // base-class value rather than matching ZSpeed at 20.
                case DummyTools.DummyToolTypes.DummyDispenser:
                    {
                        FeedSpeed = 21;
                        MaxLifeCycle = 30000;
                        RotationSpeed = 51000;
                        RotationSpeedPrecise = 51000;
                        ZSpeed = 20;
                        HeadDownTime = 100;
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// None of the switch cases change these three values, so each stays at the zero assigned
        /// in the constructor until a caller sets it.
        /// </summary>
        public double ZAutoTravel_mm { get; set; }
        public double ZPosition_mm { get; set; }
        public double ZTravel_mm { get; set; }
    }
}
