using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo {
	public partial class PropertyPhase {
		private PhaseModel myModel;
		private Dictionary<int, string> myTechDescriptors;
		/// <summary>Translation keys of the display modes 1 to 3; the display mode converter reads them.</summary>
		internal Dictionary<int, string> myDisplayModesKeys;
		private int sel_count;
	}
}
