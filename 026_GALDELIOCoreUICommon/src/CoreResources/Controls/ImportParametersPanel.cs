using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Page of the import dialog that holds the import parameters of the current format.</summary>
    public class ImportParametersPanel : TabPage
    {
        public object Format { get; set; }

        /// <summary>Tells whether the parameters were changed by the user.</summary>
        public class ParameterEventArgs : EventArgs
        {
            public ParameterEventArgs(bool isChangedByUser) { ChangedByUser = isChangedByUser; }
            public bool ChangedByUser { get; private set; }
        }
    }
}
