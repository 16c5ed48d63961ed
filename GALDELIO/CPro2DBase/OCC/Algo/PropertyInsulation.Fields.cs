namespace GALDELIO.CPro2DBase.OCC.Algo {
	internal partial class PropertyInsulation {
		private InsulationAlgo myModel;
		private int sel_count;
	}
}
