using System.Windows.Forms;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Event args for shortcut modifications
	/// </summary>
	public class NewShortCutEventArgs : System.EventArgs
	{
		/// <summary>
		/// the new shortcut
		/// </summary>
		private Keys myShortCut;

		/// <summary>
		/// the new item.
		/// </summary>
		private MenuItemGaldelio myItem;

		/// <summary>
		/// Returns the new shortcut
		/// </summary>
		public Keys ShortCut
		{
			// Read-only, so handlers see the shortcut as it was when the event was raised.
			get
			{
				return myShortCut;
			}
		}

		/// <summary>
		/// Returns the associated item
		/// </summary>
		public MenuItemGaldelio Item
		{
			get
			{
				return myItem;
			}
		}

		/// <summary>
		/// initializes a new instance of the NewShortCutEventArgs class. 
		/// </summary>
		/// <param name="theItem">the associated item</param>
		/// <param name="theShortCut">the new shortcut</param>
		public NewShortCutEventArgs(MenuItemGaldelio theItem, Keys theShortCut)
		{
			// Both values are stored as given; a null item is accepted.
			myShortCut = theShortCut;
			myItem = theItem;
		}
	}
}
