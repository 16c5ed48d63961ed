#region Using Directives

using System;
using System.ComponentModel;

using GALDELIO.Core.Utility.Properties;

#endregion

namespace GALDELIO.Core.Utility.Localization
{
	/// <summary>
	/// Provides sorting capabilities for the localized filter type converter
	/// </summary>
    public class LocalizedFilterTypeConverter : PropertySorter
	{
		#region Inner Classes

		/// <summary>
		/// Localized property descriptor for sorting of properties
		/// </summary>
		protected class LocalizedPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
		{
			#region Constructors

			/// <summary>
			/// Creates a property descriptor
			/// </summary>
			/// <param name="theComponentType">Component type</param>
			/// <param name="theName">Property name</param>
			/// <param name="thePropertyType">Property type</param>
			public LocalizedPropertyDescriptor(Type theComponentType, string theName, Type thePropertyType)
				: base(theComponentType, theName, thePropertyType)
			{
			}

			#endregion

			#region Public Methods

			/// <summary>
			/// Returns the collection of attributes for this member.
			/// </summary>
			public override AttributeCollection Attributes
			{
				// A new collection is built on each access, so attribute changes are picked up
				// without caching.
				get { return CreateAttributeCollection(); }
			}

			/// <summary>
			/// Gets the current value of the property
			/// </summary>
			/// <param name="component">Component</param>
			public override object GetValue(object component)
			{
				// A null component yields null instead of throwing, and so does a property name
				// the component's runtime type does not declare.
				if (component != null)
				{
					// The lookup uses the component's runtime type rather than the descriptor's
					// component type, so properties declared only on a derived type are found.
					System.Reflection.PropertyInfo p = component.GetType().GetProperty(Name);
					if (p != null)
						return p.GetValue(component, null);
				}
				return null;
			}

			/// <summary>
			/// Sets the current value of the property
			/// </summary>
			/// <param name="component">Component</param>
			/// <param name="value">New value</param>
			public override void SetValue(object component, object value)
			{

				// Null values are ignored, so a property can never be cleared through this
				// descriptor.
				if (value != null)
				{
					if (component != null)
					{
						System.Reflection.PropertyInfo p = component.GetType().GetProperty(Name);

						if (p != null)
						{
							// Only an exact type match is assigned directly; derived types and
							// boxed values of another type go through the converter.
							if (value.GetType() == p.PropertyType)
							{
								p.SetValue(component, value, null);
							}
							else
							{
								// When the converter cannot take the value's type, the assignment
								// is dropped without any error.
								if (Converter.CanConvertFrom(value.GetType()))
								{
									p.SetValue(component, Converter.ConvertFrom(value), null);
								}
							}
						}
					}
				}
			}
			#endregion
		}
        
		#endregion
    }
}
