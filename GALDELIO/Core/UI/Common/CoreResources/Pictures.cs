using System.Drawing;
using System.Resources;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Pictures of the kit (blank 16x16 placeholders), read from Pictures.resx.</summary>
    public static class Pictures
    {
        private static ResourceManager ourResourceManager;

        public static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.Common.CoreResources.Pictures", typeof(Pictures).Assembly)); }
        }

        public static Bitmap A_Argument { get { return (Bitmap)ResourceManager.GetObject("A_Argument"); } }
        public static Bitmap ApplyProtectionFilm { get { return (Bitmap)ResourceManager.GetObject("ApplyProtectionFilm"); } }
        public static Bitmap B_Argument { get { return (Bitmap)ResourceManager.GetObject("B_Argument"); } }
        public static Bitmap BlackQuestion { get { return (Bitmap)ResourceManager.GetObject("BlackQuestion"); } }
        public static Bitmap BoardHeightProfile { get { return (Bitmap)ResourceManager.GetObject("BoardHeightProfile"); } }
        public static Bitmap BoardProductionFinished { get { return (Bitmap)ResourceManager.GetObject("BoardProductionFinished"); } }
        public static Bitmap C_Argument { get { return (Bitmap)ResourceManager.GetObject("C_Argument"); } }
        public static Bitmap Camera { get { return (Bitmap)ResourceManager.GetObject("Camera"); } }
        public static Bitmap Capton { get { return (Bitmap)ResourceManager.GetObject("Capton"); } }
        public static Bitmap CheckDropSize { get { return (Bitmap)ResourceManager.GetObject("CheckDropSize"); } }
        public static Bitmap CleanDispenser { get { return (Bitmap)ResourceManager.GetObject("CleanDispenser"); } }
        public static Bitmap ConnectMachine { get { return (Bitmap)ResourceManager.GetObject("ConnectMachine"); } }
        public static Bitmap ContacRS { get { return (Bitmap)ResourceManager.GetObject("ContacRS"); } }
        public static Bitmap CustomMaterial { get { return (Bitmap)ResourceManager.GetObject("CustomMaterial"); } }
        public static Bitmap D_Argument { get { return (Bitmap)ResourceManager.GetObject("D_Argument"); } }
        public static Bitmap DismountMaterial { get { return (Bitmap)ResourceManager.GetObject("DismountMaterial"); } }
        public static Bitmap DispenseHead { get { return (Bitmap)ResourceManager.GetObject("DispenseHead"); } }
        public static Bitmap DispensePreparationOK { get { return (Bitmap)ResourceManager.GetObject("DispensePreparationOK"); } }
        public static Bitmap Dispenser { get { return (Bitmap)ResourceManager.GetObject("Dispenser"); } }
        public static Bitmap DispenserCameraOffset { get { return (Bitmap)ResourceManager.GetObject("DispenserCameraOffset"); } }
        public static Bitmap DispenserTipHeight { get { return (Bitmap)ResourceManager.GetObject("DispenserTipHeight"); } }
        public static Bitmap DispenserTip_Red { get { return (Bitmap)ResourceManager.GetObject("DispenserTip_Red"); } }
        public static Bitmap DoubleCore4Layer { get { return (Bitmap)ResourceManager.GetObject("DoubleCore4Layer"); } }
        public static Bitmap DoubleSided { get { return (Bitmap)ResourceManager.GetObject("DoubleSided"); } }
        public static Bitmap EasyContac { get { return (Bitmap)ResourceManager.GetObject("EasyContac"); } }
        public static Bitmap FR4FR5 { get { return (Bitmap)ResourceManager.GetObject("FR4FR5"); } }
        public static Bitmap FlipMaterial { get { return (Bitmap)ResourceManager.GetObject("FlipMaterial"); } }
        public static Bitmap HourGlass_16 { get { return (Bitmap)ResourceManager.GetObject("HourGlass_16"); } }
        public static Bitmap LSCCheck { get { return (Bitmap)ResourceManager.GetObject("LSCCheck"); } }
        public static Bitmap LSCDescription { get { return (Bitmap)ResourceManager.GetObject("LSCDescription"); } }
        public static Bitmap LSCFinishedFail { get { return (Bitmap)ResourceManager.GetObject("LSCFinishedFail"); } }
        public static Bitmap LSCFinishedOK { get { return (Bitmap)ResourceManager.GetObject("LSCFinishedOK"); } }
        public static Bitmap Logo { get { return (Bitmap)ResourceManager.GetObject("Logo"); } }
        public static Bitmap MachineIcon { get { return (Bitmap)ResourceManager.GetObject("MachineIcon"); } }
        public static Bitmap MachineIconEmpty { get { return (Bitmap)ResourceManager.GetObject("MachineIconEmpty"); } }
        public static Bitmap Machine_E33 { get { return (Bitmap)ResourceManager.GetObject("Machine_E33"); } }
        public static Bitmap Machine_E34 { get { return (Bitmap)ResourceManager.GetObject("Machine_E34"); } }
        public static Bitmap Machine_E44 { get { return (Bitmap)ResourceManager.GetObject("Machine_E44"); } }
        public static Bitmap Machine_H100 { get { return (Bitmap)ResourceManager.GetObject("Machine_H100"); } }
        public static Bitmap Machine_H103 { get { return (Bitmap)ResourceManager.GetObject("Machine_H103"); } }
        public static Bitmap Machine_PW { get { return (Bitmap)ResourceManager.GetObject("Machine_PW"); } }
        public static Bitmap Machine_S103 { get { return (Bitmap)ResourceManager.GetObject("Machine_S103"); } }
        public static Bitmap Machine_S43 { get { return (Bitmap)ResourceManager.GetObject("Machine_S43"); } }
        public static Bitmap Machine_S63 { get { return (Bitmap)ResourceManager.GetObject("Machine_S63"); } }
        public static Bitmap Machine_X60 { get { return (Bitmap)ResourceManager.GetObject("Machine_X60"); } }
        public static Bitmap ManualMoveCenter { get { return (Bitmap)ResourceManager.GetObject("ManualMoveCenter"); } }
        public static Bitmap MaterialAlu5083 { get { return (Bitmap)ResourceManager.GetObject("MaterialAlu5083"); } }
        public static Bitmap MaterialAlu6012 { get { return (Bitmap)ResourceManager.GetObject("MaterialAlu6012"); } }
        public static Bitmap MaterialPOM { get { return (Bitmap)ResourceManager.GetObject("MaterialPOM"); } }
        public static Bitmap MaterialPertinex { get { return (Bitmap)ResourceManager.GetObject("MaterialPertinex"); } }
        public static Bitmap Messages_ShowOkMessages { get { return (Bitmap)ResourceManager.GetObject("Messages_ShowOkMessages"); } }
        public static Bitmap MillDrillHead_E33 { get { return (Bitmap)ResourceManager.GetObject("MillDrillHead_E33"); } }
        public static Bitmap MiniContac { get { return (Bitmap)ResourceManager.GetObject("MiniContac"); } }
        public static Bitmap MountDispenser { get { return (Bitmap)ResourceManager.GetObject("MountDispenser"); } }
        public static Bitmap MountDispenserS63 { get { return (Bitmap)ResourceManager.GetObject("MountDispenserS63"); } }
        public static Bitmap MountMaterial { get { return (Bitmap)ResourceManager.GetObject("MountMaterial"); } }
        public static Bitmap MountServiceArea { get { return (Bitmap)ResourceManager.GetObject("MountServiceArea"); } }
        public static Bitmap MoveToServiceArea { get { return (Bitmap)ResourceManager.GetObject("MoveToServiceArea"); } }
        public static Bitmap MultiCore6Layer { get { return (Bitmap)ResourceManager.GetObject("MultiCore6Layer"); } }
        public static Bitmap MultiCore8Layer { get { return (Bitmap)ResourceManager.GetObject("MultiCore8Layer"); } }
        public static Bitmap MultiPressS { get { return (Bitmap)ResourceManager.GetObject("MultiPressS"); } }
        public static Bitmap None { get { return (Bitmap)ResourceManager.GetObject("None"); } }
        public static Bitmap PTFE { get { return (Bitmap)ResourceManager.GetObject("PTFE"); } }
        public static Bitmap PTFE_ceramic_filled { get { return (Bitmap)ResourceManager.GetObject("PTFE_ceramic_filled"); } }
        public static Bitmap PrepareCartridge { get { return (Bitmap)ResourceManager.GetObject("PrepareCartridge"); } }
        public static Bitmap PrepareCore { get { return (Bitmap)ResourceManager.GetObject("PrepareCore"); } }
        public static Bitmap PreparePaste { get { return (Bitmap)ResourceManager.GetObject("PreparePaste"); } }
        public static Bitmap PressAllLayer { get { return (Bitmap)ResourceManager.GetObject("PressAllLayer"); } }
        public static Bitmap ProConduct { get { return (Bitmap)ResourceManager.GetObject("ProConduct"); } }
        public static Bitmap ProLegend { get { return (Bitmap)ResourceManager.GetObject("ProLegend"); } }
        public static Bitmap ProMask { get { return (Bitmap)ResourceManager.GetObject("ProMask"); } }
        public static Bitmap ProcessDispensing { get { return (Bitmap)ResourceManager.GetObject("ProcessDispensing"); } }
        public static Bitmap ProcessEasyContac { get { return (Bitmap)ResourceManager.GetObject("ProcessEasyContac"); } }
        public static Bitmap ProcessMode25D { get { return (Bitmap)ResourceManager.GetObject("ProcessMode25D"); } }
        public static Bitmap ProcessModePcb { get { return (Bitmap)ResourceManager.GetObject("ProcessModePcb"); } }
        public static Bitmap ProcessProConduct { get { return (Bitmap)ResourceManager.GetObject("ProcessProConduct"); } }
        public static Bitmap Process_25DBottom { get { return (Bitmap)ResourceManager.GetObject("Process_25DBottom"); } }
        public static Bitmap Process_25DDouble { get { return (Bitmap)ResourceManager.GetObject("Process_25DDouble"); } }
        public static Bitmap Process_25DTop { get { return (Bitmap)ResourceManager.GetObject("Process_25DTop"); } }
        public static string ProductCode { get { return ResourceManager.GetString("ProductCode"); } }
        public static Bitmap ReadFiducials { get { return (Bitmap)ResourceManager.GetObject("ReadFiducials"); } }
        public static Bitmap SelectDrillToolpath_1 { get { return (Bitmap)ResourceManager.GetObject("SelectDrillToolpath_1"); } }
        public static Bitmap SelectDrillToolpath_2 { get { return (Bitmap)ResourceManager.GetObject("SelectDrillToolpath_2"); } }
        public static Bitmap ServiceAreaHeightProfile { get { return (Bitmap)ResourceManager.GetObject("ServiceAreaHeightProfile"); } }
        public static Bitmap SingleCore4Layer { get { return (Bitmap)ResourceManager.GetObject("SingleCore4Layer"); } }
        public static Bitmap SingleCore6Layer { get { return (Bitmap)ResourceManager.GetObject("SingleCore6Layer"); } }
        public static Bitmap SingleCore8Layer { get { return (Bitmap)ResourceManager.GetObject("SingleCore8Layer"); } }
        public static Bitmap SingleSided_Bottom { get { return (Bitmap)ResourceManager.GetObject("SingleSided_Bottom"); } }
        public static Bitmap SingleSided_Top { get { return (Bitmap)ResourceManager.GetObject("SingleSided_Top"); } }
        public static Bitmap StandardMaterial { get { return (Bitmap)ResourceManager.GetObject("StandardMaterial"); } }
        public static Bitmap ThroughHolePlating { get { return (Bitmap)ResourceManager.GetObject("ThroughHolePlating"); } }
        public static Bitmap Tool_AllTools { get { return (Bitmap)ResourceManager.GetObject("Tool_AllTools"); } }
        public static Bitmap Tool_ContourRouter_1 { get { return (Bitmap)ResourceManager.GetObject("Tool_ContourRouter_1"); } }
        public static Bitmap Tool_EndMill_2 { get { return (Bitmap)ResourceManager.GetObject("Tool_EndMill_2"); } }
        public static Bitmap Tool_MicroCutter { get { return (Bitmap)ResourceManager.GetObject("Tool_MicroCutter"); } }
        public static Bitmap Tool_SpiralDrill_15 { get { return (Bitmap)ResourceManager.GetObject("Tool_SpiralDrill_15"); } }
        public static Bitmap Tool_Toolset { get { return (Bitmap)ResourceManager.GetObject("Tool_Toolset"); } }
        public static Bitmap Unknown { get { return (Bitmap)ResourceManager.GetObject("Unknown"); } }
        public static Bitmap Vacuum { get { return (Bitmap)ResourceManager.GetObject("Vacuum"); } }
        public static Bitmap WarningIcon { get { return (Bitmap)ResourceManager.GetObject("WarningIcon"); } }
        public static Bitmap X_Argument { get { return (Bitmap)ResourceManager.GetObject("X_Argument"); } }
        public static Bitmap Y_Argument { get { return (Bitmap)ResourceManager.GetObject("Y_Argument"); } }
        public static Bitmap ZelPrint { get { return (Bitmap)ResourceManager.GetObject("ZelPrint"); } }
        public static Bitmap arrowDown { get { return (Bitmap)ResourceManager.GetObject("arrowDown"); } }
        public static Bitmap arrowUp { get { return (Bitmap)ResourceManager.GetObject("arrowUp"); } }
        public static Bitmap depthlimiter_types103 { get { return (Bitmap)ResourceManager.GetObject("depthlimiter_types103"); } }
        public static Bitmap depthlimiter_types63 { get { return (Bitmap)ResourceManager.GetObject("depthlimiter_types63"); } }
        public static Bitmap diameter { get { return (Bitmap)ResourceManager.GetObject("diameter"); } }
        public static Bitmap file_new { get { return (Bitmap)ResourceManager.GetObject("file_new"); } }
        public static Bitmap four_pages { get { return (Bitmap)ResourceManager.GetObject("four_pages"); } }
        public static Bitmap layer_del { get { return (Bitmap)ResourceManager.GetObject("layer_del"); } }
        public static Bitmap local_printer_16 { get { return (Bitmap)ResourceManager.GetObject("local_printer_16"); } }
        public static Bitmap one_page { get { return (Bitmap)ResourceManager.GetObject("one_page"); } }
        public static Bitmap radius { get { return (Bitmap)ResourceManager.GetObject("radius"); } }
        public static Bitmap rewind_first { get { return (Bitmap)ResourceManager.GetObject("rewind_first"); } }
        public static Bitmap rewind_last { get { return (Bitmap)ResourceManager.GetObject("rewind_last"); } }
        public static Bitmap rewind_left { get { return (Bitmap)ResourceManager.GetObject("rewind_left"); } }
        public static Bitmap rewind_right { get { return (Bitmap)ResourceManager.GetObject("rewind_right"); } }
        public static Bitmap six_pages { get { return (Bitmap)ResourceManager.GetObject("six_pages"); } }
        public static Bitmap three_pages { get { return (Bitmap)ResourceManager.GetObject("three_pages"); } }
        public static Bitmap two_pages { get { return (Bitmap)ResourceManager.GetObject("two_pages"); } }
        public static Bitmap z_order { get { return (Bitmap)ResourceManager.GetObject("z_order"); } }
        public static Bitmap zoom { get { return (Bitmap)ResourceManager.GetObject("zoom"); } }
    }
}
