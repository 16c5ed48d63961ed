using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.CPro2DBase.Machines.Settings
{
    public abstract class ImageSettingsController
    {
        /// This method returns the size of the current grab result in mm
        public abstract Result GetCameraImageSize(ref double theCameraImageSizeX_mm, ref double theCameraImageSizeY_mm);
    }
}
