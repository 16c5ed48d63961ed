/*
 * Selects the MainCamera element for the inherited Read; with no index set (-1), the plain name is
 * used unchanged.
 */
using GALDELIO.Core;
using DeviceError;

using JallaNex;

namespace Imaging
{
    namespace Infrastructure
    {
        public class MainCameraInitXml : ImageChainInitXml
        {
            public override string Role { get { return "MainCamera"; } }

            public MainCameraInitXml()
            {
            }
        }
    }
}
