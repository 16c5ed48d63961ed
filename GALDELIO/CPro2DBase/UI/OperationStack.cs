/*
 * Maps integer operation ids to localization keys, display names and newly built operation
 * controllers for the 2D base application. Any id it does not handle goes to the
 * Core.UI.OperationStack base class. OperationName turns an id into a key through
 * OperationLocalizationKey and then translates that key. createOperation picks the controller
 * class for an id, often passing the id itself to a class that serves several ids. The constructor
 * fetches the anchor-point operation through GetOperation and records it in a dictionary of
 * location providers. Subclasses supply the default tool type used by tool assignment and may
 * widen the printable views, and GetAllOperationIDs joins the base ids with every
 * OperationID2DBase value.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Print;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Abstract, so a concrete subclass must implement getDefaultToolType. It may also override
    /// getPrintableViewTypes, OperationLocalizationKey or createOperation to change single ids and
    /// leave the rest here. Ids are handled as plain ints, so OperationID and OperationID2DBase
    /// values meet in one number range throughout the class.
    /// </summary>
    public abstract class OperationStack : Core.UI.OperationStack
    {
        /// <summary>The operations that provide locations, by their id.</summary>
        private readonly Dictionary<OperationID, OperationStackLocationProvider> _locationProviders = new Dictionary<OperationID, OperationStackLocationProvider>();

        /// <summary>
        /// This method returns the localization key which is translated to the operation name.
        /// </summary>
        /// <param name="id">Id of the operation which name should be determined</param>
        /// <returns>The localization key of the operation</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string OperationLocalizationKey(int id)
        {
            // The switch compares the raw int against each enum member cast to int, so any int is
            // accepted, including one that OperationID does not define. Ids with no case here fall
            // through to the base class. For example, an id equal to (int)OperationID.Rotate
            // returns "PccOpRotate", which OperationName then hands to the translator.
            switch (id)
            {
                // Each case returns a fixed key string. Translation is looked up by this exact
                // string, not by the enum member's name, so the two can differ without harm.
                case (int)OperationID.QrCode:
                    return "PccOpCreateQrCode";
                case (int)OperationID.Distance:
                    return "PccOpDistance";
                case (int)OperationID.Measure:
                    return "PccOpMeasure";
                case (int)OperationID.DRC:
                    return "PccOpDrc";
                case (int)OperationID.ToolAttachment:
                    return "PccOpToolAttach";
                case (int)OperationID.AssignTool:
                    return "PccOpToolAssign";
                case (int)OperationID.ControlPanel:
                    return "PccOpControlPanel";
                case (int)OperationID.ToolManager:
                    return "PccOpToolManager";
                case (int)OperationID.DrillingToolManager:
                    return "PccOpDrillingToolManager";
                case (int)OperationID.FrezingToolManager:
                    return "PccOpFrezingToolManager";

                case (int)OperationID.Print:
                    return "PccOpPrint";
                case (int)OperationID.PrintPreview:
                    return "PccOpPrintPreview";
                case (int)OperationID.ExportToImage:
                    return "PccOpExpImage";
                case (int)OperationID.WorkflowExport:
                    return "PccOpWorkflowExport";
                 case (int)OperationID.Export:
                    return "PccOpExport";
                case (int)OperationID.OriginExport:
                    return "PccOpOriginExport";
                // Ids such as CopyMove, Scissors and Crop get a controller from createOperation in
                // this class, but they have no case here, so their key comes from the base class.
                case (int)OperationID.Transform:
                    return "PccOpTransform";
                case (int)OperationID.Rotate:
                    return "PccOpRotate";
                case (int)OperationID.Mirror:
                    return "PccOpMirror";
                case (int)OperationID.Move:
                    return "PccOpMove";
                // Duplicate and Delete have keys here but no case in createOperation. Their
                // controllers come from that method's default branch, either OperationCamera or
                // the base class.
                case (int)OperationID.Duplicate:
                    return "PccOpDuplicate";
                case (int)OperationID.Delete:
                    return "PccOpDelete";
                case (int)OperationID.Resize:
                    return "PccOpResize";
                case (int)OperationID.RelativeRotate:
                    return "PccOpRelativeRotate";
                case (int)OperationID.StepRepeat:
                    return "PccOpStepRepeat";
                case (int)OperationID.CreatePolyline:
                    return "PccOpPolyline";
                case (int)OperationID.LineTool:
                    return "PccOpLineTool";
                case (int)OperationID.CreateRect:
                    return "PccOpRect";
                case (int)OperationID.CreateFlash:
                    return "PccOpFlash";
                case (int)OperationID.CreateCircle:
                    return "PccOpCircle";
                case (int)OperationID.CreateDrillHole:
                    return "PccOpCreateDrillHole";
                case (int)OperationID.CreateCopperPouring:
                    return "PccOpCopperPouring";
                case (int)OperationID.CreateFixedCircle:
                    return "PccOpFixedCircle";
                case (int)OperationID.CreateFiducial:
                    return "PccOpCreateFiducial";
                case (int)OperationID.CameraCaddy:
                    return "PccOpCamera";
                case (int)OperationID.CreateMillingCurve:
                    return "PccOpCreateMillingCurve";
                case (int)OperationID.ConvertToPolygon:
                    return "PccOpConvertToPolygon";
                case (int)OperationID.ConvertToPolygonVectorized:
                    return "PccOpConvertToPolygonVectorized";
                case (int)OperationID.CreatePolyhole:
                    return "PccOpCreatePolyhole";
                case (int)OperationID.ClosePath:
                    return "PccOpClosePath";
                case (int)OperationID.CombinePolylines:
                    return "PccOpCombinePolylines";
                case (int)OperationID.CombinePolygons:
                    return "PccOpCombinePolygons";
                case (int)OperationID.CreateCutouts:
                    return "PccOpCreateCutouts";
                case (int)OperationID.DilatePolygon:
                    return "PccOpDilatePolygon";
                case (int)OperationID.DilateFlashes:
                    return "PccOpDilateFlash";
                case (int)OperationID.FilterCurve:
                    return "PccOpFilterCurve";
                case (int)OperationID.Rubout:
                    return "PccOpRubout";
                case (int)OperationID.DrawToFlash:
                    return "PccOpDrawToFlash";
                case (int)OperationID.FlashExplode:
                    return "PccOpFlashExplode";
                // Some keys do not repeat the enum name word for word. AppendToPolyline maps to
                // "PccOpAppendPolyline" and PolygonalSelect to "PccOpPolygonalSelection", so
                // search for the key string, not the member name.
                case (int)OperationID.AppendToPolyline:
                    return "PccOpAppendPolyline";
                case (int)OperationID.CombineToFlash:
                    return "PccOpCombineToFlash";
                case (int)OperationID.CompareToFlash:
                    return "PccOpCompareToFlash";
                case (int)OperationID.PolygonalSelect:
                    return "PccOpPolygonalSelection";
                case (int)OperationID.SelectAll:
                    return "PccOpSelectAll";
                case (int)OperationID.SelectByAperture:
                    return "PccOpSelectByAperture";
                case (int)OperationID.MatchUpLayers:
                    return "PccOpMatchUpLayers";
                case (int)OperationID.MatchUpObjects:
                    return "PccOpMatchUpObjects";
                case (int)OperationID.SelectionInvert:
                    return "PccOpSelectionInvert";
                case (int)OperationID.SelectionFilter:
                    return "PccOpSelectionFilter";
                case (int)OperationID.NewPhase:
                    return "PccOpNewPhase";
                case (int)OperationID.AssignToPhase:
                    return "PccOpAssignToPhase";
                case (int)OperationID.MaterialParameterPhase:
                    return "PccOpMaterialParameterPhase";
                case (int)OperationID.SelectedLayersDeleteVisibleObjects:
                    return "PccOpSelectedLayersDeleteVisibleObjects";
                case (int)OperationID.SelectedLayersVisibleOnly:
                    return "PccOpSelectedLayersVisibleOnly";
                case (int)OperationID.SelectedLayersChangeVisibilityShowAll:
                    return "PccOpSelectedLayersShowAll";
                case (int)OperationID.SelectedLayersChangeVisibilityHideAll:
                    return "PccOpSelectedLayersHideAll";
                case (int)OperationID.SelectedLayersInvertSelection:
                    return "PccOpSelectedLayersInvertSelection";
                case (int)OperationID.AssignToLayer:
                    return "PccOpAssignToLayer";
                // These two keys lack the "PccOp" prefix that most others carry. The translation
                // table must contain them exactly as written.
                case (int)OperationID.AssignToPatternLayer:
                    return "PccAssignToPatternLayer";
                case (int)OperationID.NewPatternLayer:
                    return "PccIntNewPatternLayer";
                // MoveRelative, the scaling, alignment and point-export ids below, Replicate and
                // ReversePolyline have keys here but no case in createOperation. Their controllers
                // therefore come from its default branch.
                case (int)OperationID.MoveRelative:
                    return "PccOpRelativeMove";
                case (int)OperationID.ScaleUp:
                    return "PccOpScaleUp";
                case (int)OperationID.ScaleDown:
                    return "PccOpScaleDown";
                case (int)OperationID.RotateRelative:
                    return "PccOpRotateRelative";
                case (int)OperationID.ReversePolyline:
                    return "PccOpReversePolyline";
                case (int)OperationID.AlignTop:
                    return "PccOpAlignTop";
                case (int)OperationID.AlignBottom:
                    return "PccOpAlignBottom";
                case (int)OperationID.AlignLeft:
                    return "PccOpAlignLeft";
                case (int)OperationID.AlignRight:
                    return "PccOpAlignRight";
                case (int)OperationID.AlignCenter:
                    return "PccOpAlignCenter";
                case (int)OperationID.AlignHorizontal:
                    return "PccOpAlignHorizontal";
                case (int)OperationID.AlignVertical:
                    return "PccOpAlignVertical";
                case (int)OperationID.Replicate:
                    return "PccOpReplicate";
                case (int)OperationID.PointToPoint:
                    return "PccOpPointToPoint";
                case (int)OperationID.CreatePointExport:
                    return "PccOpCreatePointExport";
                case (int)OperationID.CreatePointExportPitch:
                    return "PccOpCreatePointExportPitch";
                case (int)OperationID.ImportWithTransform:
                    return "PccOpImportWithTransform";
                case (int)OperationID.ImportRedefineWithStandardTool:
                    return "PccOpImportRedefineWithStandardTool";
                case (int)OperationID.ImportRedefineAllTools:
                    return "PccOpImportRedefineAllTools";
                case (int)OperationID.ImportTopography:
                    return "PccOpImportTopography";
                case (int)OperationID.ImportToolpath:
                    return "PccOpToolpathImport";
                case (int)OperationID.ImportGerber:
                    return "PccOpGerberImport";
                case (int)OperationID.ImportDxf:
                    return "PccOpDxfImport";
                case (int)OperationID.ImportNC_Drill:
                    return "PccOpNC_DrillImport";
                case (int)OperationID.ImportGCode:
                    return "PccOpGCodeImport";
                case (int)OperationID.ImportStl:
                    return "PccOpStlImport";
                case (int)OperationID.ViewShow:
                    return "PccOpViewShow";
                case (int)OperationID.ViewSwitch3D:
                    return "PccOpSwitch3D";
                case (int)OperationID.ViewFront3D:
                    return "PccOpFront3D";
                case (int)OperationID.ViewRear3D:
                    return "PccOpRear3D";
                case (int)OperationID.ViewPan:
                    return "PccOpViewPan";
                case (int)OperationID.ViewUpdate:
                    return "PccOpViewUpdate";
                case (int)OperationID.CreatePolyline3d:
                    return "PccOpCreatePolyline3d";
                case (int)OperationID.UpperUcs:
                    return "PccOpUpperUcs";
                case (int)OperationID.LowerUcs:
                    return "PccOpLowerUcs";
                case (int)OperationID.UpLowerUcs:
                    return "PccOpUpLowerUcs";
                case (int)OperationID.LowerUpUcs:
                    return "PccOpLowerUpUcs";
                case (int)OperationID.ScreenUcs:
                    return "PccOpScreenUcs";
                case (int)OperationID.RelativePanRectangle:
                    return "PccOpRelativePanRectangle";
                case (int)OperationID.ViewOperationPerspective:
                    return "PccOpViewOperationPerspective";
                case (int)OperationID.ViewSolidSharp:
                    return "PccOpViewSolidSharp";
                case (int)OperationID.ViewLayers:
                    return "PccOpViewLayers";
                // ViewBackside is keyed as "PccOpFlip", so a search for the enum name will not
                // find its translation entry.
                case (int)OperationID.ViewBackside:
                    return "PccOpFlip";
                case (int)OperationID.SetTopography:
                    return "PccOpSetTopography";
                case (int)OperationID.MoveCenterToZeroPoint:
                    return "PccOpMoveCenterToZeroPoint";
                case (int)OperationID.Union_Xor:
                    return "PccOpUnion_Xor";
                // Passing the id on keeps every base-class key in force for ids not listed above.
                // Adding a case here overrides the base key for that one id only.
                default:
                    return base.OperationLocalizationKey(id);
            }
        }

        /// <summary>
        /// This method returns the localized name of an operation.
        /// </summary>
        /// <param name="id">Id of the operation which name should be determined</param>
        /// <returns>The localized name of the operation</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string OperationName(int id)
        {
            // The key comes through the virtual OperationLocalizationKey, so a subclass that
            // overrides it changes the displayed names as well. The stack instance itself is
            // handed to the translator along with the key.
            return TranslationController.tr(OperationLocalizationKey(id), this);
        }

        /// <summary>
        /// NoInlining, set on each method here, keeps the method as its own stack frame instead of
        /// letting the JIT merge it into its caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public OperationStack()
        {
            // The base constructor has already run when this body starts, so the base stack is set
            // up before this log call and the lookup below.
            Core.Utility.Logging.LogCaller(Core.Utility.LogTags.UI);
            // The explicit cast throws InvalidCastException unless the object returned for
            // AnchorPoint derives from OperationStackLocationProvider. When that object is built
            // by createOperation below, it is an OperationAnchorPoint. Dictionary.Add throws on a
            // repeated key, and this is the only entry added in this class.
            _locationProviders.Add(OperationID.AnchorPoint, (OperationStackLocationProvider)GetOperation((int)OperationID.AnchorPoint));
        }

        /// <summary>
        /// Builds a new controller for one id. Many cases share a class and pass the id so the
        /// instance knows which variant it is. Ids not listed reach the base class, or
        /// OperationCamera when the default branch recognises them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override IOperationController createOperation(int id)
        {
            // Declared without a value: every branch assigns it before break, and the compiler's
            // definite-assignment check rejects a new case that forgets to.
            IOperationController operation;

            // Casting an int to an enum never fails in C#, even for a number the enum does not
            // define, so unknown ids reach the default branch.
            switch ((OperationID)id)
            {
                case OperationID.QrCode:
                    operation = new OperationCreateQrCode();
                    break;
                case OperationID.Distance:
                    operation = new OperationDistance();
                    break;
                case OperationID.Measure:
                    operation = new OperationMeasure();
                    break;
                case OperationID.DRC:
                    operation = new OperationDesignRuleCheck();
                    break;
                case OperationID.ToolAttachment:
                    operation = new OperationToolAttachment();
                    break;
                case OperationID.AssignTool:
                    // Takes the tool library from UILogicController.Instance2DBase, the starting
                    // tool type from the subclass's getDefaultToolType, and a ToolModelExt built
                    // on the current document in the 3D view. The as cast yields null when the
                    // document is not an OccDocument, and that null is what ToolModelExt then
                    // receives.
                    operation = new OperationAssignTool(UILogicController.Instance2DBase.ToolLibrary,
                        getDefaultToolType(), new OCC.Algo.ToolModelExt(UILogicController.Document as Core.OCC.Common.OccDocument), ViewType.View3d);
                    break;
                case OperationID.ControlPanel:
                    // ControlPanel reuses OperationCamera with its own id, the same class that
                    // CameraCaddy and the default branch build.
                    operation = new OperationCamera((int)OperationID.ControlPanel);
                    break;
                case OperationID.ToolManager:
                    // ToolManager and MaterialParameterPhase both build
                    // OperationMaterialParameters with no constructor argument, so the two
                    // instances are not told apart by their input.
                    operation = new OperationMaterialParameters();
                    break;
                case OperationID.DrillingToolManager:
                case OperationID.FrezingToolManager:
                    // Listing these ids sends them to the base class directly, skipping the
                    // OperationCamera.IsCameraOperation check that the default branch makes first.
                    operation = base.createOperation(id);
                    break;
                case OperationID.Print:
                    // Print takes its views from the virtual getPrintableViewTypes. PrintPreview
                    // and ExportToImage below always get both 2D and 3D, so overriding that method
                    // changes only printing.
                    operation = new OperationPrint(getPrintableViewTypes());
                    break;
                case OperationID.PrintPreview:
                    operation = new OperationPrintPreview(new ViewType[] { ViewType.View2d, ViewType.View3d });
                    break;
                case OperationID.ExportToImage:
                    operation = new OperationExportToImage(new ViewType[] { ViewType.View2d, ViewType.View3d });
                    break;
                case OperationID.WorkflowExport:
                    operation = new OperationWorkflowExport();
                    break;
                case OperationID.Export:
                    operation = new OperationExport();
                    break;
                case OperationID.OriginExport:
                    operation = base.createOperation(id);
                    break;
                case OperationID.Transform:
                    operation = new OperationTransform();
                    break;
                case OperationID.CopyMove:
                    // CopyMove is built here but has no key in OperationLocalizationKey, so its
                    // displayed name comes from the base class.
                    operation = new OperationCopyMove();
                    break;
                case OperationID.Rotate:
                case OperationID.Mirror:
                    // Rotate and Mirror share OperationRotateMirror, and the id is the only
                    // constructor input that tells the two apart.
                    operation = new OperationRotateMirror(id);
                    break;
                case OperationID.Move:
                    operation = new OperationMove();
                    break;
                case OperationID.Resize:
                    operation = new OperationResize();
                    break;
                case OperationID.RelativeRotate:
                    operation = new OperationRelativeRotate(id);
                    break;
                case OperationID.StepRepeat:
                    operation = new OperationStepRepeat();
                    break;
                case OperationID.CreatePolyline:
                    // These id arguments are passed unchanged to the constructors. Each
                    // operation keeps its own value, and CreatePolyline and LineTool differ only
                    // in this argument.
                    operation = new OperationCreatePolyline((int)OperationID2DBase.CreateOpenPath);
                    break;
                case OperationID.LineTool:
                    operation = new OperationCreatePolyline((int)OperationID2DBase.CreatePolygon);
                    break;
                case OperationID.CreateRect:
                    operation = new OperationCreateRect();
                    break;
                case OperationID.CreateFlash:
                    // CreateFlash, CreateCircle and, further down, CombineToFlash likewise receive
                    // an OperationID2DBase value rather than the OperationID value matched by
                    // their case.
                    operation = new OperationCreateFlash((int)OperationID2DBase.CreateFlash);
                    break;
                case OperationID.CreateCircle:
                    operation = new OperationCreateCircle((int)OperationID2DBase.CreateCircle);
                    break;
                case OperationID.CreateDrillHole:
                    operation = new OperationCreateDrillHole();
                    break;
                case OperationID.CreateCopperPouring:
                    operation = new OperationCreateCopperPouring();
                    break;
                case OperationID.CreateFixedCircle:
                    operation = new OperationCreateFixedCircle();
                    break;
                case OperationID.CreateFiducial:
                    operation = new OperationCreateFiducial();
                    break;
                case OperationID.CameraCaddy:
                    // CameraCaddy passes the matched id, in the same way ControlPanel passes its
                    // own.
                    operation = new OperationCamera(id);
                    break;
                case OperationID.CreateMillingCurve:
                    operation = new OperationCreateMillingCurve();
                    break;
                case OperationID.ConvertToPolygon:
                    // Both convert ids share OperationConvertToPolygon. The plain and vectorized
                    // variants differ only in the id given here.
                    operation = new OperationConvertToPolygon((int)OperationID.ConvertToPolygon);
                    break;
                case OperationID.ConvertToPolygonVectorized:
                    operation = new OperationConvertToPolygon((int)OperationID.ConvertToPolygonVectorized);
                    break;
                case OperationID.CreatePolyhole:
                    operation = new OperationCreatePolygonWithCutouts();
                    break;
                case OperationID.ClosePath:
                    operation = new OperationClosePath();
                    break;
                case OperationID.CombinePolylines:
                    operation = new OperationCombinePolylines();
                    break;
                case OperationID.CombinePolygons:
                    operation = new OperationCombinePolygons();
                    break;
                case OperationID.CreateCutouts:
                case OperationID.DilatePolygon:
                case OperationID.DilateFlashes:
                    // These three ids go straight to the base class, skipping the camera check of
                    // the default branch.
                    operation = base.createOperation(id);
                    break;
                case OperationID.FilterCurve:
                    operation = new OperationFilterCurve();
                    break;
                case OperationID.Rubout:
                    operation = new OperationRubout();
                    break;
                case OperationID.DrawToFlash:
                    operation = new OperationDrawToFlash();
                    break;
                case OperationID.FlashExplode:
                    operation = new OperationFlashExplode();
                    break;
                case OperationID.AppendToPolyline:
                    operation = new OperationAppendPolyline();
                    break;
                case OperationID.PolygonalSelect:
                case OperationID.Scissors:
                case OperationID.Crop:
                    // Three ids share OperationPolygonalSelection, with the id as the only input
                    // that separates them. Scissors and Crop have no key in
                    // OperationLocalizationKey.
                    operation = new OperationPolygonalSelection(id);
                    break;
                case OperationID.SelectAll:
                    operation = new OperationSelectAll();
                    break;
                case OperationID.SelectByAperture:
                    operation = new OperationSelectByAperture();
                    break;
                case OperationID.CombineToFlash:
                    operation = new OperationCombineToFlash((int)OperationID2DBase.CombineToFlash);
                    break;
                case OperationID.CompareToFlash:
                    operation = new OperationCompareToFlash();
                    break;
                case OperationID.MatchUpLayers:
                    operation = new OperationMatchUpLayers();
                    break;
                case OperationID.MatchUpObjects:
                    operation = new OperationMatchUpObjects();
                    break;
                case OperationID.SelectionInvert:
                    // Selection inversion is bound to the 2D view only.
                    operation = new OperationSelectionInvert(ViewType.View2d);
                    break;
                case OperationID.SelectionFilter:
                    operation = new OperationSelectionFilters();
                    break;
                case OperationID.NewPhase:
                    operation = new OperationNewPhase();
                    break;
                case OperationID.AssignToPhase:
                    operation = new OperationAssignToPhase();
                    break;
                case OperationID.MaterialParameterPhase:
                    operation = new OperationMaterialParameters();
                    break;
                case OperationID.SelectedLayersDeleteVisibleObjects:
                    operation = new OperationSelectedLayersDeleteVisibleObjects();
                    break;
                case OperationID.SelectedLayersVisibleOnly:
                    operation = new OperationSelectedLayersVisibleOnly();
                    break;
                case OperationID.SelectedLayersChangeVisibilityShowAll:
                    // The flag chooses show (true) or hide (false), and the id is passed
                    // separately. The two values must stay paired as in these cases: ShowAll with
                    // true, HideAll with false.
                    operation = new OperationSelectedLayersChangeVisibility(true, (int)OperationID.SelectedLayersChangeVisibilityShowAll);
                    break;
                case OperationID.SelectedLayersChangeVisibilityHideAll:
                    operation = new OperationSelectedLayersChangeVisibility(false, (int)OperationID.SelectedLayersChangeVisibilityHideAll);
                    break;
                case OperationID.SelectedLayersInvertSelection:
                    operation = new OperationSelectedLayersInvertSelection();
                    break;
                case OperationID.AssignToLayer:
                    // AssignToLayer, AssignToPatternLayer and CopyToLayer share
                    // OperationAssignToLayer, which is told which one it is through the id.
                    operation = new OperationAssignToLayer((int)OperationID.AssignToLayer);
                    break;
                case OperationID.AssignToPatternLayer:
                    operation = new OperationAssignToLayer((int)OperationID.AssignToPatternLayer);
                    break;
                // These labels are OperationID2DBase values cast to OperationID. C# rejects two
                // case labels with the same constant value, so each must differ numerically from
                // every OperationID label in this switch.
                case (OperationID)OperationID2DBase.CopyToLayer:
                    operation = new OperationAssignToLayer(id);
                    break;
                case (OperationID)OperationID2DBase.DefineText:
                    operation = new OperationDefineText();
                    break;
                case (OperationID)OperationID2DBase.ApertureLists:
                    operation = new OperationApertureLists();
                    break;
                case (OperationID)OperationID2DBase.Alignment:
                    operation = new OperationAlignment();
                    break;
                case OperationID.NewPatternLayer:
                    operation = base.createOperation(id);
                    break;
                case OperationID.AnchorMoveToZero:
                case OperationID.MoveCenterToZeroPoint:
                    // AnchorMoveToZero and MoveCenterToZeroPoint share OperationAnchorZero and are
                    // told apart by the id.
                    operation = new OperationAnchorZero(id);
                    break;
                case OperationID.AnchorPoint:
                    // The constructor casts the operation obtained for this id to
                    // OperationStackLocationProvider. When that operation comes from here,
                    // OperationAnchorPoint must derive from that type, or construction of the
                    // stack throws.
                    operation = new OperationAnchorPoint();
                    break;
                case (OperationID)OperationID2DBase.AnchorPointProvider:
                    operation = new OperationAnchorPointProvider();
                    break;
                case OperationID.AnchorPointRef:
                    operation = new OperationAnchorCenter(id);
                    break;
                case OperationID.GeomEditor:
                    operation = new OperationGeomEditor();
                    break;
                case OperationID.ImportWithTransform:
                    // ImportWithTransform and ImportToolpath both build OperationToolpathImport
                    // without arguments, so the two ids get identically constructed controllers.
                    operation = new OperationToolpathImport();
                    break;
                case OperationID.ImportRedefineWithStandardTool:
                    operation = new OperationImport3D();
                    break;
                case OperationID.Import:
                case OperationID.Reimport:
                case OperationID.ImportTopography:
                    // Import, Reimport and ImportTopography share OperationImport and are told
                    // apart by the id.
                    operation = new OperationImport(id);
                    break;
                case OperationID.ImportToolpath:
                    operation = new OperationToolpathImport();
                    break;
                case OperationID.ImportRedefineAllTools:
                case OperationID.ImportDxf:
                case OperationID.ImportNC_Drill:
                case OperationID.ImportGerber:
                case OperationID.ImportGCode:
                case OperationID.ImportStl:
                case OperationID.ImportWorkflow:
                    // These import ids go straight to the base class, without the camera check.
                    operation = base.createOperation(id);
                    break;
                case OperationID.ClearStoredImportSettings:
                    operation = new OperationClearStoredImportSettings(id);
                    break;
                case OperationID.ViewShow:
                case OperationID.ViewSwitch3D:
                case OperationID.ViewFront3D:
                case OperationID.ViewRear3D:
                    // The four view ids share OperationViewShow, which receives the id to know
                    // which view action it performs.
                    operation = new OperationViewShow(id);
                    break;
                case OperationID.ViewPan:
                    operation = new OperationViewPan(id);
                    break;
                case OperationID.ViewUpdate:
                    operation = new OperationViewUpdate();
                    break;
                case OperationID.CreatePolyline3d:
                    operation = new OperationCreatePolyline3D();
                    break;
                case OperationID.UpperUcs:
                    // Each UCS case passes its own id together with a TopDown value. For example,
                    // UpperUcs goes with Top and LowerUcs with Bottom, and the two arguments must
                    // stay matched when cases are edited.
                    operation = new OperationChangeTopDown(id, Core.UI.View3D.ModelViewController.TopDown.Top);
                    break;
                case OperationID.LowerUcs:
                    operation = new OperationChangeTopDown(id, Core.UI.View3D.ModelViewController.TopDown.Bottom);
                    break;
                case OperationID.UpLowerUcs:
                    operation = new OperationChangeTopDown(id, Core.UI.View3D.ModelViewController.TopDown.UpLower);
                    break;
                case OperationID.LowerUpUcs:
                    operation = new OperationChangeTopDown(id, Core.UI.View3D.ModelViewController.TopDown.LowerUp);
                    break;
                case OperationID.ScreenUcs:
                    operation = new OperationChangeTopDown(id, Core.UI.View3D.ModelViewController.TopDown.Screen);
                    break;
                case OperationID.RelativePanRectangle:
                case OperationID.ViewOperationPerspective:
                    // RelativePanRectangle and ViewOperationPerspective both build
                    // OperationViewPerspective with no id argument, so the two ids get controllers
                    // built the same way.
                    operation = new OperationViewPerspective();
                    break;
                case OperationID.ViewSolidSharp:
                    operation = new OperationViewSolidSharp();
                    break;
                case OperationID.ViewLayers:
                    operation = new OperationViewLayers();
                    break;
                case OperationID.ViewBackside:
                    operation = new OperationViewBackside();
                    break;
                case OperationID.SetTopography:
                    operation = new OperationSetTopography();
                    break;
                // Ids named in OperationLocalizationKey but absent above, such as Duplicate,
                // Delete, ScaleUp and the alignment ids, land here.
                default:
                    // the camera's operations share one class, which tells them apart by their id
                    operation = OperationCamera.IsCameraOperation(id) ? new OperationCamera(id) : base.createOperation(id);
                    break;
            }

            // The controller is returned as built. Nothing here stores it, so each call creates a
            // new instance.
            return operation;
        }

        /// <summary>
        /// Virtual so a subclass can add views for printing. Only the Print case in createOperation
        /// reads it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual Core.IContracts.ViewType[] getPrintableViewTypes()
        {
            // A new array is made on each call, so a caller may keep or change it without
            // affecting later calls.
            return new ViewType[] { ViewType.View2d };
        }

        /// <summary>
        /// Supplied by each concrete stack. In this class it is read only when the AssignTool
        /// controller is built.
        /// </summary>
        protected abstract ToolType getDefaultToolType();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override IEnumerable<int> GetAllOperationIDs()
        {
            // The base ids come first, followed by every value of OperationID2DBase in declaration
            // order. Repeats are not removed, so an id that the base list also reports appears
            // more than once.
            List<int> operationIds = new List<int>(base.GetAllOperationIDs());
            // Enum.GetValues returns the members sorted by their unsigned numeric value, which
            // matches their written order only when the enum declares its values in ascending
            // order.
            foreach (OperationID2DBase id in Enum.GetValues(typeof(OperationID2DBase)))
            {
                // Casting to int takes the underlying number, so these ints match the
                // (OperationID) casts used as case labels in createOperation.
                operationIds.Add((int)id);
            }
            // The result is a new List filled from the base ids, so a caller that changes it does
            // not alter what the base class reports.
            return operationIds;
        }
    }
}
