namespace GALDELIO.Core.OCC.Common {

	using GALDELIO.Core.IContracts;

	public partial class SelectionDataEx {

		/// <summary>
		/// Sorts the selection by type and collects what it references: the selected layers and
		/// the layers of the selected objects, and the selected objects with the objects that lie
		/// on the selected layers.
		/// </summary>
		protected override void computeSelection() {
			base.computeSelection();
			OccDocument document = this.myDocument as OccDocument;
			if (document == null) {
				return;
			}
			LayerModel layers = new LayerModel(document);
			foreach (int id in this.GetSelected()) {
				if (document.GetObjectType(id) == ObjectType.LayerObject) {
					addOnce(this.myLayers, id);
					foreach (int referenced in layers.GetReferencedObjects(id)) {
						addOnce(this.myRefList, referenced);
					}
				}
				else {
					int layer = layers.GetObjectLayer(id);
					if (layer != BaseModel.InvalidID) {
						addOnce(this.myLayers, layer);
					}
					addOnce(this.myRefList, id);
				}
			}
		}

		private static void addOnce(System.Collections.Generic.IList<int> theList, int theID) {
			if (!theList.Contains(theID)) {
				theList.Add(theID);
			}
		}
	}
}
