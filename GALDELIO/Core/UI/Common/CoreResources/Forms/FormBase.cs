using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.UI.Common.CoreResources.Forms
{
    /// <summary>Plain form of the kit: its title is translated by key; properties can be set from any thread.</summary>
    public class FormBase : Form, ILocalizableForm
    {
        public string LocKey { get; set; }
        public bool IsLocalizable { get; set; }

        public virtual bool LocalizeObject()
        {
            if (!IsLocalizable || string.IsNullOrEmpty(LocKey)) return false;
            Text = CoreTranslation.GetTranslation(LocKey, this);
            return true;
        }

        /// <summary>A control the user should use next is enabled and shown bold; one he cannot use is disabled.</summary>
        public void KeyUsage(Control theControl, bool isUsable)
        {
            theControl.Enabled = isUsable;
            theControl.Font = new System.Drawing.Font(theControl.Font, isUsable ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular);
        }

        /// <summary>Sets the property that the expression names (such as () => myLabel.Text) on the form's thread.</summary>
        public void SetPropertyThreadSafe<T>(Expression<Func<T>> theProperty, T theValue)
        {
            MemberExpression aMember = (MemberExpression)theProperty.Body;
            object aTarget = Expression.Lambda(aMember.Expression).Compile().DynamicInvoke();
            ThreadSafeAccess.InvokeIfRequired(this, () => ((PropertyInfo)aMember.Member).SetValue(aTarget, theValue, null));
        }
    }
}
