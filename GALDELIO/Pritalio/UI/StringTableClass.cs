namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Translation keys of the break-out tab editor (a key is its own text).
  /// </summary>
  internal static class StringTableClass
  {
    public const string NO_CONTOUR_ROUTING_FOUND = "NO_CONTOUR_ROUTING_FOUND";
    public const string OPERATION_ERROR = "OPERATION_ERROR";
    public const string CUT_OPERATIONS = "CUT_OPERATIONS";
    public const string CUT_OPERATION = "CUT_OPERATION";
    public const string BREAK_OUTS_INITIALIZED = "BREAK_OUTS_INITIALIZED";
    public const string BREAK_OUT_TABS_CHANGED_WARNING = "BREAK_OUT_TABS_CHANGED_WARNING";
    public const string APPLICATION_CAPTION = "APPLICATION_CAPTION";
    public const string DO_YOU_REALLY_WANT_TO_EXIT_WINDOW = "DO_YOU_REALLY_WANT_TO_EXIT_WINDOW";
  }
}
