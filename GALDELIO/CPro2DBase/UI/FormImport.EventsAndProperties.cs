/*
 * Exposes the import form's public events and the properties that read and write its file table
 * grid. Each event keeps its subscribers in a private delegate field through explicit add and
 * remove accessors. Setting CurrentFile finds that file's row, loads its format and aperture list,
 * and moves the grid's current cell to that row. The CurrentFormat, CurrentApertureList and
 * CurrentLayer setters then write to the grid's CurrentRow, so CurrentFile decides which row they
 * change. SelectedFiles and LoadedFiles gather file names from the rows and return null when there
 * are none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
namespace GALDELIO.CPro2DBase.UI
{
	public partial class FormImport : OperationView
	{
		// Handlers of the events below.
		private EventHandler myAddFilePressed;
		private EventHandler myRemoveFilePressed;
		private EventHandler myRunATEPressed;
		private EventHandler myCurrentFileChanged;
		private EventHandler<FileFormatEventArgs> myCurrentFormatChanged;
		private EventHandler mySelectedStateChanged;
		private EventHandler myCurrentApertureListChanged;
		private EventHandler myCurrentLayerChanged;
		private EventHandler myCurrentParametersChanged;
		private EventHandler myCurrentGerberOptionsChanged;
		private EventHandler myApertureChanged;
		private EventHandler myPreviewTabsResized;

		public event EventHandler AddFilePressed
		{
			add
			{
				// Combine appends value to the list; when the field is null the result is just
				// value.
				this.myAddFilePressed = (EventHandler)Delegate.Combine(this.myAddFilePressed, value);
			}
			remove
			{
				// Remove drops the last occurrence of value; removing the only handler sets the
				// field back to null.
				this.myAddFilePressed = (EventHandler)Delegate.Remove(this.myAddFilePressed, value);
			}
		}

		public event EventHandler RemoveFilePressed
		{
			add
			{
				this.myRemoveFilePressed = (EventHandler)Delegate.Combine(this.myRemoveFilePressed, value);
			}
			remove
			{
				this.myRemoveFilePressed = (EventHandler)Delegate.Remove(this.myRemoveFilePressed, value);
			}
		}

		public event EventHandler RunATEPressed
		{
			add
			{
				this.myRunATEPressed = (EventHandler)Delegate.Combine(this.myRunATEPressed, value);
			}
			remove
			{
				this.myRunATEPressed = (EventHandler)Delegate.Remove(this.myRunATEPressed, value);
			}
		}

		public event EventHandler CurrentFileChanged
		{
			add
			{
				this.myCurrentFileChanged = (EventHandler)Delegate.Combine(this.myCurrentFileChanged, value);
			}
			remove
			{
				this.myCurrentFileChanged = (EventHandler)Delegate.Remove(this.myCurrentFileChanged, value);
			}
		}

		public event EventHandler<FileFormatEventArgs> CurrentFormatChanged
		{
			add
			{
				// Using += and -= on a delegate field does the same Combine and Remove as the
				// other accessors, so this event behaves alike but carries FileFormatEventArgs.
				this.myCurrentFormatChanged += value;
			}
			remove
			{
				this.myCurrentFormatChanged -= value;
			}
		}

		public event EventHandler SelectedStateChanged
		{
			add
			{
				this.mySelectedStateChanged = (EventHandler)Delegate.Combine(this.mySelectedStateChanged, value);
			}
			remove
			{
				this.mySelectedStateChanged = (EventHandler)Delegate.Remove(this.mySelectedStateChanged, value);
			}
		}

		public event EventHandler CurrentApertureListChanged
		{
			add
			{
				this.myCurrentApertureListChanged = (EventHandler)Delegate.Combine(this.myCurrentApertureListChanged, value);
			}
			remove
			{
				this.myCurrentApertureListChanged = (EventHandler)Delegate.Remove(this.myCurrentApertureListChanged, value);
			}
		}

		public event EventHandler CurrentLayerChanged
		{
			add
			{
				this.myCurrentLayerChanged = (EventHandler)Delegate.Combine(this.myCurrentLayerChanged, value);
			}
			remove
			{
				this.myCurrentLayerChanged = (EventHandler)Delegate.Remove(this.myCurrentLayerChanged, value);
			}
		}

		public event EventHandler CurrentParametersChanged
		{
			add
			{
				this.myCurrentParametersChanged = (EventHandler)Delegate.Combine(this.myCurrentParametersChanged, value);
			}
			remove
			{
				this.myCurrentParametersChanged = (EventHandler)Delegate.Remove(this.myCurrentParametersChanged, value);
			}
		}

		public event EventHandler CurrentGerberOptionsChanged
		{
			add
			{
				this.myCurrentGerberOptionsChanged = (EventHandler)Delegate.Combine(this.myCurrentGerberOptionsChanged, value);
			}
			remove
			{
				this.myCurrentGerberOptionsChanged = (EventHandler)Delegate.Remove(this.myCurrentGerberOptionsChanged, value);
			}
		}

		public event EventHandler ApertureChanged
		{
			add
			{
				this.myApertureChanged = (EventHandler)Delegate.Combine(this.myApertureChanged, value);
			}
			remove
			{
				this.myApertureChanged = (EventHandler)Delegate.Remove(this.myApertureChanged, value);
			}
		}

		public event EventHandler PreviewTabsResized
		{
			add
			{
				this.myPreviewTabsResized = (EventHandler)Delegate.Combine(this.myPreviewTabsResized, value);
			}
			remove
			{
				this.myPreviewTabsResized = (EventHandler)Delegate.Remove(this.myPreviewTabsResized, value);
			}
		}

		public string CurrentFile
		{
			get
			{
				return this.myCurrentFile;
			}
			set
			{
				// The search is skipped only when a non-empty stored name already equals value;
				// when the stored name is empty, the search runs even for an equal value.
				if (string.IsNullOrEmpty(this.myCurrentFile) || this.myCurrentFile != value)
				{
					IEnumerator enumerator = ((IEnumerable)this.myTableView.Rows).GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							DataGridViewRow dataGridViewRow = (DataGridViewRow)enumerator.Current;
							// The match is exact, case-sensitive string equality, and the loop
							// breaks on the first hit, so duplicate names resolve to the earliest
							// row. If no row matches, none of the state changes.
							if (dataGridViewRow.Cells[(int)Columns.FileName].Value.ToString() == value)
							{
								this.myCurrentFile = value;
								// The as casts leave a field null when its cell holds some other
								// type.
								this.myCurrentFormat = dataGridViewRow.Cells[(int)Columns.Format].Value as FormatDescriptor;
								this.myCurrentApertureList = (dataGridViewRow.Cells[(int)Columns.ApertureList].Value as GALDELIO.Core.OCC.Common.ApertureListDescriptorObject);
								// updateFormat is called only after both fields hold the new row's
								// values.
								this.updateFormat();
								// Moving CurrentCell makes this row the grid's CurrentRow, which
								// is the row the format, aperture-list and layer setters write to.
								this.myTableView.CurrentCell = dataGridViewRow.Cells[(int)Columns.FileName];
								break;
							}
						}
					}
					finally
					{
						// The enumerator is disposed if it implements IDisposable, in the same way
						// a foreach loop disposes it.
						IDisposable disposable = enumerator as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
				}
			}
		}

		public FormatDescriptor CurrentFormat
		{
			get
			{
				return this.myCurrentFormat;
			}
			set
			{
				// A current row is required. The combo cell's items are compared with value by
				// reference, because == on object does that, so an equal but distinct instance is
				// not found and nothing changes.
				if (this.myCurrentFormat == null || this.myCurrentFormat != value)
				{
					DataGridViewComboBoxCell dataGridViewComboBoxCell = this.myTableView.CurrentRow.Cells[(int)Columns.Format] as DataGridViewComboBoxCell;
					IEnumerator enumerator = dataGridViewComboBoxCell.Items.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							object current = enumerator.Current;
							if (current == value)
							{
								this.myCurrentFormat = value;
								// The field and the cell are updated together so the getter and
								// the grid agree.
								dataGridViewComboBoxCell.Value = value;
								break;
							}
						}
					}
					finally
					{
						IDisposable disposable = enumerator as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
				}
			}
		}

		public GALDELIO.Core.OCC.Common.ApertureListDescriptorObject CurrentApertureList
		{
			get
			{
				return this.myCurrentApertureList;
			}
			set
			{
				// This runs the same search as CurrentFormat, on the aperture-list column and its
				// field.
				if (this.myCurrentApertureList == null || this.myCurrentApertureList != value)
				{
					DataGridViewComboBoxCell dataGridViewComboBoxCell = this.myTableView.CurrentRow.Cells[(int)Columns.ApertureList] as DataGridViewComboBoxCell;
					IEnumerator enumerator = dataGridViewComboBoxCell.Items.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							object current = enumerator.Current;
							if (current == value)
							{
								this.myCurrentApertureList = value;
								dataGridViewComboBoxCell.Value = value;
								break;
							}
						}
					}
					finally
					{
						IDisposable disposable = enumerator as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
				}
			}
		}

		/// <summary>
		/// The property is write-only and keeps no field; the layer lives only in the current row's
		/// combo cell.
		/// </summary>
		public string CurrentLayer
		{
			set
			{
				DataGridViewComboBoxCell dataGridViewComboBoxCell = this.myTableView.CurrentRow.Cells[(int)Columns.Layer] as DataGridViewComboBoxCell;
				// Unlike the other setters, this one compares layers as string values, so an equal
				// but distinct string counts as a match.
				if ((string)dataGridViewComboBoxCell.Value != value)
				{
					IEnumerator enumerator = dataGridViewComboBoxCell.Items.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							object current = enumerator.Current;
							// If value is not among the cell's items, the cell keeps its old
							// layer.
							if ((string)current == value)
							{
								dataGridViewComboBoxCell.Value = value;
								break;
							}
						}
					}
					finally
					{
						IDisposable disposable = enumerator as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
				}
			}
		}

		public string[] SelectedFiles
		{
			get
			{
				List<string> list = new List<string>();
				// Calling bool.CompareTo on the boxed cell value returns 0 only for a true bool. A
				// null cell compares as greater and is skipped, which also skips the grid's
				// new-row placeholder.
				bool selected = true;
				IEnumerator enumerator = ((IEnumerable)this.myTableView.Rows).GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						DataGridViewRow dataGridViewRow = (DataGridViewRow)enumerator.Current;
						if (selected.CompareTo(dataGridViewRow.Cells[(int)Columns.FileSelected].Value) == 0)
						{
							list.Add(dataGridViewRow.Cells[(int)Columns.FileName].Value.ToString());
						}
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				// The getter returns null rather than an empty array when no row is checked, so
				// callers must test for null.
				if (list.Count > 0)
				{
					string[] fileNames = new string[list.Count];
					list.CopyTo(fileNames);
					return fileNames;
				}
				return null;
			}
		}

		public string[] LoadedFiles
		{
			get
			{
				List<string> list = new List<string>();
				IEnumerator enumerator = ((IEnumerable)this.myTableView.Rows).GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						DataGridViewRow dataGridViewRow = (DataGridViewRow)enumerator.Current;
						// The new-row placeholder is the editing row at the bottom and holds no
						// file, so it is left out of the list.
						if (!dataGridViewRow.IsNewRow)
						{
							list.Add(dataGridViewRow.Cells[(int)Columns.FileName].Value.ToString());
						}
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				// As with SelectedFiles, an empty grid gives null, not an empty array.
				if (list.Count > 0)
				{
					string[] fileNames = new string[list.Count];
					list.CopyTo(fileNames);
					return fileNames;
				}
				return null;
			}
		}
	}
}
