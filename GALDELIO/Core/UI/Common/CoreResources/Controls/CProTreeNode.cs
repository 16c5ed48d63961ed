using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Tree node of the kit: its name is its translation key, translated in its context.</summary>
    public class CProTreeNode : TreeNode, ILocalizable
    {
        private readonly Type myContext;

        public CProTreeNode() { }

        public CProTreeNode(string theKey, Type theContext)
        {
            Name = theKey;
            myContext = theContext;
            Text = CoreTranslation.GetTranslation(theKey, myContext);
        }

        public bool LocalizeObject(object theContext)
        {
            if (string.IsNullOrEmpty(Name)) return false;
            Text = CoreTranslation.GetTranslation(Name, myContext ?? theContext);
            return true;
        }

        /// <summary>A node that hosts a control (a report line's choice) below its text.</summary>
        public CProTreeNode(string theKey, Type theContext, Control theControl) : this(theKey, theContext)
        {
            Control = theControl;
        }

        public Control Control { get; private set; }
    }
}
