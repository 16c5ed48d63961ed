/*
 * Declares two enumerations: SectionID, whose members fall into numeric blocks that mostly start
 * at multiples of one hundred, and SectionType, a four-member list with implicit values 0 to 3.
 * Every SectionID member except the first two has an explicit value, so its number depends on its
 * own line rather than its position. The file declares no methods or state, so any grouping or
 * ordering comes from the numbers alone.
 */
namespace GALDELIO.Pritalio.UI.Wizard
{

    /// <summary>
    /// Values are not contiguous: for example, 114 to 199 name nothing, so a numeric loop from the
    /// lowest to the highest value would pass through unnamed numbers. The default(SectionID)
    /// value, and that of any uninitialized field, is ConnectMachine (0), not UNDEFINED or None.
    /// </summary>
    public enum SectionID
    {
        /// <summary>
        /// Takes the implicit value 0, and ConnectSteps takes 1; an unvalued member added after
        /// ConnectSteps would get 2.
        /// </summary>
        ConnectMachine,
        ConnectSteps,

        UNDEFINED = 100,
 
        /// <summary>
        /// Members 101 to 113 form one unbroken run; an unvalued member appended after VIRTUAL
        /// would get 114, which no other member uses.
        /// </summary>
        S43 = 101,
        S62 = 102,
        S63 = 103,
        S100 = 104,
        S103 = 105,
        E33 = 106,
        H103 = 107,
        PW104 = 108,
        E34 = 109,
        E44 = 110,
        H100 = 111,
        X60 = 112,
        VIRTUAL = 113,

        VacuumTable = 200,
        Dispenser = 201,
        Camera = 202,

        /// <summary>
        /// The image members use 300 to 305, apart from the tool members that start at 350;
        /// DispenserIMG lives with the dispenser block at 450 instead.
        /// </summary>
        ToolsetIMG = 300,
        MicroCutterIMG = 301,
        EndMillIMG = 302,
        ContourRouterIMG = 303,
        SpiralDrillIMG = 304,
        AllToolsIMG = 305,
 
        /// <summary>
        /// Toolset starts at 351, one above AllTools, so an unvalued member inserted directly after
        /// AllTools would also take 351 and compare equal to Toolset; C# accepts such duplicates
        /// without error.
        /// </summary>
        AllTools = 350,

        Toolset = 351,
        RFToolset = 352,
        MicroCutter = 353,
        UniversalCutter = 354,

        EndMill_015 = 355,
        EndMill_025 = 356,
        EndMill_04 = 357,
        EndMill_08 = 358,
        EndMill_10 = 359,
        EndMill_20 = 360,
        EndMill_30 = 361,
        EndMillLong_10 = 362,
        EndMillLong_20 = 363,

        ContourRouter_10 = 364,
        ContourRouter_20 = 365,

        SpiralDrill_02 = 366,
        SpiralDrill_03 = 367,
        SpiralDrill_04 = 368,
        SpiralDrill_05 = 369,
        SpiralDrill_06 = 370,
        SpiralDrill_07 = 371,
        SpiralDrill_08 = 372,
        SpiralDrill_085 = 373,
        SpiralDrill_09 = 374,
        SpiralDrill_10 = 375,
        SpiralDrill_11 = 376,
        SpiralDrill_12 = 377,
        SpiralDrill_13 = 378,
        SpiralDrill_14 = 379,
        SpiralDrill_15 = 380,
        SpiralDrill_16 = 381,
        SpiralDrill_17 = 382,
        SpiralDrill_18 = 383,
        SpiralDrill_19 = 384,
        SpiralDrill_20 = 385,
        SpiralDrill_21 = 386,
        SpiralDrill_22 = 387,
        SpiralDrill_23 = 388,
        SpiralDrill_24 = 389,
        SpiralDrill_295 = 390,
        SpiralDrill_30 = 391,

        Laser_01 = 392,
        LaserC_01 = 393,
        LaserCT_01 = 394,
        Laser_PW104 = 395,
        LaserPD_01 = 396,
        LaserC_PW104 = 397,

        /// <summary>
        /// Opens the dispenser block at 450, followed by six members at 451 to 456.
        /// </summary>
        DispenserIMG = 450,
        Dispenser_026 = 451,
        Dispenser_043 = 452,
        Dispenser_062 = 453,
        Dispenser_092 = 454,
        Dispenser_122 = 455,
        Dispenser_161 = 456,

        ProConduct = 500,
        MiniContacRS = 501,
        Contac = 502,
        EasyContac = 503,
        OtherPlating = 504,
        NonePlating = 505,

        MultiPress = 600,
        OtherPress = 601,
        NonePress = 602,

        ProMask = 700,
        ProLegend = 701,
        ZelPrintLT300 = 702,

        Eagle = 800,
        AltiumDesigner = 801,
        Target = 802,
        CR5000 = 803,
        UnknownCad = 804,

        /// <summary>
        /// ECWsummary alone occupies 900 to 949, before the two mode members at 950 and 951.
        /// </summary>
        ECWsummary = 900,

        TypePcbMode = 950,
        Type25DMode = 951,

