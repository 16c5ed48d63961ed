/*
 * Shows one row of statistics per profiler in a checkable list view and passes the user's
 * snapshot, reset, enable, disable and time-unit choices on to the ProfilingController given to
 * the constructor. The controller fills the view through ClearListView and AddProfilerResult, and
 * drives the status-bar progress bar. The event handlers call back into the same controller. Most
 * handlers do nothing until m_IsLoaded is set at the end of Load. m_IsAddingResults keeps the
 * ItemChecked handler from passing checkbox changes back to the controller while a new row is
 * being inserted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Core.Utility.Profiler
{
	public partial class ProfilingViewForm : Form
	{
		#region Constructors
		/// <summary>
		/// InitializeComponent must run first, because the sorter and the header translation both
		/// use the list view it creates. The hidden button made the CancelButton lets Escape call
		/// Close, and that call passes through the FormClosing handler.
		/// </summary>
		public ProfilingViewForm(ProfilingController theProfilingController)
		{
			m_ProfilingController = theProfilingController;
			InitializeComponent();

			m_ListViewColumnSorter = new ListViewColumnSorter();
			listViewProfilingResults.ListViewItemSorter = m_ListViewColumnSorter;

			Button aCancelHandlerButton = new Button();
			aCancelHandlerButton.Click += new EventHandler(aCancelHandlerButton_Click);
			CancelButton = aCancelHandlerButton;

			for (int i = 0; i < listViewProfilingResults.Columns.Count; i++)
			{
				// The designer header texts serve as translation keys and are replaced here by
				// their translated text.
				listViewProfilingResults.Columns[i].Text = TranslationController.tr(listViewProfilingResults.Columns[i].Text, this);
			}
		}
		#endregion

		#region Public interface
		public void ClearListView()
		{
			listViewProfilingResults.Items.Clear();
		}

		/// <summary>
		/// Rows are keyed by profiler name, so each name gets at most one row. A name already in
		/// the list has its row updated in place instead of getting a second row.
		/// </summary>
		public void AddProfilerResult(Profiler theProfiler)
		{
			ListViewItem aListViewItem;

			int anIndex = listViewProfilingResults.Items.IndexOfKey(theProfiler.Name);
			if (anIndex == -1)
			{
				aListViewItem = new ListViewItem(theProfiler.Name);
				aListViewItem.Name = theProfiler.Name;
				updateProfilerListViewItem(theProfiler, ref aListViewItem);

				// Adding a checked item can raise ItemChecked. The flag makes that handler ignore
				// the insert, so enable or disable is not sent back to the controller for a state
				// it just reported.
				m_IsAddingResults = true;
				listViewProfilingResults.Items.Add(aListViewItem);
				m_IsAddingResults = false;
			}
			else
			{
				aListViewItem = listViewProfilingResults.Items[anIndex];
				updateProfilerListViewItem(theProfiler, ref aListViewItem);
			}
		}

		public void ConfigureProgressBar(int theMaximum, int theStepWidth)
		{
			// Calls from other threads are marshalled to the UI thread through Invoke and then run
			// this method again there.
			if (toolStripProgressBar.ProgressBar.InvokeRequired)
			{
				ConfigureProgressBarCallback aConfigureProgressBarCallback = new ConfigureProgressBarCallback(this.ConfigureProgressBar);
				this.Invoke(aConfigureProgressBarCallback, theMaximum, theStepWidth);
				return;
			}

			// Value goes back to 0 first, so every reconfiguration restarts the bar.
			toolStripProgressBar.Value = 0;
			toolStripProgressBar.Minimum = 0;
			toolStripProgressBar.Maximum = theMaximum;
			toolStripProgressBar.Step = theStepWidth;
		}

		/// <summary>
		/// Unlike ConfigureProgressBar, this method does not marshal, so it must be called on the
		/// UI thread.
		/// </summary>
		public void StepProgressBar()
		{
			toolStripProgressBar.PerformStep();
		}

		public void ShowProgressBar(bool theShowState)
		{
			toolStripProgressBar.Visible = theShowState;
		}
		#endregion

		#region Private methods
		private void buttonSnapshot_Click(object theSender, System.EventArgs theArgs)
		{
			// Inform about synchronous profiling.
			toolStripStatusLabel.Text = TranslationController.tr("SynchronousProfiling" + "...", this);

			// Obtain profiling snapshot.
			m_ProfilingController.Snapshot();

			toolStripStatusLabel.Text = TranslationController.tr("StatusDone", this);
		}

		private void buttonResetAll_Click(object theSender, System.EventArgs theArgs)
		{
			toolStripStatusLabel.Text = TranslationController.tr("StatusResetAll" + "...", this);
			m_ProfilingController.ResetAll();
			toolStripStatusLabel.Text = TranslationController.tr("StatusDone", this);
		}

		private void buttonEnableAll_Click(object theSender, System.EventArgs theArgs)
		{
			toolStripStatusLabel.Text = TranslationController.tr("StatusEnableAll" + "...", this);
			m_ProfilingController.EnableAll();
			toolStripStatusLabel.Text = TranslationController.tr("StatusDone", this);
		}

		private void buttonDisableAll_Click(object theSender, System.EventArgs theArgs)
		{
			if (m_IsLoaded)
			{
				toolStripStatusLabel.Text = TranslationController.tr("StatusDisableAll" + "...", this);
				m_ProfilingController.DisableAll();
				toolStripStatusLabel.Text = TranslationController.tr("StatusDone", this);
			}
		}

		private void comboBoxTimeUnit_SelectedIndexChanged(object theSender, System.EventArgs theArgs)
		{
			if (m_IsLoaded)
			{
				toolStripStatusLabel.Text = TranslationController.tr("StatusTimeUnit" + "...", this);
				m_SelectedFormatInfo = (Profiler.MyTimeResolutionFormatInfo)comboBoxTimeUnit.SelectedItem;
				m_ProfilingController.UpdateProfilingView();
				toolStripStatusLabel.Text = TranslationController.tr("StatusDone", this);
			}
		}

		/// <summary>
		/// Fills the sub-items of one row. Each column's sub-item index equals its MyColumnHeader
		/// value.
		/// </summary>
		private void updateProfilerListViewItem(Profiler theProfiler, ref ListViewItem theListViewItem)
		{
			double aTotal;
			double aPercentTotal;

			// Checked is assigned only when it differs, since each assignment to a listed item
			// raises ItemChecked.
			if (theListViewItem.Checked != theProfiler.IsEnabled)
			{
				theListViewItem.Checked = theProfiler.IsEnabled;
			}

			// With no elapsed ticks, the percentage is set to 0.0 and no division takes place.
			if (m_ProfilingController.ElaspedTicksAtLastSnapshot > 0)
			{
				// The total is taken in Ticks whatever unit is selected, so it shares a unit with
				// ElaspedTicksAtLastSnapshot. Example: a total of 250 ticks out of 1000 elapsed
				// gives 0.25, shown as a fraction and not multiplied by 100.
				aTotal = (double)theProfiler.Snapshot.Total(Profiler.MyTimeResolutionFormatInfo.Ticks);
				aPercentTotal = (double)(aTotal / m_ProfilingController.ElaspedTicksAtLastSnapshot);
			}
			else
			{
				aPercentTotal = 0.0;
			}

			foreach (MyColumnHeader aColumnHeader in System.Enum.GetValues(typeof(MyColumnHeader)))
			{
				string aText = "";
				bool aTextIsAvailable = false;
				switch (aColumnHeader)
				{
					case MyColumnHeader.Name:
						// Index 0 is the item's own text, the profiler name, which is set when the
						// row is created.
						aTextIsAvailable = false;
						break;
					case MyColumnHeader.Count:
						aTextIsAvailable = true;
						aText = Convert.ToString(theProfiler.Snapshot.NumberOfSnapshotValues());
						break;
					case MyColumnHeader.Total:
						aTextIsAvailable = true;
						aText = string.Format("{0}", theProfiler.Snapshot.Total(m_SelectedFormatInfo));
						break;
					case MyColumnHeader.PercentTotal:
						aTextIsAvailable = true;
						aText = string.Format("{0}", aPercentTotal);
						break;
					case MyColumnHeader.Median:
						aTextIsAvailable = true;
						aText = string.Format("{0}", theProfiler.Snapshot.Median(m_SelectedFormatInfo));
						break;
					case MyColumnHeader.Minimum:
						aTextIsAvailable = true;
						aText = string.Format("{0}", theProfiler.Snapshot.Minimum(m_SelectedFormatInfo));
						break;
					case MyColumnHeader.Maximum:
						aTextIsAvailable = true;
						aText = string.Format("{0}", theProfiler.Snapshot.Maximum(m_SelectedFormatInfo));
						break;
					case MyColumnHeader.InterquartilRange:
						aTextIsAvailable = true;
						aText = string.Format("{0}", theProfiler.Snapshot.InterquartilRange(m_SelectedFormatInfo));
						break;
					case MyColumnHeader.Mean:
						aTextIsAvailable = true;
						aText = string.Format("{0}", theProfiler.Snapshot.Mean(m_SelectedFormatInfo));
						break;
					default:
						aTextIsAvailable = false;
						break;
				}

				if (aTextIsAvailable)
				{
					// Missing sub-items are padded in. A new item starts with one sub-item, so
					// writing Count at index 1 first adds an empty sub-item.
					while (theListViewItem.SubItems.Count <= (int)aColumnHeader)
					{
						theListViewItem.SubItems.Add("");
					}

					theListViewItem.SubItems[(int)aColumnHeader].Text = aText;
				}
			}
		}

		private void onProfilingViewForm_Load(object theSender, System.EventArgs theArgs)
		{
			// Offers every time-resolution value and defaults to Milliseconds. Setting
			// SelectedItem raises SelectedIndexChanged, but m_IsLoaded is still false at that
			// point, so no refresh runs. m_IsLoaded is set last.
			foreach (Profiler.MyTimeResolutionFormatInfo aFormatInfo in Enum.GetValues(typeof(Profiler.MyTimeResolutionFormatInfo)))
			{
				comboBoxTimeUnit.Items.Add(aFormatInfo);
			}
			m_SelectedFormatInfo = Profiler.MyTimeResolutionFormatInfo.Milliseconds;

			comboBoxTimeUnit.SelectedItem = m_SelectedFormatInfo;

			toolStripStatusLabel.Text = TranslationController.tr("ReadyToProfileAction", this);
			toolStripProgressBar.Visible = false;
			m_IsLoaded = true;
		}

		/// <param name="e"></param>
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			// The form is re-centred on the main frame each time it becomes visible.
			if (Visible)
			{
				FormUtilities.CenterRelativeMainFrame(this);
			}

			base.OnVisibleChanged(e);
		}

		private void listViewProfilingResults_ColumnClick(object theSender, System.Windows.Forms.ColumnClickEventArgs theArgs)
		{
			if (m_IsLoaded)
			{
				// Determine if clicked column is already the column that is being sorted.
				if (theArgs.Column == m_ListViewColumnSorter.SortColumn)
				{
					// Reverse the current sort direction for this column.
					if (m_ListViewColumnSorter.Order == SortOrder.Ascending)
					{
						m_ListViewColumnSorter.Order = SortOrder.Descending;
					}
					else
					{
						m_ListViewColumnSorter.Order = SortOrder.Ascending;
					}
				}
				else
				{
					// Set the column number that is to be sorted.
					m_ListViewColumnSorter.SortColumn = theArgs.Column;
				}

				// Perform the sort with these new sort options.
				listViewProfilingResults.Sort();
			}
		}

		private void listViewProfilingResults_ItemChecked(object theSender, System.Windows.Forms.ItemCheckedEventArgs theArgs)
		{
			if (m_IsLoaded)
			{
				if (!m_IsAddingResults)
				{
					if (theArgs.Item.Checked)
					{
						// The item's Name holds the profiler name, which is how the controller
						// finds the profiler to enable or disable.
						m_ProfilingController.EnableSelected(theArgs.Item.Name);
					}
					else
					{
						m_ProfilingController.DisableSelected(theArgs.Item.Name);
					}
				}
			}
		}

		private void listViewProfilingResults_ItemSelectionChanged(object theSender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs theArgs)
		{
			// The highlight colours are set by hand, and the item is remembered for ResetSelected.
			// With MultiSelect off, at most one item is tracked.
			if (theArgs.IsSelected)
			{
				m_SelectedListViewItem = theArgs.Item;
				m_SelectedListViewItem.BackColor = Color.FromKnownColor(KnownColor.Highlight);
				m_SelectedListViewItem.ForeColor = Color.FromKnownColor(KnownColor.HighlightText);
			}
			else
			{
				if (m_SelectedListViewItem != null)
				{
					m_SelectedListViewItem.BackColor = Color.FromKnownColor(KnownColor.Window);
					m_SelectedListViewItem.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
				}
				m_SelectedListViewItem = null;
			}
		}

		private void profilingViewForm_FormClosing(object theSender, System.Windows.Forms.FormClosingEventArgs theArgs)
		{
			// When the user closes the form it is hidden instead of destroyed, so the same
			// instance and its rows can be shown again. Other close reasons close it normally.
			if (theArgs.CloseReason == CloseReason.UserClosing)
			{
				theArgs.Cancel = true;
				Hide();
			}
		}

		private void buttonResetSelected_Click(object theSender, System.EventArgs theArgs)
		{
			// Reset only the selected profiler.
			if (m_IsLoaded && (m_SelectedListViewItem != null))
			{
				m_ProfilingController.ResetSelected(m_SelectedListViewItem.Name);
			}
		}

		private void aCancelHandlerButton_Click(object theSender, System.EventArgs theArgs)
		{
			Close();
		}
		#endregion

		#region Private types
		/// <summary>
		/// Has the same signature as ConfigureProgressBar, so Invoke can call that method again on
		/// the UI thread.
		/// </summary>
		private delegate void ConfigureProgressBarCallback(int max, int step);

		/// <summary>
		/// The value order must match the designer's column order, because the values are used as
		/// sub-item indices.
		/// </summary>
		public enum MyColumnHeader
		{
			Name,
			Count,
			Total,
			PercentTotal,
			Median,
			Minimum,
			Maximum,
			InterquartilRange,
			Mean,
		}
		#endregion

		#region Private members
		private ProfilingController m_ProfilingController;

		private ListViewColumnSorter m_ListViewColumnSorter;

		private Profiler.MyTimeResolutionFormatInfo m_SelectedFormatInfo;

		/// <summary>
		/// Null while no row is selected. The selection handler sets it, and ResetSelected reads
		/// it.
		/// </summary>
		private ListViewItem m_SelectedListViewItem;

		/// <summary>
		/// False until Load has filled the time-unit combo and chosen the default unit.
		/// </summary>
		private bool m_IsLoaded;

		/// <summary>
		/// True only while AddProfilerResult inserts a new row.
		/// </summary>
		private bool m_IsAddingResults;
		#endregion
	}
}
