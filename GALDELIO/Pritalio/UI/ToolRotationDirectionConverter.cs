/*
 * Supplies a property grid with a fixed, exclusive list of two translated tool-rotation labels and
 * maps between those labels and GeomArcDirection. Index 0 stands for CounterClockwise and index 1
 * for Clockwise, and an unmatched input falls back to CounterClockwise in both directions. The
 * label array is built once by the static constructor and shared by the instance overrides and the
 * static helpers.
 */
using GALDELIO.CPro2DBase.UI;
using global::System;
using global::System.ComponentModel;
using global::GALDELIO.Core.Utility;
using global::GALDELIO.CPro2DBase.UI;

namespace GALDELIO.Pritalio.UI
{
	internal partial class SettingsCAM
	{
		internal class ToolRotationDirectionConverter : StringConverter
		{
			private static string[] myValues;

			public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
			{
				return new StandardValuesCollection(myValues);
			}

			/// <summary>
			/// Returning true limits the grid to the listed labels, so free text cannot be entered.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext theContext)
			{
				return true;
			}

			/// <summary>
			/// The argument is cast to string, so a non-string object throws InvalidCastException;
			/// null matches neither label and yields CounterClockwise.
			/// </summary>
			public static GeomArcDirection GetEnumValue(object theValue)
			{
				if ((string)theValue == myValues[0])
				{
					return GeomArcDirection.CounterClockwise;
				}
				if ((string)theValue == myValues[1])
				{
					return GeomArcDirection.Clockwise;
				}
				return GeomArcDirection.CounterClockwise;
			}

			public static string GetStringValue(GeomArcDirection theValue)
			{
				if (theValue == GeomArcDirection.CounterClockwise)
				{
					return myValues[0];
				}
				if (theValue == GeomArcDirection.Clockwise)
				{
					return myValues[1];
				}
				return myValues[0];
			}

			static ToolRotationDirectionConverter()
			{
				string[] values = new string[2];
				values[0] = TranslationController.tr("");
				values[1] = TranslationController.tr("");
				myValues = values;
			}
		}
	}
}
