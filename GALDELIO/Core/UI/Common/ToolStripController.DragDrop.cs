using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.UI.Common
{
	/// <summary>
	/// Constructor of the toolstrips of a form
	/// </summary>
	public partial class ToolStripController : UICustomazationBase
	{
		#region Event handler

		/*!
		 * <summary>
		 * <para>Called when the user drops toolstrip items
		 * onto the form. The items are removed from their toolstrips.</para>
		 * </summary>
		 * 
		 * <param name="theSender">
		 * <para>The source of the event.</para>
		 * </param>
		 * 
		 * <param name="theArgs">
		 * <para>The <see cref="DragEventArgs" /></para>
		 * </param>
		 */
		private void OnFormDragDrop(object theSender, DragEventArgs theArgs) 
		{
			#region Dragged control is selected ToolStripItems

			// Every data format in the drop is checked, so each ToolStripItem found under any
			// format is taken off the toolstrip it currently sits on.
			string[] lValues = null;

			lValues = theArgs.Data.GetFormats();

			ToolStrip lToolStrip = null;
			foreach(string lValue in lValues)
			{
				Object lDragged = null;
				lDragged = theArgs.Data.GetData(lValue);

				if (lDragged is ToolStripItem)
				{
					ToolStripItem lToolStripItem = lDragged as ToolStripItem;
					// The item is removed through the toolstrip it belongs to at the moment of the
					// drop, not through the toolstrip where the drag started.
					lToolStrip = lToolStripItem.GetCurrentParent();
					lToolStrip.Items.Remove(lToolStripItem);
				}
			}

			#endregion
		}

		/*!
		 * <summary>
		 * <para>Called while the user is dragging a toolstrip.</para>
		 * </summary>
		 *
		 * <param name="theSender">
		 * <para>The source of the event.</para>
		 * </param>
		 *
		 * <param name="theArgs">
		 * <para>The <see cref="System.Windows.Forms.DragEventArgs"/>.</para>
		 * </param>
		 */
		private void OnFormDragOver(object theSender, DragEventArgs theArgs) 
		{
			// The form accepts every drag as a move, whatever data it carries, so dropping a
			// button outside the toolstrips reaches OnFormDragDrop.
			theArgs.Effect = DragDropEffects.Move;
		}

		/*!
		 * <summary>
		 * <para>Called when the mouse is over a toolstip.</para>
		 * </summary>
		 *
		 * <param name="theSender">
		 * <para>The source of the event.</para>
		 * </param>
		 *
		 * <param name="theArgs">
		 * <para>The <see cref="DragEventArgs" /></para>
		 * </param>
		 */
		private void OnToolStripDragOver(object theSender, DragEventArgs theArgs) 
		{
			OnToolStripItemDragOver(theSender, theArgs);
		}

		/*!
		 * <summary>
		 * <para>Called when something is dropped onto a toolstip.</para>
		 * </summary>
		 *
		 * <param name="theSender">
		 * <para>The source of the event.</para>
		 * </param>
		 *
		 * <param name="theArgs">
		 * <para>The <see cref="DragEventArgs" /></para>
		 * </param>
		 */
		private void OnToolStripDragDrop(object theSender, DragEventArgs theArgs) 
		{
			string[] lValues = theArgs.Data.GetFormats();

			foreach (string lValue in lValues)
			{
				Object lDragged = theArgs.Data.GetData(lValue);

				// A dropped menu command becomes a new button, while a dropped ToolStripItem is
				// moved. Only a drop whose sender is a ToolStrip is handled here.
				if (theSender is ToolStrip && lDragged is MenuItemGaldelio)
				{
					ToolStripItem lNewToolStripItem = null;
					MenuItemGaldelio lMenuItem = lDragged as MenuItemGaldelio;
					MenuItemStructure lMenuItemStructure = new MenuItemStructure(lMenuItem.Name, lMenuItem);

					lNewToolStripItem = this.createNewItem(lMenuItemStructure);

					CommandGaldelio lCommandGaldelio = lMenuItem.CommandValue;
					if (lCommandGaldelio != null && !string.IsNullOrEmpty(lCommandGaldelio.Parameter))
					{
						// CommandParameter must be an integer string, because int.Parse throws a
						// FormatException on any other text.
						Tracker.RefreshOperationModes(int.Parse(lCommandGaldelio.Parameter));
					}

					if (lNewToolStripItem != null)
					{
						// The new button gets the same handlers as the existing ones, so it can
						// itself take drops and start drags.
						lNewToolStripItem.DragDrop += new DragEventHandler(this.OnToolStripItemDragDrop);
						lNewToolStripItem.DragOver += new DragEventHandler(OnToolStripItemDragOver);
						lNewToolStripItem.MouseDown += new MouseEventHandler(this.OnToolStripItemMouseDown);

						ToolStrip lThisToolStrip = (ToolStrip)theSender;
						// The index is -1 when the point is over no button. In that case the
						// button is appended at the end of the toolstrip.
						int lIndex = this.getIndexOfToolStripItemAt(lThisToolStrip, theArgs.X, theArgs.Y);
						if (lIndex != -1) 
						{
							lThisToolStrip.Items.Insert(lIndex, lNewToolStripItem);
						} 
						else 
						{
							lThisToolStrip.Items.Add(lNewToolStripItem);
						}

						// Listeners are told after every layout change. This call does not pass a
						// sender or arguments.
						this.LayoutModifiedEventHandler(null, null);
					}
				}
				else if (theSender is ToolStrip && lDragged is ToolStripItem)
				{
					// The target toolstrip comes from the screen point, so it can differ from
					// theSender. A drop over no known toolstrip changes nothing.
					ToolStrip lNewToolStrip = this.getToolStripAt(theArgs.X, theArgs.Y);

					if (lNewToolStrip != null)
					{
						ToolStrip lOldToolStrip = (ToolStrip)theSender;
						ToolStripItem lOldToolStripItem = (ToolStripItem)lDragged;

						//change the index
						int lOldIndex = lOldToolStrip.Items.IndexOf(lOldToolStripItem);
						int lNewIndex = this.getIndexOfToolStripItemAt(lNewToolStrip, theArgs.X, theArgs.Y);

						// A drop back onto the same slot of the same toolstrip is ignored and
						// raises no layout event.
						if (lOldToolStrip != lNewToolStrip || lOldIndex != lNewIndex)
						{
							if (lNewIndex != -1)
							{
								lNewToolStrip.Items.Insert(lNewIndex, lOldToolStripItem);
							}
							else
							{
								lNewToolStrip.Items.Add(lOldToolStripItem);
							}

							this.LayoutModifiedEventHandler(null, null);

							// The item is removed from its old toolstrip only when it moved
							// between toolstrips. Within one toolstrip the Insert or Add above is
							// the whole move.
							if (lOldToolStrip != lNewToolStrip)
							{
								lOldToolStrip.Items.Remove(lOldToolStripItem);
							}
						}
					}
				}
			}
		}

		/*!
		 * <summary>
		 * <para>Called when the user drops something onto a toolstripitem.</para>
		 * </summary>
		 *
		 * <param name="theSender">
		 * <para>The source of the event.</para>
		 * </param>
		 *
		 * <param name="theArgs">
		 * <para>The <see cref="DragEventArgs"/></para>
		 * </param>
		 */
		private void OnToolStripItemDragDrop(object theSender, DragEventArgs theArgs) 
		{
            string[] lValues = theArgs.Data.GetFormats();

            foreach (string lValue in lValues)
            {
                Object lDragged = theArgs.Data.GetData(lValue);

                #region MenuItem

                if (lDragged is MenuItemGaldelio)
                {
                    ToolStripItem lNewToolStripItem = null;
                    MenuItemGaldelio lMenuItem = lDragged as MenuItemGaldelio;
                    MenuItemStructure lMenuItemStructure = new MenuItemStructure(lMenuItem.Name, lMenuItem);

                    lNewToolStripItem = this.createNewItem(lMenuItemStructure);

                    if (lNewToolStripItem != null)
                    {
                        lNewToolStripItem.DragDrop += new DragEventHandler(this.OnToolStripItemDragDrop);
                        lNewToolStripItem.DragOver += new DragEventHandler(OnToolStripItemDragOver);
                        lNewToolStripItem.MouseDown += new MouseEventHandler(this.OnToolStripItemMouseDown);

                        ToolStripItem lThisToolStripItem = (ToolStripItem)theSender;
                        ToolStrip lThisToolStrip = lThisToolStripItem.GetCurrentParent();
                        int lIndex = lThisToolStrip.Items.IndexOf(lThisToolStripItem);

                        // Inserting at the target's own index puts the new button in front of the
                        // button it was dropped on. The target shifts one place to the right.
                        lThisToolStrip.Items.Insert(lIndex, lNewToolStripItem);
                        this.LayoutModifiedEventHandler(null, null);
                    }
                }

                #endregion

                #region ToolStripItem

                else if (lDragged is ToolStripItem)
                {
                    ToolStripItem lOldToolStripItem = lDragged as ToolStripItem;
                    ToolStripItem lNewToolStripItem = (ToolStripItem)theSender;

                    //insert the dragged item in front of the target item
                    ToolStrip lNewToolStrip = lNewToolStripItem.GetCurrentParent();
                    // The dragged item is placed in front of the button it was dropped on. The
                    // index is read before the insert, so it points at the target.
                    int lNewIndex = lNewToolStrip.Items.IndexOf(lNewToolStripItem);

                    lNewToolStrip.Items.Insert(lNewIndex, lOldToolStripItem);
                    this.LayoutModifiedEventHandler(null, null);
                }

                #endregion
            }
        }

		/*!
		 * <summary>
		 * <para>Called when the user is dragging a toolstripitem.</para>
		 * </summary>
		 *
		 * <param name="theSender">
		 * <para>The source of the event.</para>
		 * </param>
		 *
		 * <param name="theArgs">
		 * <para>The <see cref="DragEventArgs" /></para>
		 * </param>
		 */
		private void onAnyToolStripItemDragOver(object theSender, DragEventArgs theArgs) 
		{
			// Any data dragged over a button is accepted as a move. The drop handlers decide what
			// to do with it.
			theArgs.Effect = DragDropEffects.Move;
		}
		#endregion

        #region Private Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DockStyle getDockStyle(ToolStrip aToolStrip)
        {
            // Top is the result when the toolstrip sits in none of the four panels of the
            // container.
            DockStyle lDockStyle = DockStyle.Top;
            ToolStripContainer lToolStripContainer = getToolStripContainer();

            if (aToolStrip.Parent == lToolStripContainer.TopToolStripPanel)
            {
                lDockStyle = DockStyle.Top;
            }
            else if (aToolStrip.Parent == lToolStripContainer.BottomToolStripPanel)
            {
                lDockStyle = DockStyle.Bottom;
            }
            else if (aToolStrip.Parent == lToolStripContainer.RightToolStripPanel)
            {
                lDockStyle = DockStyle.Right;
            }
            else if (aToolStrip.Parent == lToolStripContainer.LeftToolStripPanel)
            {
                lDockStyle = DockStyle.Left;
            }

            return lDockStyle;
        }

        /*!
         * <summary>
         * 		<para>Calculates the row of the toolstrip in its panel.</para>
         * </summary>
         * 
         * <param name="aToolStrip">
         * 		<para>The toolstrip</para>
         * </param>
         * */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int getRow(object aToolStrip)
        {
            ToolStrip lToolStrip = (ToolStrip)aToolStrip;
            // The toolstrip's parent must be a ToolStripPanel, or this cast throws.
            ToolStripPanel lPanel = (ToolStripPanel)lToolStrip.Parent;
            int lRowIndex = 0;
            ToolStripPanelRow[] lRows = lPanel.Rows;

            for (int i = 0; i < lRows.Length; i++)
            {
                Rectangle lBoundsOfRow = lRows[i].Bounds;

                // A row counts only if its bounds fully contain the toolstrip's bounds.
                if (lBoundsOfRow.Contains(lToolStrip.Bounds))
                {
                    return lRowIndex;
                }

                lRowIndex++;
            }

            // When no row contains the toolstrip, the result is the number of rows. For example,
            // with 3 rows the result is 3, one past the last valid index.
            return lRowIndex;
        }

        /*!
         * <summary>
         * 		<para>Get the toolstrip at the position.</para>
         * </summary>
         * 
         * <param name="theX">
         * 		<para>the x coordinate</para>
         * </param>
         * 
         * <param name="theY">
         * 		<para>the y coordinate</para>
         * </param>
         * */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ToolStrip getToolStripAt(int theX, int theY)
        {
            // The drag coordinates are screen coordinates, so each toolstrip's client area is
            // converted to screen space before the test. The 1x1 rectangle stands for the pointer.
            Rectangle rect = new Rectangle(theX, theY, 1, 1);
            
            // The first matching toolstrip in myToolStrips wins if toolstrips overlap.
            foreach(ToolStrip lToolStrip in myToolStrips)
            {
                Rectangle lToolStripRect = lToolStrip.RectangleToScreen(lToolStrip.ClientRectangle);
                if (rect.IntersectsWith(lToolStripRect))
                {
                    return lToolStrip;
                }
            }

            return null;
        }

        /*!
         * <summary>
         * 		<para>Get the zero-based index position of the toolstrip item at a screen position.</para>
         * </summary>
         * 
         * <param name="theToolStrip">
         * 		<para>The toolstrip that should contain the position in its item collection.</para>
         * </param>
         * 
         * <param name="theX">
         * 		<para>The x-coordinate</para>
         * </param>
         * 
         * <param name="theY">
         * 		<para>The y-coordinate</para>
         * </param>
         * 
         * <returns>
         * 		<para>The index of the toolstrip item at the position, 0 for an empty toolstrip, otherwise -1.</para>
         * </returns>
         * */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int getIndexOfToolStripItemAt(ToolStrip theToolStrip, int theX, int theY)
        {
			int lIndex = -1;

		    if (theToolStrip != null)
            {
				// Item bounds are relative to the toolstrip's client area, so they are shifted by
				// its screen origin. For example, with the toolstrip at screen (100, 50) and an
				// item at X=23, the item's screen X is 123.
				Rectangle lToolStripRect = theToolStrip.RectangleToScreen(theToolStrip.ClientRectangle);
				Point p = new Point(lToolStripRect.X, lToolStripRect.Y);

				Rectangle rect = new Rectangle(theX, theY, 1, 1);

				if (theToolStrip.Items.Count > 0)
                {
					foreach (ToolStripItem lTSI in theToolStrip.Items)
                    {
						Rectangle lToolStripItemRect = new Rectangle(p.X + lTSI.Bounds.X,
                                                         p.Y + lTSI.Bounds.Y,
                                                         lTSI.Bounds.Width,
                                                         lTSI.Bounds.Height);

						// The loop does not stop at a hit, so if items overlap at the point, the
						// last one in the collection gives the index.
						if (rect.IntersectsWith(lToolStripItemRect))
                        {
							lIndex = theToolStrip.Items.IndexOf(lTSI);
                        }
					}
                }
                else
                {
                     // An empty toolstrip yields 0, so a dropped item becomes its first item.
                     lIndex = 0;
                }
            }

			return lIndex;
		}

        #endregion
	}
}
