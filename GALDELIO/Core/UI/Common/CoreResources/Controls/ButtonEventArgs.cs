using System;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Arguments of a button click of the kit.</summary>
    public class ButtonEventArgs : EventArgs
    {
    }
}
