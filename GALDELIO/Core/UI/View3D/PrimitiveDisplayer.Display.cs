using System.Collections.Generic;
using System.Drawing;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.UI.View3D
{
	public partial class PrimitiveDisplayer
	{
		/// <summary>
		/// Displays a primitive in the native context.
		/// </summary>
		/// <returns>the context's key of the primitive.</returns>
		public unsafe int DisplayPrimitive(PrimitiveType theType, IList<double> theParams, Color theColor, int theMode, double theLineWidth)
		{
			Quantity_Color aColor;
			Util.ToQuantityColor(&aColor, theColor);
			double[] aParams = theParams == null ? new double[0] : new List<double>(theParams).ToArray();
			int aKey;
			fixed (double* aValues = aParams)
			{
				aKey = Module1.DisplayContextPrimitive(this.myContext, convertType(theType), aValues, aParams.Length, &aColor, theMode, theLineWidth);
			}
			UpdateTemporaryContext();
			return aKey;
		}

		/// <summary>
		/// Shows a temporary primitive of the native context with new parameters.
		/// </summary>
		public unsafe void DisplayTemporary(int theKey, IList<double> theParams, Color theColor, double theLineWidthOrTransparency, int theMode)
		{
			Quantity_Color aColor;
			Util.ToQuantityColor(&aColor, theColor);
			double[] aParams = theParams == null ? new double[0] : new List<double>(theParams).ToArray();
			fixed (double* aValues = aParams)
			{
				Module1.DisplayContextTemporary(this.myContext, theKey, aValues, aParams.Length, &aColor, theLineWidthOrTransparency, theMode);
			}
			UpdateTemporaryContext();
		}

		/// <summary>
		/// Shows a temporary marker at a location (X, Y); its size and marker kind follow the location in the parameters.
		/// </summary>
		public void DisplayTemporaryPoint(int theKey, IList<double> theLocation, Color theColor, double theSize, MarkerType theMarker, bool theIsSelectable)
		{
			List<double> aParams = new List<double>(theLocation);
			aParams.Add(theSize);
			aParams.Add((double)theMarker);
			DisplayTemporary(theKey, aParams, theColor);
			SetSelectable(theKey, theIsSelectable);
		}
	}
}
