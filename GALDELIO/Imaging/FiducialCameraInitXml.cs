/*
 * Ties the shared image-chain reader to the FiducialCamera configuration element.
 */
using GALDELIO.Core;
using DeviceError;

using JallaNex;

namespace Imaging
{
    namespace Infrastructure
    {
        public class FiducialCameraInitXml : ImageChainInitXml
        {
            /// <summary>
            /// With InstanceIndex 2, Read requests FiducialCamera_2.
            /// </summary>
            public override string Role { get { return "FiducialCamera"; } }

            public FiducialCameraInitXml()
            {
            }
        }
    }
}
