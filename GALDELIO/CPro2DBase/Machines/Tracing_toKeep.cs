namespace GALDELIO.CPro2DBase.Machines
{
    /// <summary>
    /// A strongly-typed resource class for looking up the machine's script commands for tracing (dispensing).
    /// </summary>
    internal class Tracing_toKeep
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.CPro2DBase.Machines.Tracing_toKeep", typeof(Tracing_toKeep).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string DispenseParameter => ResourceManager.GetString("DispenseParameter", Culture);
    }
}
