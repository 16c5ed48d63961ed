/*
 * Tracks every strip in myToolStrips and works on them by name: it finds or lazily creates the
 * custom layouts strip, reads and changes strip visibility, and saves each strip's dock, row and
 * visibility into a named layout. Save stores data only when that layout key already exists.
 */
namespace GALDELIO.Core.UI.Common
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using C = GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
	using GALDELIO.Core.Utility;

	public partial class ToolStripController : UICustomazationBase
	{
		private const string CustomLayoutsToolStripName = "CustomLayouts";
		private const string CustomLayoutsToolStripText = "Custom Layouts";

		#region Layout methods

		/// <summary>
		/// On a miss, the new strip is scaled, joined at the end of the top panel and added to
		/// myToolStrips, so later calls find it instead of creating a duplicate.
		/// </summary>
		private ToolStrip getCustomLayoutsToolstrip()
		{
			ToolStrip ret = null;
			ToolStripPanel panel = null;

			foreach (ToolStrip item in myToolStrips)
			{
				if (item.Name.Equals(CustomLayoutsToolStripName))
				{
					ret = item;
					break;
				}
			}

			if (ret != null)
				return ret;

			// if there is no custom toolstrip so create new one!
			ret = new C.CProFocusThroughToolStrip(getDefaultSize());
			ret.Name = CustomLayoutsToolStripName;
			ret.Text = CustomLayoutsToolStripText;
			ret.AllowDrop = false;
			changeSymbolSize(getSymbolScaling(), ret, false);

			panel = getParentPanel(DockStyle.Top);
			panel.Join(ret, getLastPosition(panel)); // add toolstrip to the panel

			myToolStrips.Add(ret);

			return ret;
		}

		public IDictionary<string, bool> GetToolstripNameAndVisibility()
		{
			var ret = new Dictionary<string, bool>(myToolStrips.Count);

			foreach (var item in myToolStrips)
			{
				// Indexer assignment means duplicate names keep the last strip's value instead of
				// throwing.
				ret[item.Name] = item.Visible;
			}

			return ret;
		}

		public void SetToolstripVisibility(string theName, bool theVisible)
		{
			// update ui
			foreach (var toolstrip in myToolStrips)
			{
				if (toolstrip.Name.Equals(theName))
				{
					toolstrip.Visible = theVisible;
					// Raised only for the first match; an unknown name changes nothing and raises
					// no event.
					LayoutModifiedEventHandler?.Invoke(null, null);
					break;
				}
			}
		}
		#endregion

		#region Configuration methods
		public void Save(string theLayout)
		{
			var liste = new Dictionary<string, ToolstripGaldelio>();

			foreach (ToolStrip item in myToolStrips)
			{
				string dirk = getDockStyle(item).ToString();
				int rowno = getRow(item);

				var toolstrip = new ToolstripGaldelio(dirk, rowno.ToString(), item.Visible);

				// Only strips that isCustomToolStrip rejects get their item structures stored.
				if (!isCustomToolStrip(item.Name))
				{
					// add the item actions!
					var allItems = new List<MenuItemStructure>(item.Items.Count);
					foreach (ToolStripItem x in item.Items)
					{
						var menuItem = myUICustCtrl.createMenuStructure(x);
						// Items that yield no structure are skipped.
						if (menuItem == null) continue;
						allItems.Add(menuItem);
					}
					toolstrip.Items = allItems;
				}
				// Add throws on a duplicate strip name.
				liste.Add(item.Name, toolstrip);
			}

			// check if the toolstip is known!
			if (myUICustCtrl.Layouts.ContainsKey(theLayout))
			{
				// Replaces the whole toolbar map; for an unknown layout the built map is
				// discarded.
				myUICustCtrl.Layouts[theLayout].Toolbars = liste;
			}
		}
		#endregion
	}
}
