namespace GALDELIO.Pritalio.Machines.Auxiliaries.StatusLight
{
    /// <summary>
    /// How the LEDs of the status light are lit.
    /// </summary>
    public enum LEDBlinkingMode
    {
        Off,
        On,
        Steady,
        Blinking,
        Heartbeat,
        Pulsing,
        Regular,
    }
}
