namespace GALDELIO.CPro2DBase.Machines.Settings
{
    public class Settings_Dimensions
    {
    }
}
