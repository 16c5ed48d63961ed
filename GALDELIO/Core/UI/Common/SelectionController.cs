using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources;
using EventArgs = GALDELIO.Core.IContracts.EventArgs.EventArgs;

namespace GALDELIO.Core.UI.Common
{
	/// <summary>
	/// A <see cref="SelectionController"/> manages the access to <see cref="ISelectionData"/>.
	/// <para>All selections from all components should be passed through a <see cref="SelectionController"/> to be
	/// correctly synchronized.</para>
	/// </summary>
	public sealed class SelectionController
	{
		#region Private fields

		/// <summary>
		/// The current monitored selection
		/// </summary>
		private ISelectionData myData;

		/// <summary>
		/// A extension of the monitored selection that contains components of the selected objects (i.e. vias and pads
		/// of a net).
		/// </summary>
		private ISelectionData myDataWithRef;

		/// <summary>
		/// A reference to a document.
		/// </summary>
		private IDocument myDocument;

		/// <summary>
		/// The type of the selection that is managed
		/// </summary>
		private Type mySelectionDataType;

		/// <summary>
		/// The provider of <see cref="ISelectionData"/>
		/// </summary>
		private ISelectionProvider mySelectionProvider;

		/// <summary>
		/// List of <see cref="ISelectionView"/>s, is updated according to the installation of
		/// <see cref="ISelectionView"/>s.
		/// </summary>
		private IList<ISelectionView> mySelectionViews;

		/// <summary>
		/// Flag that is used to detect loops
		/// </summary>
		private bool mySynchronizingSelection;

		/// <summary>
		/// The filters in use
		/// </summary>
		private IList<ISelectionFilter> myFilters;

		#endregion

		#region Private methods

		/// <summary>
		/// Sets the selection type to handle.
		/// <para>If another type than currently managed is given, the type is updated and the current selection is
		/// replaced by an empty selection of the new type.</para>
		/// </summary>
		/// <param name="theType">The type</param>
		private void setSelectionDataType(Type theType)
		{
			// Only types implementing ISelectionData are accepted; any other type throws
			// ArgumentException.
			if (typeof(ISelectionData).IsAssignableFrom(theType) == false)
				throw new ArgumentException(Strings.selectiondatatype_is_invalid, Strings.theType);

			// Setting the same type again keeps the current selection.
			if (mySelectionDataType != theType)
			{
				mySelectionDataType = theType;

				// The reset goes through processSelection, so filters, veto and change events
				// apply. It is skipped while no selection exists yet.
				if (myData != null)
					processSelection(null, createSelectionData());
			}
		}

		/// <summary>
		/// Creates a new selection data object of the right type.
		/// </summary>
		/// <returns>The object</returns>
		private ISelectionData createSelectionData()
		{
			ISelectionData result;
			// This needs a public parameterless constructor. Without one, or if the result is not
			// an ISelectionData, a plain OCC.Common.SelectionData is used instead.
			var constructor = mySelectionDataType.GetConstructor(Type.EmptyTypes);
			result = constructor == null ? null : constructor.Invoke(null) as ISelectionData;

			if (result == null)
				result = new OCC.Common.SelectionData();

			// Each new selection is bound to the current document. This is null until
			// OnAfterSetNewDocument has run.
			if (result != null)
				result.Document = myDocument;

			return result;
		}

