using System;
using System.Collections.Generic;
using System.Globalization;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.OCC.UnmanagedCommon;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo {
	public partial class PropertyAperture {
		/// <summary>Labels of the aperture shapes by shape code; the shape type converter reads them.</summary>
		internal Dictionary<int, string> myTypes;
		private ApertureListModel myModel;
		private int sel_count;

		/// <summary>
		/// Gets a dimension (0 to 3) of the attached aperture; 0 when it has none.
		/// </summary>
		private double getDimension(int theIndex) {
			NativeObject aperture = attached();
			string value;
			return aperture != null && aperture.Values.TryGetValue("Dimension" + theIndex, out value)
				? double.Parse(value, CultureInfo.InvariantCulture) : 0.0;
		}

		/// <summary>
		/// Sets a dimension (0 to 3) of the attached aperture.
		/// </summary>
		private void setDimension(int theIndex, double theValue) {
			NativeObject aperture = attached();
			if (aperture != null) {
				aperture.Values["Dimension" + theIndex] = theValue.ToString("R", CultureInfo.InvariantCulture);
				myDocument.ObjectModified(aperture.ID);
				RaiseObjectModified(GALDELIO.Core.IContracts.ViewType.PropertyView);
			}
		}

		/// <summary>
		/// Gets the kind of measure a dimension (1 to 3) of the attached aperture has: all are
		/// lengths.
		/// </summary>
		private Enum getMeasureType(int theIndex) {
			return MeasureType.Length;
		}

		private NativeObject attached() {
			return myDocument == null || myDocument.Native == null ? null : myDocument.Native.GetObject(ID);
		}
	}
}
