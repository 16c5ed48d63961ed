using System;

using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
#region class SettingsToManagePritalioIO
  /// <summary>
  /// Tuple for all settings regarding the file-/dialoghandling routine
  /// </summary>
  public class SettingsToManagePritalioIO
  {
  #region members
    /// <summary>
    /// Stays null until the Pritalio setter is called; there is no getter, so only this class reads
    /// it.
    /// </summary>
    private PritalioController m_Pritalio = null;
  #endregion
  #region properties
    /// <summary>
    /// Pritalio Controller who hosts the file-Dialogs and all the pathes
    /// </summary>
    public PritalioController Pritalio { set { this.m_Pritalio = value; } }
  #endregion
  #region methods

  #endregion
  }
#endregion
}
