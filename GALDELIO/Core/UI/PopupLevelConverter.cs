using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Enables an enummeration control to display a string
	/// </summary>
	internal class PopupLevelConverter : StringConverter
	{
		/// <summary>
		/// The values for the enumeration elements
		/// </summary>
		static object myValues;

		/// <summary>
		/// Initializes the PopupLevelConverter class.  This will
		/// populate the internal values var with the correct values
		/// </summary>
		static PopupLevelConverter()
		{
			// Initialize the standard values.
			string[] names = new string[4];

			// The array order sets the order of the choices shown in the grid list, but the
			// numeric level comes only from the two methods below, not from the array index: here
			// index 2 is Solder Mask Bottom and index 3 is Silkscreen Bottom.
			names[0] = TranslationController.tr("Silkscreen Top");
			names[1] = TranslationController.tr("Solder Mask Top");
			names[2] = TranslationController.tr("Solder Mask Bottom");
			names[3] = TranslationController.tr("Silkscreen Bottom");
			myValues = names;
		}

		/// <summary>
		/// Satisfies the TypeDescriptor.  This converter supports a list of standard
		/// values elsewhere in this file
		/// </summary>
		/// <param name="theContext">converter context (ignored)</param>
		/// <returns>
		/// Returns true to declare to the type descriptor that this converted supports values
		/// </returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
		{
			return true;
		}

		/// <summary>
		/// Satisfies the TypeDescriptor.  Used to retrieve the list of values that this converter supports
		/// </summary>
		/// <param name="theContext">converter context (ignored)</param>
		/// <returns>
		/// Returns a reference to the structure of converted values
		/// </returns>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
		{
			// The same static array backs every call, so the list keeps the names translated when
			// the class was first used.
			return new TypeConverter.StandardValuesCollection((System.Collections.ICollection)myValues);
		}

		/// <summary>
		/// Satisfies the TypeDescriptor.  Used to determine if the list of standard values is
		/// exclusive.  Exclusive means users don't get to define their own values.
		/// </summary>
		/// <param name="theContext">converter context (ignored)</param>
		/// <returns>
		/// return true to indicate to our user interface that the list of values is exclusive
		/// </returns>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext theContext)
		{
			return true;
		}

		/// <summary>
		/// Performs the conversion from the popup level name to the popup level id
		/// </summary>
		/// <param name="theValue">
		/// NOTE: This needs to be a popup level name
		/// </param>
		/// <returns>
		/// return the popup level id
		/// </returns>
		public static int GetPopupLevelLevel(object theValue)
		{
			// Names are compared against the translation at call time, so a name stored under a
			// different language falls through to level 2.
			if ((string)theValue == TranslationController.tr("Silkscreen Top"))
			{
				return 0;
			}
			else if ((string)theValue == TranslationController.tr("Solder Mask Top"))
			{
				return 1;
			}
			else if ((string)theValue == TranslationController.tr("Silkscreen Bottom"))
			{
				return 3;
			}
			else
			{
				// Any name that does not match, including Solder Mask Bottom itself, maps to level
				// 2 (Solder Mask Bottom).
				return 2;
			}
		}

		/// <summary>
		/// Performs the conversion from the popup level id to the popup level name
		/// </summary>
		/// <param name="theValue">
		/// NOTE: This needs to be a popup level id
		/// </param>
		/// <returns>
		/// return the popup level name
		/// </returns>
		public static string GetPopupLevelLevelString(int theValue)
		{
			// Kept as the inverse of GetPopupLevelLevel: any unknown id, such as -1 or 7, gives
			// Solder Mask Bottom, which converts back to 2.
			switch (theValue)
			{
				case 0:
					return TranslationController.tr("Silkscreen Top");
				case 1:
					return TranslationController.tr("Solder Mask Top");
				case 3:
					return TranslationController.tr("Silkscreen Bottom");
				default:
					return TranslationController.tr("Solder Mask Bottom");
			}
		}
	}
}
