namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Translation keys of the contour routing operation (a key is its own text).
  /// </summary>
  internal static class CR_UI
  {
    public const string cCancel = "cCancel";
    public const string cContinue = "cContinue";
    public const string cMsgContourRouting = "cMsgContourRouting";
    public const string cNo_Document_Opened = "cNo_Document_Opened";
    public const string cProto_Contour = "cProto_Contour";
    public const string cProto_Contour_Routing_Cancelled = "cProto_Contour_Routing_Cancelled";
    public const string cProto_DefinedBySourceObject = "cProto_DefinedBySourceObject";
    public const string cProto_InsideSourceObject = "cProto_InsideSourceObject";
    public const string cProto_No_Source_Object_Selected = "cProto_No_Source_Object_Selected";
    public const string cProto_No_Start_Drill_Caption = "cProto_No_Start_Drill_Caption";
    public const string cProto_No_Start_Drill_Text = "cProto_No_Start_Drill_Text";
    public const string cProto_No_Tool_Selected = "cProto_No_Tool_Selected";
    public const string cProto_Not_Applicable_Tool = "cProto_Not_Applicable_Tool";
    public const string cProto_OutsideSourceObject = "cProto_OutsideSourceObject";
  }
}
