using GALDELIO.Core;
using GALDELIO.Core.Device.ErrorHandling;

using JallaNex;

namespace Imaging
{
    namespace Infrastructure
    {
        /// <summary>
        /// Reads settings under "FiducialCamera", or "FiducialCamera_n" for a numbered instance.
        /// </summary>
        public class FiducialCameraInitXml : ImageChainInitXml
        {
            public override string Role { get { return "FiducialCamera"; } }

            public FiducialCameraInitXml()
            {
            }
        }
    }
}
