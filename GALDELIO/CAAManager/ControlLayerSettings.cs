/*
 * Shows the layers of the shared layer collection in a list next to a property grid, where the
 * user can select, edit, remove and reorder them. UpdateView rebuilds the list from
 * MainFrameController's collection, restores the previous selection by index and passes the
 * selected layers to the grid. The toolbar and grid handlers change the collection and then call
 * UpdateView. While a rebuild runs, m_isCurrentlyUpdating is set and the selection handler is
 * detached, so the rebuild does not trigger itself. m_LayerCollection is only loaded by
 * UpdateView, so that must run before the buttons are used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Layer;

namespace GALDELIO.CAAManager
{
    /// <summary>
    /// User control for manipulating layer configurations
    /// </summary>
    [System.Runtime.InteropServices.ComVisible( false )]
    public partial class ControlLayerSettings : UserControl
    {
        /// <summary>
        /// Creates a new instance
        /// </summary>
        public ControlLayerSettings()
        {
            InitializeComponent();
            m_LayerCollection = null;
            m_isCurrentlyUpdating = false;
            // The delegate is kept in a field so UpdateView can detach and reattach the same
            // instance around each rebuild.
            m_EventHandler_ListViewItemSelectionChanged = new ListViewItemSelectionChangedEventHandler( listView_LayerSelection_ItemSelectionChanged );
            listView_LayerSelection.ItemSelectionChanged += m_EventHandler_ListViewItemSelectionChanged;
        }


        public void UpdateView()
        {
            m_isCurrentlyUpdating = true;
            // Detached so that clearing and reselecting items below does not fire selection
            // handling on a half-built list.
            listView_LayerSelection.ItemSelectionChanged -= m_EventHandler_ListViewItemSelectionChanged;

            // The collection is fetched again on every rebuild, so the field always follows the
            // controller's current instance.
            m_LayerCollection = MainFrameController.Instance.LayerCollection;
            ListViewItem[] items = new ListViewItem[ m_LayerCollection.Layers.Count ];
            // Selection is remembered by position, not by layer, so the move handlers set the
            // selection at the new positions before calling this method.
            List<int> selectedIndices = new List<int>( listView_LayerSelection.SelectedIndices.Count );
            foreach ( ListViewItem item in listView_LayerSelection.SelectedItems )
            {
                selectedIndices.Add( item.Index );
            }
            // With nothing selected, the first row is selected by default; an empty collection
            // skips it in the range check below.
            if ( selectedIndices.Count < 1 )
            {
                selectedIndices.Add( 0 );
            }
            // ListView.Clear removes the columns as well as the items, which is why the three
            // headers are added back next.
            listView_LayerSelection.Clear();

            listView_LayerSelection.Columns.AddRange( new ColumnHeader[] { columnHeader_Number, columnHeader_IsActive, columnHeader_Description } );
            listView_LayerSelection.GridLines = true;
            for ( int i = 0; i < m_LayerCollection.Layers.Count; ++i )
            {
                ListViewItem item = new System.Windows.Forms.ListViewItem( i.ToString() );
                item.SubItems.Add( m_LayerCollection.Layers[ i ].isActiveLayer.ToString() );
                item.SubItems.Add( m_LayerCollection.Layers[ i ].ToString() );
                items[ i ] = item;
            }
            listView_LayerSelection.Items.AddRange( items );

            List<CAADataLayer> layers = new List<CAADataLayer>( Math.Max( 0, selectedIndices.Count ) );
            foreach ( int elem in selectedIndices )
            {
                // Remembered positions can lie past the end after a removal; those are dropped
                // instead of indexing out of range.
                if ( elem >= 0 && elem < listView_LayerSelection.Items.Count )
                {
                    layers.Add( m_LayerCollection.Layers[ elem ] );
                    listView_LayerSelection.Items[ elem ].Selected = true;
                }
            }
            propertyGrid_Layer.SelectedObjects = layers.ToArray();
            checkStateUpDown();

            // The handler is reattached only after the selection is restored, so the grid was
            // filled above rather than by per-item events.
            listView_LayerSelection.ItemSelectionChanged += m_EventHandler_ListViewItemSelectionChanged;
            
            CAAManagerMainFrame.resizeListViewColumn( columnHeader_Number );
            CAAManagerMainFrame.resizeListViewColumn( columnHeader_IsActive );
            CAAManagerMainFrame.resizeListViewColumn( columnHeader_Description );

            m_isCurrentlyUpdating = false;
        }



        /// <summary>
        /// Updates the states of the up and down toolStrip buttons
        /// <para>
        /// The up button is deactivated when the first selected item in the listView
        /// also is the first item in the listView.
        /// The down button is deactivated when the last selected item in the listView
        /// also is the last item in the listView.</para>
        /// </summary>
        private void checkStateUpDown()
        {
            // Up is enabled when a selected item has an unselected item anywhere above it, and
            // Down when one has an unselected item below. Example with five items: selection {0,1}
            // leaves Up disabled, while selection {0,2} enables it because item 1 is unselected.
            toolStripButton_Down.Enabled = false;
            toolStripButtonUp.Enabled = false;
            int previous;
            foreach ( int current in listView_LayerSelection.SelectedIndices )
            {
                previous = -1;
                for ( int i = previous + 1; i < current; i++ )
                {
                    if ( !listView_LayerSelection.Items[ i ].Selected )
                    {
                        toolStripButtonUp.Enabled = true;
                        break;
                    }
                }
                if ( toolStripButtonUp.Enabled )
                {
                    break;
                }
                if ( current > previous )
                {
                    previous = current;
                }
            }
            int after;
            foreach ( int current in listView_LayerSelection.SelectedIndices )
            {
                after = listView_LayerSelection.Items.Count;
                for ( int i = after - 1; i > current; i-- )
                {
                    if ( !listView_LayerSelection.Items[ i ].Selected )
                    {
                        toolStripButton_Down.Enabled = true;
                        break;
                    }
                }
                if ( toolStripButton_Down.Enabled )
                {
                    break;
                }
                if ( current > after )
                {
                    after = current;
                }
            }
        }



        /// <summary>
        /// Updates the propertyGrid's view according the listView's selected items
        /// </summary>
        private void propagateListViewSelectionChanged()
        {
            List<CAADataLayer> layers = new List<CAADataLayer>( listView_LayerSelection.SelectedItems.Count );
            foreach ( int index in listView_LayerSelection.SelectedIndices )
            {
                // The count check against the collection matters during removal: when items are
                // deselected there, the list still holds the old rows while the collection is
                // already shorter.
                if ( index >= 0 && index < listView_LayerSelection.Items.Count && index < m_LayerCollection.Layers.Count )
                {
                    layers.Add( m_LayerCollection.Layers[ index ] );
                }
            }

            propertyGrid_Layer.SelectedObjects = layers.ToArray();
        }



        #region event handler
        private void listView_LayerSelection_ItemSelectionChanged( object sender, ListViewItemSelectionChangedEventArgs e )
        {
            // Ignored during UpdateView, which sets the grid and button states itself.
            if ( !m_isCurrentlyUpdating )
            {
                propagateListViewSelectionChanged();
                checkStateUpDown();
            }
        }

        private void propertyGrid_Layer_PropertyValueChanged( object s, PropertyValueChangedEventArgs e )
        {
            if ( !m_isCurrentlyUpdating )
            {
                // Rebuilding refreshes the list columns so they show the edited values, such as
                // the active flag or the description.
                UpdateView();
            }
            // The event is raised whether or not a rebuild ran; only an edit of the property
            // labelled "Is Active Layer" is left out.
            if ( e.ChangedItem.Label != "Is Active Layer" )
            {
                OnLayerConfigurationChanged();
            }
        }
        #endregion


        public event EventHandler LayersDeleted;
        /// <summary>
        /// Called when layers have been deleted
        /// </summary>
        private void OnLayersDeleted()
        {
            if ( ( LayersDeleted != null ) )
            {
                LayersDeleted( this, new EventArgs() );
            }
        }

        public event EventHandler LayerConfigurationChanged;
        /// <summary>
        /// Called when the layer configuration has changed in some way
        /// </summary>
        private void OnLayerConfigurationChanged()
        {
            if ( LayerConfigurationChanged != null )
            {
                LayerConfigurationChanged( this, new EventArgs() );
            }
        }


        #region event handler
        private void toolStripButton_Remove_Click( object sender, EventArgs e )
        {
            if ( listView_LayerSelection.SelectedIndices.Count > 0 )
            {
                // The selection is walked from its end, so higher indices are removed first and
                // the lower indices still point at the same layers.
                for ( int i = listView_LayerSelection.SelectedIndices.Count - 1; i >= 0; i-- )
                {
                    int index = listView_LayerSelection.SelectedIndices[ i ];
                    if ( index < m_LayerCollection.Layers.Count && index >= 0 )
                    {
                        m_LayerCollection.Remove( index );
                    }
                }
                // Clearing the selection makes UpdateView fall back to selecting the first row
                // instead of reselecting stale positions.
                foreach ( ListViewItem item in listView_LayerSelection.SelectedItems )
                {
                    item.Selected = false;
                }

                UpdateView();
                // The view is rebuilt before subscribers hear about the deletion.
                OnLayersDeleted();
            }
        }

        private void toolStripButtonUp_Click( object sender, EventArgs e )
        {
            // The selection is copied because it is cleared next and then rebuilt to match the
            // moved layers.
            List<int> oldSelection = new List<int>( listView_LayerSelection.SelectedIndices.Count );
            for ( int i = 0; i < listView_LayerSelection.SelectedIndices.Count; i++ )
            {
                oldSelection.Add( listView_LayerSelection.SelectedIndices[ i ] );
            }
            listView_LayerSelection.SelectedIndices.Clear();
            // limit is the first position not occupied by selected items packed at the top. Those
            // items cannot move, so they stay in place and raise the limit. Example: selection
            // {0,1,3} keeps 0 and 1 (limit becomes 2), then swaps layers 2 and 3 and selects 2,
            // giving {0,1,2}.
            int limit = 0;
            for ( int i = 0; i < oldSelection.Count; i++ )
            {
                int pos = oldSelection[ i ];
                if ( pos >= limit + 1 && pos < m_LayerCollection.Layers.Count )
                {
                    CAADataLayer olderLayer = m_LayerCollection.Layers[ pos - 1 ];
                    CAADataLayer movedLayer = m_LayerCollection.Layers[ pos ];
                    m_LayerCollection.Layers[ pos - 1 ] = movedLayer;
                    m_LayerCollection.Layers[ pos ] = olderLayer;
                    // Only the selection index changes here; the row texts still show the old
                    // order until UpdateView rebuilds them.
                    listView_LayerSelection.Items[ pos - 1 ].Selected = true;
                }
                else if ( pos == limit )
                {
                    listView_LayerSelection.Items[ pos ].Selected = true;
                    limit = pos + 1;
                }
            }

            UpdateView();
        }

        private void toolStripButton_Down_Click( object sender, EventArgs e )
        {
            List<int> oldSelection = new List<int>( listView_LayerSelection.SelectedIndices.Count );
            for ( int i = 0; i < listView_LayerSelection.SelectedIndices.Count; i++ )
            {
                oldSelection.Add( listView_LayerSelection.SelectedIndices[ i ] );
            }
            listView_LayerSelection.SelectedIndices.Clear();
            // This mirrors the up move from the bottom, going through the selection in reverse.
            // Example with five layers and selection {2,4}: 4 equals the limit and stays (limit
            // becomes 3), then layers 2 and 3 swap and 3 is selected, giving {3,4}.
            int limit = m_LayerCollection.Layers.Count - 1;
            for ( int i = oldSelection.Count - 1; i >= 0; i-- )
            {
                int pos = oldSelection[ i ];
                if ( pos >= 0 && pos < limit )
                {
                    CAADataLayer olderLayer = m_LayerCollection.Layers[ pos ];
                    CAADataLayer movedLayer = m_LayerCollection.Layers[ pos + 1 ];
                    m_LayerCollection.Layers[ pos ] = movedLayer;
                    m_LayerCollection.Layers[ pos + 1 ] = olderLayer;
                    listView_LayerSelection.Items[ pos + 1 ].Selected = true;
                }
                else if ( pos == limit )
                {
                    listView_LayerSelection.Items[ pos ].Selected = true;
                    limit = pos - 1;
                }
            }

            UpdateView();
        }
        #endregion
        

        /// <summary>
        /// Kept so that detaching in UpdateView removes exactly the handler attached in the
        /// constructor.
        /// </summary>
        private readonly ListViewItemSelectionChangedEventHandler m_EventHandler_ListViewItemSelectionChanged;
        private CAADataLayerCollection m_LayerCollection;
        /// <summary>
        /// If this is set ignore eventhandlers
        /// </summary>
        private bool m_isCurrentlyUpdating;
    }
}
