/*
 * Manages the export panel's source grid, where each row pairs a Type (selection, layer or phase)
 * with a Path combo whose choices come from the shared myLayers or myPhases lists. addSource
 * builds a row from a descriptor source. updateSourceColumn rebuilds one row's combo after its
 * type changes. updateLayerList and updatePhaseList refill every matching row, detaching the
 * CellValueChanged handler while they do so. Event handlers enable the remove buttons from the
 * selection, and on a configuration switch they save the previous configuration before displaying
 * the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Client;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;

using GALDELIO.Core.Utility;


namespace GALDELIO.CPro2DBase.UI
{
	public partial class ControlExportConfigPanel : CProUserControlPanel
	{
		#region private methods

		#region addSource

		private void addSource(ExportConfigurationDescriptor.Source theSource)
		{
			// Rows.Add returns the index of the appended empty row, which is then looked up and
			// filled.
			int theTableIndex = mySourceTable.Rows.Add(new DataGridViewRow());

			if (mySourceTable.Rows != null)
			{
				DataGridViewRow myNewRow = mySourceTable.Rows[theTableIndex];

				string myType = null;

				IList<string> myIndexList = null;

				// Any other SourceType leaves myType null, so the row gets no Type and no Path
				// value.
				switch (theSource.Type)
				{
					case ExportConfigurationDescriptor.SourceType.Selection:

						myType = TypeStringSelection;

						break;

					case ExportConfigurationDescriptor.SourceType.Layer:

						myType = TypeStringLayer;

						// Layer and Phase rows draw names from the shared lists, so a name
						// inserted below also appears in other rows' combos once the lists are
						// refreshed.
						myIndexList = myLayers;

						break;

					case ExportConfigurationDescriptor.SourceType.Phase:

						myType = TypeStringPhase;

						myIndexList = myPhases;

						break;
				}

				myNewRow.Cells["Type"].Value = myType;

				// Selection sources have no index list, so their Name is not shown.
				if ((myIndexList != null) && !string.IsNullOrEmpty(theSource.Name))
				{
					if (!myIndexList.Contains(theSource.Name))
					{
						// The unknown name goes to the front of both the shared list and this
						// row's combo items, so the Value assigned next is an offered item. For
						// example, myLayers ["A","B"] and a source named "C" give ["C","A","B"].
						myIndexList.Insert(0, theSource.Name);

						((DataGridViewComboBoxCell)myNewRow.Cells["Path"]).Items.Insert(0, theSource.Name);
					}

					myNewRow.Cells["Path"].Value = theSource.Name;
				}
			}
		}

		#endregion

		#region updateSourceColumn

		private void updateSourceColumn(int theRowIndex)
		{
			DataGridViewRow myRow = mySourceTable.Rows[theRowIndex];

			object mySource = myRow.Cells["Type"].Value;

			DataGridViewComboBoxCell myCombo = myRow.Cells["Path"] as DataGridViewComboBoxCell;

			// The current value is kept before Items.Clear so it can be restored if the new item
			// set still holds it.
			object myCurrentVal = myCombo.Value;

			myCombo.Items.Clear();

			// The Type cell is compared with the type strings here, as in addSource and the list
			// updates.
			if ((mySource != null) && TypeStringLayer.Equals(mySource.ToString()))
			{
				if ((myLayers != null) && (myLayers.Count > 0))
				{
					string[] myRestricted = new string[myLayers.Count];

					myLayers.CopyTo(myRestricted, 0);

					myCombo.Items.AddRange(myRestricted);
				}

				myCombo.ReadOnly = false;
			}
			else if ((mySource != null) && TypeStringPhase.Equals(mySource.ToString()))
			{
				if ((myPhases != null) && (myPhases.Count > 0))
				{
					string[] myRestricted = new string[myPhases.Count];

					myPhases.CopyTo(myRestricted, 0);

					myCombo.Items.AddRange(myRestricted);
				}

				myCombo.ReadOnly = false;
			}
			else
			{
				// Selection or an unset type leaves the combo empty and not editable.
				myCombo.ReadOnly = true;
			}

			// For example, a row switched from Layer with "A" to Phase keeps "A" only if a phase
			// has that name; otherwise the value is cleared.
			if ((myCurrentVal != null) && myCombo.Items.Contains(myCurrentVal))
			{
				myCombo.Value = myCurrentVal;
			}
			else
			{
				myCombo.Value = null;
			}
		}

		#endregion

		#region updateLayerList

		private void updateLayerList()
		{
			string[] myLayerNameList = null;

			if ((myLayers != null) && (myLayers.Count > 0))
			{
				myLayerNameList = new string[myLayers.Count];

				myLayers.CopyTo(myLayerNameList, 0);
			}

			// The handler is detached so these programmatic clears and value assignments do not
			// reach it. It is re-attached after the loop.
			mySourceTable.CellValueChanged -= myCellValueChangedHandler;

			foreach (DataGridViewRow myRow in mySourceTable.Rows)
			{
				var myType = myRow.Cells["Type"].Value;

				if ((myType == null) || !TypeStringLayer.Equals(myType.ToString()))
				{
					continue;
				}

				DataGridViewComboBoxCell myCombo = myRow.Cells["Path"] as DataGridViewComboBoxCell;

				// The old name is read before the clear and restored only if myLayers still
				// contains it.
				string myName = myCombo.Value as string;

				myCombo.Items.Clear();

				// With no layers, matching rows are left with empty combos.
				if (myLayerNameList == null)
				{
					continue;
				}

				myCombo.Items.AddRange(myLayerNameList);

				if ((myName != null) && myLayers.Contains(myName))
				{
					myCombo.Value = myName;
				}
			}

			mySourceTable.CellValueChanged += myCellValueChangedHandler;
		}

		#endregion

		#region updatePhaseList

		private void updatePhaseList()
		{
			string[] myPhaseNameList = null;

			if ((myPhases != null) && (myPhases.Count > 0))
			{
				myPhaseNameList = new string[myPhases.Count];

				myPhases.CopyTo(myPhaseNameList, 0);
			}

			// Same handler detachment as updateLayerList, here for Phase rows.
			mySourceTable.CellValueChanged -= myCellValueChangedHandler;

			foreach (DataGridViewRow myRow in mySourceTable.Rows)
			{
				var myType = myRow.Cells["Type"].Value;

				if ((myType == null) || !TypeStringPhase.Equals(myType.ToString()))
				{
					continue;
				}

				DataGridViewComboBoxCell myCombo = myRow.Cells["Path"] as DataGridViewComboBoxCell;

				string myName = myCombo.Value as string;

				myCombo.Items.Clear();

				if (myPhaseNameList == null)
				{
					continue;
				}

				myCombo.Items.AddRange(myPhaseNameList);

				if ((myName != null) && myPhases.Contains(myName))
				{
					myCombo.Value = myName;
				}
			}

			mySourceTable.CellValueChanged += myCellValueChangedHandler;
		}

		#endregion

		#endregion

		#region event handler

		#region onSelectionChanged

		private void onSelectionChanged(object sender, EventArgs e)
		{
			myRemoveSourceBtn.Enabled = ((mySourceTable.SelectedRows != null) &&
										 (mySourceTable.SelectedRows.Count > 0));
		}

		#endregion

		#region onConfigurationChanged

		private void onConfigurationChanged(object sender, EventArgs e)
		{
			// -1 stands for no selection or several selected rows.
			int mySelectedRow = -1;

			if (myConfigTable.SelectedRows.Count == 1)
			{
				mySelectedRow = myConfigTable.SelectedRows[0].Index;
			}

			if (mySelectedRow != myCurrentConfigRow)
			{
				if (myCurrentConfigRow >= 0)
				{
					DataGridViewRow myRow = myConfigTable.Rows[myCurrentConfigRow];

					ExportConfigurationDescriptor myConfig = myRow.Tag as ExportConfigurationDescriptor;

					string myReason = string.Empty;

					// The configuration being left is saved first. saveConfiguration can replace
					// myConfig through ref and reports a failure text in myReason.
					if (!this.saveConfiguration(ref myConfig, ref myReason))
					{
						DialogResult myResult = MessageBox.Show(UIHelper.GetString(8622172), myReason, MessageBoxButtons.YesNo,
																MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);

						// No, the default button, moves the current cell back to the previous row
						// and returns without displaying the new one. Yes goes on to display the
						// new selection.
						if (myResult == DialogResult.No)
						{
							myConfigTable.CurrentCell = myRow.Cells[0];

							return;
						}
					}
				}

				this.displayConfiguration(mySelectedRow);
			}

			// The remove button is enabled only while at least one configuration row is selected.
			myRemoveBtn.Enabled = ((myConfigTable.SelectedRows != null) && (myConfigTable.SelectedRows.Count > 0));
		}

		#endregion

		#endregion
	}
}
