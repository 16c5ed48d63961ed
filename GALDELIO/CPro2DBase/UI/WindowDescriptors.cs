namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// The dock windows whose menu entries show them; each ID is the name of its menu entries in the
    /// menu customisation.
    /// </summary>
    public static class WindowDescriptors
    {
        public static readonly WindowDescriptor CamShowWindowDesc = new WindowDescriptor("CamShowWindow");
        public static readonly WindowDescriptor LightWindowDesc = new WindowDescriptor("LightWindow");

        public class WindowDescriptor
        {
            public readonly string ID;

            public WindowDescriptor(string theID)
            {
                ID = theID;
            }
        }
    }
}
