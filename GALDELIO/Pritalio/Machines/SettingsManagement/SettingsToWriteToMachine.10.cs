namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    public partial class SettingsToWriteToMachine
    {
    }
}
