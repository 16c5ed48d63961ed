using System;
using System.IO;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>
    /// Machine jobs on the program's virtual machine type, connected through the device stand-ins as the
    /// machine logic connects it: create, initialise, connect, start up.
    /// </summary>
    public class MachiningJobsTests : IDisposable
    {
        private readonly string myConfigPath = Path.Combine(Path.GetTempPath(), "virtual-" + Guid.NewGuid().ToString("N"));
        private readonly PritalioController myMachine;

        public MachiningJobsTests()
        {
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            Assert.Equal(Result.OKT, PritalioController.CreatePritalioController(PritalioTypes.VIRTUAL, out myMachine, HostApplication.CircuitPro));
            Assert.Equal(Result.NoError, myMachine.InitClient(null, myConfigPath, ToolLibrary.ToolLibraryTests.Start(ToolLibrary.ToolLibraryTests.NewDirectory()), "en"));
            Assert.Equal(Result.NoError, myMachine.Connection.ConnectDevice(false));
            Assert.Equal(Result.NoError, myMachine.Startup.StartUp());
            // The spindle ran a moment ago: no warm-up before the jobs.
            myMachine.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = DateTime.Now;
            // The table's height as the machine's set-up teaches it: the pen goes down from the pen-up height above it.
            myMachine.PritalioSettings.TableHeightLevel_mm = 40;
        }

        public void Dispose()
        {
            myMachine.Connection.DisconnectDevice(true);
            Directory.Delete(myConfigPath, true);
        }

        [Fact]
        public void AToolpathLineIsMilledThenTheMachinePausesAndStops()
        {
            Assert.Equal(Result.Ok, myMachine.Milling.MillLine(new Point2D(10, 10), new Point2D(30, 20)));
            Point2D anAt = myMachine.Movement.GetExpectedPosition();
            Assert.Equal(30, anAt.X, 3);
            Assert.Equal(20, anAt.Y, 3);

            Assert.Equal(Result.NoError, myMachine.Movement.MoveToPause());
            Assert.Equal(myMachine.PritalioSettings.Dimensions.PausePosition_mm.X, myMachine.Movement.GetExpectedPosition().X, 3);

            AbortReason aReason = AbortReason.Unknown;
            myMachine.AbortExecutionCalled += (theSender, theArgs) => aReason = theArgs.Reason;
            Assert.Equal(Result.Success, myMachine.AbortExecution(AbortReason.AbortByUser));
            Assert.Equal(AbortReason.AbortByUser, aReason);
        }

        [Fact]
        public void ADotWhoseDispenseTimeChangedIsDispensedWhereTheHeadStoodAfterTheCleaning()
        {
            // The operator agrees to the cleaning the changed dispense time asks for.
            myMachine.EventsAndMessages.MessageNeeded += (theSender, theArgs) => theArgs.MessageResult = System.Windows.Forms.DialogResult.OK;
            myMachine.PritalioSettings.Dispenser.CleaningArea_mm = new GALDELIO.Core.Utility.Maths.Rect2D(200, 240, 10, 20);
            myMachine.PritalioSettings.Dispenser.CleaningTimes_ms = new System.Collections.Generic.List<double> { 100, 100 };
            Assert.Equal(Result.Ok, myMachine.Dispenser.SetActiveDispenseTool(
                new GALDELIO.Pritalio.Machines.Common.DummyTools(GALDELIO.Pritalio.Machines.Common.DummyTools.DummyToolTypes.DummyDispenser, myMachine)));
            myMachine.PritalioSettings.DispenseTime_ms = 150;

            Assert.Equal(Result.Ok, myMachine.Head.MoveAbs(new Point2D(50, 60)));
            Assert.Equal(Result.Ok, myMachine.Dispenser.ExecuteSetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Down));
            Point2D anAt = myMachine.Movement.GetExpectedPosition();
            Assert.Equal(50, anAt.X, 3);
            Assert.Equal(60, anAt.Y, 3);
        }
    }
}
