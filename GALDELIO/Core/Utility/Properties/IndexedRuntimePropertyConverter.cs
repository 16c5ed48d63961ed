/*
 * Expands array-typed properties into one entry per element, so each element can be shown and
 * edited on its own. GetProperties wraps each element in an IndexedPropertyDescriptor bound to the
 * array and its index, keeps other properties unchanged, then orders them by a parallel list of
 * names.
 */
namespace GALDELIO.Core.Utility.Properties
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;

	public class IndexedRuntimePropertyConverter : RuntimePropertyConverter
	{
		#region Public Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Boolean GetPropertiesSupported(ITypeDescriptorContext context)
		{
			// Returning true lets designers call GetProperties to expand the value.
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes)
		{
			var propertyDescriptorCollection = base.GetProperties(context, value, attributes);

			var analyticsCategories = new List<PropertyDescriptor>(propertyDescriptorCollection.Count);
			// Holds one name per entry of analyticsCategories, in matching order, because Sort
			// takes a name array.
			var indexedCategories = new List<string>(propertyDescriptorCollection.Count);

			foreach (PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
			{
				if (propertyDescriptor.PropertyType.IsArray)
				{
					// A null array yields no entries, so that property is dropped from the result.
					var values = propertyDescriptor.GetValue(value) as Array;
					// GetLength(0) counts only the first dimension; a 3-element array gives
					// indexes 0, 1 and 2.
					for (var index = 0; values != null && index < values.GetLength(0); index++)
					{
						analyticsCategories.Add(
							new IndexedPropertyDescriptor(propertyDescriptor, values, index));
						if (propertyDescriptor.Name.Contains(""))
						{
							indexedCategories.Add(String.Format(propertyDescriptor.Name, index + 1));
						}
						else
						{
							indexedCategories.Add(String.Format("", propertyDescriptor.Name, index + 1));
						}
					}
				}
				else
				{
					analyticsCategories.Add(propertyDescriptor);
					indexedCategories.Add(propertyDescriptor.Name);
				}
			}

			var analyticsCategoriesArray = new PropertyDescriptor[analyticsCategories.Count];

			analyticsCategories.CopyTo(analyticsCategoriesArray, 0);

			var sortedPropertyDescriptionCollection = new PropertyDescriptorCollection(analyticsCategoriesArray);

			var indexedCategoriesArray = new String[indexedCategories.Count];

			indexedCategories.CopyTo(indexedCategoriesArray, 0);

			// Sort puts descriptors named in the array first, in array order, and any others after
			// them alphabetically.
			return sortedPropertyDescriptionCollection.Sort(indexedCategoriesArray);
		}
		#endregion
	}
}
