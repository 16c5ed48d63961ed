using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;
using GALDELIO.Core.Utility.EventArgs;
using EventArgs = System.EventArgs;


namespace GALDELIO.CPro2DBase.UI
{
  internal partial class OperationCombineToFlash: OperationTransaction, IObjectsCreator
  {
      protected FlashModel myAlgoModel;
      protected ApertureListModel myApertureModel;
      protected LayerModel myLayerModel;
      private FilterObjectType myFilter;
      // Gerber aperture names are D-codes from D10 upwards.
      private string myDefaultAperturePrefix = "D";
      private string myDefaultListName = "Default";

      public OperationCombineToFlash(int theOperationID)
        : base(theOperationID)
      {
        OccDocument document = UILogicController.Document as OccDocument;
        myAlgoModel = new FlashModel(document);
        myApertureModel = new ApertureListModel(document, string.Empty);
        myLayerModel = new LayerModel(document);
        myFilter = new FilterObjectType();
        myFilter.Document = document;
        myFilter.ObjectTypes.Add(ObjectType.GeomObject);
        UILogicController.Instance.DocumentSet += OnDocumentSet;
      }

    /// <summary>
    /// ID of the list entry that stands for "add a new aperture list".
    /// </summary>
    private const int AddNewApertureListID = -1001;

    /// <summary>
    /// ID returned when no valid object is available.
    /// </summary>
    private const int InvalidObjectID = -1;

    public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;


    #region Event Handling

    /// <summary>
    /// Occurs when a new document was created.
    /// </summary>
    /// <param name="sender">Calling object.</param>
    /// <param name="args">Document event arguments.</param>
    private void OnDocumentSet(object sender, DocumentEventArgs args)
    {
      // Update documents
      OccDocument document = args == null ? null : args.Document as OccDocument;
      // Null arguments or a document that is not an OccDocument clear the document on all models
      // and the filter.
      myAlgoModel.Document = document;
      myApertureModel.Document = document;
      myLayerModel.Document = document;
      myFilter.Document = document;
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Impl of OperationTransaction.startOperation.
    /// </summary>
    protected override void startOperation()
    {
      // This filter is installed when the operation starts and removed in stopOperation. Both
      // calls must stay paired.
      UILogicController.SelectionController.InstallFilter(myFilter, true);

      // Preselects the list of the current aperture object, when there is one.
      initApertureLists(GALDELIO.Core.UI.UILogicController.Instance.GetCurrentObject(GALDELIO.Core.IContracts.ObjectType.Aperture));

      // Proposes a free aperture name for the list that was just selected.
      onApertureListChanged(this, null);

      OperationView.ShowView(UILogicController.MainFrame);
    }

    /// <summary>
    /// Impl of OperationTransaction.stopOperation.
    /// </summary>
    protected override void stopOperation()
    {
      UILogicController.SelectionController.RemoveFilter(myFilter);
    }

    /// <summary>
    /// Gets invoked when the user has clicked the ok button.
    /// </summary>
    protected override void onViewApply(object sender, EventArgs e)
    {
      IMessageController controller = GALDELIO.Core.UI.UILogicController.MessageController;

      FormNewAperture newAperture = OperationView as FormNewAperture;

      IList<int> theApertures = UILogicController.SelectionController.Selected();

      // Nothing selected means nothing to combine, so no transaction is opened.
      if (theApertures == null || theApertures.Count == 0)
      {
        controller.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr("tr.cpro2dbase.com.message.no.objects.distinct.apertures", this));
        return;
      }
      // apertureNames can not be empty

      string	apertureName = newAperture.ApertureName;
      if (string.IsNullOrEmpty(apertureName))
      {
        controller.AddMessage(MSG_TYPE.MT_WARNING, TranslationController.tr("tr.cpro2dbase.com.message.no.new aperture.name", this));
        return;
      }

      List<int> theCreatedObjects = new List<int>();

      // The transaction opens only after both checks pass, so the early returns above never leave
      // a transaction open.
      openTransaction();

      // Get the ApertureList ID; create a new list if the user asked for one.
      int newApertureListId = getObjectID(newAperture.ApertureList);
      // The "add new list" entry carries this sentinel ID, so picking it means creating the list
      // here, inside the transaction, where an abort also undoes it.
      if (newApertureListId == AddNewApertureListID)
      {
        newApertureListId = myApertureModel.CreateNewApertureList(DefaultApertureListName);
        theCreatedObjects.Add(newApertureListId);
        // Rebuilds the view's list so it holds the new aperture list and selects it instead of the
        // "add new list" entry.
        initApertureLists(newApertureListId);
      }

      // Create the new aperture and give it the chosen name.
      int newApertureId = myApertureModel.CreateNewAperture(newApertureListId, string.Empty);
      myApertureModel.Document.SetObjectName(newApertureId, apertureName);

      int combinedId = -1;
      IList<int> deleteApertures = null;
      bool result = myAlgoModel.CombineToFlash(theApertures, newApertureId, out combinedId, out deleteApertures);

      if (!result)
      {
        // Aborting discards the aperture and any aperture list created above in this transaction.
        abortTransaction();

        // The view lists the discarded aperture list, so it is rebuilt without it.
        if (theCreatedObjects.Count > 0)
        {
          initApertureLists(AddNewApertureListID);
        }

        // Show the algorithm's last message
        controller.AddMessage(MSG_TYPE.MT_ERROR, myAlgoModel.ErrorMessage);
        return;
      }
      // The apertures the algorithm reports as replaced are deleted before the commit, so creation
      // and deletion form one undo step.
      deleteObjects(deleteApertures);

      commitTransaction();

      controller.AddMessage(MSG_TYPE.MT_INFO, TranslationController.tr("tr.cpro2dbase.us.result.combined", this), newApertureId);

      // Inform caller about the new objects.
      theCreatedObjects.Add(newApertureId);
      // Listeners get the new list's ID first when one was created, then the aperture, then the
      // combined object.
      theCreatedObjects.Add(combinedId);
      raiseNewObjectsCreated(theCreatedObjects);

      // Pre-select the combined result to allow the user selecting
      // flashes of the same shape again.
      UILogicController.SelectionController.SetSelected(new List<int>(new int[] { combinedId }));

      // The new aperture now uses the proposed name, so the next free name is computed again. With
      // prefix + "10" and prefix + "11" in the list, prefix + "12" is proposed.
      onApertureListChanged(this, null);
    }

