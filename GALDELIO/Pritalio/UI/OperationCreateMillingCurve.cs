namespace GALDELIO.Pritalio.UI
{
  using System.Collections.Generic;

  using GALDELIO.Core;
  using GALDELIO.Core.OCC.Common;
  using GALDELIO.Core.ToolLibrary;
  using GALDELIO.Core.UI;
  using GALDELIO.Core.Utility;

  using GALDELIO.Pritalio.OCC;
  using GALDELIO.Pritalio.UI;

  /// <summary>
  /// Creates a milling curve for the Pritalio based on polyline creation
  /// </summary>
  internal class OperationCreateMillingCurve : OperationCreatePolyline
  {
    #region Constructors

    /// <summary>
    /// Defaults to creating both a toolpath and a geometry object from the drawn curve.
    /// </summary>
    public OperationCreateMillingCurve()
      : base((int)OPERATION_TYPE.CREATE_MILLING_CURVE)
    {
      this.ObjectTypeToCreate = CreationObjectType.ToolpathAndGeometry;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// create a new form for the operation
    /// </summary>
    /// <param name="theOperationID">operation identifier</param>
    /// <returns>operation specific form</returns>
    protected override FormCreatePolyline createForm(int theOperationID)
    {
      return new FormCreateMillingCurve();
    }

    /// <summary>
    /// start the custom polyline creation
    /// </summary>
    protected override void startOperation()
    {
      // Resets the creation type on every start, so each run begins as toolpath plus geometry
      // regardless of earlier choices.
      this.ObjectTypeToCreate = CreationObjectType.ToolpathAndGeometry;
      base.startOperation();
    }

    /// <summary>
    /// Get the lines widths based on the selected tools
    /// </summary>
    /// <returns>line width in micrometer</returns>
    protected override double getLineWidth()
    {
      // The cast assumes the view was built by createForm; any other form type gives null here.
      FormCreateMillingCurve input = this.OperationView as FormCreateMillingCurve;
      input.LocKey = "FRM_CREATE_MILLING_CURVE";

      // Stays 0 when no tool is selected, so the line has no width until a tool is chosen.
      double width = 0;
      if (input.SelectedTool != null)
      {
        // The tool diameter becomes the drawn line width, so the line shows the area the tool will
        // cut.
        width = input.SelectedTool.DefaultParameterSet.Diameter;
      }

      return width;
    }

    /// <summary>
    /// Append the elements to an existing toolpath
    /// </summary>
    /// <param name="theToolpathID">toolpath identifier</param>
    /// <returns>true if successful</returns>
    protected override bool appendToToolpath(int theToolpathID)
    {
      // Uses the same drawn elements as createToolpathObject and createObject, so toolpath and
      // geometry match.
      IList<IList<double>> elements = getElements();
      bool success = this.myToolpathModel.AppendToToolpath(theToolpathID, elements);

      return success;
    }

    /// <summary>
    /// create a toolpath object with the created elements
    /// </summary>
    /// <param name="thePhaseID">phase identifier of the new toolpath</param>
    /// <param name="theToolID">tool identifier of the new toolpath</param>
    /// <returns>the toolpath identifier if successful else invalid ID</returns>
    protected override int createToolpathObject(int thePhaseID, int theToolID)
    {
      IList<IList<double>> elements = getElements();
      int id = this.myToolpathModel.CreateToolpath(thePhaseID, theToolID, elements);
      return id;
    }

    /// <summary>
    /// create the object depending on the selections
    /// </summary>
    /// <param name="theLayerID">layer identifier</param>
    /// <returns>object identifier if successful else invalid ID</returns>
    protected override int createObject(int theLayerID)
    {
      FormCreateMillingCurve settingsForm = this.OperationView as FormCreateMillingCurve;
      int id = BaseModel.InvalidID;

      // Unlike getLineWidth, this reads the selected tool without a null check, so a tool must be
      // selected before geometry is created.
      double lineWidth = settingsForm.SelectedTool.DefaultParameterSet.Diameter;

      IList<IList<double>> points = getElements();

      id = this.myModel.CreatePolyline(theLayerID, points, lineWidth, false, false);
      return id;
    }

    /// <summary>
    /// Gets the object name
    /// </summary>
    /// <returns>Standard name for new object</returns>
    protected override string getObjectName()
    {
      return "ManuallyDrawn_";
    }

    #endregion Methods
  }
}
