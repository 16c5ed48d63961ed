/*
 * Exposes the dispensing options held in this form's controls as typed properties, and manages a
 * table of pad parameter rows that can be saved to preferences, reloaded and turned into
 * descriptors. Each row is saved as a bracketed, semicolon-separated string under preference key
 * 2000, and a row is read back only if it splits into seven fields. On reload, a row whose tool
 * cannot be found keeps its stored name but is disabled, its enable cell is locked, and it is
 * highlighted. GetPadParameters reads the table text as mil and degree values (myUS) and converts
 * them to document units. The constructor fills the strategy and direction lists before calling
 * both change handlers, so the dependent controls match the initial selections.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Pritalio.UI
{
	public partial class FormDispensing : OperationView
	{
		#region Properties

		public Int32 SourceObjectID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return mySourceCombo.SelectedID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				mySourceCombo.SelectedID = value;
			}
		}

		public Double Tolerance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return myTolerance.Value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				myTolerance.Value = value;
			}
		}

		public FillingStrategyEnum FillingStrategy
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// The list holds only the FillingStrategyEnum values added in the constructor, and
				// index 0 is selected there, so the cast has an item to unbox.
				return (FillingStrategyEnum)myFillStrategy.SelectedItem;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				myFillStrategy.SelectedItem = value;
			}
		}

		public Boolean IsInside
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Index 0 ("Inside") and -1 (no selection) both count as inside. The setter maps
				// true to 0 and false to 1, matching the order the constructor adds the items.
				return myProcessDirection.SelectedIndex < 1;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				myProcessDirection.SelectedIndex = value ? 0 : 1;
			}
		}

		public Boolean IsRemoveExisting
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return myReplaceChk.Checked;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				myReplaceChk.Checked = value;
			}
		}

		public Boolean IsSmooth
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return myIsSmooth.Checked;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				myIsSmooth.Checked = value;
			}
		}

		#endregion

		#region Construction, Initialization, Destruction

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FormDispensing()
		{
            myParamForm = new FormDispensePad();

			// Table values are entered and stored in mil for lengths and degrees for angles. The
			// same unit object is handed to the pad dialog below.
			myUS = new UnitSystemInfo();
			myUS.LengthUnit = LengthUnits.Mil;
			myUS.AngleUnit = AngleUnits.Degrees;
			// This style marks tool cells whose stored tool could not be resolved on reload.
			myInvalidStyle = new DataGridViewCellStyle();
			myInvalidStyle.BackColor = System.Drawing.Color.LightCoral;

			myParamForm.Units = myUS;
			myComparer = new PadSizeComparer();

			InitializeComponent();
			myApplyBtn.Text = "ApplyText";
			myApplyBtn.RegisterView(this);
			setOptionsPanel(myOptionsBtn, myOptionsPanel);

			// Filling 
			myFillStrategy.Items.Clear();
			// Order matters: onStrategyChanged enables direction and smoothing only when the
			// selected index is above 1, which is Concentric, the third entry.
			myFillStrategy.Items.Add(FillingStrategyEnum.FS_CartesianGrid);
			myFillStrategy.Items.Add(FillingStrategyEnum.FS_HexagonGrid);
			myFillStrategy.Items.Add(FillingStrategyEnum.FS_Concentric);
			myFillStrategy.SelectedIndex = 0;
			 // Process direction
			myProcessDirection.Items.Clear();
			myProcessDirection.Items.Add(new CProTranslatedItem<String>("Inside", Strings.FDI_CUT_DIRECTION_IN, this));
			myProcessDirection.Items.Add(new CProTranslatedItem<String>("Outside", Strings.FDI_CUT_DIRECTION_OUT, this));
			myProcessDirection.SelectedIndex = 0;

			// The handlers are called directly so that the direction, smoothing and
			// table-dependent controls reflect the initial state.
			onStrategyChanged(this, EventArgs.Empty);
			onTableSelectionChanged(this, EventArgs.Empty);
		}

		#endregion

		#region Public Methods

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void InitSourceObjects(BaseDescriptorObject[] theObjects)
		{
			mySourceCombo.InitObjects(theObjects);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AddSourceObject(BaseDescriptorObject theObject)
		{
			mySourceCombo.AddObject(theObject, 0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void InitToolObjects(object[] theObjects)
		{
			myParamForm.InitToolObjects(theObjects);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SavePadParameters(PreferencesController thePreferences)
		{
			// Each row becomes "[enabled;min;dist;angle;margin;classId;name] ", for example
			// "[True;10;5;0;2;ID;Name] ". Cell text must not contain ';', '[' or ']', or the row
			// will not split back into seven fields and will be skipped on reload.
			String aValue = String.Empty;
			foreach (DataGridViewRow aRow in myParamTable.Rows)
			{
				aValue += "[" + aRow.Cells[0].Value + ";";
				aValue += aRow.Cells[1].Value + ";";
				aValue += aRow.Cells[2].Value + ";";
				aValue += aRow.Cells[3].Value + ";";
				aValue += aRow.Cells[4].Value + ";";
				ToolClass aToolClass = aRow.Cells[5].Value as ToolClass;
				if (aToolClass != null)
                    aValue += aToolClass.ClassID + ";" + aToolClass.Name;
				else
					aValue += ";" + aRow.Cells[5].Value;
				aValue += "] ";
			}
			// ReadPadParameters reads back the same key (2000), so both methods must agree on it
			// and on the field order.
			thePreferences.SetValue(null, 2000, aValue);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ReadPadParameters(PreferencesController thePreferences)
		{
			// Existing rows are cleared first, so a reload replaces the table rather than
			// appending to it.
			myParamTable.ClearSelection();
			((DataGridView)myParamTable).Rows.Clear();
			String aValue = thePreferences.GetStringValue(null, 2000);
			if (!String.IsNullOrEmpty(aValue))
			{
				// Splitting on both brackets also leaves the single-space separators as entries. A
				// space splits into one field, fails the seven-field check and is skipped.
				String[] aValueArray = aValue.Split(new Char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
				if ((aValueArray != null) && (aValueArray.Length > 0))
				{
					String[] aParam;
					int aRowIndex;
					foreach (String aValueSet in aValueArray)
					{
						aParam = aValueSet.Split(new Char[] { ';' });
						if (aParam.Length != 7)
							continue;
						// Rows whose tool ID is on the dialog's ignored list are dropped entirely
						// rather than shown as invalid.
						if (FormDispensePad.GetIgnoredToolGuids().Contains(aParam[5]))
							continue;
						// Only the exact text "True", as written by Boolean.ToString on save,
						// enables the row; any other text gives false.
						Boolean anEnabled = aParam[0] == Boolean.TrueString;
						aRowIndex = ((DataGridView)myParamTable).Rows.Add();
						((DataGridView)myParamTable).Rows[aRowIndex].Cells[0].Value = anEnabled;
						((DataGridView)myParamTable).Rows[aRowIndex].Cells[1].Value = aParam[1];
						((DataGridView)myParamTable).Rows[aRowIndex].Cells[2].Value = aParam[2];
						((DataGridView)myParamTable).Rows[aRowIndex].Cells[3].Value = aParam[3];
						((DataGridView)myParamTable).Rows[aRowIndex].Cells[4].Value = aParam[4];
						// The tool is looked up by the stored ID in field 5. If it is not found,
						// the stored name from field 6 is shown, and the row is forced off and
						// locked so it cannot be re-enabled.
						Object aTool = myParamForm.FindTool(aParam[5]);
						if (aTool != null)
							((DataGridView)myParamTable).Rows[aRowIndex].Cells[5].Value = aTool;
						else
						{
							((DataGridView)myParamTable).Rows[aRowIndex].Cells[5].Value = aParam[6];
							((DataGridView)myParamTable).Rows[aRowIndex].Cells[5].Style = myInvalidStyle;
							((DataGridView)myParamTable).Rows[aRowIndex].Cells[0].Value = false;
							((DataGridView)myParamTable).Rows[aRowIndex].Cells[0].ReadOnly = true;
						}
					}
					// The table is sorted once with PadSizeComparer after all rows are added.
					if (((DataGridView)myParamTable).Rows.Count > 0)
						myParamTable.Sort(myComparer);
				}
			}
			// Runs after the rebuild so that selection-dependent controls see the new rows.
			onTableSelectionChanged(this, EventArgs.Empty);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public System.Collections.Generic.IList<DispensePadDescriptor> GetPadParameters()
		{
			System.Collections.Generic.IList<DispensePadDescriptor> aPadList = new System.Collections.Generic.List<DispensePadDescriptor>(((DataGridView)myParamTable).Rows.Count);
			DispensePadDescriptor aPadDescriptor;
			Double aValue;
			foreach (DataGridViewRow aRow in ((DataGridView)myParamTable).Rows)
			{
				aPadDescriptor = new DispensePadDescriptor();
				// The unboxing expects a Boolean in the enable cell, as ReadPadParameters stores.
				aPadDescriptor.Enabled = (Boolean)aRow.Cells[0].Value;
				NumberProvider.StringToDouble(aRow.Cells[1].Value as String, out aValue);
				// Converts from mil to document units. For example, 10 mil becomes 0.254 when the
				// document unit is millimetres.
				aPadDescriptor.MinimumSize = UnitSystem.ConvertBetween(aValue, MeasureType.Length, myUS, UnitSystem.DocumentUnits);
				NumberProvider.StringToDouble(aRow.Cells[2].Value as String, out aValue);
				aPadDescriptor.DotDistance = UnitSystem.ConvertBetween(aValue, MeasureType.Length, myUS, UnitSystem.DocumentUnits);
				NumberProvider.StringToDouble(aRow.Cells[3].Value as String, out aValue);
				// The angle uses MeasureType.Angle, so the degrees in myUS convert with angle
				// rules, not length rules.
				aPadDescriptor.GridAngle = UnitSystem.ConvertBetween(aValue, MeasureType.Angle, myUS, UnitSystem.DocumentUnits);
				NumberProvider.StringToDouble(aRow.Cells[4].Value as String, out aValue);
				aPadDescriptor.Margin = UnitSystem.ConvertBetween(aValue, MeasureType.Length, myUS, UnitSystem.DocumentUnits);
				// An unresolved tool cell holds its name as a string, so the cast yields a null
				// ToolClass for that row.
				aPadDescriptor.ToolClass = aRow.Cells[5].Value as ToolClass;
				aPadList.Add(aPadDescriptor);
			}
			return aPadList;
		}
		#endregion

		#region Protected Methods

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void onStrategyChanged(object sender, EventArgs e)
		{
			// Only the concentric strategy (index 2) uses direction and smoothing; both grid
			// strategies disable them.
			myProcessDirection.Enabled = (myFillStrategy.SelectedIndex > 1);
			myIsSmooth.Enabled = (myFillStrategy.SelectedIndex > 1);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void onAddParam(object sender, EventArgs e)
		{
			// Defaults are reset before each show, so the dialog opens on default values each
			// time.
			myParamForm.InitDefaultValues();
			if (myParamForm.ShowDialog(this) == DialogResult.OK)
			{
				// A row is added only when the dialog returns OK. It is made the sole selection
				// before updateParamValues runs.
				int aNewRowIndex = ((DataGridView)myParamTable).Rows.Add();
				myParamTable.ClearSelection();
				((DataGridView)myParamTable).Rows[aNewRowIndex].Selected = true;
				updateParamValues();
			}
		}

		#endregion
	}
}
