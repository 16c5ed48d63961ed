#region Using Directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

#endregion

namespace GALDELIO.Core.Utility.Localization
{
	/// <summary>
	/// Localized enum converter used for translation of information texts given by the GALDELIO.Core.TranslationController class
	/// </summary>
	public class LocalizedEnumConverter : EnumConverter
	{
		#region Constructors

		/// <summary>
		/// Creates a converter for the given enum type
		/// </summary>
		/// <param name="theType">Enum type</param>
		public LocalizedEnumConverter(Type theType)
			: base(theType)
		{
		}

		#endregion

		#region Public Static Methods

		/// <summary>
		/// Translate enum value field
		/// </summary>
		/// <param name="theEnumeValue">EnumValue</param>
		public static string TranslateEnumValue(object theEnumeValue)
		{
			// Stays empty for non-enum values and for members without a Description attribute, so
			// callers get an empty string rather than the member name.
			string aRealResult = "";
			Type aType = theEnumeValue.GetType();
			if (aType.IsEnum)
			{
				// Enum.GetName returns null for a value that matches no named member, so combined
				// flag values or out-of-range numbers have no field to look up here.
				string aName = Enum.GetName(aType, theEnumeValue);
				if (aName == null)
					return aRealResult;
				System.Reflection.FieldInfo myFieldInfo =
					aType.GetField(aName);

				System.ComponentModel.DescriptionAttribute nameAttribute =
					Attribute.GetCustomAttribute(myFieldInfo,
					typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute;
				if (nameAttribute != null)
					aRealResult = TranslationController.tr(nameAttribute.Description, aType);
			}

			return aRealResult;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext theContext, Type theDestType)
		{
			// Only string targets are offered, so the property grid never asks this converter for
			// other representations.
			return theDestType == typeof(string);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext theContext, CultureInfo theCulture, object theValue, Type theDestType)
		{
			// Get description string from item's attributes - if it has them...
			string aName = Enum.GetName(EnumType, theValue);
			if (aName == null)
				return theValue.ToString();
			System.Reflection.FieldInfo myFieldInfo = EnumType.GetField(aName);

            // Without a Description attribute the plain member name is shown, and ConvertFrom
            // accepts that name back through its fallback.
            System.ComponentModel.DescriptionAttribute nameAttribute =
                    Attribute.GetCustomAttribute(myFieldInfo,
                typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute;
			if (nameAttribute != null)
				return TranslationController.tr(nameAttribute.Description, theValue.GetType());
			return theValue.ToString();
		}

		/// <summary>
		/// Returns whether this converter can convert the object to the specified type, using the specified context.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext theContext, Type theSrcType)
		{
			// Only strings are accepted as input; the grid passes the edited text here.
			return theSrcType == typeof(string);
		}

		/// <summary>
		/// Converts the given object to the converter's native type.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext theContext, System.Globalization.CultureInfo theCulture, Object theValue)
		{
			// Loop through all values, get description attribute, compare  to string value...
            System.Reflection.FieldInfo[] aList = EnumType.GetFields();
			// Each description is translated again on every call and compared exactly, case
			// included, so the text must match what ConvertTo produced in the same language. The
			// first matching field wins when two members share a translation.
			for (int i = 0; i < aList.Length; i++)
			{
                System.Reflection.FieldInfo myFieldInfo = aList[i];
				System.ComponentModel.DescriptionAttribute nameAttribute =
					Attribute.GetCustomAttribute(myFieldInfo,
					typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute;

				// Fields without a Description attribute are skipped here and are only reached by
				// the name fallback below.
				if (nameAttribute != null)
					if ((string)theValue == TranslationController.tr(nameAttribute.Description, EnumType))
						return Enum.Parse(EnumType, myFieldInfo.Name);
			}
			//otherwise simple enumeration value name
			return Enum.Parse(EnumType, (string)theValue);
		}

		#endregion
	}
}
