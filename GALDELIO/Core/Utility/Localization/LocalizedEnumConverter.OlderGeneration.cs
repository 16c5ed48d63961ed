/*
 * Converts enum values to and from display strings for System.ComponentModel type conversion. A
 * field's DescriptionAttribute text, passed with the enum type through TranslationController.tr,
 * is the string shown, and fields without one fall back to their plain name. ConvertFrom reverses
 * this by translating each field's description and matching it against the input, so a round trip
 * depends on both directions using the same lookup.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility.Localization
{
	public class LocalizedEnumConverter : EnumConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocalizedEnumConverter(Type theType)
			: base(theType)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CanConvertTo(ITypeDescriptorContext theContext, Type theDestType)
		{
			return theDestType == typeof(string);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object ConvertTo(ITypeDescriptorContext theContext, CultureInfo theCulture, object theValue, Type theDestType)
		{
			// Maps the value to its declared field name so that field's attributes can be read.
			FieldInfo field = EnumType.GetField(Enum.GetName(EnumType, theValue));
			DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
			if (descriptionAttribute != null)
			{
				return TranslationController.tr(descriptionAttribute.Description, theValue.GetType());
			}
			return theValue.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool CanConvertFrom(ITypeDescriptorContext theContext, Type theSrcType)
		{
			return theSrcType == typeof(string);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object ConvertFrom(ITypeDescriptorContext theContext, CultureInfo theCulture, object theValue)
		{
			FieldInfo[] fields = EnumType.GetFields();
			foreach (FieldInfo field in fields)
			{
				DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
				// Compares the input with each translated description, in the order GetFields
				// returns the fields; the first match wins.
				if (descriptionAttribute != null && (string)theValue == TranslationController.tr(descriptionAttribute.Description, EnumType))
				{
					return Enum.Parse(EnumType, field.Name);
				}
			}
			// When no description matched, the text is parsed as a member name, such as ToString
			// output for a field without a description.
			return Enum.Parse(EnumType, (string)theValue);
		}
	}
}
