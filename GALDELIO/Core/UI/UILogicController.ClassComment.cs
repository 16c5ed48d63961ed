namespace GALDELIO.Core.UI
{
    /// <summary>
    ///   This is the base class for all logic which is responsible for coordination of special UI actions and the communication
    ///   with the control. Normally the instance of this class or the inherited class is oriented to a user interface.
    /// </summary>
    public abstract partial class UILogicController
    {
    }
}