		/// <summary>
		/// Is called when a key is pressed while the form is focused.
		/// </summary>
		/// <param name="theSender">Sender</param>
		/// <param name="theArgs">Parameters</param>
		private void onKeyPress(object theSender, KeyEventArgs theArgs)
		{
			// Only Escape is acted on. Handled is not set, so the focused control still receives
			// the key.
			if (theArgs != null && Keys.Escape == theArgs.KeyCode)
			{
				// Clear the selection when escape is pressed
				ClearSelected();
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gets or sets the provider of <see cref="ISelectionData"/>.
		/// <para>If null is set, the <see cref="DefaultSelectionProvider"/> is used.</para>
		/// </summary>
		public ISelectionProvider SelectionProvider
		{
			get
			{
				return mySelectionProvider;
			}
			set
			{
				mySelectionProvider = value;

				// Null falls back to the default provider, so mySelectionProvider is never null
				// after a set.
				if (mySelectionProvider == null)
					mySelectionProvider = new DefaultSelectionProvider();

				// If the new provider works with a different data type, the current selection is
				// replaced by an empty one of that type.
				setSelectionDataType(mySelectionProvider.SelectionDataType);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionController"/> class.
		/// </summary>
		/// <param name="theMainFormForKeyPreview">
		/// The form whose focus will induce the <see cref="Form.KeyPreview" /> event.
		/// </param>
		public SelectionController(Form theMainFormForKeyPreview)
		{
			// This must be set before createSelectionData is called below, because that method
			// reads it.
			mySelectionDataType = typeof(OCC.Common.SelectionData);
			mySelectionViews = new List<ISelectionView>();
			mySelectionProvider = new DefaultSelectionProvider();
			myFilters = new List<ISelectionFilter>();

			if (theMainFormForKeyPreview != null)
			{
				// KeyPreview lets the form see KeyDown before the focused child control, so Escape
				// clears the selection wherever the focus is inside the form.
				theMainFormForKeyPreview.KeyPreview = true;
				theMainFormForKeyPreview.KeyDown += onKeyPress;
			}

			mySynchronizingSelection = false;

			// Created last, after the type is known. At this point it carries no document.
			myData = createSelectionData();
		}

		/// <summary>
		/// Clears the selected objects of all types.
		/// </summary>
		public void ClearSelected()
		{
			var tempNewSelection = createSelectionData();

			// Trigger selection change
			processSelection(null, tempNewSelection);
		}

		/// <summary>
		/// Gets the IDs of the selected objects (among all types).
		/// </summary>
		/// <returns>The collection of the selected IDs</returns>
		public IList<int> Selected()
		{
			return Selected(ViewType.View_All);
		}

		/// <summary>
		/// Gets the IDs of the selected objects by <see cref="ViewType"/>.
		/// </summary>
		/// <param name="theType">The type to return</param>
		/// <returns>The collection of the selected IDs of the given type</returns>
		public IList<int> Selected(ViewType theType)
		{
			var tempSelection = SelectedData(theType);

			return tempSelection.GetSelected();
		}

		/// <summary>
		/// Gets the IDs of the selected objects (among all types) as <see cref="ObjectWithComponents"/>
		/// </summary>
		/// <returns>The collection of the selected IDs with components</returns>
		public IList<ObjectWithComponents> SelectedExtended()
		{
			return SelectedExtended(ViewType.View_All);
		}

		/// <summary>
		/// Gets the IDs of the selected objects by <see cref="ViewType"/> as <see cref="ObjectWithComponents"/>.
		/// </summary>
		/// <param name="theType">The type to return</param>
		/// <returns>The collection of the selected IDs of the given type with components</returns>
		public IList<ObjectWithComponents> SelectedExtended(ViewType theType)
		{
			var tempSelection = SelectedData(theType);

			// Get the selected objects
			return tempSelection.GetSelectedExtended();
		}

		/// <summary>
		/// Gets the IDs of the selected objects (among all types) by type of object.
		/// </summary>
		/// <returns>The collection of the selected IDs by type</returns>
		public IDictionary<ObjectType, IList<int>> SelectedByTypes()
		{
			return SelectedByTypes(ViewType.View_All);
		}

		/// <summary>
		/// Gets the IDs of the selected objects by <see cref="ViewType"/> by type of object.
		/// </summary>
		/// <param name="theType">The type to return</param>
		/// <returns>The collection of the selected IDs (of the given type) by type</returns>
		public IDictionary<ObjectType, IList<int>> SelectedByTypes(ViewType theType)
		{
			var tempSelection = SelectedData(theType);

			return tempSelection.GetSelectedByType();
		}

		/// <summary>
		/// Gets the <see cref="ISelectionData"/>.
		/// </summary>
		/// <returns>The selected objects</returns>
		public ISelectionData SelectedData()
		{
			// This is the live stored instance, not a copy.
			return myData;
		}

		/// <summary>
		/// Gets the selected objects with the matching type
		/// </summary>
		/// <param name="theType">The type, if none specified, the complete <see cref="ISelectionData"/> object is
		/// returned</param>
		/// <returns>The corresponing selection data</returns>
		public ISelectionData SelectedData(ViewType theType)
		{
			// Check if no type is given
			if (theType == ViewType.View_All)
				return SelectedData();

			// Create a dummy selection
			var tempSelection = createSelectionData();

			// Get all selected objects from all views
			foreach (var tempView in mySelectionViews)
				// Check if this selection view has a matching type
				if (theType == tempView.Type())
					tempView.Selected(ref tempSelection, true);

			// For a specific type this is a new object filled from the views of that type, not the
			// stored selection. If no view has that type, the result is empty.
			return tempSelection;
		}

		/// <summary>
		/// Sets objects to be selected, identified by their IDs (clears the current selection / overwrites the current
		/// selection).
		/// </summary>
		/// <param name="theObjectIDs">The IDs of the objects to be selected</param>
		public void SetSelected(IEnumerable<int> theObjectIDs)
		{
			SetSelected(theObjectIDs, false);
		}

		/// <summary>
		/// Sets objects to be selected, identified by their IDs.
		/// </summary>
		/// <param name="theObjectIDs">The IDs of the objects to be selected</param>
		/// <param name="theIsAppend">Specifies if to add the specified IDs to the
		/// existing selection.</param>
		public void SetSelected(IEnumerable<int> theObjectIDs, bool theIsAppend)
		{
			var tempNewSelection = createSelectionData();

			// theIsAppend is applied to a freshly created selection, not to the stored one.
			tempNewSelection.SetSelected(theObjectIDs, theIsAppend);

			// A null source means every view is updated, including any view that already shows
			// this selection.
			processSelection(null, tempNewSelection);
		}

		/// <summary>
		/// Sets objects to be selected, identified by their <see cref="ObjectType"/> and ID.
		/// </summary>
		/// <param name="theObjectIDs">The collection of <see cref="ObjectType"/>s and IDs to be selected</param>
		public void SetSelectedExtended(IList<ObjectWithComponents> theObjectIDs)
		{
			SetSelectedExtended(theObjectIDs, false);
		}

		/// <summary>
		/// Sets objects to be selected, identified by their <see cref="ObjectType"/> and ID.
		/// </summary>
		/// <param name="theObjectIDs">The collection of <see cref="ObjectType"/>s and IDs to be selected</param>
		/// <param name="theIsAppend">Specifies if to add the specified items to the existing
		/// selection.</param>
		public void SetSelectedExtended(IList<ObjectWithComponents> theObjectIDs, bool theIsAppend)
		{
			var tempNewSelection = createSelectionData();

			tempNewSelection.SetSelectedExtended(theObjectIDs, theIsAppend);

			processSelection(null, tempNewSelection);
		}

		/// <summary>
		/// Syncs the selection for the given view types from the current selection monitored by this
		/// <see cref="SelectionController"/>.
		/// </summary>
		/// <param name="theType">
		/// User <see cref="ViewType.View_All"/> to update all types to be synced.
		/// </param>
		public void SyncSelected(ViewType theType)
		{
			try
			{
				// This pushes the stored selection to the views with no filtering, veto or events.
				// The flag suppresses the views' echo events.
				mySynchronizingSelection = true;

				// Iterate through all registered views
				foreach (var tempSelectionView in mySelectionViews)
				{
					// Check if they are to be synced
					if (theType == ViewType.View_All || theType == tempSelectionView.Type())
					{
						/* Check if the referenced objects are to be highlighted
						 * In this case, the selection with references is used
						 */
						if (tempSelectionView.HighlightReferenced)
							tempSelectionView.SetSelected(myDataWithRef, null);
						else
							// Set the plain selection
							tempSelectionView.SetSelected(myData, null);
					}
				}
			}
			finally
			{
				mySynchronizingSelection = false;
			}
		}

		/// <summary>
		/// Updates the selection for the given view types.
		/// <para>The selection in the views is read and the store selection is updated
		/// without re-syncing the views (in contrast to <see cref="SyncSelected(ViewType)"/>.</para> 
		/// </summary>
		/// <param name="theType">
		/// Use <see cref="ViewType.View_All"/> to include all types in the update.
		/// </param>
		public void UpdateSelection(ViewType theType)
		{
			UpdateSelection(new List<ViewType>(new[] { theType }));
		}

		/// <summary>
		/// Updates the selection for the given view types.
		/// <para>The selection in the views is read and the store selection is updated without re-syncing the
		/// views (in contrast to <see cref="SyncSelected(ViewType)"/>. </para>
		/// </summary>
		/// <param name="theTypeList">
		/// Use <see cref="ViewType.View_All"/> to include all types in the update.
		/// </param>
		public void UpdateSelection(IList<ViewType> theTypeList)
		{
			// View_All anywhere in the list includes every view, whatever else the list contains.
			bool tempContainsViewAll = theTypeList.Contains(ViewType.View_All);

			var tempNewSelection = createSelectionData();

			/* Iterate through all registered views
			 * This is used to differentiate the multiple views (types) selection to one common selection
			 */
			foreach (var tempSelectionView in mySelectionViews)
			{
				// Check if they are to be synced
				if (tempContainsViewAll || theTypeList.Contains(tempSelectionView.Type()))
				{
					// All matching views write into the same object, so the result combines their
					// selections.
					tempSelectionView.Selected(ref tempNewSelection, true);
				}
			}

			// The views that were read are synced back as well, since no source is excluded.
			processSelection(null, tempNewSelection);
		}

		/// <summary>
		/// Processes the selection request and distributes the new selection to all installed views.
		/// </summary>
		/// <param name="theSource">
		/// The source of this request to exclude the initiator
		/// of the request (e.g. the source <see cref="ISelectionView"/> of a projection)
		/// </param>
		/// <param name="theNewSelection">
		/// The new selection
		/// </param>
		private void processSelection(ISelectionView theSource, ISelectionData theNewSelection)
		{
			// A null selection does nothing at all: no filtering, no view sync and no events. Any
			// non-null selection has the filters applied to it in place below, before it is
			// compared or stored.
			if (theNewSelection == null)
				return;

			// Filter the newly to be selected objects
			if (myFilters.Count > 0)
				theNewSelection.FilterObjects(myFilters);

			// Store the currently selected objects
			var tempOldSelection = mySelectionProvider.ExpandSelected(myData, myFilters).GetSelectedExtended();

			// Both sides are expanded by the provider with the same filters, so the comparison
			// sees the expanded objects, not just what was requested.
			var tempFilteredSelection = mySelectionProvider.ExpandSelected(theNewSelection, myFilters).GetSelectedExtended();

			// Check if the selection has changed
			bool tempSelectionChanged = tempOldSelection.Count != tempFilteredSelection.Count;

			// With equal counts, an empty difference from Except means the same objects in another
			// order, and order alone is not a change. Two empty selections are never a change, so
			// clearing an empty selection raises no events.
			if (tempSelectionChanged == false && tempFilteredSelection.Count > 0)
			{
				// Check if the arrays only differ in order or have different objects
				tempSelectionChanged = (tempOldSelection.Except(tempFilteredSelection).ToList().Count > 0);
			}

			if (tempSelectionChanged)
			{
				// Indicate the selection changing
				bool tempToCancel;
				// Listeners get the initiating view as sender, or null for programmatic changes,
				// filter updates and resets.
				raiseSelectionChanging(theSource, out tempToCancel);

				// If the change is vetoed, the stored selection stays as it was. The views are
				// still synced below, so a view that started the change is pushed back to the
				// stored selection.
				if (tempToCancel == false)
				{
					// Store the new selection
					myData.Clear();
					// The old instance is emptied before it is replaced, so anyone still holding
					// it from SelectedData() now sees an empty selection.
					myData = theNewSelection;
				}

				// SelectionChanged is raised only for a change that was not vetoed.
				tempSelectionChanged &= !tempToCancel;
			}

			// Filter newly included referenced objects
			myDataWithRef = mySelectionProvider.ExpandSelected(myData, myFilters);

			// Indicate that selection is updating
			try
			{
				// This flag makes onViewSelectionChanged ignore the SelectionChanged events that
				// views raise while being set here. Without it, each view would feed the selection
				// back into processSelection. Views are re-synced on every call, even when nothing
				// changed.
				mySynchronizingSelection = true;

				// Sync the selection to avoid loops
				foreach (var tempSelectionView in mySelectionViews)
				{
					// Check if the referenced objects are to be highlighted
					if (tempSelectionView.HighlightReferenced)
						tempSelectionView.SetSelectedWithHighlight(myDataWithRef, myData, theSource);
					else
						// Set the plain selection
						tempSelectionView.SetSelected(myData, theSource);
				}
			}
			finally
			{
				// Reset in finally so an exception from a view does not leave all later view
				// events ignored.
				mySynchronizingSelection = false;
			}

			// Raised only after every view shows the new selection, so handlers can read the views
			// consistently.
			if (tempSelectionChanged)
				raiseSelectionChanged();
		}

		/// <summary>
		/// Gets the installed <see cref="ISelectionView"/> instances.
		/// </summary>
		/// <returns>The installed views</returns>
		public IList<ISelectionView> SelectionViews()
		{
			return SelectionViews(ViewType.View_All);
		}

		/// <summary>
		/// Gets the installed <see cref="ISelectionView"/> instances by type.
		/// </summary>
		/// <param name="theType">
		/// The type, <see cref="ViewType.View_All"/> to retrieve all installed
		/// <see cref="ISelectionView"/>s
		/// </param>
		/// <returns>The installed views by type</returns>
		public IList<ISelectionView> SelectionViews(ViewType theType)
		{
			// A copy is returned, so callers cannot change the installed list.
			var tempViews = new List<ISelectionView>(mySelectionViews.Count);

			foreach (var tempView in mySelectionViews)
			{
				// Check if this selection view has a matching type
				if (theType == ViewType.View_All || theType == tempView.Type())
					tempViews.Add(tempView);
			}

			return tempViews;
		}

		/// <summary>
		/// Installs an <see cref="ISelectionView"/> into this <see cref="SelectionController"/>.
		/// </summary>
		/// <param name="theView">
		/// The view instance to install in this instance of <see cref="SelectionController"/>.
		/// </param>
		public void InstallSelectionView(ISelectionView theView)
		{
			// Null and already installed views are ignored, so the handler is never subscribed
			// twice.
			if (theView != null && mySelectionViews.Contains(theView) == false)
			{
				mySelectionViews.Add(theView);
				theView.SelectionChanged += onViewSelectionChanged;
				// Every view is enabled when it is installed.
				theView.Enabled = true;
			}
		}

		/// <summary>
		/// Handles the <see cref="ISelectionView.SelectionChanged" /> event for installed
		/// <see cref="ISelectionView"/>s.
		/// </summary>
		/// <param name="theSender">Sender</param>
		/// <param name="theArgs">Parameters</param>
		private void onViewSelectionChanged(object theSender, EventArgs theArgs)
		{
			// Events caused by the controller's own pushes to the views are dropped here to break
			// the feedback loop.
			if (mySynchronizingSelection)
				return;

			if (theSender == null)
				return;

			// Query the currently selected object IDs from the view and update the internal list of selected object
			// IDs
			if (theSender is ISelectionView)
			{
				ISelectionView tempView = theSender as ISelectionView;

				var tempSelection = createSelectionData();
				// Only the sender view is read, into a fresh selection, so its content replaces
				// the stored selection rather than adding to it.
				tempView.Selected(ref tempSelection, false);

				// The view is passed as the source so the views being updated can tell which one
				// initiated the change.
				processSelection(tempView, tempSelection);
			}
		}

		/// <summary>
		/// Informs about the fact that the selection has changed.
		/// </summary>
		private void raiseSelectionChanged()
		{
			// Unlike SelectionChanging, whose sender is the source view, this event's sender is
			// the controller.
			if (SelectionChanged != null)
				SelectionChanged(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Informs about the fact that the selection is changing.
		/// </summary>
		/// <param name="theSource">The source view that may have initiated this, null for filter change</param>
		/// <param name="toCancel">Whether to cancel the selection change</param>
		private void raiseSelectionChanging(ISelectionView theSource, out bool toCancel)
		{
			// With no subscribers, a change is never cancelled.
			if (SelectionChanging != null)
			{
				// Set the event args
				CancelEventArgs tempEventArgs = new CancelEventArgs();

				// Invoke the delegate with the args
				SelectionChanging(theSource, tempEventArgs);

				// All handlers share one CancelEventArgs, so the Cancel value left by the last
				// handler decides.
				toCancel = tempEventArgs.Cancel;
			}
			else
				toCancel = false;
		}

		/// <summary>
		/// Removes a <see cref="ISelectionView"/> from this <see cref="SelectionController"/>.
		/// </summary>
		/// <param name="theView">The view that should be removed from this instance.</param>
		public void RemoveSelectionView(ISelectionView theView)
		{
			if (theView != null && mySelectionViews.Contains(theView))
			{
				mySelectionViews.Remove(theView);
				// The view's Enabled state is left as it is.
				theView.SelectionChanged -= onViewSelectionChanged;
			}
		}

		/// <summary>
		/// Sets the enabled state of all <see cref="ISelectionView"/>s.
		/// </summary>
		/// <param name="theIsOn">True if the selection shall be enabled.</param>
		/// <param name="theType">
		/// The type, <see cref="ViewType.View_All"/> to set all installed <see cref="ISelectionView"/>s
		/// </param>
		public void SetEnabled(bool theIsOn, ViewType theType)
		{
			// Iterate through all installed views and enable them
			foreach (ISelectionView tempView in mySelectionViews)
			{
				// Check if this selection view has a matching type
				if (theType == ViewType.View_All || theType == tempView.Type())
				{
					tempView.Enabled = theIsOn;
				}
			}
		}

		/// <summary>
		/// Set multi-selection mode
		/// </summary>
		/// <param name="theIsOn">True to activate multi-selection mode</param>
		public void SetMultiSelection(bool theIsOn)
		{
			// Iterate through all installed views and enable them
			foreach (ISelectionView tempView in mySelectionViews)
			{
				// Check if this selection view has a matching type
				if (tempView.Type() == ViewType.View_Pcb || tempView.Type() == ViewType.View_Pcb3D)
				{
					// Only PCB and 3D PCB views take the multi-selection mode.
					tempView.MultiSelection = theIsOn;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating if multi selection is enabled
		/// </summary>
		/// <returns>True, if multi selection is enabled</returns>
		public bool GetMultiSelection()
		{
			// Init result
			bool tempResult = true;

			// Iterate through all installed views and take the state of the first matching one
			foreach (ISelectionView tempView in mySelectionViews)
			{
				// Check if this selection view has a matching type
				if (tempView.Type() == ViewType.View_Pcb || tempView.Type() == ViewType.View_Pcb3D)
				{
					// The first PCB or 3D PCB view decides. With no such view, the result is true.
					tempResult = tempView.MultiSelection;
					break;
				}
			}

			// Return the result
			return tempResult;
		}

		/// <summary>
		/// Checks if the given selection filter is installed
		/// </summary>
		/// <param name="theFilter">The filter</param>
		/// <returns>True if the filter is installed</returns>
		public bool HasFilter(ISelectionFilter theFilter)
		{
			if (theFilter == null)
				return false;

			return myFilters.Contains(theFilter);
		}

		/// <summary>
		/// Adds a selection filter
		/// </summary>
		/// <param name="theFilter">The filter</param>
		public void InstallFilter(ISelectionFilter theFilter)
		{
			InstallFilter(theFilter, true);
		}

		/// <summary>
		/// Adds a selection filter
		/// </summary>
		/// <param name="theFilter">The filter</param>
		/// <param name="theUpdateSelection">If true, the selection is immediately updated to reflect the current filter
		/// setup.</param>
		public void InstallFilter(ISelectionFilter theFilter, bool theUpdateSelection)
		{
			if (theFilter == null)
				return;

			if (HasFilter(theFilter))
				return;

			// The copy is taken before the filter is added, so it still holds the objects the new
			// filter will reject. The copy requires the stored selection and new selections to be
			// OCC.Common.SelectionData.
			ISelectionData tempFilteredSelection = null;

			// Check if the selection is to be updated
			if (theUpdateSelection)
			{
				// Store the currently selected objects
				tempFilteredSelection = createSelectionData();
				(myData as OCC.Common.SelectionData).CopyTo((OCC.Common.SelectionData)tempFilteredSelection);
			}

			// Add the filter
			myFilters.Add(theFilter);

			// Re-processing the copy drops the objects the new filter rejects, and listeners may
			// veto this. Without the update, the stored selection keeps those objects until the
			// next change.
			if (theUpdateSelection)
			{
				// Filter the selection again and update it
				processSelection(null, tempFilteredSelection);
			}
		}

		/// <summary>
		/// Removes a selection filter
		/// </summary>
		/// <param name="theFilter">The filter</param>
		public void RemoveFilter(ISelectionFilter theFilter)
		{
			// The selection is not re-processed, so objects removed earlier by this filter do not
			// come back.
			if (HasFilter(theFilter))
				myFilters.Remove(theFilter);
		}

		/// <summary>
		/// Clears the selection filters
		/// </summary>
		public void ClearFilters()
		{
			// As with RemoveFilter, the current selection is left unchanged.
			myFilters.Clear();
		}

		#endregion

		#region Public events

		/// <summary>
		/// Ocurrs when the selection state changes.
		/// </summary>
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Occurs when the selection state is changing. The selection can be cancelled with the provided event args.
		/// </summary>
		public event CancelEventHandler SelectionChanging;

		#endregion

		#region Event handler

		/// <summary>
		/// Listens to the <see cref="IDocumentationHandler"/> events (<see cref="IDocumentationHandler.BeforeSetNewDocument"/>)
		/// to clear the current selection when a new document will be set.
		/// </summary>
		/// <param name="theSender">The sender</param>
		/// <param name="theArgs">The event arguments</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Parameter is never used relevant")]
		public void OnBeforeSetNewDocument(object theSender, DocumentEventArgs theArgs)
		{
			// Clears the selection when a new document and thus new objects in this document will be set.
			// The objects from the current (old) document (that will be replaced by the new one) are no longer valid.
			this.ClearSelected();
		}

		/// <summary>
		/// Handles the <see cref="IDocumentationHandler.AfterSetNewDocument" /> event.
		/// </summary>
		/// <param name="theSender">Sender</param>
		/// <param name="theArgs">Parameters</param>
		public void OnAfterSetNewDocument(object theSender, DocumentEventArgs theArgs)
		{
			// Null arguments are ignored, so the controller, views and selection keep the previous
			// document.
			if (theArgs == null)
				return;

			// Set the current document in this selection controller
			myDocument = theArgs.Document;

			// Set the next document in all views
			foreach (var tempView in mySelectionViews)
			{
				// Every installed view gets the same document as the controller.
				tempView.Document = theArgs.Document;
			}

			// Set the document in the current selection
			if (myData != null)
				myData.Document = myDocument;
		}

		#endregion

		#region Nested classes

		/// <summary>
		/// Provider for plain selections
		/// </summary>
		public class DefaultSelectionProvider : ISelectionProvider
		{
			#region ISelectionProvider implementation

			/// <summary>
			/// Gets the type of the <see cref="ISelectionData" />.
			/// </summary>
			/// <value>The type of the <see cref="ISelectionData" />.</value>
			public Type SelectionDataType
			{
				get
				{
					// This matches the controller's default type, so switching to the default
					// provider does not reset the selection.
					return typeof(OCC.Common.SelectionData);
				}
			}

			/// <summary>
			/// Expands the selection data (adds for example the components of a net)
			/// </summary>
			/// <param name="theSelection">The selection data</param>
			/// <param name="theFilters">The filters to apply</param>
			/// <returns>The extended selection</returns>
			public ISelectionData ExpandSelected(ISelectionData theSelection, IList<ISelectionFilter> theFilters)
			{
				// The same instance is returned unchanged and the filters are not applied here.
				// With this provider, myDataWithRef and myData are therefore the same object.
				return theSelection;
			}

			#endregion
		}

		#endregion

		/// <summary>
		/// The view that shows the selection in 2D (the message view).
		/// </summary>
		public ISelectionView SelectionViewer2D { get; set; }
	}
}
