using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.EventArgs;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Select operation for Pritalio.
  /// It corresponds to the CAM selection.
  /// </summary>
  sealed class OperationSelect : OperationController, IParameterizable
  {
    /// <summary>
    /// The parameters.
    /// </summary>
    OperationParametersContainer myParameters;


    ApertureListModel myApertureModel;


    /// <summary>
    /// The constructor of this class.
    /// </summary>
    /// <param name="theOperationID"></param>
    public OperationSelect(int theOperationID)
      : base(theOperationID)
    {
      OperationView = null;
      myParameters = new OperationParametersContainer();
      // Starts with the current document and is switched to later ones by OnDocumentSet.
      myApertureModel = new ApertureListModel(UILogicController.Document as OccDocument, "");

      UILogicController.Instance.DocumentSet += new System.EventHandler<Core.Utility.EventArgs.DocumentEventArgs>(OnDocumentSet);

    }

    void OnDocumentSet(object sender, Core.Utility.EventArgs.DocumentEventArgs args)
    {
      OccDocument document = null;
      // A null args or a non-OccDocument clears the model's document instead of keeping the old
      // one.
      if (args != null)
          document = args.Document as OccDocument;
      myApertureModel.Document = document;
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    /// <returns></returns>
    public override bool IsGranted()
    {
      return true;
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void startOperation()
    {
      object lastParameter = myParameters.GetLastParameter();
      // Aperture selection happens only for the select-by-aperture operation and only when the last parameter
      // carries an ID; otherwise the operation commits without changing the selection.
      if (ID == (int)OperationID.SelectByAperture && lastParameter != null && lastParameter is IdEventArgs)
      {
        int apertureId = (lastParameter as IdEventArgs).ID;
        IList<int> objIds = myApertureModel.GetObjectsWithAperture(apertureId);
        // With no matching objects the current selection stays as it is.
        if (objIds != null)
          UILogicController.SelectionController.SetSelected(objIds);
      }
      // Commits right away, so this operation never stays active.
      Commit();
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void abortOperation()
    {
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void commitOperation()
    {
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void stopOperation()
    {
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void resumeOperation()
    {
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    protected override void suspendOperation()
    {
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return OperationStack.ToString(this);
    }

    /// <summary>
    /// CoreInternalFunction
    /// </summary>
    /// <param name="theParameter"></param>
    public void SetParameter(object theParameter)
    {
      // Parameters are stacked; startOperation uses only the most recently added one.
      myParameters.AddParameter(theParameter);
    }
  }
}
