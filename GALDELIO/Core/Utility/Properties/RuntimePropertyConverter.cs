/*
 * Rebuilds an object's property descriptors at runtime so a property grid shows attributes
 * computed from the object's current state. Each property returned by the base sorter is checked
 * in turn. Each RuntimeChangerAttribute becomes a new attribute built from the value of another
 * property on the same instance. Each LocalizedCategoryAttribute is rebuilt from its key and
 * context. The new attributes are layered onto a copy of the descriptor, properties that end up
 * not browsable are dropped, and the rest keep the base order.
 */
namespace GALDELIO.Core.Utility.Properties
{
	using System;
	using System.ComponentModel;
	using System.Reflection;

	public class RuntimePropertyConverter : PropertySorter
	{
		/// <summary>
		/// Returning true makes designers expand the object and call GetProperties for its members.
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection properties = base.GetProperties(context, value, attributes);

			PropertyDescriptor[] descriptors = new PropertyDescriptor[properties.Count];

			// propNames is filled in step with descriptors so the final Sort keeps the base order;
			// a skipped property's name is overwritten by the next one, since count does not
			// advance.
			string[] propNames = new string[properties.Count];

			int count = 0;

			foreach (PropertyDescriptor descriptor in properties)
			{
				PropertyDescriptor resultDescriptor = descriptor;
				propNames[count] = descriptor.Name;

				AttributeCollection attrs = descriptor.Attributes;

				if (attrs != null && attrs.Count > 0)
				{
					Attribute[] newAttrs = new Attribute[attrs.Count];

					int countAttr = 0;

					foreach (Attribute attr in attrs)
					{
						if (attr is RuntimeChangerAttribute == true)
						{
							object[] attributesReplacements = null;
							// When the reflected property exists, all its RuntimeChangerAttribute
							// instances, inherited ones included, are applied; otherwise only this
							// descriptor attribute is.
							PropertyInfo property = value.GetType().GetProperty(descriptor.Name);

							if (property != null)
							{
								attributesReplacements = property.GetCustomAttributes(typeof(RuntimeChangerAttribute), true);
							}
							else
							{
								attributesReplacements = new object[] { attr };
							}

							if (attributesReplacements != null && attributesReplacements.Length > 0)
							{
								foreach (object attributeReplacement in attributesReplacements)
								{
									RuntimeChangerAttribute runtimeAttr = (RuntimeChangerAttribute)attributeReplacement;

									// Reads the named public instance property of value to use as
									// the constructor argument; for example, false with
									// AttributeType BrowsableAttribute yields new
									// BrowsableAttribute(false), which hides the property below.
									object propertyValue = value.GetType().InvokeMember(runtimeAttr.Property, BindingFlags.FlattenHierarchy | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty, null, value, new object[0]);

									Attribute changedAttr = null;

									if (propertyValue != null)
									{
										changedAttr = runtimeAttr.AttributeType.InvokeMember(string.Empty, BindingFlags.CreateInstance, null, null, new object[] { propertyValue }) as Attribute;
									}
									else
									{
										// A null value selects the parameterless constructor.
										changedAttr = runtimeAttr.AttributeType.InvokeMember(string.Empty, BindingFlags.CreateInstance, null, null, null) as Attribute;
									}

									if (changedAttr != null)
									{
										newAttrs[countAttr++] = changedAttr;
									}
								}
							}
						}

						if (attr is LocalizedCategoryAttribute == true)
						{
							LocalizedCategoryAttribute categoryAttr = (LocalizedCategoryAttribute)attr;
							// A fresh instance from the same key and context replaces the
							// descriptor's category attribute.
							CategoryAttribute changedCategoryAttr = new LocalizedCategoryAttribute(categoryAttr.myLocalizationKey, categoryAttr.myContext);

							newAttrs[countAttr++] = changedCategoryAttr;
						}
					}

					if (countAttr < newAttrs.Length)
					{
						// Slots stay empty when a constructed object is not an Attribute or when
						// other attribute kinds are met, so the array is trimmed.
						Array.Resize<Attribute>(ref newAttrs, countAttr);
					}

					if (newAttrs.Length > 0)
					{
						// CreateProperty keeps the original attributes and lets the new ones
						// override those of the same type.
						PropertyDescriptor propertyDescriptor = TypeDescriptor.CreateProperty(descriptor.ComponentType, descriptor, newAttrs);

						if (propertyDescriptor != null)
						{
							resultDescriptor = propertyDescriptor;

							if (!propertyDescriptor.IsBrowsable)
							{
								continue;
							}
						}
					}
				}

				descriptors[count++] = resultDescriptor;
			}

			if (count < properties.Count)
			{
				Array.Resize<PropertyDescriptor>(ref descriptors, count);
				Array.Resize<string>(ref propNames, count);
			}

			PropertyDescriptorCollection changedCollection = new PropertyDescriptorCollection(descriptors);

			// Sorting by the collected names leaves the descriptors in the order the base
			// returned.
			return changedCollection.Sort(propNames);
		}
	}
}
