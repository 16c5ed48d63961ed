using System.Drawing;
using System.Resources;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Icons of the kit (blank 16x16 placeholders), read from Icons.resx.</summary>
    public static class Icons
    {
        private static ResourceManager ourResourceManager;

        public static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.Common.CoreResources.Icons", typeof(Icons).Assembly)); }
        }

        public static Icon AxionometricView { get { return (Icon)ResourceManager.GetObject("AxionometricView"); } }
        public static Icon Back { get { return (Icon)ResourceManager.GetObject("Back"); } }
        public static Icon BackProjection { get { return (Icon)ResourceManager.GetObject("BackProjection"); } }
        public static Icon BottomProjection { get { return (Icon)ResourceManager.GetObject("BottomProjection"); } }
        public static Icon CircuitPro_Logo { get { return (Icon)ResourceManager.GetObject("CircuitPro_Logo"); } }
        public static Icon DispenserCleaning { get { return (Icon)ResourceManager.GetObject("DispenserCleaning"); } }
        public static Icon Down { get { return (Icon)ResourceManager.GetObject("Down"); } }
        public static Icon Edit_Aperturelibrary { get { return (Icon)ResourceManager.GetObject("Edit_Aperturelibrary"); } }
        public static Icon Edit_Copy { get { return (Icon)ResourceManager.GetObject("Edit_Copy"); } }
        public static Icon Edit_Cut { get { return (Icon)ResourceManager.GetObject("Edit_Cut"); } }
        public static Icon Edit_Delete { get { return (Icon)ResourceManager.GetObject("Edit_Delete"); } }
        public static Icon Edit_Paste { get { return (Icon)ResourceManager.GetObject("Edit_Paste"); } }
        public static Icon Edit_Redo { get { return (Icon)ResourceManager.GetObject("Edit_Redo"); } }
        public static Icon Edit_Toollibrary { get { return (Icon)ResourceManager.GetObject("Edit_Toollibrary"); } }
        public static Icon Edit_Undo { get { return (Icon)ResourceManager.GetObject("Edit_Undo"); } }
        public static Icon Empty { get { return (Icon)ResourceManager.GetObject("Empty"); } }
        public static Icon FaultMon_Accept { get { return (Icon)ResourceManager.GetObject("FaultMon_Accept"); } }
        public static Icon FaultMon_AcceptSel { get { return (Icon)ResourceManager.GetObject("FaultMon_AcceptSel"); } }
        public static Icon FaultMon_Clear { get { return (Icon)ResourceManager.GetObject("FaultMon_Clear"); } }
        public static Icon FaultMon_ClearSel { get { return (Icon)ResourceManager.GetObject("FaultMon_ClearSel"); } }
        public static Icon File_Export { get { return (Icon)ResourceManager.GetObject("File_Export"); } }
        public static Icon File_Import { get { return (Icon)ResourceManager.GetObject("File_Import"); } }
        public static Icon File_Reimport { get { return (Icon)ResourceManager.GetObject("File_Reimport"); } }
        public static Icon Forward { get { return (Icon)ResourceManager.GetObject("Forward"); } }
        public static Icon FrontProjection { get { return (Icon)ResourceManager.GetObject("FrontProjection"); } }
        public static Icon Global_Panning { get { return (Icon)ResourceManager.GetObject("Global_Panning"); } }
        public static Icon Insert_InsertCircle { get { return (Icon)ResourceManager.GetObject("Insert_InsertCircle"); } }
        public static Icon Insert_InsertCirclePath { get { return (Icon)ResourceManager.GetObject("Insert_InsertCirclePath"); } }
        public static Icon Insert_InsertClosedPath { get { return (Icon)ResourceManager.GetObject("Insert_InsertClosedPath"); } }
        public static Icon Insert_InsertPath { get { return (Icon)ResourceManager.GetObject("Insert_InsertPath"); } }
        public static Icon Insert_InsertPolygon { get { return (Icon)ResourceManager.GetObject("Insert_InsertPolygon"); } }
        public static Icon Insert_InsertRectangle { get { return (Icon)ResourceManager.GetObject("Insert_InsertRectangle"); } }
        public static Icon Insert_InsertTextObject { get { return (Icon)ResourceManager.GetObject("Insert_InsertTextObject"); } }
        public static Icon LeftProjection { get { return (Icon)ResourceManager.GetObject("LeftProjection"); } }
        public static Icon ListAction_First { get { return (Icon)ResourceManager.GetObject("ListAction_First"); } }
        public static Icon ListAction_Last { get { return (Icon)ResourceManager.GetObject("ListAction_Last"); } }
        public static Icon ListAction_Next { get { return (Icon)ResourceManager.GetObject("ListAction_Next"); } }
        public static Icon ListAction_Previous { get { return (Icon)ResourceManager.GetObject("ListAction_Previous"); } }
        public static Icon Material_Settings { get { return (Icon)ResourceManager.GetObject("Material_Settings"); } }
        public static Icon MeasureDistancebetween2Points { get { return (Icon)ResourceManager.GetObject("MeasureDistancebetween2Points"); } }
        public static Icon Measure_MillingWidth { get { return (Icon)ResourceManager.GetObject("Measure_MillingWidth"); } }
        public static Icon Messages_ShowErrorMessages { get { return (Icon)ResourceManager.GetObject("Messages_ShowErrorMessages"); } }
        public static Icon Messages_ShowInfoMessages { get { return (Icon)ResourceManager.GetObject("Messages_ShowInfoMessages"); } }
        public static Icon Messages_ShowQuestions { get { return (Icon)ResourceManager.GetObject("Messages_ShowQuestions"); } }
        public static Icon Messages_ShowWarningMessages { get { return (Icon)ResourceManager.GetObject("Messages_ShowWarningMessages"); } }
        public static Icon ModifyApplicationSettings { get { return (Icon)ResourceManager.GetObject("ModifyApplicationSettings"); } }
        public static Icon Modify_Convert_Path { get { return (Icon)ResourceManager.GetObject("Modify_Convert_Path"); } }
        public static Icon Modify_Convert_Polygon { get { return (Icon)ResourceManager.GetObject("Modify_Convert_Polygon"); } }
        public static Icon Modify_Curve_Close { get { return (Icon)ResourceManager.GetObject("Modify_Curve_Close"); } }
        public static Icon Modify_Curve_Combine { get { return (Icon)ResourceManager.GetObject("Modify_Curve_Combine"); } }
        public static Icon Operate_Camera_Bright_Minus { get { return (Icon)ResourceManager.GetObject("Operate_Camera_Bright_Minus"); } }
        public static Icon Operate_Camera_Bright_Plus { get { return (Icon)ResourceManager.GetObject("Operate_Camera_Bright_Plus"); } }
        public static Icon Operate_GoTo_Camera { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_Camera"); } }
        public static Icon Operate_GoTo_Camera_Active { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_Camera_Active"); } }
        public static Icon Operate_GoTo_Dispenser { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_Dispenser"); } }
        public static Icon Operate_GoTo_Dispenser_Active { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_Dispenser_Active"); } }
        public static Icon Operate_GoTo_Head { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_Head"); } }
        public static Icon Operate_GoTo_Head_Active { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_Head_Active"); } }
        public static Icon Operate_GoTo_Home { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_Home"); } }
        public static Icon Operate_GoTo_Laser { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_Laser"); } }
        public static Icon Operate_GoTo_LaserOff { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_LaserOff"); } }
        public static Icon Operate_GoTo_Laser_Active { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_Laser_Active"); } }
        public static Icon Operate_GoTo_Pause { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_Pause"); } }
        public static Icon Operate_GoTo_Zero { get { return (Icon)ResourceManager.GetObject("Operate_GoTo_Zero"); } }
        public static Icon Operate_Head_Down { get { return (Icon)ResourceManager.GetObject("Operate_Head_Down"); } }
        public static Icon Operate_Head_Mouse { get { return (Icon)ResourceManager.GetObject("Operate_Head_Mouse"); } }
        public static Icon Operate_Head_MouseOff { get { return (Icon)ResourceManager.GetObject("Operate_Head_MouseOff"); } }
        public static Icon Operate_Head_Up { get { return (Icon)ResourceManager.GetObject("Operate_Head_Up"); } }
        public static Icon Operate_MaterialSetLowCorner { get { return (Icon)ResourceManager.GetObject("Operate_MaterialSetLowCorner"); } }
        public static Icon Operate_MaterialSurface { get { return (Icon)ResourceManager.GetObject("Operate_MaterialSurface"); } }
        public static Icon Operate_Material_SetHighCorner { get { return (Icon)ResourceManager.GetObject("Operate_Material_SetHighCorner"); } }
        public static Icon Operate_Material_Size { get { return (Icon)ResourceManager.GetObject("Operate_Material_Size"); } }
        public static Icon Operate_Motoroff { get { return (Icon)ResourceManager.GetObject("Operate_Motoroff"); } }
        public static Icon Operate_Motoron { get { return (Icon)ResourceManager.GetObject("Operate_Motoron"); } }
        public static Icon Operate_ProzessAll { get { return (Icon)ResourceManager.GetObject("Operate_ProzessAll"); } }
        public static Icon Operate_ProzessSelected { get { return (Icon)ResourceManager.GetObject("Operate_ProzessSelected"); } }
        public static Icon Operate_Toolbox { get { return (Icon)ResourceManager.GetObject("Operate_Toolbox"); } }
        public static Icon Operate_Toolbox_V2 { get { return (Icon)ResourceManager.GetObject("Operate_Toolbox_V2"); } }
        public static Icon Operate_Vacuumoff { get { return (Icon)ResourceManager.GetObject("Operate_Vacuumoff"); } }
        public static Icon Operate_Vacuumon { get { return (Icon)ResourceManager.GetObject("Operate_Vacuumon"); } }
        public static Icon Placement { get { return (Icon)ResourceManager.GetObject("Placement"); } }
        public static Icon PolygonSelection_Back { get { return (Icon)ResourceManager.GetObject("PolygonSelection_Back"); } }
        public static Icon PolygonSelection_Cancel { get { return (Icon)ResourceManager.GetObject("PolygonSelection_Cancel"); } }
        public static Icon PolygonSelection_Confirm { get { return (Icon)ResourceManager.GetObject("PolygonSelection_Confirm"); } }
        public static Icon Process_Following { get { return (Icon)ResourceManager.GetObject("Process_Following"); } }
        public static Icon Process_Selected { get { return (Icon)ResourceManager.GetObject("Process_Selected"); } }
        public static Icon RelativeRotations_Rotate270 { get { return (Icon)ResourceManager.GetObject("RelativeRotations_Rotate270"); } }
        public static Icon RelativeRotations_Rotate_by_Value { get { return (Icon)ResourceManager.GetObject("RelativeRotations_Rotate_by_Value"); } }
        public static Icon RightProjection { get { return (Icon)ResourceManager.GetObject("RightProjection"); } }
        public static Icon Select { get { return (Icon)ResourceManager.GetObject("Select"); } }
        public static Icon Select_SelectTool { get { return (Icon)ResourceManager.GetObject("Select_SelectTool"); } }
        public static Icon Select_Toolpath_AllCurves { get { return (Icon)ResourceManager.GetObject("Select_Toolpath_AllCurves"); } }
        public static Icon Select_Toolpath_Element { get { return (Icon)ResourceManager.GetObject("Select_Toolpath_Element"); } }
        public static Icon Select_Toolpath_SingleCurve { get { return (Icon)ResourceManager.GetObject("Select_Toolpath_SingleCurve"); } }
        public static Icon Start { get { return (Icon)ResourceManager.GetObject("Start"); } }
        public static Icon Stop { get { return (Icon)ResourceManager.GetObject("Stop"); } }
        public static Icon Toolbar_TransformObjects { get { return (Icon)ResourceManager.GetObject("Toolbar_TransformObjects"); } }
        public static Icon TopProjection { get { return (Icon)ResourceManager.GetObject("TopProjection"); } }
        public static Icon Up { get { return (Icon)ResourceManager.GetObject("Up"); } }
        public static Icon View_Geometry { get { return (Icon)ResourceManager.GetObject("View_Geometry"); } }
        public static Icon View_Layers { get { return (Icon)ResourceManager.GetObject("View_Layers"); } }
        public static Icon View_Messages { get { return (Icon)ResourceManager.GetObject("View_Messages"); } }
        public static Icon View_Overview { get { return (Icon)ResourceManager.GetObject("View_Overview"); } }
        public static Icon View_Pan_Zoom { get { return (Icon)ResourceManager.GetObject("View_Pan_Zoom"); } }
        public static Icon View_Panning { get { return (Icon)ResourceManager.GetObject("View_Panning"); } }
        public static Icon View_Processing { get { return (Icon)ResourceManager.GetObject("View_Processing"); } }
        public static Icon View_Properties { get { return (Icon)ResourceManager.GetObject("View_Properties"); } }
        public static Icon View_Refreshview { get { return (Icon)ResourceManager.GetObject("View_Refreshview"); } }
        public static Icon View_ToolPath { get { return (Icon)ResourceManager.GetObject("View_ToolPath"); } }
        public static Icon View_ZoomJobdataAndMachiningArea { get { return (Icon)ResourceManager.GetObject("View_ZoomJobdataAndMachiningArea"); } }
        public static Icon View_ZoomJobdataOnly { get { return (Icon)ResourceManager.GetObject("View_ZoomJobdataOnly"); } }
        public static Icon View_Zoom_Dynamic { get { return (Icon)ResourceManager.GetObject("View_Zoom_Dynamic"); } }
        public static Icon View_Zoomarea { get { return (Icon)ResourceManager.GetObject("View_Zoomarea"); } }
        public static Icon View_Zoomin { get { return (Icon)ResourceManager.GetObject("View_Zoomin"); } }
        public static Icon View_Zoomout { get { return (Icon)ResourceManager.GetObject("View_Zoomout"); } }
        public static Icon Wizard4 { get { return (Icon)ResourceManager.GetObject("Wizard4"); } }
        public static Icon Z_Level_Down { get { return (Icon)ResourceManager.GetObject("Z_Level_Down"); } }
        public static Icon Z_Level_Up { get { return (Icon)ResourceManager.GetObject("Z_Level_Up"); } }
        public static Icon accepted16 { get { return (Icon)ResourceManager.GetObject("accepted16"); } }
        public static Icon attention_orange { get { return (Icon)ResourceManager.GetObject("attention_orange"); } }
        public static Icon attention_red { get { return (Icon)ResourceManager.GetObject("attention_red"); } }
        public static Icon info { get { return (Icon)ResourceManager.GetObject("info"); } }
    }
}
