using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>A form that shows panels of the kit.</summary>
    public interface IContainerForCProUserControlPanels
    {

    }
}
