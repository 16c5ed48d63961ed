namespace DeviceError
{
    /// <summary>
    /// The shared empty container behind CErrorContainer.Success: it holds nothing and reports no error.
    /// </summary>
    public class NoErrors : CErrorContainer
    {
        public NoErrors() : base(true)
        {
        }
    }
}
