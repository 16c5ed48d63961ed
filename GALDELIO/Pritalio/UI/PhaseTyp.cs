namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Indication for the type of the phase
  /// </summary>
  public enum PhaseTyp
  {
    /// <summary>
    /// A phase of type data is directly connected with a aperture and a tool
    /// and it will produce a toolpath
    /// </summary>
    Data,
    /// <summary>
    /// A empty data phase, used the last tool vor producing the toolpath
    /// </summary>
    EmptyData,
    /// <summary>
    /// A read fidocial phase for comparing the orginal material position (input)
    /// against the current position
    /// </summary>
    ReadFiducial,
    /// <summary>
    /// Phase with a user info, nor execution will be produced
    /// </summary>
    UserInfo,
    /// <summary>
    /// Phase with a user action, nor execution will be produced
    /// </summary>
    UserAction
  }
}
