using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Localized Display name attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LocDisplayNameAttribute : DisplayNameAttribute
    {
        public LocDisplayNameAttribute(string theKey) : base(theKey) { }

        /// <summary>
        /// Get the display name for the property
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // Create the ResourceManager for the base name held by MyResource
                System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(MyResource.resource, GetType().Assembly);
                // The key is fixed, so every property with this attribute shows the same caption.
                string resourceValue = resourceManager.GetObject("CMN_ShortNameAttribute", CultureInfo.CurrentCulture) as string;
                // If not found, try Parent culture               
                if (resourceValue == null)
                {
                    // Lookup order is current culture, then its parent, then invariant.
                    if (CultureInfo.CurrentCulture.Parent != null)
                        resourceValue = resourceManager.GetObject("CMN_ShortNameAttribute", CultureInfo.CurrentCulture.Parent) as string;
                }
                // If not found,try InvariantCulture
                if (resourceValue == null)
                {
                    resourceValue = resourceManager.GetObject("CMN_ShortNameAttribute", CultureInfo.InvariantCulture) as string;
                }
                // Stored on every read, so a culture change shows on the next access. If all
                // lookups miss, the value becomes null.
                this.DisplayNameValue = resourceValue;

                return base.DisplayName;
            }
        }
    }
}
