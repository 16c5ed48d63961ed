namespace GALDELIO.CPro2DBase.Machines
{
    /// <summary>
    /// A strongly-typed resource class for looking up the machine's script texts.
    /// </summary>
    internal class PritalioMachineResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.CPro2DBase.Machines.PritalioMachineResources", typeof(PritalioMachineResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string GetString(string theName) => ResourceManager.GetString(theName, Culture);
    }
}
