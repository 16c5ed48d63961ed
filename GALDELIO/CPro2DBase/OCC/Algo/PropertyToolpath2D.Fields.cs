namespace GALDELIO.CPro2DBase.OCC.Algo {
	public partial class PropertyToolpath2D {
		private int myChildCount;
		private double myLengthDown;
		private double myLengthUp;
		private int myElementsAll;
		private int myElementsSeg;
		private int myElementsArc;
		private int myElementsPnt;
		private string myGroup;
		private int sel_count;
	}
}
