using System.Collections.Generic;
using System.Drawing;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI.Common
{
    public delegate void ConditionalDisplayDelegate(IList<int> theObjectIds, int theParentId, Color theColor, object theParameter, IProgressable theProgress);

    public delegate void ConditionalEraseDelegate(IList<int> theObjectIds, object theParameter);

    public delegate void EraseAllDelegate();
}
