/*
 * Builds a ToolTask preset for one dummy tool kind. The constructor first sets fixed defaults,
 * then a switch on the tool kind overwrites the speeds, head-down time and life cycle. DummyTools
 * creates one of these for each dummy tool and may then replace its SpindleType with the
 * controller's.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Machines.Pritalio.Common
{
    public class DummyPritalioTask : ToolTask
    {
        /// <summary>
        /// This property returns the automatic travel height of the Z-axis in mm.
        /// </summary>
        public double ZAutoTravel_mm { get; set; }
        /// <summary>
        /// Z-axis position of the tool during the machining process.
        /// </summary>
        public double ZPosition_mm { get; set; }
        /// <summary>
        /// Travel height of the Z-axis in mm.
        /// </summary>
        public double ZTravel_mm { get; set; }

        public DummyPritalioTask(DummyTools.DummyToolTypes theTool)
        {
            // Model60 stays only when DummyTools gets no controller; otherwise DummyTools
            // overwrites it right after construction.
            this.SpindleType = SpindleType.Model60;
            this.Enabled = true;
            this.WorkingMode = WorkingMode.ThroughCut;
            this.ZAutoTravel_mm = 0;
            this.ZPosition_mm = 0;
            this.ZTravel_mm = 0;

            // This is the fallback for the switch below. RefHoleDrill and SpiralDrill1_0 never set
            // FeedSpeed, so they keep 1, while the other named kinds overwrite it (end mills 10,
            // MicroCutter 15, UniCutter0_2 and DummyDispenser 21).
            this.FeedSpeed = 1;

            switch (theTool)
            {
                // All four end mill sizes share one set of values; the size changes none of them.
                case DummyTools.DummyToolTypes.EndMill0_8:
                case DummyTools.DummyToolTypes.EndMill1_0:
                case DummyTools.DummyToolTypes.EndMill2_0:
                case DummyTools.DummyToolTypes.EndMill3_0:
                    this.HeadDownTime = 0;
                    this.MaxLifeCycle = 40000;
                    this.RotationSpeed = 54000;
                    this.ZSpeed = 10;
                    this.FeedSpeed = 10;
                    break;
                case DummyTools.DummyToolTypes.MicroCutter:
                    this.FeedSpeed = 15;
                    this.HeadDownTime = 0;
                    this.MaxLifeCycle = 6000;
                    this.RotationSpeed = 60000;
                    this.ZSpeed = 20;
                    break;
                case DummyTools.DummyToolTypes.RefHoleDrill:
                    this.HeadDownTime = 0.5;
                    this.MaxLifeCycle = 1000;
                    this.RotationSpeed = 30000;
                    this.ZSpeed = 15;
                    break;
                case DummyTools.DummyToolTypes.SpiralDrill1_0:
                    this.HeadDownTime = 0.5;
                    this.MaxLifeCycle = 4000;
                    this.RotationSpeed = 46000;
                    this.ZSpeed = 15;
                    break;
                case DummyTools.DummyToolTypes.UniCutter0_2:
                    this.FeedSpeed = 21;
                    this.HeadDownTime = 0;
                    this.MaxLifeCycle = 30000;
                    this.RotationSpeed = 51000;
                    this.ZSpeed = 20;
                    break;
                // Same values as UniCutter0_2 except HeadDownTime, which is 100 here against 0 for
                // the cutters and 0.5 for the drills.
                case DummyTools.DummyToolTypes.DummyDispenser:
                    this.FeedSpeed = 21;
                    this.MaxLifeCycle = 30000;
                    this.RotationSpeed = 51000;
                    this.ZSpeed = 20;
                    this.HeadDownTime = 100;
                    break;
                // Unknown and any other value land here and leave HeadDownTime, MaxLifeCycle,
                // RotationSpeed and ZSpeed as ToolTask set them; FeedSpeed stays 1.
                default:
                    break;
            }
        }
    }
}
