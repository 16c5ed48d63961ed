using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Status strip of the kit.</summary>
    public class CProStatusStrip : StatusStrip
    {
        public string LocKey { get; set; }
    }
}
