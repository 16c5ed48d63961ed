using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using System.Drawing;

namespace GALDELIO.Core.UI
{
  public partial class OperationLayers : OperationTransaction, IObjectsModifier
  {
    #region Members
    public LayerModel Model
    {
      get { return myModel; }
    }

    public PhaseModel PhaseModel
    {
      get { return myPhaseModel; }
    }
    #endregion


    #region Events

    public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

    #endregion

    #region Public Members

    /// <summary>
    /// This method intialized the Layer Model and the PhaseModel with a Document.
    /// </summary>
    /// <param name="theDocument">theDocument </param>
    public void SetDocument( OccDocument theDocument )
    {
      // Both models must point to the same document. The casts in later methods assume it is an
      // OccDocument.
      myModel.Document = theDocument;
      myPhaseModel.Document = theDocument;
    }

    /// <summary>
    /// Set the layer F color.
    /// </summary>
    /// <param name="theLayerID">The layer ID</param>
    /// <param name="theColor">The F color</param>
    public void SetFColor( int theLayerID, Color theColor )
    {
      // Each setter below aborts when the model reports no change or a failure, so only real
      // changes reach the undo history.
      openTransaction();

      if( !myModel.SetFColor( theLayerID, theColor ) )
      {
        abortTransaction();
        return;
      }

      commitTransaction();
    }

    /// <summary>
    /// Set the layer D color.
    /// </summary>
    /// <param name="theLayerID">The layer ID</param>
    /// <param name="theColor">The D color</param>
    public void SetDColor( int theLayerID, Color theColor )
    {
      openTransaction();

      if( !myModel.SetDColor( theLayerID, theColor ) )
      {
        abortTransaction();
        return;
      }

      commitTransaction();
    }

    /// <summary>
    /// Set the layer visibility.
    /// </summary>
    /// <param name="theLayerID">The layer ID</param>
    /// <param name="theIs">Visible or not</param>
    public void SetIsVisible( int theLayerID, bool theIs )
    {
      openTransaction();

      bool aOK = myModel.SetIsVisible( theLayerID, theIs );
      // Hiding a layer also clears its selectability in the same transaction, so one undo restores
      // both.
      if( aOK && !theIs ) // an invisible layer can't be selectable
        aOK = ( ( LayerModel )myModel ).SetIsSelectable( theLayerID, false );

      if( !aOK )
      {
        abortTransaction();
        return;
      }

      commitTransaction();
    }

    /// <summary>
    /// Set the layer selectable.
    /// </summary>
    /// <param name="theLayerID">The layer ID</param>
    /// <param name="theIs">Selectable or not</param>
    public void SetIsSelectable( int theLayerID, bool theIs )
    {
      openTransaction();

      bool aOK = myModel.SetIsSelectable( theLayerID, theIs );
      // Making a layer selectable also makes it visible in the same transaction.
      if( aOK && theIs ) // a selectable layer has to be visible
        aOK = ( ( LayerModel )myModel ).SetIsVisible( theLayerID, true );

      if( !aOK )
      {
        abortTransaction();
        return;
      }

      commitTransaction();
    }

    /// <summary>
    /// Set objects to a different layer
    /// </summary>
    public void SetObjectsLayer( int theLayerID, IList<int> theObjects )
    {
      openTransaction();

      // This always commits, because the model call returns no result to check.
      myModel.SetObjectsLayer( theObjects, theLayerID );

      commitTransaction();
    }

    /// <summary>
    /// Set the layer inverse.
    /// </summary>
    /// <param name="theLayerID">The layer ID</param>
    /// <param name="theIs">Inverse or not</param>
    public void SetInverse( int theLayerID, bool theIs )
    {
      openTransaction();

      if( !( ( LayerModel )myModel ).SetIsInversed( theLayerID, theIs ) )
      {
        abortTransaction();
        return;
      }

      commitTransaction();
    }

    /// <summary>
    /// Set the layer technology.
    /// </summary>
    /// <param name="theLayerID">The layer ID</param>
    /// <param name="theTech">The technology</param>
    public void SetTechnology( int theLayerID, int theTech )
    {
      openTransaction();

      if( !( ( LayerModel )myModel ).SetTechnology( theLayerID, theTech ) )
      {
        abortTransaction();
        return;
      }

      commitTransaction();
    }

