/*
 * Supplies the WebCamera tag to the inherited Read; a failed lookup for any index other than zero
 * is rethrown wrapped in an Exception.
 */
using GALDELIO.Core;
using DeviceError;

using JallaNex;

namespace Imaging
{
    namespace Infrastructure
    {
        public class WebCameraInitXml : ImageChainInitXml
        {
            public override string Role { get { return "WebCamera"; } }

            public WebCameraInitXml()
            {
            }
        }
    }
}
