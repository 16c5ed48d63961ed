namespace JallaNex
{
    /// <summary>
    /// Analog settings of a frame grabber: A/D gain and offset, each with whether the grabber
    /// supports it.
    /// </summary>
    public interface IAnalogGrabberSettings
    {
        int ADGain { get; set; }
        bool ADGainSupported { get; }
        int ADOffset { get; set; }
        bool ADOffsetSupported { get; }
    }
}