        SingleSided_Bottom = 1000,
        SingleSided_Top = 1001,
        DoubleSide = 1002,
        SingleCore4Layer = 1003,
        DoubleCore4Layer = 1004,
        SingleCore6Layer = 1005,
        DoubleCore6Layer = 1006,
        SingleCore8Layer = 1007,
        DoubleCore8Layer = 1008,
        Process25DBottom = 1009,
        Process25DTop = 1010,
        Process25DDouble = 1011,

        MaterialCEM1FR3 = 1100,
        MaterialFR4FR5 = 1101,
        MaterialRO4000 = 1102,
        MaterialCeramic = 1103,
        MaterialPolyimide = 1104,
        MaterialAluminium6012 = 1105,
        MaterialAluminium5083 = 1106,
        MaterialPOM = 1107,
        MaterialPertinex = 1108,

        /// <summary>
        /// Like ECWsummary, this member is the only one in its hundred.
        /// </summary>
        PPWsummary = 1200,

        /// <summary>
        /// 1300 to 1362 runs without gaps from BoardProductionStartup to BoardProductionFinished.
        /// </summary>
        BoardProductionStartup = 1300,
        DrillFiducial = 1301,
        MountMaterial = 1302,
        DismountMaterial = 1303,
        FlipMaterial = 1304,
        MillingTop = 1305,
        MillingLayer2 = 1306,
        MillingLayer3 = 1307,
        MillingLayer4 = 1308,
        MillingLayer5 = 1309,
        MillingLayer6 = 1310,
        MillingLayer7 = 1311,
        MillingBottom = 1312,
        MillingTextTop = 1313,
        MillingTextLayer2 = 1314,
        MillingTextLayer3 = 1315,
        MillingTextLayer4 = 1316,
        MillingTextLayer5 = 1317,
        MillingTextLayer6 = 1318,
        MillingTextLayer7 = 1319,
        MillingTextBottom = 1320,
        Milling3DToolpath = 1321,
        Milling25DTop     = 1322,
        Milling25DBottom  = 1323,
        DrillingPlated = 1324,
        DrillingUnplated = 1325,
        ReadFiducialsTop = 1326,
        ReadFiducialLayer2 = 1327,
        ReadFiducialLayer3 = 1328,
        ReadFiducialLayer4 = 1329,
        ReadFiducialLayer5 = 1330,
        ReadFiducialLayer6 = 1331,
        ReadFiducialLayer7 = 1332,
        ReadFiducialsBottom = 1333,
        ReadTopographyTop = 1334,
        ReadTopographyLayer2 = 1335,
        ReadTopographyLayer3 = 1336,
        ReadTopographyLayer4 = 1337,
        ReadTopographyLayer5 = 1338,
        ReadTopographyLayer6 = 1339,
        ReadTopographyLayer7 = 1340,
        ReadTopographyBottom = 1341,
        ThroughHolePlating = 1342,
        ApplyProtectionFilm = 1343,
        ProcessProConduct = 1344,
        ProcessEasyContac = 1345,
        PressLayerTop_Bottom = 1346,
        PressLayer2_Layer7 = 1347,
        PressLayer3_Layer6 = 1348,
        PressLayer2_Layer5 = 1349,
        PressAllLayer = 1350,
        ContourRouting = 1351,
        Dispense = 1352,
        MaterialSettings = 1353,
        MarkingDrills = 1354,
        Placement = 1355,
        MountLaminat = 1356,
        MountMaterialTop = 1357,
        MountMaterialBottom = 1358,
        PrepareCore = 1359,
        PrepareLaminatTop = 1360,
        PrepareLaminatBottom = 1361,
        BoardProductionFinished = 1362,

        /// <summary>
        /// Continues at 1363 instead of starting a new hundred, so 1300 to 1385 form one unbroken
        /// run, and the value alone does not tell these members apart from the block above.
        /// </summary>
        DPWStartUp=1363,
        MountDispenser=1364,
        DefineServiceArea = 1365,
        SetServiceAreaPosition = 1366,
        ServiceAreaHeightProfile = 1367,
        DispenseTipHeight = 1368,
        DispenserPreCleaning = 1369,
        DispenserCameraOffset = 1370,
        DispensePreparationFinished = 1371,
        DPMountBoard = 1372,
        SelectDrillToolpath1 = 1373,
        ManualMoveCenter1 = 1374,
        SelectDrillToolpath2 = 1375,
        ManualMoveCenter2 = 1376,
        BoardHeightProfile = 1377,
        DispenserCleaning = 1378,
        CheckDropSize = 1379,
        ProcessDispensing = 1380,
        DispenseProcessFinished = 1381,

        /// <summary>
        /// These four members close that run at 1382 to 1385.
        /// </summary>
        LSCDescription = 1382,
        LSCCheck = 1383,        
        LSCFinishedOK = 1384,
        LSCFinishedFail = 1385,

        /// <summary>
        /// At 2000 this is the largest value, 615 above LSCFinishedFail, and distinct from both
        /// UNDEFINED (100) and the default ConnectMachine (0).
        /// </summary>
        None = 2000
    }

    /// <summary>
    /// All four members take implicit values 0 to 3, so reordering them changes their numbers,
    /// unlike the explicitly numbered SectionID members; default(SectionType) is Progress.
    /// </summary>
    public enum SectionType
    {
        Progress,
        RadioButton,
        Numbered,
        Statically
    }
}
