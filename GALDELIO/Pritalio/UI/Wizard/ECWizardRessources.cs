namespace GALDELIO.Pritalio.UI.Wizard
{
  /// <summary>
  /// Texts of the machine-connection wizard; a message's text is its localization key.
  /// </summary>
  internal static class ECWizardRessources
  {
    internal enum Message
    {
      Fin,
      NextButtonLabel,
      NoToolSelected,
      NoToolSelectedHeader,
      SelectTools,
      IgnoreTools,
      BothMachinesDefaultsHaveVacuumTable,
      ConnectButtonLabel
    }

    internal static string GetText(Message theMessage)
    {
      return theMessage.ToString();
    }
  }
}
