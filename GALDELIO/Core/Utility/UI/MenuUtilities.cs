/*
 * Removes redundant separators from a tool strip, meaning one in the first or last position or one
 * directly following another separator.
 */
using GALDELIO.Core.Client;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GALDELIO.Core.Utility.UI
{
	public class MenuUtilities
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void FixSeparators(ToolStrip aPopupMenu)
		{
			// Removals are collected first and applied after the scan, so the index and count stay
			// valid while iterating.
			List<ToolStripItem> list = new List<ToolStripItem>();
			ToolStripItem previousItem = null;
			int count = aPopupMenu.Items.Count;
			for (int i = 0; i < count; i++)
			{
				ToolStripItem toolStripItem = aPopupMenu.Items[i];
				if (toolStripItem is ToolStripSeparator)
				{
					// For example, A, sep, sep, B removes only the second separator.
					if (previousItem is ToolStripSeparator || i == 0 || i == count - 1)
					{
						list.Add(toolStripItem);
					}
				}
				previousItem = toolStripItem;
			}
			foreach (ToolStripItem toolStripItem2 in list)
			{
				aPopupMenu.Items.Remove(toolStripItem2);
			}
		}
	}
}
