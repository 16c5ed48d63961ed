namespace GALDELIO.CPro2DBase.UI
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using GALDELIO.Core;
	using GALDELIO.Core.UI.Common.CoreResources.Controls;

	/// <summary>
	/// CustomExport Panel
	/// </summary>
	public partial class ControlExportConfigPanel : CProUserControlPanel
	{
		/// <summary>
		/// default constructor
		/// </summary>
		public ControlExportConfigPanel( )
		{
			// The type strings are set before InitializeComponent and before the handlers are
			// attached, because source rows are classified by these texts.
			TypeStringSelection = Strings.Controls_ControlExportConfigPanel_Selection;
			TypeStringLayer = Strings.Controls_ControlExportConfigPanel_Layer;
			TypeStringPhase = Strings.Controls_ControlExportConfigPanel_Phase;

			// forward the call to the designer to initialize components
			InitializeComponent();

			// attach event handlers
			myCellValueChangedHandler = new DataGridViewCellEventHandler(onCellValueChanged);
			mySourceTable.DataError += onDataError;
			mySourceTable.CellValidated += onCellValidated;
			mySourceTable.CellValueChanged += myCellValueChangedHandler;

			mySourceTable.SelectionChanged += new EventHandler(onSelectionChanged);

			myConfigChangedHandler = new EventHandler(onConfigurationChanged);
			myConfigTable.SelectionChanged += myConfigChangedHandler;

			// clear all item data
			InitFormats(null);

			// initialize the layers and phases
			InitLayers(null);
			InitPhases(null);

			// -1 means no configuration is shown yet, so the getter saves into no row.
			myCurrentConfigRow = -1;
		}


		/// <summary>
		/// defines the file the configuration is saved to
		/// </summary>
		public string ExportConfigFile
		{
			get { return myConfigFileEdt.Text; }
			set { myConfigFileEdt.Text = value; }
		}

		/// <summary>
		/// defines the export configuration
		/// </summary>
		public ExportConfigurationDescriptor[] ExportConfigurations
		{
			get
			{
				// setup array of export configurations
				ExportConfigurationDescriptor[] result = null;

				if (myConfigTable.Rows.Count > 0)
				{
					// allocate memory for array
					result = new ExportConfigurationDescriptor[myConfigTable.Rows.Count];

					// fetch all configurations from grid and copy them to the array for export
					foreach (DataGridViewRow row in myConfigTable.Rows)
					{
						ExportConfigurationDescriptor theData = row.Tag as ExportConfigurationDescriptor;
						// Rows without a descriptor are skipped, leaving a null entry at their
						// index in the returned array.
						if (theData == null)
						{ continue; }

						theData.Name = row.Cells[0].Value as string;

						// Only the row last shown in the parameter group has unsaved edits, so
						// only that descriptor is refreshed from the controls. A failed save
						// leaves its previous values in place.
						if (row.Index == myCurrentConfigRow)
						{
							// save the current configuration
							string theErrorMessage = string.Empty;
							saveConfiguration(ref theData, ref theErrorMessage);
						}

						// Indexing by row index keeps the array in grid order, even where skipped
						// rows leave gaps.
						result[row.Index] = theData;
					}
				}

				return result;
			}

			set
			{
				// Passing -1 clears and disables the parameter group first, so no editor still
				// refers to a row that is about to be removed.
				displayConfiguration(-1);

				// The handler is detached while rows are rebuilt so that adding rows and setting
				// the current cell do not trigger a display per row. It is then called once
				// explicitly.
				myConfigTable.SelectionChanged -= myConfigChangedHandler;
				myConfigTable.Rows.Clear();

				if (value != null && value.Length > 0)
				{
					foreach (ExportConfigurationDescriptor theData in value)
					{
						int index = myConfigTable.Rows.Add(new DataGridViewRow());
						DataGridViewRow row = myConfigTable.Rows[index];
						row.Tag = theData;
						row.Cells[0].Value = theData.Name;
					}
				}

				if (myConfigTable.Rows.Count > 0)
				{ myConfigTable.CurrentCell = myConfigTable.Rows[0].Cells[0]; }

				myConfigTable.SelectionChanged += myConfigChangedHandler;
				onConfigurationChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// notification the configuration file has changed
		/// </summary>
		public event EventHandler ConfigFileChanged
		{
			add { myConfigFileChanged += value; }
			remove { myConfigFileChanged -= value; }
		}

		/// <summary>
		/// translates all strings in GUI
		/// </summary>
		public void UpdateLanguage()
		{
			// translate the text of the nonstatic controls
			TypeStringSelection = Strings.Controls_ControlExportConfigPanel_Selection;
			TypeStringLayer = Strings.Controls_ControlExportConfigPanel_Layer;
			TypeStringPhase = Strings.Controls_ControlExportConfigPanel_Phase;

			// The items are rebuilt so that the type column offers the strings of the new
			// language. Cells that already hold old-language text then no longer match any type.
			if (mySourceTypeColumn.Items.Count > 0)
			{ mySourceTypeColumn.Items.Clear(); }

			mySourceTypeColumn.Items.Add(TypeStringSelection);
			mySourceTypeColumn.Items.Add(TypeStringLayer);
			mySourceTypeColumn.Items.Add(TypeStringPhase);
		}

		/// <summary>
		/// initializes the formats that can be selected by the user
		/// </summary>
		/// <param name="theList">the valid format names</param>
		public void InitFormats(IList<string> theList)
		{
			myFormatCombo.Items.Clear();
			if (theList != null && theList.Count > 0)
			{
				string[] list = new string[theList.Count];
				theList.CopyTo(list, 0);
				myFormatCombo.Items.AddRange(list);
			}
		}

		/// <summary>
		/// initializes the layers that can be selected by the user
		/// </summary>
		/// <param name="theList">the layer names</param>
		public void InitLayers(IList<string> theList)
		{
			myLayers = theList;
			if (myLayers == null)
			{ myLayers = new List<string>(); }
		}

		/// <summary>
		/// initializes the phases that can be selected by the user
		/// </summary>
		/// <param name="theList">the phase names</param>
		public void InitPhases(IList<string> theList)
		{
			myPhases = theList;
			if (myPhases == null)
			{ myPhases = new List<string>(); }
		}


		#region UI notify
		/// <summary>
		/// read and saves the configuration of the current row
		/// </summary>
		/// <param name="theData">the data that has been read</param>
		/// <param name="theErrorMessage">the error message for input errors</param>
		/// <returns>details whether the write was successful, writes an error message otherwise</returns>
		private bool saveConfiguration(ref ExportConfigurationDescriptor theData, ref string theErrorMessage)
		{
			// The method fails before the descriptor is touched, so a missing format or an empty
			// source table leaves the stored configuration as it was.
			if (myFormatCombo.SelectedItem == null)
			{
				theErrorMessage = Strings.Controls_ControlExportConfigPanel_FormatWarning;
				return false;
			}

			if (mySourceTable.Rows.Count == 0)
			{
				theErrorMessage = Strings.Controls_ControlExportConfigPanel_SourceWarning;
				return false;
			}

			theData.Format = myFormatCombo.SelectedItem as string;
			theData.FileName = myFileNameEdt.Text;

			bool hasSelection = false;
			IList<ExportConfigurationDescriptor.Source> sources = new List<ExportConfigurationDescriptor.Source>(mySourceTable.Rows.Count);

			foreach (DataGridViewRow row in mySourceTable.Rows)
			{
				object theValue = null;

				ExportConfigurationDescriptor.Source source = new ExportConfigurationDescriptor.Source();

				// Rows with no type are ignored, such as the new-row placeholder of the grid.
				if ((theValue = row.Cells[1].Value) == null) { continue; }

				// Types are matched by their translated display text, so they must agree with the
				// strings currently in the type column.
				if (theValue.ToString() == TypeStringSelection)
				{
					// At most one selection source is kept. Later selection rows are dropped
					// silently.
					if (hasSelection)
					{ continue; }

					hasSelection = true;
					source.Type = ExportConfigurationDescriptor.SourceType.Selection;
				}
				else if (theValue.ToString() == TypeStringLayer)
				{ source.Type = ExportConfigurationDescriptor.SourceType.Layer; }
				else if (theValue.ToString() == TypeStringPhase)
				{ source.Type = ExportConfigurationDescriptor.SourceType.Phase; }
				else
				{ continue; }

				if (source.Type == ExportConfigurationDescriptor.SourceType.Layer
					|| source.Type == ExportConfigurationDescriptor.SourceType.Phase)
				{
					// Layer and phase sources need a name. Rows without one are dropped rather
					// than reported.
					if ((theValue = row.Cells[0].Value) == null)
					{ continue; }

					source.Name = theValue.ToString();
				}

				sources.Add(source);
			}

			// When every row was filtered out, the previous Sources array of the descriptor stays
			// unchanged and the method still returns true.
			if (sources.Count > 0)
			{
				theData.Sources = new ExportConfigurationDescriptor.Source[sources.Count];
				sources.CopyTo(theData.Sources, 0);
			}

			return true;
		}

		/// <summary>
		/// takes configuration and displays it
		/// </summary>
		/// <param name="theRowIndex">index of current row</param>
		private void displayConfiguration(int theRowIndex)
		{
			myFormatCombo.SelectedItem = null;

			myFileNameEdt.Text = "";

			mySourceTable.Rows.Clear();

			ExportConfigurationDescriptor theData = null;

			// An index outside the grid, such as -1, shows empty fields and disables editing.
			if (theRowIndex >= 0 && theRowIndex < myConfigTable.Rows.Count)
			{
				theData = myConfigTable.Rows[theRowIndex].Tag as ExportConfigurationDescriptor;
				myParamGroup.Enabled = true;
			}
			else
			{ myParamGroup.Enabled = false; }

			if (theData != null)
			{
				myFormatCombo.SelectedItem = theData.Format;

				myFileNameEdt.Text = theData.FileName;

				if (theData.Sources != null && theData.Sources.Length > 0)
				{
					int index = 0;
					ExportConfigurationDescriptor.Source[] sources = theData.Sources;

					for (index = 0; index < sources.Length; index++)
					{
						ExportConfigurationDescriptor.Source source = sources[index];
						addSource(source);
					}
				}

				onSelectionChanged(this, EventArgs.Empty);
			}

			// This index is recorded last, so the ExportConfigurations getter saves edits back
			// into this row and no other.
			myCurrentConfigRow = theRowIndex;
		}
		#endregion
	}
}
