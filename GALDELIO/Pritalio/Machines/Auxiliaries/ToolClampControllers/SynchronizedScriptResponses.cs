namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers
{
    /// <summary>
    /// A strongly-typed resource class for looking up the script commands whose responses are synchronized.
    /// </summary>
    internal class SynchronizedScriptResponses
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers.SynchronizedScriptResponses", typeof(SynchronizedScriptResponses).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string MOVE_CARRIAGE => ResourceManager.GetString("MOVE_CARRIAGE", Culture);
    }
}
