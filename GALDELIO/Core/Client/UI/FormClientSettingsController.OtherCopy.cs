using GALDELIO.Core.Client.UI;

namespace GALDELIO.Core.Client.UI
{
  /// <summary>
  /// Lists the settings of a client. 
  /// </summary>
  public class FormClientSettingsController : FormClientViewController
  {
    #region Member Fields

    /// <summary>
    /// Holds the settings form this controller fills.
    /// </summary>
    private FormClientSettings m_FormClientSettings;
    #endregion
  }
}
