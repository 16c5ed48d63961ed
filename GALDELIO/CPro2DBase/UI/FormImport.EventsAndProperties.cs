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
		private EventHandler ca;
		private EventHandler cb;
		private EventHandler cc;
		private EventHandler cd;
		private EventHandler<FileFormatEventArgs> ce;
		private EventHandler cf;
		private EventHandler cg;
		private EventHandler ch;
		private EventHandler ci;
		private EventHandler cj;
		private EventHandler ck;
		private EventHandler cl;

		public event EventHandler AddFilePressed
		{
			add
			{
				this.ca = (EventHandler)Delegate.Combine(this.ca, value);
			}
			remove
			{
				this.ca = (EventHandler)Delegate.Remove(this.ca, value);
			}
		}

		public event EventHandler RemoveFilePressed
		{
			add
			{
				this.cb = (EventHandler)Delegate.Combine(this.cb, value);
			}
			remove
			{
				this.cb = (EventHandler)Delegate.Remove(this.cb, value);
			}
		}

		public event EventHandler RunATEPressed
		{
			add
			{
				this.cc = (EventHandler)Delegate.Combine(this.cc, value);
			}
			remove
			{
				this.cc = (EventHandler)Delegate.Remove(this.cc, value);
			}
		}

		public event EventHandler CurrentFileChanged
		{
			add
			{
				this.cd = (EventHandler)Delegate.Combine(this.cd, value);
			}
			remove
			{
				this.cd = (EventHandler)Delegate.Remove(this.cd, value);
			}
		}

		/// <summary>
		/// Uses += and -= on the delegate, which has the same effect as the Delegate.Combine and
		/// Delegate.Remove calls in the other events.
		/// </summary>
		public event EventHandler<FileFormatEventArgs> CurrentFormatChanged
		{
			add
			{
				this.ce += value;
			}
			remove
			{
				this.ce -= value;
			}
		}

		public event EventHandler SelectedStateChanged
		{
			add
			{
				this.cf = (EventHandler)Delegate.Combine(this.cf, value);
			}
			remove
			{
				this.cf = (EventHandler)Delegate.Remove(this.cf, value);
			}
		}

		public event EventHandler CurrentApertureListChanged
		{
			add
			{
				this.cg = (EventHandler)Delegate.Combine(this.cg, value);
			}
			remove
			{
				this.cg = (EventHandler)Delegate.Remove(this.cg, value);
			}
		}

		public event EventHandler CurrentLayerChanged
		{
			add
			{
				this.ch = (EventHandler)Delegate.Combine(this.ch, value);
			}
			remove
			{
				this.ch = (EventHandler)Delegate.Remove(this.ch, value);
			}
		}

		public event EventHandler CurrentParametersChanged
		{
			add
			{
				this.ci = (EventHandler)Delegate.Combine(this.ci, value);
			}
			remove
			{
				this.ci = (EventHandler)Delegate.Remove(this.ci, value);
			}
		}

		public event EventHandler CurrentGerberOptionsChanged
		{
			add
			{
				this.cj = (EventHandler)Delegate.Combine(this.cj, value);
			}
			remove
			{
				this.cj = (EventHandler)Delegate.Remove(this.cj, value);
			}
		}

		public event EventHandler ApertureChanged
		{
			add
			{
				this.ck = (EventHandler)Delegate.Combine(this.ck, value);
			}
			remove
			{
				this.ck = (EventHandler)Delegate.Remove(this.ck, value);
			}
		}

		public event EventHandler PreviewTabsResized
		{
			add
			{
				this.cl = (EventHandler)Delegate.Combine(this.cl, value);
			}
			remove
			{
				this.cl = (EventHandler)Delegate.Remove(this.cl, value);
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
				// Runs when no file is current yet or the name differs. If no row's Name matches,
				// all current fields keep their old values.
				if (string.IsNullOrEmpty(this.myCurrentFile) || this.myCurrentFile != value)
				{
					IEnumerator enumerator = ((IEnumerable)this.myTableView.Rows).GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							DataGridViewRow dataGridViewRow = (DataGridViewRow)enumerator.Current;
							// The first row whose Name text matches wins, so duplicate names
							// resolve to the topmost row.
							if (dataGridViewRow.Cells[(int)Columns.FileName].Value.ToString() == value)
							{
								this.myCurrentFile = value;
								this.myCurrentFormat = dataGridViewRow.Cells[(int)Columns.Format].Value as FormatDescriptor;
								this.myCurrentApertureList = (dataGridViewRow.Cells[(int)Columns.ApertureList].Value as GALDELIO.Core.OCC.Common.ApertureListDescriptorObject);
								// Runs only after both the format and the aperture list are taken
								// from the matched row, so updateFormat sees that row's values.
								this.updateFormat();
								// Setting CurrentCell also makes this row the CurrentRow, which
								// the CurrentFormat and CurrentApertureList setters read.
								this.myTableView.CurrentCell = dataGridViewRow.Cells[(int)Columns.FileName];
								break;
							}
						}
					}
					finally
					{
						// Disposes the enumerator whether or not the loop breaks early, the same
						// cleanup a foreach loop does.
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
				// A value equal to the stored one is ignored once a format is set. A null stored
				// format always lets the search run.
				if (this.myCurrentFormat == null || this.myCurrentFormat != value)
				{
					// Works on the grid's CurrentRow, so the row of the wanted file must be
					// current before this setter is used.
					DataGridViewComboBoxCell dataGridViewComboBoxCell = this.myTableView.CurrentRow.Cells[(int)Columns.Format] as DataGridViewComboBoxCell;
					IEnumerator enumerator = dataGridViewComboBoxCell.Items.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							object current = enumerator.Current;
							// Matches by reference, so only the exact instance held in the cell's
							// Items is accepted. An equal but separate object leaves the cell and
							// the field unchanged.
							if (current == value)
							{
								this.myCurrentFormat = value;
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
				if (this.myCurrentApertureList == null || this.myCurrentApertureList != value)
				{
					// Also works on the CurrentRow. A list not found in the cell's Items leaves
					// both the cell and the stored list unchanged.
					DataGridViewComboBoxCell dataGridViewComboBoxCell = this.myTableView.CurrentRow.Cells[(int)Columns.ApertureList] as DataGridViewComboBoxCell;
					IEnumerator enumerator = dataGridViewComboBoxCell.Items.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							object current = enumerator.Current;
							// Matches by reference, as in CurrentFormat.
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

		public string CurrentLayer
		{
			set
			{
				// Write-only property. Nothing is stored in a field; only the cell's Value is set
				// when a matching item is found.
				DataGridViewComboBoxCell dataGridViewComboBoxCell = this.myTableView.CurrentRow.Cells[(int)Columns.ApertureList] as DataGridViewComboBoxCell;
				if ((string)dataGridViewComboBoxCell.Value != value)
				{
					IEnumerator enumerator = dataGridViewComboBoxCell.Items.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							object current = enumerator.Current;
							// Each item is cast to string, so the cell's Items are expected to
							// hold strings.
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
				// Returns null rather than an empty array when no row qualifies, so callers must
				// check for null.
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
				// Returns null rather than an empty array, as SelectedFiles does.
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
