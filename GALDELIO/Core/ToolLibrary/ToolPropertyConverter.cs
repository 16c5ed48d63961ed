using System;
using System.ComponentModel;
using System.Globalization;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// Provides a type converter to convert values to and from a tool value validator.
	/// </summary>
	class ToolPropertyConverter : TypeConverter
	{
		/// <summary>
		/// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceType"></param>
		/// <returns></returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(System.String))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}
		/// <summary>
		/// Converts the given object to the type of this converter, using the specified context and culture information.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is String)
			{
				// Conversion goes through a validator only when the property editor is showing a
				// MemberFilter; any other context gets the default conversion.
				if ((context != null) && (context.Instance is MemberFilter))
				{
					String tValue = value as String;
					// The property name is the key used to look up the validator.
					String tPropName = context.PropertyDescriptor.Name;

					ToolValidatorController tCtrl = ToolValidatorController.Instance;
					ToolValidator tValidator = tCtrl.FindToolValidator(tPropName);
					ToolTask tMember = ((MemberFilter)context.Instance).getObject() as ToolTask;

					// If there is no validator for the property, or the filtered object is not a
					// ToolTask, the base converter handles the text.
					if (	(tValidator != null) &&
							(tMember != null))
					{
						// The validator checks the text against the specific tool task, so the
						// same text can be accepted for one tool and refused for another.
						return tValidator.ValidatedConversion(tValue, tMember);
					}
				}
			}

			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(System.String))
			{
				// Throws when value is null, because ToString is called on it directly.
				return value.ToString();
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
