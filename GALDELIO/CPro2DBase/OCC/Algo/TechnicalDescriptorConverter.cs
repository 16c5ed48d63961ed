/*
 * Marks values as an exclusive drop-down list but supplies none; GetStandardValues is inherited
 * from TypeConverter unchanged.
 */
using System.ComponentModel;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	public class TechnicalDescriptorConverter : TypeConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
