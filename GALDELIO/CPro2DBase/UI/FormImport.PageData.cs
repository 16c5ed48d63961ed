using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;

using GALDELIO.CPro2DBase.OCC.Algo;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
namespace GALDELIO.CPro2DBase.UI
{
	public partial class FormImport : OperationView
	{	
	#region Event Handling and Appearance
		// adapt the whole view appearance 
		// status info shows
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void DisplayStatus(string theMessage) {
			myStatusLbl.Text = theMessage;
			myStatusStrip.Refresh();
		}

		// aperture file import results
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void updateApertureTableRow(DataGridViewRow theRow) {
			if(theRow == null)
				return;
			ApertureDescriptorObject ap = theRow.Tag as ApertureDescriptorObject;
			if(ap == null)
				return;
			theRow.Cells[myApertureNameColumn.Index].Value = ap.Name;
			// ShapeType and ApertureMode are used as indexes into the image and name arrays, so
			// each enum value must have an entry in those arrays.
			theRow.Cells[myApertureTypeColumn.Index].Value = ApertureTypeImages[(int)ap.Type];
			theRow.Cells[myApertureTypeColumn.Index].ToolTipText = ApertureTypeNames[(int)ap.Type];
			theRow.Cells[myApertureModeColumn.Index].Value = ApertureModeImages[(int)ap.Mode];
			theRow.Cells[myApertureModeColumn.Index].ToolTipText = ApertureModeNames[(int)ap.Mode];
			theRow.Cells[myApertureRotateColumn.Index].Value =  NumberProvider.DoubleToString(ap.Rotation, MeasureType.Angle) ;
			int i = 1;
			if((ap.Dimension != null) && (ap.Dimension.Count > 0)) {
				foreach(double v in ap.Dimension) {
					theRow.Cells["myApertureDataColumn" + i.ToString()].Value = NumberProvider.DoubleToString(v, MeasureType.Length);
					++i;
				}
			}
			// fill remaining dimension columns with nothing
			while(i < 5) {
				theRow.Cells["myApertureDataColumn" + i.ToString()].Value = string.Empty;
				++i;
			}
		}
		
		// specific format handling
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void updateFormat() {
			// update the visible tab pages
			if(myCurrentFormat != null)	{
				myParametersPage.SetParameters(myCurrentFormat);
				// activate the parameter page only if there are parameters
				if(myParametersPage.HasParameters) {
					// The parameters page is always inserted at index 0, which keeps it in front
					// of the options page.
					if(!myParameterTabs.TabPages.Contains(myParametersPage))
						myParameterTabs.TabPages.Insert(0, myParametersPage);
				}
				else {
					myParameterTabs.TabPages.Remove(myParametersPage);
				}
				// the options page is only needed for CS import
				if(myCurrentFormat.Name == "CIF_Stream") {
					// The options page is inserted at index 1. When the parameters page is hidden
					// the index is limited to the tab count, which TabPages.Insert accepts.
					if(!myParameterTabs.TabPages.Contains(myOptionsPage))
						myParameterTabs.TabPages.Insert(Math.Min(1, myParameterTabs.TabPages.Count), myOptionsPage);
				}
				else {
					myParameterTabs.TabPages.Remove(myOptionsPage);
				}
			}
			else {
				// deactivate single tab pages
				myParameterTabs.TabPages.Remove(myParametersPage);
				myParameterTabs.TabPages.Remove(myOptionsPage);
			}
			// hide tabs if there is none
			myParameterTabs.IsTabVisible = myParameterTabs.TabCount > 0;
		}

	#endregion

	#region Access to Page Data
		// get individual settings
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FormatDescriptor GetFileFormat(string theFileName) {
			FormatDescriptor ret = null;
			if(string.IsNullOrEmpty(theFileName))
				return ret;

			DataGridViewRow row = findFileRow(theFileName);
			if(row == null)
				return ret;

			ret = row.Cells[(int)Columns.Format].Value as FormatDescriptor;
			return ret;
		}