    /// <summary>
    /// Set Visu Mode for the layer.
    /// </summary>
    /// <param name="theLayerID">The layer ID</param>
    /// <param name="theMode">The visu mode</param>
    public void SetVisuMode( int theLayerID, int theMode )
    {
      openTransaction();
      if( !( ( LayerModel )myModel ).SetVisuMode( theLayerID, theMode ) )
      {
        abortTransaction();
        return;
      }

      commitTransaction();
    }

    /// <summary>
    /// Set Phase ID for the layer.
    /// </summary>
    /// <param name="theLayerID">The layer ID</param>
    /// <param name="thePhaseID">The phase ID</param>
    public void SetPhaseID( int theLayerID, int thePhaseID )
    {
      IList<int> aUpdateIds = new List<int>();
      // This is read before the change because afterwards it would return the new phase. A value
      // of -1 means the layer had no phase, so there is no old phase view to refresh.
      int aOrgPhaseId = ( ( LayerModel )myModel ).GetPhaseID( theLayerID );
      if( aOrgPhaseId != -1 )
        aUpdateIds.Add( aOrgPhaseId );

      openTransaction();

      if( !( ( LayerModel )myModel ).SetPhaseID( theLayerID, thePhaseID ) )
      {
        abortTransaction();
        return;
      }

      IList<int> aReferencedObjects = myModel.GetReferencedObjects( theLayerID );
      bool aToolpathAssigned = false;
      if( aReferencedObjects != null && aReferencedObjects.Count > 0 )
      {
        PhaseModel aPhaseModel = new PhaseModel( ( OccDocument )myModel.Document );
        // Only toolpaths are reassigned. Other objects referenced by the layer keep their phase.
        foreach( int aObjectId in aReferencedObjects )
        {
          if( ( ( OccDocument )myModel.Document ).GetObjectType( aObjectId ) != ObjectType.Toolpath )
            continue;

          // Assigning the toolpaths of the layer to the phase
          aPhaseModel.AssignToolpathToPhase( aObjectId, thePhaseID );
          aToolpathAssigned = true;
        }
      }

      commitTransaction();

      // Views are notified only after the commit, and only when at least one toolpath moved to the
      // new phase.
      if( !aToolpathAssigned )
        return;

      aUpdateIds.Add( thePhaseID );

      if( ObjectsModified != null )
        ObjectsModified( this,
          new ObjectModifiedEventArgs( ViewType.LayersView,
            ObjectModifiedEventArgs.ViewUpdateType.UpdatePosition, aUpdateIds ) );
    }

    /// <summary>
    /// Create a LayerModel new layer.
    /// </summary>
    /// <param name="theNewZ">The z order</param>
    /// <param name="theUpdateLayers">The update layers</param>
    public int CreateNewLayer( int theNewZ, out IList<int> theUpdateLayers )
    {
      int aLayerID;

      theUpdateLayers = new List<int>();

      openTransaction();
      aLayerID = myModel.CreateNewLayer(
        eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(67680) );

      if( aLayerID == -1 )
      {
        abortTransaction();
        return -1;
      }

      // When theNewZ is zero or negative, the layer keeps the order the model gave it and
      // theUpdateLayers stays empty.
      if( theNewZ > 0 )
      {
        myModel.SetZOrder( aLayerID, theNewZ );

        theUpdateLayers = updateZOrder( aLayerID, theNewZ );
      }

      commitTransaction();
      return aLayerID;
    }

    /// <summary>
    /// Opens a gap at theZOrder by raising every other layer at or above it by one. For example,
    /// inserting at 3 turns 3, 4 into 4, 5. Call it only inside an open transaction.
    /// </summary>
    private IList<int> updateZOrder( int theSaveID, int theZOrder )
    {
      IList<int> aUpdateLayers;
      OccDocument aDoc;

      aUpdateLayers = new List<int>();
      aDoc = ( OccDocument )myModel.Document;
      IList<int> aLayers = aDoc.GetObjects( ObjectType.Layer );

      foreach( int aLayerID in aLayers )
        if( aLayerID != theSaveID )
        {
          int aZOrder = myModel.GetZOrder( aLayerID );
          if( aZOrder >= theZOrder )
          {
            myModel.SetZOrder( aLayerID, aZOrder + 1 );
            aUpdateLayers.Add( aLayerID );
          }
        }
      return aUpdateLayers;
    }

