/*
 * Points the inherited Read at the ImageFileSequence element; if reading ImageFileSequence_0
 * throws, Read retries the plain name.
 */
using GALDELIO.Core;
using JallaNex;

namespace Imaging
{
    namespace Infrastructure
    {
        public class ImageFileSequenceInitXml : ImageChainInitXml
        {
            public override string Role { get { return "ImageFileSequence"; } }

            public ImageFileSequenceInitXml()
            {
            }
        }

    }
}
