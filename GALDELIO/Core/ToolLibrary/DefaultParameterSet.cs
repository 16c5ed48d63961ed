/*
 * A parameter set whose XML serialization goes through one driver instance, built once by the
 * static constructor and shared by all instances; a new set can start empty or take another set's
 * values.
 */
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Xml;

namespace GALDELIO.Core.ToolLibrary
{
	public class DefaultParameterSet : GALDELIO.Core.ToolLibrary.ParameterSet
	{
		/// <summary>
		/// Shared by every instance, so GetXmlDriver never allocates a driver.
		/// </summary>
		private static readonly DefaultParameterSetXmlDriver myDriverInstance;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override global::GALDELIO.Core.Utility.Xml.XmlSerializeDriver GetXmlDriver()
		{
			return myDriverInstance;
		}
		public DefaultParameterSet()
		{
		}

		/// <summary>
		/// A default parameter set with the values of the given set.
		/// </summary>
		public DefaultParameterSet(ParameterSet theParameterSet)
		{
			Copy(theParameterSet);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static DefaultParameterSet()
		{
			myDriverInstance = new global::GALDELIO.Core.ToolLibrary.DefaultParameterSetXmlDriver();
		}
	}
}
