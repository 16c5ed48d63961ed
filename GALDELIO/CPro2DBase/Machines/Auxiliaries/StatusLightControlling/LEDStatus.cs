namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling
{
    public enum LEDStatus
    {
        AdjusterMoving,
        GreenBlink,
        InitializingAndUndefined,
        LEDStatus_Standby,
        LaserOn,
        Off,
        OpticalControlRequest,
        SpindleOn,
        ToolExchange,
        UserWindow,
        error,
        maintenance,
        ready,
        standby,
        start,
        startingUp,
        stopped,
        suspend,
    }
}
