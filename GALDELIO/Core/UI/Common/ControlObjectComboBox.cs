/*
 * A drop-down list of BaseDescriptorObject items that callers fill, extend, trim and select by
 * integer ID. InitObjects replaces the list and selects the first entry, AddObject inserts or
 * appends and then selects, and SelectedID reads -1 when no descriptor is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace GALDELIO.Core.UI.Common
{
	public partial class ControlObjectComboBox : GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ControlObjectComboBox()
		{
			this.InitializeComponent();
			// The user can pick only existing entries and cannot type free text.
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitObjects(BaseDescriptorObject[] theItems)
		{
			this.Items.Clear();
			if (theItems != null && theItems.Length > 0)
			{
				this.Items.AddRange(theItems);
				this.SelectedIndex = 0;
			}
			else
			{
				this.SelectedItem = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddObject(BaseDescriptorObject theObject, int theIndex)
		{
			if (theObject == null)
			{
				return;
			}
			if (!this.Items.Contains(theObject))
			{
				// An index outside 0..Count-1 appends instead, so with 3 items both -1 and 3 add
				// at the end.
				if (theIndex >= 0 && theIndex <= this.Items.Count - 1)
				{
					this.Items.Insert(theIndex, theObject);
				}
				else
				{
					this.Items.Add(theObject);
				}
			}
			// An object already in the list is not added again but still becomes the selection.
			this.SelectedItem = theObject;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool RemoveObject(int theObjectID)
		{
			bool result = false;
			// Only the first item with a matching ID is removed; the result is false when none
			// matches.
			foreach (BaseDescriptorObject i in this.Items)
			{
				if (i != null && i.ID == theObjectID)
				{
					this.Items.Remove(i);
					result = true;
					break;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SelectObjects(IList<int> theObjectIDs)
		{
			// Items are checked in list order, so the earliest one whose ID appears in
			// theObjectIDs wins; with no match the selection stays as it was.
			foreach (BaseDescriptorObject i in this.Items)
			{
				if (i != null && theObjectIDs.Contains(i.ID))
				{
					this.SelectedItem = i;
					break;
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				int result = -1;
				if (this.SelectedItem != null && this.SelectedItem is BaseDescriptorObject)
				{
					result = (this.SelectedItem as BaseDescriptorObject).ID;
				}
				return result;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.Items == null || this.Items.Count <= 0)
				{
					return;
				}
				// An ID that no item has leaves the current selection unchanged.
				foreach (object item in this.Items)
				{
					if (item is BaseDescriptorObject && (item as BaseDescriptorObject).ID == value)
					{
						this.SelectedItem = item;
						break;
					}
				}
			}
		}
	}
}
