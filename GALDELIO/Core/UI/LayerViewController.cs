/*
 * Keeps a layer grid in step with a layer model: each layer id owns one grid row whose cells
 * mirror the model's visibility, selectability, colour, visualization mode, technology, id and
 * z-order. Grid events such as content clicks, double clicks, edit starts and selection changes
 * become model changes through the layers operation, and object counts and presentation are
 * refreshed afterwards. A counter tells changes the controller makes while filling rows apart from
 * user changes, so the selection handler ignores them. Selecting one row with Alt held captures
 * the current object selection, and a later Alt double click moves those objects onto that row's
 * layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
	//------------------------------------------------------------------
	/// <summary> LayerViewController connects the layer view with the layer model</summary>
	//------------------------------------------------------------------
	/// <module name="ViewTypes/ExtendedViews/LayerViewController"/>
	//------------------------------------------------------------------
	public sealed partial class LayerViewController : SelectionView, IDisplayView
	{
		#region event registration

		/// <summary>
		/// Backing delegate of CurrentLayerChanged; updateCurrentLayer raises it only when at least
		/// one grid row is selected.
		/// </summary>
		private EventHandler myCurrentLayerChanged;
		public event EventHandler CurrentLayerChanged
		{
			add { this.myCurrentLayerChanged = (EventHandler) Delegate.Combine(this.myCurrentLayerChanged, value); }
			remove { this.myCurrentLayerChanged = (EventHandler) Delegate.Remove(this.myCurrentLayerChanged, value); }
		}
		#endregion

		#region also local
		/// <summary>
		/// Reads go to the operation's current model, while writes go through mySetModel so they
		/// pass through the operation.
		/// </summary>
		private LayerModel myGetModel
		{
			get{ return this.mySetModel.Model;}
		}
		#endregion

		#region local

		private OperationLayers mySetModel;
		private ControlLayerView myLayerView;
		/// <summary>
		/// Maps each layer id to its grid row; the row's Tag holds the same id, and redisplayImpl
		/// adds and removes entries together with the rows.
		/// </summary>
		private Dictionary<int, DataGridViewRow> myIdToRowMap;
		private ViewType myMainView;
		private IList<ViewType> mySecondaryViews;
		private FormLayerColors myColorDialog;
		/// <summary>
		/// Translated display texts mapped to model constants; the keys also become the combo box
		/// items, so two equal texts would make Add throw in the constructor.
		/// </summary>
		private Dictionary<string, int> myTechMap;
		private Dictionary<string, int> myVisModesMap;
		private Dictionary<string, int> myPhasesMap;
		private DataGridViewCellStyle myEmptyLayerStyle;
		/// <summary>
		/// Depth of nested programmatic updates; zero means grid events come from the user.
		/// </summary>
		private int myCounter;
		/// <summary>
		/// Objects captured when one row is selected with Alt held; every selection change clears
		/// it first.
		/// </summary>
		private IList<int> myObjectsToAssign;
		private ConditionalDisplayDelegate myDisplayDelegate;
		private ConditionalEraseDelegate myEraseObjectsDelegate;
		private EraseAllDelegate myEraseAllDelegate;
		private RedisplayDelegate myRedisplayDelegate;
		private UpdateViewDelegate myUpdateViewDelegate;
		private string myValidationError;
		private int mySuspended;
		/// <summary>
		/// Setting false increments and setting true decrements, so nested false/true pairs
		/// balance: two nested redisplays go 0, 1, 2, 1, 0, and only at 0 are events treated as
		/// user changes.
		/// </summary>
		private bool UserChange
		{
			get{ return this.myCounter == 0; }
			set{
				if (value)
					this.myCounter--;
				else
					this.myCounter++;
			}
		}
		#endregion


		//------------------------------------------------------------------
		/// <summary> the standard constructor </summary>
		//------------------------------------------------------------------
		public LayerViewController (ControlLayerView theView)
		{
			this.myLayerView = theView;
			// The layers operation is shared through the operation stack; the cast throws if that
			// slot holds another operation type.
			this.mySetModel = (OperationLayers) UILogicController.OperationStack.GetOperation((int)OperationID.Layers);
			this.myMainView = ViewType.ViewTypeGraphics;
			this.mySecondaryViews = new List<ViewType>();
			this.mySecondaryViews.Add(ViewType.ViewType3D);
			this.myIdToRowMap = new Dictionary<int, DataGridViewRow>();
			this.myTechMap = new Dictionary<string, int>();
			this.myVisModesMap = new Dictionary<string, int>();
			this.myPhasesMap = new Dictionary<string, int>();
			this.myObjectsToAssign = new List<int>();
			// Technology texts first, then visualization modes; the view receives only the keys
			// and translates a choice back through these maps.
			this.myTechMap.Add(StringTable.Get(18712), LayerModel.TD_UNKNOWN);
			this.myTechMap.Add(StringTable.Get(18736), LayerModel.TD_WIRING);
			this.myTechMap.Add(StringTable.Get(18758), LayerModel.TD_DRILLING);
			this.myTechMap.Add(StringTable.Get(18784), LayerModel.TD_RUBOUT);
			this.myTechMap.Add(StringTable.Get(18806), LayerModel.TD_RUBOUTALL);
			this.myTechMap.Add(StringTable.Get(18836), LayerModel.TD_INSULATION);
			this.myTechMap.Add(StringTable.Get(18866), LayerModel.TD_CUTTING);
			this.myTechMap.Add(StringTable.Get(18890), LayerModel.TD_SOLDER_MASK);
			this.myTechMap.Add(StringTable.Get(18922), LayerModel.TD_SOLDER_PASTE);
			this.myTechMap.Add(StringTable.Get(18956), LayerModel.TD_SILK_SCREEN);
			this.myTechMap.Add(StringTable.Get(18988), LayerModel.TD_FIDUCIALS);
			this.myTechMap.Add(StringTable.Get(19016), LayerModel.TD_TOPOGRAPHY);
			this.myTechMap.Add(StringTable.Get(19046), LayerModel.TD_MECHANICAL);
			this.myTechMap.Add(StringTable.Get(19076), LayerModel.TD_MILL25DTOP);
			this.myTechMap.Add(StringTable.Get(19118), LayerModel.TD_MILL25DBOTTOM);
			this.myTechMap.Add(StringTable.Get(19166), LayerModel.TD_DRILL25DTOP);
			this.myTechMap.Add(StringTable.Get(19210), LayerModel.TD_DRILL25DBOTTOM);
			this.myVisModesMap.Add(StringTable.Get(19260), LayerModel.VM_UNKNOWN);
			this.myVisModesMap.Add(StringTable.Get(19284), LayerModel.VM_THINLINE);
			this.myVisModesMap.Add(StringTable.Get(19312), LayerModel.VM_OUTLINE);
			this.myVisModesMap.Add(StringTable.Get(19336), LayerModel.VM_TRUEWIDTH);
			if (this.myLayerView != null)
			{
				this.myLayerView.AddTechnologyDescriptors((IEnumerable<string>) this.myTechMap.Keys);
				this.myLayerView.AddVisualizationModes((IEnumerable<string>) this.myVisModesMap.Keys);
				this.myLayerView.CellValidating += new DataGridViewCellValidatingEventHandler(this.onCellValidating);
				this.myLayerView.CellEndEdit += new DataGridViewCellEventHandler(this.onCellValidated);
				this.myLayerView.CellValueChanged += new DataGridViewCellEventHandler(this.onCellValueChanged);
				this.myLayerView.CellContentClick += new DataGridViewCellEventHandler(this.onCellContentClick);
				this.myLayerView.CellDoubleClick += new DataGridViewCellEventHandler(this.onCellDoubleClick);
				this.myLayerView.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.onCellBeginEdit);
				this.myLayerView.CellParsing += new DataGridViewCellParsingEventHandler(this.onCellValueParsing);
				this.myLayerView.SelectionChanged += new EventHandler(this.onLayerViewSelectionChanged);
				this.myLayerView.PopupRequested += new EventHandler<MouseEventArgs>(this.onPopupRequested);
				// Sorts the grid by the column at index 9, ascending, before any row exists.
				this.myLayerView.Sort(this.myLayerView.Columns[9], ListSortDirection.Ascending);
				this.myEmptyLayerStyle = new DataGridViewCellStyle();
				this.myEmptyLayerStyle.BackColor = Color.DarkGray;
			}
			this.myDisplayDelegate = new ConditionalDisplayDelegate(this.Display);
			this.myEraseObjectsDelegate = new ConditionalEraseDelegate(this.EraseObjects);
			this.myEraseAllDelegate = new EraseAllDelegate(this.EraseAll);
			this.myRedisplayDelegate = new RedisplayDelegate(this.Redisplay);
			this.myUpdateViewDelegate = new UpdateViewDelegate(this.UpdateView);
			this.myColorDialog = new FormLayerColors();
		}

		/// <summary>
		/// The base document is set first so that Document returns the new one; the operation gets
		/// null if the document is not an OccDocument, and the processing phases are then
		/// refreshed.
		/// </summary>
		public override IDocument Document
		{
			set
			{
				base.Document = value;
				this.mySetModel.SetDocument(value as OccDocument);
				this.UpdateProcessingPhases();
			}
		}
		#region EventHandlers

		/// <summary>
		/// Clearing before the UserChange check means even programmatic selection changes drop a
		/// captured object list.
		/// </summary>
		private void onLayerViewSelectionChanged(object theSender, EventArgs theArgs)
		{
			this.myObjectsToAssign.Clear();
			if (!this.UserChange)
				return;

			// Only Alt with exactly one selected row captures the current object selection, kept
			// for a following Alt double click.
			if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt
			    && this.myLayerView.SelectedRows != null
			    && this.myLayerView.SelectedRows.Count == 1)
			{
				this.myObjectsToAssign = UILogicController.SelectionController.Selected();
			}
			this.updateCurrentLayer(true);
		}
		
		/// <summary>
		/// CurrentLayerChanged needs both a handler and a selected row; selecting the layers'
		/// objects is independent of it and depends only on the flag.
		/// </summary>
		private void updateCurrentLayer(bool theRaiseSelection)
		{
			if (this.myCurrentLayerChanged != null && this.myLayerView != null
			    && this.myLayerView.Rows != null
			    && this.myLayerView.Rows.GetRowCount(DataGridViewElementStates.Selected) > 0)
			{
				this.myCurrentLayerChanged(this, EventArgs.Empty);
			}
			if (theRaiseSelection)
			{
				OnSelectLayerObjects(this, EventArgs.Empty);
			}
		}

		public void SetMainView(ViewType theViewType)
		{
			this.myMainView = theViewType;
		}

		/// <summary>
		/// Duplicates are ignored, so each view type appears once.
		/// </summary>
		public void AddSecondaryView(ViewType theViewType)
		{
			if (!this.mySecondaryViews.Contains(theViewType))
				this.mySecondaryViews.Add(theViewType);
		}

		/// <summary>
		/// With Alt held and one row selected, EndEdit commits a pending cell edit, then the
		/// captured objects move onto that row's layer in move mode; ToList passes a copy, so
		/// clearing the captured list later leaves the moved list intact.
		/// </summary>
		private void onCellDoubleClick(object theSender, DataGridViewCellEventArgs theArgs)
		{
			if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt
			    && this.myLayerView.SelectedRows != null
			    && this.myLayerView.SelectedRows.Count == 1)
			{
				this.myLayerView.EndEdit();
				int layerID = (int) this.myLayerView.SelectedRows[0].Tag;
				this.AssignObjectsToLayer(layerID, this.myObjectsToAssign.ToList(), false);
				return;
			}

			// Double clicks on checkbox columns are handled like content clicks; other columns
			// fall through to normal editing.
			int columnIndex = theArgs.ColumnIndex;
			if (columnIndex >= 0 && columnIndex < this.myLayerView.Columns.Count
			    && this.myLayerView.Columns[columnIndex] is DataGridViewCheckBoxColumn)
			{
				this.onCellContentClick(theSender, theArgs);
			}
		}

		/// <summary>
		/// New rows and invalid indexes are skipped because they carry no layer id in Tag.
		/// </summary>
		private void onCellBeginEdit(object sender, DataGridViewCellCancelEventArgs theArgs)
		{
			int rowIndex = theArgs.RowIndex;
			int columnIndex = theArgs.ColumnIndex;
			if (rowIndex < 0 || rowIndex >= this.myLayerView.RowCount)
				return;

			DataGridViewRow row = this.myLayerView.Rows[rowIndex];
			if (row.IsNewRow)
				return;

			int layerID = (int) row.Tag;
			// Only column 0 is prepared: its cell is overwritten with the model's layer name, so
			// the editor starts from the stored name.
			if (columnIndex != 0)
				return;

			string name = this.myGetModel.GetLayerNameById(layerID);
			row.Cells[columnIndex].Value = name;
		}
		#endregion

		#region external interfaces

		/// <summary>
		/// Source layers are read before the move because afterwards the objects would report the
		/// destination layer. Example: objects 5 and 6 on layer 2 moved to layer 3 update the
		/// counts of 2 and then 3, refresh layer 3's presentation and select 5 and 6.
		/// </summary>
		public void AssignObjectsToLayer(int theDestLayerID, IList<int> theObjectIDs, bool isCopyMode)
		{
			IList<int> sourceLayers = this.getLayers(theObjectIDs);
			this.mySetModel.SetObjectsLayer(theDestLayerID, theObjectIDs);
			if (sourceLayers != null && sourceLayers.Count > 0)
			{
				foreach (int layerID in sourceLayers)
					this.UpdateNumberOfObjects(layerID);
			}
			this.UpdateNumberOfObjects(theDestLayerID);
			this.processPresentationChanged(theDestLayerID, false, false, isCopyMode, true);
			UILogicController.SelectionController.SetSelected(theObjectIDs);
		}
		#endregion

		#region event handler methods

		public void OnSelectLayerObjects(object theSender, EventArgs theArgs)
		{
			this.SelectLayerObjects();
		}

		public override ViewType Type()
		{
			return ViewType.ViewTypeLayers;
		}

		/// <summary>
		/// Shows the document's layers again: rows of removed layers go, new layers get rows.
		/// </summary>
		public void Redisplay()
		{
			// Covers ids that already have rows plus displayed ids without one; redisplayImpl then
			// drops rows of ids that are no longer layers and creates rows for new layers.
			List<int> anIds = new List<int>(this.myIdToRowMap.Keys);
			if (this.Displayed != null)
				anIds.AddRange(this.Displayed.Where(anId => !this.myIdToRowMap.ContainsKey(anId)));
			this.Redisplay(anIds, null);
		}

		/// <summary>
		/// Raises the selection of the objects on the selected layers (see Selected).
		/// </summary>
		public void SelectLayerObjects()
		{
			this.raiseSelectionChanged();
		}

		/// <summary>
		/// Visible and selectable toggle to the negation of the cell's current value; other columns
		/// besides colour are ignored here.
		/// </summary>
		private void onCellContentClick(object theSender, DataGridViewCellEventArgs theArgs)
		{
			if (theArgs.RowIndex < 0 || theArgs.RowIndex >= this.myLayerView.RowCount)
				return;
			DataGridViewRow row = this.myLayerView.Rows[theArgs.RowIndex];
			int layerID = (int) row.Tag;
			switch ((LayerViewColumns) theArgs.ColumnIndex)
			{
				case LayerViewColumns.cVisible:
					this.updateVisPropForRow(!(bool) row.Cells[theArgs.ColumnIndex].Value, theArgs.RowIndex);
					break;
				case LayerViewColumns.cSelectable:
					this.updateSelPropForRow(!(bool) row.Cells[theArgs.ColumnIndex].Value, theArgs.RowIndex);
					break;
				case LayerViewColumns.cColor:
					// The colour dialog opens with the layer's drawn and flashed colours; on OK
					// both are written, the swatch shows the drawn colour and the presentation is
					// refreshed.
					this.myColorDialog.DrawnColor = this.myGetModel.GetDColor(layerID);
					this.myColorDialog.FlashedColor = this.myGetModel.GetFColor(layerID);
					if (this.myColorDialog.ShowDialog() == DialogResult.OK)
					{
						this.mySetModel.SetDColor(layerID, this.myColorDialog.DrawnColor);
						this.mySetModel.SetFColor(layerID, this.myColorDialog.FlashedColor);
						row.Cells[theArgs.ColumnIndex].Style.BackColor = this.myColorDialog.DrawnColor;
						this.processPresentationChanged(layerID, false, false, true, true);
					}
					break;
			}
		}

		/// <summary>
		/// Creates, fills or removes the row of a layer; ids that are no layers have no row.
		/// </summary>
		private void redisplayImpl(int theLayerID, bool theIsSort)
		{
			DataGridViewRow row;
			// Without a document, or when the id is not a layer object, an existing row is removed
			// together with its map entry and nothing else happens.
			if (this.Document == null || this.Document.GetObjectType(theLayerID) != ObjectType.LayerObject)
			{
				if (this.myIdToRowMap.TryGetValue(theLayerID, out row))
				{
					this.myLayerView.Rows.Remove(row);
					this.myIdToRowMap.Remove(theLayerID);
				}
				return;
			}
			// All cell writes below happen with UserChange false, so their events are not taken as
			// user input; the flag is restored at the end.
			this.UserChange = false;
			if (!this.myIdToRowMap.TryGetValue(theLayerID, out row))
			{
				// Rows.Add returns the new index; the id goes into Tag and the map so later calls
				// reuse the row.
				row = this.myLayerView.Rows[this.myLayerView.Rows.Add()];
				row.Tag = theLayerID;
				this.myIdToRowMap[theLayerID] = row;
			}
			row.Cells[(int) LayerViewColumns.cVisible].Value = this.myGetModel.GetIsVisible(theLayerID);
			row.Cells[(int) LayerViewColumns.cSelectable].Value = this.myGetModel.GetIsSelectable(theLayerID);
			row.Cells[(int) LayerViewColumns.cColor].Style.BackColor = this.myGetModel.GetDColor(theLayerID);
			// Combo cells take the matching item object, or null when the model value has no entry
			// in the map.
			row.Cells[(int) LayerViewColumns.cVisMode].Value = this.getItem(LayerViewColumns.cVisMode, this.myVisModesMap, this.myGetModel.GetVisuMode(theLayerID));
			row.Cells[(int) LayerViewColumns.cTechnology].Value = this.getItem(LayerViewColumns.cTechnology, this.myTechMap, this.myGetModel.GetTechnology(theLayerID));
			row.Cells[(int) LayerViewColumns.cLayerID].Value = theLayerID;
			row.Cells[(int) LayerViewColumns.cLayerOrder].Value = this.myGetModel.GetZOrder(theLayerID);
			this.UpdateNumberOfObjects(theLayerID);
			this.UpdateProcessingPhase(theLayerID);
			// The row is hidden or shown according to the view's own display rule for rows.
			row.Visible = this.myLayerView.IsRowShown(row);
			// Sorting is optional, so a caller filling many rows can leave it out per row.
			if (theIsSort)
				this.updateRowSorting();
			this.UserChange = true;
		}

		/// <summary>
		/// The entry of a combo box column whose value the map gives to the model value.
		/// </summary>
		private object getItem(LayerViewColumns theColumn, Dictionary<string, int> theMap, int theModelValue)
		{
			// Returns the first item whose text maps to the model value; for VM_OUTLINE that is
			// the item whose Value equals the text added for it in the constructor, and null when
			// no item matches.
			foreach (CProTranslatedItem<string> anItem in ((DataGridViewComboBoxColumn) this.myLayerView.Columns[(int) theColumn]).Items)
			{
				if (theMap.ContainsKey(anItem.Value) && theMap[anItem.Value] == theModelValue)
					return anItem;
			}
			return null;
		}

		/// <summary>
		/// The grid of the layer view.
		/// </summary>
		private DataGridView DataGridView
		{
			get { return this.myLayerView; }
		}

		private string GetToString(string theText)
		{
			// Prefixes the runtime type name, giving for example "LayerViewController: text".
			return this.GetType().Name + ": " + theText;
		}

		#endregion
	}
}
