using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>Vacuum, cover, air and status light of the virtual machine, through its I/O ports.</summary>
    public class PeripheralsTests
    {
        [Fact]
        public void VacuumAndStatusLightAreSwitchedAndReadBackAndTheMissingCoverAndAirAllowWork()
        {
            var machine = VirtualMachine.Connected();

            ExhaustState vacuum = ExhaustState.OFF;
            Assert.Equal(Result.Ok, machine.VacuumCleaner.SwitchOn());
            Assert.Equal(Result.Ok, machine.VacuumCleaner.GetVacuumStatus(ref vacuum));
            Assert.Equal(ExhaustState.ON, vacuum);
            Assert.Equal(Result.Ok, machine.VacuumCleaner.SwitchOff());
            Assert.Equal(Result.Ok, machine.VacuumCleaner.GetVacuumStatus(ref vacuum));
            Assert.Equal(ExhaustState.OFF, vacuum);

            StatusLightColor light = StatusLightColor.Unknown;
            Assert.Equal(Result.Ok, machine.StatusLight.SetLight(StatusLightColor.Red));
            Assert.Equal(Result.Ok, machine.StatusLight.GetStatusLightColor(ref light));
            Assert.Equal(StatusLightColor.Red, light);

            // The virtual machine has neither cover switch nor air supply: neither stops the work.
            Assert.Equal(Result.Ok, machine.Cover.IsOperatonAllowed(true));
            SwitchState airCushion;
            Assert.Equal(Result.Ok, machine.Pressure.GetAirCushionState(out airCushion));
            Assert.Equal(SwitchState.Disabled, airCushion);
        }
    }
}
