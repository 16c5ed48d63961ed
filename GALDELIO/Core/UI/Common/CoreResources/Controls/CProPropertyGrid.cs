using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Property grid of the kit.</summary>
    public class CProPropertyGrid : PropertyGrid
    {
        public StyleTheme VisualTheme { get; set; }

        public void SetVisible(bool theValue) { Visible = theValue; }
    }
}
