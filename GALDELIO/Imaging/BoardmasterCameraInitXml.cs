/*
 * Names the BoardmasterCamera configuration element; the inherited Read looks up that name, or
 * BoardmasterCamera_n for instance index n.
 */
using GALDELIO.Core;
using DeviceError;

using JallaNex;

namespace Imaging
{
    namespace Infrastructure
    {
        public class BoardmasterCameraInitXml : ImageChainInitXml
        {
            public override string Role { get { return "BoardmasterCamera"; } }

            public BoardmasterCameraInitXml()
            {
            }
        }
    }
}