    protected string DefaultApertureListName
    {
      get
      {
        return TranslationController.tr(myDefaultListName, "tr.cpro2dbase.us.collected.blobs");
      }
    }

    /// <summary>
    /// implementation of the abstract method
    /// </summary>
    public override bool IsValid(int theOtherOperationID)
    {
      return theOtherOperationID == (int)OperationID.Delete;
    }

    #endregion

    #region Protected Functions

    /// <summary>
    /// Raised when the list of new objects was created.
    /// </summary>
    /// <param name="theCreatedIDs">List of new objects.</param>
    protected void raiseNewObjectsCreated(IList<int> theCreatedIDs)
    {
      // No subscribers means there is nothing to raise.
      if (this.NewObjectsCreated != null)
      {
        this.NewObjectsCreated(this, new ObjectCollectionEventArgs(theCreatedIDs));
      }
    }

    /// <summary>
    /// Initializes the ApertureList of the view.
    /// </summary>
    /// <param name="theListID">List ID to activate upfront, or an invalid ID if none is to be selected.</param>
    private void initApertureLists(int theListID)
    {
      FormNewAperture newAperture = OperationView as FormNewAperture;

      IList<ApertureListDescriptorObject> dsc = myApertureModel.GetApertureLists();

      // Init the list-of-apertureLists array.
      int nItems = 1;
      if (dsc != null)
      {
        nItems += dsc.Count;
      }
      // One slot more than the existing lists, because slot 0 holds the "add new list" entry and
      // the lists are copied in from index 1.
      ApertureListDescriptorObject[] apertureLists = new ApertureListDescriptorObject[nItems];

      // The first entry allows the user to choose "add new list" from the list.
      apertureLists[0] = new ApertureListDescriptorObject (AddNewApertureListID, TranslationController.tr("tr.cpro2dbase.us.add.new.aperture.list", this), string.Empty);

      if (dsc != null)
      {
        dsc.CopyTo(apertureLists, 1);
      }

      // Communicate the new list to the View.
      newAperture.InitApertureLists(apertureLists);

      // Choose the list specified by theListID.
      // Otherwise, use the entry for a new list.
      if (theListID == -1)
      {
        // An invalid ID selects the "add new list" entry. If the ID matches no entry, the view's
        // selection is left as it is.
        theListID = AddNewApertureListID;
      }

      foreach (ApertureListDescriptorObject d in apertureLists)
      {
        if (d.ID == theListID)
        {
          newAperture.ApertureList = d;
          break;
        }
      }
    }

    /// <summary>
    /// Gets invoked after a list has been created.
    /// </summary>
    /// <param name="sender">Calling control.</param>
    /// <param name="e">Event args.</param>
    private void onApertureListChanged(object sender, EventArgs e)
    {
      FormNewAperture newAperture = OperationView as FormNewAperture;

      // Get the aperture name with next best available index.
      string name = myDefaultAperturePrefix + 10.ToString();

      // Get the aperture list's ID.
      int listID = getObjectID(newAperture.ApertureList);

      // A list that does not exist yet has no apertures, so prefix + "10" is kept.
      if (listID != AddNewApertureListID)
      {
        IList<BaseDescriptorObject> apertures = myApertureModel.GetApertures(listID);
        // Tries indices from 10 upward, stopping at the first name not used in the list, and never
        // goes past 999.
        int number = 10;

        // then assure that no name is used twice...
        while (number < 1000)
        {
          name = myDefaultAperturePrefix + number.ToString();

          // Find next best possible name.
          bool used = false;

          foreach (BaseDescriptorObject dtor in apertures)
          {
            // Names are compared exactly and case-sensitively.
            if (dtor.Name.Equals(name))
            {
              used = true;
              break;
            }
          }

          if (!used)
            break;

          number++;
        }
      }

      // And finally apply all these settings to the GUI.
      newAperture.ApertureName = name;
    }


    /// <summary>
    /// Tries to get the ID from a BaseDescriptorObject when possible.
    /// </summary>
    protected int getObjectID(object theObject)
    {
      int listID;

      if (theObject is BaseDescriptorObject)
      {
        listID = (theObject as BaseDescriptorObject).ID;
      }
      else
      {
        // Null or any object that is not a BaseDescriptorObject maps to the invalid ID, which
        // never equals the "add new list" sentinel.
        listID = InvalidObjectID;
      }
      return listID;
    }
    #endregion


  }//class GALDELIO.CPro2DBase.UI.OperationCombineToFlash

}
