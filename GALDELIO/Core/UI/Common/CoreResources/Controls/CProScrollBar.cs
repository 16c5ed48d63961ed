using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Scroll bar of the kit.</summary>
    public class CProScrollBar : VScrollBar
    {
        public int theLineSize { get { return SmallChange; } set { SmallChange = value; } }
        public int thePageSize { get { return LargeChange; } set { LargeChange = value; } }
        public int theScrollPosition { get { return Value; } set { Value = value; } }
    }
}
