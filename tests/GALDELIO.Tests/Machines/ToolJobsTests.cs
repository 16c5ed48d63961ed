using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Operations;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.ToolControlling;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>Tool magazine, exchange, depth adjustment and reference holes on the virtual machine.</summary>
    public class ToolJobsTests
    {
        // Spot positions behind the working area, as the tool holder teaching stores them.
        private static void teachMagazine(PritalioController theMachine)
        {
            var magazine = new ToolHolderMagazine(theMachine.MaxToolPositions);
            for (int i = 0; i < 3; i++)
            {
                var spot = new ToolHolderMagazineSpot();
                spot.Position.X = 50 + 20 * i;
                spot.Position.Y = 300;
                magazine.AddMagazineSpot(spot);
            }
            theMachine.ToolController.ToolHolderMagazine = magazine;
            // The spindle ran a moment ago: no warm-up before the jobs.
            theMachine.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = System.DateTime.Now;
            // Change heights as the table height teaching derives them (1 mm below a table at 40 mm).
            theMachine.PritalioSettings.ToolMagazineChangeHeight_mm = 39;
            theMachine.PritalioSettings.ToolMagazineMaxChangeHeight_mm = theMachine.PritalioSettings.Dimensions.SoftFrame_mm.ZMax;
        }

        // The adjuster ramp as its configuration stores it, 30 mm long beside the magazine.
        private static PritalioSettings_AdjusterRamp adjusterRamp(PritalioController theMachine)
        {
            return theMachine.PritalioSettings.MillingWidthAdjusterConfig = new PritalioSettings_AdjusterRamp
            {
                LowestPositionX = 100, LowestPositionY = 290, HighestPositionX = 130, HighestPositionY = 290,
                HighestPositionPickHeight_mm = 1, LowestPositionPickHeight_mm = 2, DropHeight = 30, BlockHeight = 38
            };
        }

        [Fact]
        public void TheMagazineToolIsTakenIntoTheSpindleAndPutBack()
        {
            var machine = VirtualMachine.Connected();
            var tools = machine.ToolController;
            teachMagazine(machine);
            Assert.Equal(Result.Ok, tools.ExchangeTool(1, PritalioToolType.MILLING));
            Assert.Equal(1, tools.ActiveToolId);
            Assert.Equal(Result.Ok, tools.ExchangeTool(-1, PritalioToolType.NONE));
            Assert.Equal(-1, tools.ActiveToolId);
            machine.Connection.DisconnectDevice();
        }

        /// <summary>Drills both reference holes 200 mm apart with the drill of holder 2 and gives back the messages shown.</summary>
        private static List<ReferenceHoleMessageEventArgs.ReferenceHoleMessage> drillReferenceHoles(PritalioController theMachine)
        {
            var drilling = new ReferenceHoleDrillingController(theMachine, true);
            drilling.Parameters.HolderWithRefHoleDrillingTool = 2;
            drilling.Parameters.DistanceOfReferenceHoles_mm = 200;
            var messages = new List<ReferenceHoleMessageEventArgs.ReferenceHoleMessage>();
            drilling.MessageEvent += (s, m) => messages.Add(m.Message);
            Assert.Equal(Result.Ok, drilling.ExecuteDrillBoth());
            return messages;
        }

        [Fact]
        public void TheReferenceHolesAreDrilledWithTheDrillFromTheMagazine()
        {
            var machine = VirtualMachine.Connected();
            teachMagazine(machine);
            var messages = drillReferenceHoles(machine);
            Assert.Equal(2, machine.ToolController.ActiveToolId);
            Assert.Equal(2, messages.FindAll(m => m == ReferenceHoleMessageEventArgs.ReferenceHoleMessage.HoleDrilled).Count);
            Assert.Equal(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.InsertRefPins, messages[messages.Count - 1]);
            machine.Connection.DisconnectDevice();
        }

        [Fact]
        public void TheOperatorIsAskedToRemoveAMountedDepthLimiterBeforeTheReferenceHolesAreDrilled()
        {
            var machine = VirtualMachine.Connected();
            teachMagazine(machine);
            machine.PritalioSettings.IsDepthLimiterMounted = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.True;
            Assert.Contains(ReferenceHoleMessageEventArgs.ReferenceHoleMessage.RemoveMillingDepthLimiter, drillReferenceHoles(machine));
            machine.Connection.DisconnectDevice();
        }

        [Fact]
        public void TheSafePathEntersAndLeavesTheMagazineStraightInY()
        {
            var machine = VirtualMachine.Connected();
            teachMagazine(machine);
            var exchange = ((ToolController)machine.ToolController).ToolExchange;
            List<Point2D> path = null;
            bool isNeeded;
            // From behind the magazine into holder 1: the last point before the holder is straight out from it.
            exchange.createSafePath(new Point2D(150, 320), new Point2D(50, 300), ref path, out isNeeded);
            Assert.Equal(2, path.Count);
            Assert.Equal(50, path[0].X);
            // Out of holder 1 to a point behind the magazine: the path ends at that point.
            path = null;
            exchange.createSafePath(new Point2D(50, 300), new Point2D(150, 320), ref path, out isNeeded);
            Assert.Equal(150, path[path.Count - 1].X);
            machine.Connection.DisconnectDevice();
        }

        [Fact]
        public void TheMillingDepthOfTheExchangedToolIsAdjusted()
        {
            var machine = VirtualMachine.Connected();
            teachMagazine(machine);
            // 0.05 mm deep 2 mm up the ramp, 0.5 mm deep at 20 mm.
            var ramp = adjusterRamp(machine);
            ramp.DistanceUpperPoint_Depth_mm = 2; ramp.DepthUpperPoint_mm = 0.05; ramp.DistanceLowerPoint_Depth_mm = 20; ramp.DepthLowerPoint_mm = 0.5;
            Assert.Equal(Result.Ok, machine.ToolController.ExchangeAndAdjust(1, 0.1, PritalioToolType.MILLING));
            Assert.Equal(1, machine.ToolController.ActiveToolId);
            machine.Connection.DisconnectDevice();
        }

        [Fact]
        public void AnAdjustmentRefusedBecauseAnotherJobHoldsTheClampLeavesTheProcessingModeAsItWas()
        {
            var machine = VirtualMachine.Connected();
            teachMagazine(machine);
            adjusterRamp(machine);
            var tools = (ToolController)machine.ToolController;
            Assert.Equal(Result.Ok, tools.ExchangeTool(1, PritalioToolType.MILLING));
            var mode = machine.ProcessingMode;
            // another clamp job holds the clamp while the adjustment is asked for
            Assert.True(machine.Clamp.GetControl());
            Assert.Equal(Result.Busy, tools.MillingDepthAdjuster.AdjustAtDistance(10, true));
            Assert.Equal(mode, machine.ProcessingMode);
            machine.Clamp.ReleaseControl();
            machine.Connection.DisconnectDevice();
        }

        [Fact]
        public void TheMillingWidthOfTheExchangedToolIsAdjustedWhereTheRampCutsThatWidth()
        {
            var machine = VirtualMachine.Connected();
            teachMagazine(machine);
            // The 90 degree tools cut 0.2 mm at 2 mm along the 30 mm ramp and 0.4 mm at 20 mm, as the width teaching stores it.
            var ramp = adjusterRamp(machine);
            ramp.DistanceUpperCalibrationPoint_90deg_mm = 2; ramp.MillingWidthUpper_90deg_mm = 0.2;
            ramp.DistanceLowerCalibrationPoint_90deg_mm = 20; ramp.MillingWidthLowest_90deg_mm = 0.4;
            // A universal cutter picked from its holder, with its parameters as the adjuster teaching loads them.
            var tools = (ToolController)machine.ToolController;
            Assert.Equal(Result.Ok, tools.ExchangeTool(1, PritalioToolType.UNI_CUTTER));
            tools.CurrentlyLoadedTool = new DummyTools(DummyTools.DummyToolTypes.UniCutter0_2, machine);
            Assert.Equal(Result.Ok, tools.SyncToolParameters());

            Assert.Equal(Result.Ok, tools.MillingDepthAdjuster.AdjustWidth(0.3, 90));
            Assert.Equal(0.3, tools.CurrentAdjustedWidthValue_mm);
            Assert.Equal(11, tools.LastUsedDistanceForMillingDepthAdjustment_mm, 3);
            machine.Connection.DisconnectDevice();
        }
    }
}
