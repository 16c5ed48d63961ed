using System.Collections.Generic;
using System.ComponentModel;

namespace GALDELIO.Core.ToolLibrary.Pritalio.ToolLibrary
{
    /// <summary>
    /// The Pritalio tool library's property settings: which properties of a component carry a
    /// localized description.
    /// </summary>
    internal sealed class Settings
    {
        private static readonly Settings myDefault = new Settings();

        public static Settings Default
        {
            get { return myDefault; }
        }

        public Settings Properties
        {
            get { return this; }
        }

        /// <summary>
        /// The localized description attributes of the component's properties, each told the
        /// display name of its property.
        /// </summary>
        public IEnumerable<LocDescriptionAttribute> GetPropertyDescriptors(object theComponent)
        {
            foreach (PropertyDescriptor aProperty in TypeDescriptor.GetProperties(theComponent))
            {
                LocDescriptionAttribute aAttribute = aProperty.Attributes[typeof(LocDescriptionAttribute)] as LocDescriptionAttribute;
                if (aAttribute == null) continue;
                aAttribute.DisplayName = aProperty.DisplayName;
                yield return aAttribute;
            }
        }
    }
}
