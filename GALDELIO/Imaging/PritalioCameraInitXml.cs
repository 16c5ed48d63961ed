using GALDELIO.Core;
using DeviceError;

using JallaNex;

namespace Imaging
{
    namespace Infrastructure
    {
        /// <summary>
        /// Reads settings under "PritalioCamera", or "PritalioCamera_n" for a numbered instance.
        /// </summary>
        public class PritalioCameraInitXml : ImageChainInitXml
        {
            public override string Role { get { return "PritalioCamera"; } }

            public PritalioCameraInitXml()
            {
            }
        }
    }
}
