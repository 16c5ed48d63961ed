namespace GALDELIO.Pritalio.Machines.Auxiliaries.Laser
{
    /// <summary>
    /// The laser's script commands and texts, read from the part's resources by their name.
    /// </summary>
    internal static class ApplicationText
    {
        internal enum Enumeration
        {
            LASER_ON_1,
            LASER_TEMPERATURE_SETPOINT_INTERPOLATION_EXCEPTION
        }

        internal static string GetString(Enumeration theText)
        {
            return Properties.Resources.ResourceManager.GetString(theText.ToString(), Properties.Resources.Culture);
        }
    }

    /// <summary>
    /// Numbers of the machine parameters the laser reads.
    /// </summary>
    internal enum MachineParameterIndex
    {
        LASER_TEMPERATURE = 0
    }
}
