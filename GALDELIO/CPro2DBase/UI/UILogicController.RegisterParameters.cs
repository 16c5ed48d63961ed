
/*
 * Registers preference parameters on myPrefController, giving each a numeric id, a group string, a
 * name and a scope. The override first runs the inherited registration and sets one default
 * document parameter. It then works through blocks of calls set apart by comments. Names are
 * either string literals or constants from EditParameters and ImportParameter. The group is either
 * the name repeated, an empty string, or a local group string shared by a block. The ids run from
 * 1000 to 1110, each appears only once in this method, and they are not called in id order, so the
 * position of a call says nothing about its id.
 */
namespace GALDELIO.CPro2DBase.UI
{
    public abstract partial class UILogicController : Core.UI.UILogicController
    {
        #region Parameters

        /// <summary>
        /// Calls follow the comment blocks rather than ascending id. The last call in the method
        /// does not carry the highest number: 1110 sits in the Repeat block, and 1027 and 1034 come
        /// at the very end. Before adding a parameter, search the whole method for its id instead
        /// of taking the number after the neighbouring call.
        /// </summary>
        protected override void registerParameters()
        {
            // Runs the inherited registration before any of this class's calls. This override
            // therefore adds to the base set instead of replacing it. Dropping this line would
            // leave only the ids registered below.
            base.registerParameters();
            // Sits between the base call and the project ids, so it runs after whatever the base
            // registered. Its two arguments are passed exactly as written.
            myPrefController.SetDefaultDocumentParameter(63, 0);

            //Project
            myPrefController.RegisterParameter(1000, "ProjectName", "ProjectName", GALDELIO.Core.UI.Common.ParameterScope.Material);
            // Scope is chosen per call, not per block. Here ProjectName uses Material,
            // ProjectDoubleSided and Substrate_x use MachineType, and the rest of the block uses
            // Global. Copying a neighbouring line when adding a parameter also copies its scope,
            // so check that argument each time.
            myPrefController.RegisterParameter(1001, "ProjectDoubleSided", "ProjectDoubleSided", GALDELIO.Core.UI.Common.ParameterScope.MachineType);
            myPrefController.RegisterParameter(1002, "Substrate_x", "Substrate_x", GALDELIO.Core.UI.Common.ParameterScope.MachineType);
            myPrefController.RegisterParameter(1003, "Substrate_y", "Substrate_y", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1004, "Thickness", "Thickness", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1005, "Frame", "Frame", GALDELIO.Core.UI.Common.ParameterScope.Global);
            // A constant supplies both the group and the name, just as the repeated literals do in
            // the lines around it. Changing EditParameters.OrigoMethod therefore changes both
            // arguments together.
            myPrefController.RegisterParameter(1006, EditParameters.OrigoMethod, EditParameters.OrigoMethod, GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1007, EditParameters.UseOrigo, EditParameters.UseOrigo, GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1008, "CameraActive", "CameraActive", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1010, "FrontLayer", "FrontLayer", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1011, "BackLayer", "BackLayer", GALDELIO.Core.UI.Common.ParameterScope.Global);
            // TracingMode takes id 1026 but is registered between 1011 and 1012. Id 1026 is used
            // only here, so it does not clash with the Legacy ids 1020 to 1025 below.
            myPrefController.RegisterParameter(1026, "TracingMode", "TracingMode", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1012, "MachineID", "MachineID", GALDELIO.Core.UI.Common.ParameterScope.Global);

            //Import
            myPrefController.RegisterParameter(1013, "PartialDataConversion", "PartialDataConversion", GALDELIO.Core.UI.Common.ParameterScope.Global);
            // This is the one name in the method taken from ImportParameter; every other constant
            // comes from EditParameters. Group and name again share the same value.
            myPrefController.RegisterParameter(1014, ImportParameter.UseJobFile, ImportParameter.UseJobFile, GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1015, "SoftwareResolutionX", "SoftwareResolutionX", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1016, "SoftwareResolutionY", "SoftwareResolutionY", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1017, "GerberResolution", "GerberResolution", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1018, "UseApertures", "UseApertures", GALDELIO.Core.UI.Common.ParameterScope.Global);

            //Legacy
            myPrefController.RegisterParameter(1022, "MaxRasterWidth", "MaxRasterWidth", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1023, "MinRasterWidth", "MinRasterWidth", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1025, "ContourCompress", "ContourCompress", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1024, "RectangleCompress", "RectangleCompress", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1020, "MaxRasterlength", "MaxRasterlength", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1021, "MinRasterlength", "MinRasterlength", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1028, "ReRasterisation", "ReRasterisation", GALDELIO.Core.UI.Common.ParameterScope.MachineType);
            myPrefController.RegisterParameter(1029, "CAMPath", "CAMPath", GALDELIO.Core.UI.Common.ParameterScope.MachineType);
            myPrefController.RegisterParameter(1030, "DataPath", "DataPath", GALDELIO.Core.UI.Common.ParameterScope.MachineType);
            myPrefController.RegisterParameter(1033, "ServiceReport", "ServiceReport", GALDELIO.Core.UI.Common.ParameterScope.MachineType);

            //Export
            myPrefController.RegisterParameter(1039, "OffsetX", "OffsetX", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1040, "OffsetY", "OffsetY", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1035, "UseDefinedReferenceX", "UseDefinedReferenceX", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1036, "UseDefinedReferenceY", "UseDefinedReferenceY", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1037, "UseFreeOffsetX", "UseFreeOffsetX", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1038, "UseFreeOffsetY", "UseFreeOffsetY", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1041, "FinishRoutedArea", "FinishRoutedArea", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1042, "DoBackRouting", "DoBackRouting", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1043, "UseDimension", "UseDimension", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1047, "PreviewFileName", "PreviewFileName", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1048, "UseProcessNumber", "UseProcessNumber", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1049, "SaveReport", "SaveReport", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1050, "ReportPath", "ReportPath", GALDELIO.Core.UI.Common.ParameterScope.MachineType);
            myPrefController.RegisterParameter(1051, "ReportFileName", "ReportFileName", GALDELIO.Core.UI.Common.ParameterScope.MachineType);
            myPrefController.RegisterParameter(1046, "PreviewPath", "PreviewPath", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1044, "SavePNGPreview", "SavePNGPreview", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1045, "SavePDFPreview", "SavePDFPreview", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1052, "LayerPictureType", "LayerPictureType", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1053, "IgnorePLC", "IgnorePLC", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1054, "IgnorePLC_Process", "IgnorePLC_Process", GALDELIO.Core.UI.Common.ParameterScope.Global);

            //Process
            myPrefController.RegisterParameter(1055, "CalibrationFilename", "CalibrationFilename", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1056, "ReferenceFilename", "ReferenceFilename", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1057, "MirrorBack", "MirrorBack", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1058, "RestoreParameters", "RestoreParameters", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1059, "CorrectMeasureData", "CorrectMeasureData", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1060, EditParameters.SubstrateMatch, EditParameters.SubstrateMatch, GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1061, "InitialCenter", "InitialCenter", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1062, "AddOnlyVias", "AddOnlyVias", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1063, "Sleeves_inw", "Sleeves_inw", GALDELIO.Core.UI.Common.ParameterScope.Global);
            // From 1064 to 1070 the group argument is string.Empty instead of the repeated name
            // used above. These seven calls therefore carry a name but no group text.
            myPrefController.RegisterParameter(1064, string.Empty, "InterpretAs", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1065, string.Empty, "CouponPath", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1066, string.Empty, "CouponFile", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1067, string.Empty, "CouponColumn", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1068, string.Empty, "CouponRow", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1069, string.Empty, "StencilSideFront", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1070, string.Empty, "StencilSideBack", GALDELIO.Core.UI.Common.ParameterScope.Global);

            // One local string serves as the group for all nine isolation calls, 1071 to 1079.
            // Changing it moves all nine together. All of them use Material scope, unlike the
            // Global Process entries just above.
            string isolationGroup = "Isolation";
            myPrefController.RegisterParameter(1071, isolationGroup, "CopperThickness", GALDELIO.Core.UI.Common.ParameterScope.Material);
            myPrefController.RegisterParameter(1072, isolationGroup, "IsolationWidth", GALDELIO.Core.UI.Common.ParameterScope.Material);
            myPrefController.RegisterParameter(1073, isolationGroup, "GroundPortion", GALDELIO.Core.UI.Common.ParameterScope.Material);
            myPrefController.RegisterParameter(1074, isolationGroup, "GroundPortionFront", GALDELIO.Core.UI.Common.ParameterScope.Material);
            myPrefController.RegisterParameter(1075, isolationGroup, "GroundPortionTop", GALDELIO.Core.UI.Common.ParameterScope.Material);
            myPrefController.RegisterParameter(1076, isolationGroup, "GroundPortionBottom", GALDELIO.Core.UI.Common.ParameterScope.Material);
            myPrefController.RegisterParameter(1077, isolationGroup, "GroundPortionInner", GALDELIO.Core.UI.Common.ParameterScope.Material);
            myPrefController.RegisterParameter(1078, isolationGroup, "GroundPortionInner1", GALDELIO.Core.UI.Common.ParameterScope.Material);
            myPrefController.RegisterParameter(1079, isolationGroup, "GroundPortionInner2", GALDELIO.Core.UI.Common.ParameterScope.Material);

            //Post Process
            string postProcessGroup = "PostProcess";
            // A literal name and three EditParameters names share the "PostProcess" group string.
            // All four use Global scope.
            myPrefController.RegisterParameter(1080, postProcessGroup, "TppPostProcess", GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1081, postProcessGroup, EditParameters.ProcessCount, GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1082, postProcessGroup, EditParameters.IsPostProcess, GALDELIO.Core.UI.Common.ParameterScope.Global);
            myPrefController.RegisterParameter(1083, postProcessGroup, EditParameters.AutoProcessCount, GALDELIO.Core.UI.Common.ParameterScope.Global);

            //Replace
            myPrefController.RegisterParameter(1084, EditParameters.UseReplace, EditParameters.UseReplace, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1085, EditParameters.ReplacePathFront, EditParameters.ReplacePathFront, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1086, EditParameters.ReplacePathBack, EditParameters.ReplacePathBack, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1087, EditParameters.ReplacePathFull, EditParameters.ReplacePathFull, GALDELIO.Core.UI.Common.ParameterScope.Recipe);

            //Repeat
            myPrefController.RegisterParameter(1088, EditParameters.UseRepeat, EditParameters.UseRepeat, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1089, EditParameters.RepeatCount, EditParameters.RepeatCount, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1090, EditParameters.RepeatType, EditParameters.RepeatType, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            // CreateReports takes 1110, the highest id in the method. It is registered among the
            // Repeat entries between 1090 and 1091.
            myPrefController.RegisterParameter(1110, EditParameters.CreateReports, EditParameters.CreateReports, GALDELIO.Core.UI.Common.ParameterScope.Recipe);

            string viasGroup = "VerticalVias";
            // viasGroup is shared by the three layout entries here and the six via entries after
            // the comment line. All nine ids, 1091 to 1099, therefore get the same group string,
            // and all use Recipe scope.
            myPrefController.RegisterParameter(1091, viasGroup, EditParameters.OriginalLayout, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1092, viasGroup, EditParameters.MirroredLayout, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1093, viasGroup, EditParameters.NegativeLayout, GALDELIO.Core.UI.Common.ParameterScope.Recipe);

            //VerticalVias
            myPrefController.RegisterParameter(1094, viasGroup, EditParameters.ReplaceGerber, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1095, viasGroup, EditParameters.UsePTH, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1096, viasGroup, EditParameters.UseInnerLayers, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1097, viasGroup, EditParameters.UseBlindVias, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1098, viasGroup, EditParameters.AllBlindVias, GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1099, viasGroup, EditParameters.InnerGerber, GALDELIO.Core.UI.Common.ParameterScope.Recipe);

            // ServicePath and OutputPath fall numerically between 1030 and 1033 from the Legacy
            // block but are registered here with Recipe scope. Those Legacy neighbours use
            // MachineType.
            myPrefController.RegisterParameter(1031, "ServicePath", "ServicePath", GALDELIO.Core.UI.Common.ParameterScope.Recipe);
            myPrefController.RegisterParameter(1032, "OutputPath", "OutputPath", GALDELIO.Core.UI.Common.ParameterScope.Recipe);

            string drillGroup = "Drill";
            // The Drill block calls its ids in the order 1100, 1107, 1101, 1103, 1104, 1102, 1105,
            // 1106, 1108, 1109. All of them use Machine scope except 1109, which uses Recipe, so
            // the scope is not tied to the group.
            myPrefController.RegisterParameter(1100, drillGroup, EditParameters.DrillFile, GALDELIO.Core.UI.Common.ParameterScope.Machine);
            myPrefController.RegisterParameter(1107, drillGroup, EditParameters.AutoChange, GALDELIO.Core.UI.Common.ParameterScope.Machine);
            myPrefController.RegisterParameter(1101, drillGroup, EditParameters.NCType, GALDELIO.Core.UI.Common.ParameterScope.Machine);
            myPrefController.RegisterParameter(1103, drillGroup, EditParameters.Zeros, GALDELIO.Core.UI.Common.ParameterScope.Machine);
            myPrefController.RegisterParameter(1104, drillGroup, EditParameters.MetricImp, GALDELIO.Core.UI.Common.ParameterScope.Machine);
            myPrefController.RegisterParameter(1102, drillGroup, EditParameters.Format, GALDELIO.Core.UI.Common.ParameterScope.Machine);
            myPrefController.RegisterParameter(1105, drillGroup, EditParameters.UseCoordinates, GALDELIO.Core.UI.Common.ParameterScope.Machine);
            myPrefController.RegisterParameter(1106, drillGroup, EditParameters.RoundVias, GALDELIO.Core.UI.Common.ParameterScope.Machine);
            myPrefController.RegisterParameter(1108, drillGroup, EditParameters.AutoChange2, GALDELIO.Core.UI.Common.ParameterScope.Machine);
            myPrefController.RegisterParameter(1109, drillGroup, EditParameters.AutoRawException, GALDELIO.Core.UI.Common.ParameterScope.Recipe);

            // The last two calls take ids 1027 and 1034 from the low range, and both use
            // MachineType scope. Nothing is registered after them, so a parameter appended at the
            // end of this method runs after every other registration.
            myPrefController.RegisterParameter(1027, EditParameters.Overshootmode, EditParameters.Overshootmode, GALDELIO.Core.UI.Common.ParameterScope.MachineType);
            myPrefController.RegisterParameter(1034, "ServiceWriteError", "ServiceWriteError", GALDELIO.Core.UI.Common.ParameterScope.MachineType);
        }

        #endregion Parameters
    }
}