    /// <summary>
    /// This method is used to create rename the object.
    /// </summary>
    /// <param name="theObjectID">The object id</param>
    /// <param name="theNewName">The new name</param>
    /// <param name="theError">The error</param>
    /// <returns>Returns the actual created name</returns>
    public string Rename( int theObjectID, string theNewName, out string theError )
    {
      string aActName;
      string aReNamedValue;

      theError = string.Empty;

      openTransaction();

      aActName = ( string )
        ( ( OccDocument )myModel.Document ).GetObjectName( theObjectID );

      aReNamedValue = ( string )
        ( ( OccDocument )myModel.Document ).SetObjectName( theObjectID, theNewName );

      // The document may return a name other than the one asked for. If it does not start with the
      // requested name, the rename counts as failed and the old name is returned together with an
      // error text.
      if( !aReNamedValue.StartsWith( theNewName ) )
      {
        abortTransaction();
        theError = TranslationController.format(
          eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(67700),
          this,
          ( ( OccDocument )myModel.Document ).ErrorMessage
        );
        return aActName;
      }

      // An unchanged name is aborted so that no empty undo step is recorded.
      if( aReNamedValue.Equals( aActName ) )
      {
        abortTransaction();
        return aReNamedValue;
      }

      commitTransaction();
      return aReNamedValue;
    }

    /// <summary>
    /// Changes the z value in a transaction.
    /// </summary>
    /// <param name="theZValues">The z values to set.</param>
    public void SetZOrder( Dictionary<int, int> theZValues )
    {
      openTransaction();

      bool aValueChanged = false;

      // Every entry is applied even after one has changed, and the flag only records whether any
      // did.
      foreach( KeyValuePair<int, int> aPair in theZValues )
      {
        bool aChanged = myModel.SetZOrder( aPair.Key, aPair.Value );
        if( aChanged && !aValueChanged ) // only once
          aValueChanged = true;
      }

      // An empty dictionary, or one where no value changed, leaves no undo step.
      if( aValueChanged )
      {
        commitTransaction();
      }
      else
      {
        abortTransaction();
      }
    }

    /// <summary>
    /// Set layer z order
    /// </summary>
    /// <param name="theLayerID">The layer id.</param>
    /// <param name="theZOrder">The new z order.</param>
    /// <param name="theUpdateLayers">The update layers.</param>
    public int SetZOrder( int theLayerID, int theZOrder,
                          out IList<int> theUpdateLayers )
    {
      theUpdateLayers = new List<int>();
      // Positions below 1 are clamped to 1, so 0 or a negative value moves the layer to the first
      // position.
      int aNewZ = theZOrder < 1 ? 1 : theZOrder;
      int aOldZ = myModel.GetZOrder( theLayerID );
      // Nothing changes, so no transaction is opened and the returned list stays empty.
      if( aOldZ == aNewZ )
      {
        return aNewZ;
      }
      
      int aDif = aNewZ > aOldZ ? -1 : +1; // if new z order is bigger,
      // the other layers zorders should be decreased by 1
      // otherwise they should be increased by 1
      openTransaction();
      // Every layer whose order lies between the old and new position, both ends included, shifts
      // one step toward the old position. For example, moving from 2 to 5 turns 3, 4, 5 into 2, 3,
      // 4. The moved layer is also in that range, so it is shifted too and is listed in
      // theUpdateLayers.
      foreach( int aLayerID
        in ( ( OccDocument )myModel.Document ).GetObjects(
          ObjectType.Layer ) )
      {
        int aZOrder;

        aZOrder = myModel.GetZOrder( aLayerID );
        if( aZOrder < Math.Min( aOldZ, aNewZ ) )
          continue;
        if( aZOrder > Math.Max( aOldZ, aNewZ ) )
          continue;

        myModel.SetZOrder( aLayerID, aZOrder + aDif );
        theUpdateLayers.Add( aLayerID );
      }

      // This runs after the loop so it overwrites the shift the moved layer got inside it.
      myModel.SetZOrder( theLayerID, aNewZ );

      commitTransaction();

      return aNewZ;
    }
    #endregion
  }
}
