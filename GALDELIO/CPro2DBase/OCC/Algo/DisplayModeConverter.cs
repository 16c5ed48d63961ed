/*
 * Supplies a property grid with a fixed drop-down of display mode names for a PropertyPhase,
 * translating each key in the phase's display mode list; any other context gets an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	public class DisplayModeConverter : TypeConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// The exact type test excludes subclasses of PropertyPhase, which fall through to the
			// empty collection.
			if (context != null && context.Instance != null && context.Instance.GetType() == typeof(PropertyPhase))
			{
				PropertyPhase propertyPhase = context.Instance as PropertyPhase;
				List<string> list = new List<string>(propertyPhase.myDisplayModesKeys.Count);
				for (int i = 1; i <= propertyPhase.myDisplayModesKeys.Count; i++)
				{
					list.Add(TranslationController.tr(propertyPhase.myDisplayModesKeys[i], propertyPhase));
				}
				return new StandardValuesCollection(list);
			}
			return new StandardValuesCollection(null);
		}
	}
}
