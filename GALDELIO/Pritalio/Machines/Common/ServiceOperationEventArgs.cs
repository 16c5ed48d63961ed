namespace GALDELIO.Pritalio.Machines.Common
{
  using GALDELIO.Core.IContracts.EventArgs;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// These service objects can occur when the user click on the service
  /// button within the <see cref="DeviceToolBarServiceButtonBase" />.
  /// </summary>
  public class ServiceOperationEventArgs : EventArgs
  {
    #region Enumerations

    /// <summary>
    /// These operation objects can occur when the user click on the service
    /// button within the <see cref="Button" />.
    /// </summary>
    public enum ServiceOperations
    {
      /// <summary>
      /// Shows the balloon help for the machine settings dialog.
      /// </summary>
      ShowMachineSettings,

      /// <summary>
      /// Shows the balloon help for the milling width adjuster settings dialog.
      /// </summary>
      ShowMillingWidthAdusterSettings,

      /// <summary>
      /// Shows the machine set up dialog.
      /// </summary>
      ShowMachineSetUpDialog,

      /// <summary>
      /// Shows the tool holder magazine view.
      /// </summary>
      ShowToolHolderMagazineView,

      /// <summary>
      /// Shows the Life time data of the device
      /// </summary>
      ShowLifeTimeData,

      /// <summary>
      /// Shows the calibration adjustment dialog.
      /// </summary>
      ShowCalibrationAdjustment,
      /// <summary>
      /// Shows the MSRDataLoggerGUI
      /// </summary>
      ShowMSRDataLoggerGUI,
      /// <summary>
      /// Shows the controller debug console
      /// </summary>
      ShowDebugConsole,
      /// <summary>
      /// Shows the laser configuration dialog
      /// </summary>
      ShowLaserConfiguration
    }
    #endregion Enumerations

    #region Instance Attributes

    /// <summary>
    /// Holds the current service operation.
    /// </summary>
    private ServiceOperations m_ServiceOperation;

    /// <summary>
    /// Gets and sets the current service operation.
    /// </summary>
    public ServiceOperations ServiceOperation
    {
      // Members carry implicit values counted from zero in declaration order. Inserting or
      // reordering one shifts the numbers of all later members, which breaks any stored or
      // compared integer values. ShowMachineSettings is zero, so it is also the value of an
      // unassigned field.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return this.m_ServiceOperation; }
      // The setter lets a handler change the selected operation after construction. The enum is
      // not range-checked here, so a cast integer outside the declared members is accepted.
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { this.m_ServiceOperation = value; }
    }
    #endregion Instance Attributes

    /// <summary>Initializes a new instance of the <see cref="ServiceOperationEventArgs"/> class.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ServiceOperationEventArgs(ServiceOperations theOperation)
    { this.m_ServiceOperation = theOperation; }
  }
}
