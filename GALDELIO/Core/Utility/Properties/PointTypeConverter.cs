using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections;
using System.Reflection;
using GALDELIO.Core.Client;
using System.Collections.Generic;

namespace GALDELIO.Core.Utility.Properties
{
	/// <summary>
	/// This converter is a read only type converter.
	/// </summary>
	public class ReadOnlyPointTypeConverter : TypeConverter
	{
		/// <summary>
		/// Determines whether this instance can convert the specified source type.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="destinationType">Type of the destination.</param>
		/// <returns>
		/// 	<c>true</c> if this instance can convert the specified destination type; otherwise, <c>false</c>.
		/// </returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Only conversion to string is offered, and ConvertFrom is not overridden, so the text
			// shown cannot be typed back into a point.
			return destinationType == typeof(string);
		}
		/// <summary>
		/// Converts the given value to the destination type.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="culture">The culture.</param>
		/// <param name="value">The value.</param>
		/// <param name="destinationType">Type of the destination.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// The exact type test means a subclass of Point2D falls through to the base converter
			// and is not shown in user units.
			if (destinationType == typeof(string) && value != null && value.GetType() == typeof(Point2D))
			{
				Point2D pt = value as Point2D;
				if (pt.IsValid())
				{
					int precision;
					precision = NumberProvider.GetDefaultPrecision(MeasureType.Length);
					// Each coordinate is converted from the internal length to the user's length
					// unit, then formatted with the default length precision. The result reads
					// "(x; y)"; the semicolon keeps the two numbers apart in cultures that use a
					// comma as the decimal mark.
					return string.Format($"({NumberProvider.DoubleToString(UnitSystem.ConvertToUserValue(pt.X, MeasureType.Length), precision)}; {NumberProvider.DoubleToString(UnitSystem.ConvertToUserValue(pt.Y, MeasureType.Length), precision)})");
				}

				// A point that fails IsValid shows a translated placeholder instead of
				// coordinates.
				return TranslationController.tr("< - form 2>", "GALDELIO.Core.Utility.Properties.ReadOnlyPointTypeConverter");
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Converts a Point2D value recursively into a string.
	/// </summary>
	public class PointTypeConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Determines whether [can convert to] [the specified context].
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="destinationType">Type of the destination.</param>
		/// <returns>
		///   <c>true</c> if [can convert to] [the specified context]; otherwise, <c>false</c>.
		/// </returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Only conversion to string is offered. Editing goes through the expanded
			// sub-properties that ExpandableObjectConverter supplies.
			return destinationType == typeof(string);
		}
		/// <summary>
		/// Converts the given value to the destination type.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="culture">The culture.</param>
		/// <param name="value">The value.</param>
		/// <param name="destinationType">Type of the destination.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// The exact type test means a subclass of Point2D falls through to the base converter.
			if (destinationType == typeof(string) && value != null && value.GetType() == typeof(Point2D))
			{
				Point2D pt = value as Point2D;
				if (pt.IsValid())
				{
					int precision;
					precision = NumberProvider.GetDefaultPrecision(MeasureType.Length);
					// The format matches ReadOnlyPointTypeConverter, so editable and read-only
					// points read the same in the grid.
					return string.Format($"({NumberProvider.DoubleToString(UnitSystem.ConvertToUserValue(pt.X, MeasureType.Length), precision)}; {NumberProvider.DoubleToString(UnitSystem.ConvertToUserValue(pt.Y, MeasureType.Length), precision)})");
				}

				// A point that fails IsValid shows a translated placeholder instead of
				// coordinates.
				return TranslationController.tr("< - form 2>", "GALDELIO.Core.Utility.Properties.ReadOnlyPointTypeConverter");
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// Converts a Point2D array into a string.
	/// </summary>
	public class PointListTypeConverter : ArrayConverter
	{
		/// <summary>
		/// Determines whether [can convert to] [the specified context].
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="destinationType">Type of the destination.</param>
		/// <returns>
		///   <c>true</c> if [can convert to] [the specified context]; otherwise, <c>false</c>.
		/// </returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Only conversion to string is offered, so the list is edited through its per-point
			// rows and never as text.
			return destinationType == typeof(string);
		}
		/// <summary>
		/// Converts the given value to the destination type.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="culture">The culture.</param>
		/// <param name="value">The value.</param>
		/// <param name="destinationType">Type of the destination.</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null && value.GetType() == typeof(Point2D[]))
			{
				Point2D[] pa = value as Point2D[];
				// The collapsed row shows only the number of points. The rows for each point come
				// from GetProperties.
				return TranslationController.format("Pointlist ({0})", this, pa.Length);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Returns whether this object supports properties, using the specified context.
		/// </summary>
		/// <param name="context"><see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <returns><see langword="true"/> if the edited property is a Point2D array; otherwise, <see langword="false"/>.</returns>
		public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			// Rows are offered only when the grid supplies a context and the edited property is
			// declared exactly as Point2D[]. Without a context the list stays collapsed.
			return context != null && context.PropertyDescriptor != null && context.PropertyDescriptor.PropertyType == typeof(Point2D[]);
		}
		/// <summary>
		/// Gets the properties for the point array, using a specified context and attributes.
		/// </summary>
		/// <param name="context"><see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="value">An <see cref="System.Object"/> that specifies the value object for which to retrieve properties.</param>
		/// <param name="attributes">An array of type <see cref="System.Attribute"/> that will be used as a filter.</param>
		/// <returns>A <see cref="System.ComponentModel.PropertyDescriptorCollection"/> with the properties that are exposed for this data type, or <see langword="null"/> if there are no properties.</returns>
		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes)
		{
			// The exact type test means arrays of other element types go to the base
			// ArrayConverter.
			if (value != null && value.GetType() == typeof(Point2D[]))
			{
				Point2D[] values = value as Point2D[];
				// All row descriptors share this one list, so the index n given to each descriptor
				// addresses the point at the same position as in the array.
				IList<Point2D> points = new List<Point2D>(values);
				int count = points.Count;
				PropertyDescriptor[] desc = new PropertyDescriptor[count];
				// An empty array gives an empty collection, so the count shows 0 and nothing
				// expands.
				for (int n = 0; n < count; n++)
					desc[n] = new PointValueDescriptor(points, n, false);
				// The collection is marked read-only, so rows cannot be added or removed from the
				// grid. The point count is fixed when the rows are built.
				return new PropertyDescriptorCollection(desc, true);
			}
			return base.GetProperties(context, value, attributes);
		}
	}

	/// <summary>
	/// Converts a Point2D array into a string.
	/// </summary>
	public class PointListReadOnlyTypeConverter : PointListTypeConverter
	{
		/// <summary>
		/// Gets the properties for the point array, using a specified context and attributes.
		/// </summary>
		/// <param name="context"><see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="value">An <see cref="System.Object"/> that specifies the value object for which to retrieve properties.</param>
		/// <param name="attributes">An array of type <see cref="System.Attribute"/> that will be used as a filter.</param>
		/// <returns>A <see cref="System.ComponentModel.PropertyDescriptorCollection"/> with the properties that are exposed for this data type, or <see langword="null"/> if there are no properties.</returns>
		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes)
		{
			// Arrays of other element types go to the base ArrayConverter.
			if (value != null && value.GetType() == typeof(Point2D[]))
			{
				Point2D[] values = value as Point2D[];
				IList<Point2D> points = new List<Point2D>(values);
				int count = points.Count;
				PropertyDescriptor[] desc = new PropertyDescriptor[count];
				for (int n = 0; n < count; n++)
					desc[n] = new PointValueDescriptor(points, n, true);
				return new PropertyDescriptorCollection(desc, true);
			}
			return base.GetProperties(context, value, attributes);
		}
	}
}
