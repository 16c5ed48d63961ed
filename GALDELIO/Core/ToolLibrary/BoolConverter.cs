/*
 * Lists the strings "Yes" and "No" as the standard values this converter offers, in that order.
 */
using System.ComponentModel;
using System.Resources;

namespace GALDELIO.Core.ToolLibrary
{
	internal class BoolConverter : MyConverter
	{
		public static readonly string YES;
		public static readonly string NO;
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			string[] values = new string[2];
			values[0] = YES;
			values[1] =  NO;
			return new StandardValuesCollection(values);
		}
		/// <summary>
		/// The static constructor sets both strings before GetStandardValues can read them.
		/// </summary>
		static BoolConverter()
		{
			YES = "Yes";
			NO =  "No";
		}
   }
}
