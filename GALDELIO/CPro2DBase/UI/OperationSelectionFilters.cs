/*
 * Restricts which objects selection accepts by keeping a bit mask of object categories and
 * installing a filter with the selection controller whenever the mask is not the full set.
 * SwitchModeOnOff edits the mask and IsModeOnOff reports it per mode. The nested filter judges
 * each object ID by its document object type, then its geometric type. One shared filter instance
 * is removed and reinstalled by updateFilter on every mask change, document change and operation
 * start, and stopping removes it.
 */
using System.Runtime.CompilerServices;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.CPro2DBase.UI
{
	internal sealed partial class OperationSelectionFilters : OperationController, IVariform
	{
		private FilterType myFilterType = FilterType.All;
		/// <summary>
		/// One instance for the operation's lifetime, so HasFilter and RemoveFilter find the same
		/// object that was installed.
		/// </summary>
		private readonly TypeSelectionFilter myFilter = new TypeSelectionFilter();

		public OperationSelectionFilters()
			: base((int)OperationID2DBase.SelectionFilters)
		{
			// Keeps the filter's model on whichever document becomes current.
			UILogicController.Instance.DocumentSet += OnDocumentSet;
		}

		[System.Flags]
		public enum FilterType
		{
			None = 0,
			OpenOrClosedPath = 0x01,
			Polygon = 0x02,
			Circle = 0x04,
			Rectangle = 0x08,
			Text = 0x10,
			Flash = 0x20,
			Toolpath = 0x40,
			Other = 0x80,
			All = 0xFF
		}

		public partial class TypeSelectionFilter : ISelectionFilter
		{
			/// <summary>
			/// Uses the FilterType bit layout; 255 accepts everything.
			/// </summary>
			private int myType;
			private readonly GeomEditorModel myModel;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public TypeSelectionFilter()
			{
				myType = 255;
				// Starts on the document current at construction; SetDocument replaces it later.
				myModel = new GeomEditorModel(UILogicController.Document as OccDocument);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetFilterType(FilterType theType)
			{
				myType = (int)theType;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetDocument(OccDocument theDoc)
			{
				myModel.Document = theDoc;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool IsOk(int theObjectID)
			{
				bool result = false;
				if (myType == 255)
				{
					return true;
				}
				result = true;
				ObjectType objectType = UILogicController.Document.GetObjectType(theObjectID);
				// Only area fills, laminates and machine layers are filtered; any other object
				// type passes whatever the mask.
				if (objectType != ObjectType._AreaFill && objectType != ObjectType.Laminate && objectType != ObjectType.MachineLayer)
				{
					return result;
				}
				result = false;
				// Laminates pass on bit 0x10 and machine layers on 0x40 without a geometry lookup.
				if ((myType & 0x10) != 0 && objectType == ObjectType.Laminate)
				{
					return true;
				}
				if ((myType & 0x40) != 0 && objectType == ObjectType.MachineLayer)
				{
					return true;
				}
				// An empty mask rejects all three filtered types.
				if (myType == 0)
				{
					return false;
				}
				GeomObjectType type = myModel.GetObjectType(theObjectID);
				// Bit 0x01 admits lines and arcs, 0x02 circles, 0x04 polygons and pads, 0x08
				// drills and repeating drills, 0x20 copper tech grids; other geometry is rejected.
				if ((myType & 0x01) != 0 && (type == GeomObjectType.GEOM_LINE || type == GeomObjectType.GEOM_ARC))
				{
					result = true;
				}
				else if ((myType & 0x02) != 0 && type == GeomObjectType.GEOM_CIRCLE)
				{
					result = true;
				}
				else if ((myType & 0x04) != 0 && (type == GeomObjectType.GEOM_POLYGON || type == GeomObjectType.GEOM_PAD))
				{
					result = true;
				}
				else if ((myType & 0x08) != 0 && (type == GeomObjectType.GEOM_DRILL || type == GeomObjectType.GEOM_REPEATING_DRILL))
				{
					result = true;
				}
				else if ((myType & 0x20) != 0 && type == GeomObjectType.GEOM_COPPER_TECH_GRID)
				{
					result = true;
				}
				return result;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsModeOnOff(int theMode)
		{
			// Full mask: any non-zero mode reads on. Empty mask: only mode 0 reads on. Otherwise
			// mode 255 reads off and other modes by bit overlap.
			if (myFilterType == FilterType.All)
			{
				return theMode != 0;
			}
			if (myFilterType == 0)
			{
				return theMode == 0;
			}
			if (theMode != 255)
			{
				return (theMode & (int)myFilterType) != 0;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SwitchModeOnOff(int theMode, bool theOn)
		{
			int filterMask = (int)myFilterType;
			if (theOn)
			{
				if (theMode == 0)
				{
					filterMask = 0;
				}
				else
				{
					// From the full mask, turning one mode on starts from empty, so only that mode
					// stays set.
					if (myFilterType == FilterType.All)
					{
						filterMask = 0;
					}
					filterMask |= theMode;
					// Seven low bits set becomes the full mask, e.g. 0x3F plus mode 0x40 gives
					// 0x7F, stored as 0xFF, which installs no filter.
					if (filterMask == 127)
					{
						filterMask = 255;
					}
				}
			}
			else if (theMode != 255 && theMode != 0)
			{
				// Turning off 0 or 255 changes nothing; other modes clear their bits, e.g. 0xFF
				// minus 0x01 gives 0xFE.
				filterMask &= ~theMode;
			}
			myFilterType = (FilterType)filterMask;
			updateFilter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDocumentSet(object sender, DocumentEventArgs args)
		{
			OccDocument theDoc = null;
			// A null argument keeps the filter on its previous document.
			if (args == null)
			{
				return;
			}
			// A document that is not an OccDocument sets the model's document to null.
			theDoc = args.Document as OccDocument;
			myFilter.SetDocument(theDoc);
			updateFilter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void updateFilter()
		{
			// Removing first avoids installing the shared instance twice; the full mask installs
			// nothing, leaving selection unfiltered.
			removeFilter();
			if (myFilterType != FilterType.All)
			{
				myFilter.SetFilterType(myFilterType);
				UILogicController.SelectionController.InstallFilter(myFilter);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void removeFilter()
		{
			if (UILogicController.SelectionController.HasFilter(myFilter))
			{
				UILogicController.SelectionController.RemoveFilter(myFilter);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool IsValid(int theOtherOperationID)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void startOperation()
		{
			updateFilter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void stopOperation()
		{
			// Only the filter is removed; the mask is kept for the next start.
			removeFilter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void abortOperation()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void commitOperation()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void resumeOperation()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void suspendOperation()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return OperationStack.ToString(this);
		}
	}
}
