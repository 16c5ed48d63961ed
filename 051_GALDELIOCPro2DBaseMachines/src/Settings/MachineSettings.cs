using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.CPro2DBase.Machines.Settings
{
    public abstract class MachineSettings
    {
        public abstract Settings_LifeTimeData BaseLifeTime { get; }
        public abstract Result SaveSettings();
    }
}
