namespace GALDELIO.CPro2DBase.OCC.Algo {
	internal partial class PropertyContourRouting {
		private ContourRoutingAlgo myModel;
	}
}
