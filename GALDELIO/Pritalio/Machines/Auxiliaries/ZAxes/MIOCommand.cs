namespace GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes
{
    /// <summary>
    /// A strongly-typed resource class for looking up the motion controller's script commands.
    /// </summary>
    internal class MIOCommand
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes.MIOCommand", typeof(MIOCommand).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string LimitSwitches => ResourceManager.GetString("LimitSwitches", Culture);
    }
}