		// get check state of a single row: checked - to be processed
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool IsFileSelected(string theFileName) {
			bool state = false;
			if(string.IsNullOrEmpty(theFileName))
				return state;

			DataGridViewRow row = findFileRow(theFileName);
			if(row == null)
				return state;

			// Throws if the FileSelect cell holds null or a non-bool value, because the unboxing
			// cast is direct; only rows that are found reach this line.
			state = (bool) (row.Cells[(int)Columns.FileSelected].Value);
			return state;
		}
		
		// get the displayed or saved layer for row file file import
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetSelectedLayer(string theFileName, out bool theUseFileLayers) {
			string ret = string.Empty;
			theUseFileLayers = false;
			if(string.IsNullOrEmpty(theFileName))
				return ret;

			// get format
			DataGridViewRow row = findFileRow(theFileName);
			if(row == null)
				return ret;

			// The LayersBox cell is assumed to be a combo box cell; any other cell type makes cmb
			// null and the next line throws.
			DataGridViewComboBoxCell cmb = row.Cells[(int)Columns.Layer] as DataGridViewComboBoxCell;
			// return the selected layer name
			ret = cmb.Value as string;
			// only checked rows may use the layers of the file
			if(true.CompareTo(row.Cells[(int)Columns.FileSelected].Value) != 0)
				return ret;
			if(ret == null)
				return ret;
			// first entry selected: layers are taken from the file
			if(ret.Equals(cmb.Items[0])) {
				theUseFileLayers = true;
				ret = Path.GetFileNameWithoutExtension(theFileName);
			}
			return ret;
		}

		// get row specific aperture list within import selected rows
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ApertureListDescriptorObject GetSelectedApertureList(string theFileName) {
			ApertureListDescriptorObject ret = null;
			if(string.IsNullOrEmpty(theFileName))
				return ret;
			// get format and sizes
			DataGridViewRow row = findFileRow(theFileName);
			if(row == null)
				return ret;

			return row.Cells[(int)Columns.ApertureList].Value as ApertureListDescriptorObject;
		}

		// get row specific encoding for row file file import
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Encoding GetFileEncoding(string theFileName) {
			Encoding ret = null;
			if(string.IsNullOrEmpty(theFileName))
				return ret;
			// get format and sizes
			DataGridViewRow row = findFileRow(theFileName);
			if(row == null)
				return ret;

			// The encoding is read from the cell Tag, not from the displayed Value.
			ret = row.Cells[(int)Columns.Encoding].Value as Encoding;
		
			return ret;
		}
		
		// get the settings for single or multiple selection and special CS import options
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string[] GetDefaultParameters(FormatDescriptor theFormat) {
			// no selection	yet - return default values of single selection mode
			string[] sin = myParametersPage.GetParameters(theFormat);
			
			// retrieve the number of options required for CS import
			// if the active import plugin does not require any other options, just return the pair data
			if(theFormat.Name != "CIF_Stream") {
				return sin;
			}

			// to much magic inside FormParameters and DxfGds plugins, assuming that the returned
			// string array size isn't modified any more 
			string[] sopt= myOptionsPage.Parameters;
			if(sopt == null)
				return sin;
			
			// A null parameter array means multi selection mode, and then only the option values
			// are passed on.
			if(sin == null) {    // multi selection mode default
				return sopt;   // only options
			}   // end of multi selection

			// fill all remaining with the option page data
			string[] complete = new string[sin.Length+sopt.Length];
			Array.Copy(sin, complete, sin.Length);
			Array.Copy(sopt, 0, complete, sin.Length, sopt.Length);
			return complete;
		}

		#endregion
	
	#region Begin of Help Routines
		// helper: find a file by its complete path
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private DataGridViewRow findFileRow(string theFileName) {
			DataGridViewRow ret = null;
			System.Collections.IEnumerator myEnumerator = ((System.Collections.IEnumerable)myTableView.Rows).GetEnumerator();
			while(myEnumerator.MoveNext()) {
				DataGridViewRow r = (DataGridViewRow)myEnumerator.Current;
				// Rows are matched on the full path in the file name cell rather than on the
				// displayed short name. The first match wins, and null is returned when there is no
				// match.
				if((r.Cells[(int)Columns.FileName].Value as string) == theFileName) {
					ret = r;
					break;
				}
			}
			return ret; 
		}
           #endregion End of Help Routines
		}
}
