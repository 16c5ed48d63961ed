namespace GALDELIO.Core.OCC.Common {

	using System;
	using System.Collections.Generic;
	using GALDELIO.Core.IContracts;

	/// <summary>
	/// Stores an extended selection.
	/// </summary>
	public partial class SelectionDataEx : GALDELIO.Core.OCC.Common.SelectionData {

		#region Attribute

		protected IList<int> myLayers;
		protected IList<int> myRefList;
		protected ISelectionView mySourceView;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public SelectionDataEx() {
		}

		/// <summary>
		/// Returns the list of layers containing the selected objects.
		/// </summary>
        /// <returns>A list containing the ToolLibrary indexes of involved Layers.</returns>
		public IList<int> GetReferencedLayers() {
			// Computed lazily on first request.
			if(this.myLayers == null) {
				this.computeSelection();
			}
			return this.myLayers;
		}

        /// <summary>
        /// Get all used/referenced objects.
        /// </summary>
        /// <param name="theFilters">Filter for result list. May be null if empty but is recommended for several internal use-cases. (=> use GetReferencedObjects() without parameters e.g.)</param>
        /// <param name="theSourceView">The view</param>
		public IList<int> GetReferencedObjects(IList<ISelectionFilter> theFilters, ISelectionView theSourceView) {
			// The cache is rebuilt when never computed or when the view differs by reference from
			// the one last used; a null view counts as a different view from any set one.
			if (this.myRefList == null || !object.ReferenceEquals(this.mySourceView, theSourceView)) {
				this.mySourceView = theSourceView;
				this.computeSelection();
			}
			if (theFilters == null || theFilters.Count == 0) {
				return this.myRefList;
			}
			IList<int> fullList = this.myRefList;
			IList<int> filtered = new List<int>(fullList);
			this.myRefList = filtered;
			try {
				this.filterRefObjects(theFilters);
			}
			finally {
				this.myRefList = fullList;
			}
			return filtered;
		}
		
		public IList<int> GetReferencedObjects(IList<ISelectionFilter> theFilters) {
			return this.GetReferencedObjects(theFilters, null);
		}

		public IList<int> GetReferencedObjects(ISelectionView theSourceView) {
			return this.GetReferencedObjects(null, theSourceView);
		}

		public IList<int> GetReferencedObjects() {
			return this.GetReferencedObjects(null, null);
		}

		/// <summary>
		/// Copy the selection to another selection
		/// </summary>
		/// <param name="theDestination">The destination selection</param>
		public override void CopyTo(GALDELIO.Core.OCC.Common.SelectionData theDestination) {
			SelectionDataEx selection = null;
			base.CopyTo(theDestination);
			if (theDestination != null && typeof(GALDELIO.Core.OCC.Common.SelectionDataEx).IsInstanceOfType(theDestination)) {
				selection = theDestination as GALDELIO.Core.OCC.Common.SelectionDataEx;
				// Empty or null lists are not copied, so the destination keeps whatever it already
				// held.
				if(this.myLayers != null && this.myLayers.Count > 0) {
					selection.myLayers = new List<int>(this.myLayers);
				}
				if (this.myRefList != null && this.myRefList.Count > 0) {
					selection.myRefList = new List<int>(this.myRefList);
				}
			}
		}

		public virtual void AppendToSelection(IList<int> theObjects, bool updateRefObjs) {
			this.AppendToSelection(theObjects, updateRefObjs, null);
		}

		/// <summary>
		/// Setting the caches to null marks them stale, so the next getter call recomputes them.
		/// </summary>
		protected override void clearComputed() {
			base.clearComputed();
			this.myLayers = null; 
			this.myRefList = null; 
		}

		protected override void initData() {
            int iNbTypes = 0;
			// An empty map gets a dictionary with no initial capacity; otherwise the capacity is
			// one slot per ObjectType value.
			if (PlateauWSP_MapFonctions.fMap_IsEmpty(ref this.mySelMapWSP)) {
				iNbTypes = 0;
			}
			else {
				iNbTypes = System.Enum.GetValues(typeof(ObjectType)).Length;
			}
			this.myTypeToObjs = new Dictionary<ObjectType, IList<int>>( iNbTypes );
			this.myLayers = new List<int>();
			this.myRefList = new List<int>();
		}

		private void filterRefObjects(IList<ISelectionFilter> theFilters) {
			int indefiant;
			int[] converted = null;
			if (theFilters == null || theFilters.Count == 0) {
				return;
			}
			// The filter loop walks a snapshot, so removing entries from myRefList does not shift
			// the indexes being walked.
			converted = new int[this.myRefList.Count];
			this.myRefList.CopyTo(converted, 0);
			for(indefiant = 0; indefiant < converted.Length; indefiant++) {
				if (!Module1.IsOk(theFilters, converted[indefiant])) {
					// Filtering changes myRefList in place; the caller swaps in a copy so the
					// cache keeps the full list. Remove drops one occurrence per failing entry
					// in the snapshot.
					this.myRefList.Remove(converted[indefiant]);
				}
			}
		}
	}

}
