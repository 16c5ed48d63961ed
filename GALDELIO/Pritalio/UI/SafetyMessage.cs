namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// A safety message of the machine (cover, fast stop, limiter) for the message list.
    /// </summary>
    public class SafetyMessage
    {
        public string Text { get; set; }
    }
}
