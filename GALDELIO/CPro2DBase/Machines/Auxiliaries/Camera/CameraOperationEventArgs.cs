namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// The camera action that a camera view asks for.
    /// </summary>
    public class CameraOperationEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
    {
        public CameraOperationEventArgs(CameraDialogActions theWantedOperation)
        {
            WantedOperation = theWantedOperation;
        }

        public CameraDialogActions WantedOperation { get; set; }
    }
}
