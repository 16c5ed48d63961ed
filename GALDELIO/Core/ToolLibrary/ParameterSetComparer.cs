using System;
using System.Collections.Generic;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// This class implements a compare interface for tool parameter sets
	/// </summary>
	internal class ParameterSetComparer : IEqualityComparer<ParameterSet>
	{
		/// <summary>
		/// Compares the Diameter of two Parameter sets
		/// </summary>
		/// <param name="x">first parameter to compare</param>
		/// <param name="y">second parameter to compare</param>
		/// <returns>true if Diameter is equal</returns>
		bool IEqualityComparer<ParameterSet>.Equals(ParameterSet x, ParameterSet y) {
			// Diameters closer than 0.00001 count as equal, e.g. 5.000004 and 5.000008. A null
			// argument throws when its Diameter is read.
			if (Math.Abs(x.Diameter - y.Diameter) < 0.00001) {
				return true;
			}
			return false;
		}


		/// <summary>
		/// Hash Code 
		/// </summary>
		/// <param name="obj">Parameter set</param>
		/// <returns>returns the same value for every parameter set</returns>
		int IEqualityComparer<ParameterSet>.GetHashCode(ParameterSet obj) {
			// Equality uses a tolerance, so all sets share one hash to keep equal items together.
			return 0;
		}
	}
}
