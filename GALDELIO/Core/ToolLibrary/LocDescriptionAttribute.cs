using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// DescriptionAttribute with localization. 
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public partial class LocDescriptionAttribute : DescriptionAttribute
	{
		public LocDescriptionAttribute(string theKey) : base(theKey) { }

		/// <summary>
		/// Display name of the property this description belongs to.
		/// </summary>
		public string DisplayName { get; set; }

        /// <summary>
        /// This dictionary is used to store the new description for a given displayname, 
        /// because the resource managers GetString method has problem with properties 
        /// which are not declared in the form control. 
        /// </summary>
        public static readonly Dictionary<string, string> DisplayNameDescDic = new Dictionary<string, string>();

		/// <summary>
		/// Get Description from resource.
		/// </summary>
		/// <param name="nc">ResourceManager what to use while Description Attribute isn't set</param>
		/// <param name="desc">ResourceManager what to use Description attribute set to form control (Designer)</param>
		public static void SetCustomDescription( ResourceManager nc, ResourceManager desc )
		{
			// Find the object that has LocDescriptionAttribute set. 
			// Only the toolbox control is allowed to add this attribute.
			object c = GALDELIO.Core.UI.Common.CoreResources.Forms.CompTypeFormater.GetCurrentlyActiveComponent() as object;

			if( c == null )
			{
				return;
			}

            Type ctype = c.GetType();

            // Descriptions are resolved per attribute: the desc manager first, then the culture
            // chain of nc, which can overwrite what desc found.
            foreach (LocDescriptionAttribute attr in Pritalio.ToolLibrary.Settings.Default.Properties.GetPropertyDescriptors(c))
            {
                string resourceObject = null;

                try
                {
                    string displayName = attr.DisplayName;
                    resourceObject = desc.GetObject(displayName, CultureInfo.CurrentCulture) as string;
                    if (resourceObject != null)
                    {
                        attr.DescriptionValue = resourceObject;
                        continue;
                    }

                    // Retries with the display name minus its last character. An empty name makes
                    // Remove throw, which lands in the catch below.
                    resourceObject = desc.GetObject(displayName.Remove(displayName.Length - 1), CultureInfo.CurrentCulture) as string;
                    if (resourceObject != null)
                    {
                        attr.DescriptionValue = resourceObject;
                        continue;
                    }
                }
                catch (Exception exc)
                {
                    // After an error is shown, the attribute still goes on to the nc culture
                    // lookup below.
                    GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowError(exc.Message, "");
                }

                // Try to get the translation for the current culture. If
                // there is no translation for the current culture the culture
                // will be replaced by its parent culture and the an translation
                // will be tried to resolve. 
				CultureInfo culture = CultureInfo.CurrentCulture;
                // Walks from the current culture up through its parents; the invariant culture
                // itself is never queried.
                while( culture != null && culture != CultureInfo.InvariantCulture )
                {
					resourceObject = nc.GetObject( attr.DisplayName, culture ) as string;

					if( resourceObject != null )
                    {
                        attr.DescriptionValue = resourceObject;
                        break;
                    }
					culture = culture.Parent;
				}
			}
		}
    }
}
