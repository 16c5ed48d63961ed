namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Phase ids for the standard (basic or compact) wizard for
  /// Pritalio 100
  /// </summary>
  public enum PhaseID
  {
    /// <summary>
    /// Phase ID for drilling of fudicials
    /// </summary>
    DrillFiducial = 1,
    /// <summary>
    /// Phase ID for mounting the material
    /// </summary>
    MountMaterial = 5,
    /// <summary>
    /// Phase ID for dismounting the material
    /// </summary>
    DismountMaterial = 11,
    /// <summary>
    /// Phase ID for flip material
    /// </summary>
    FlipMaterial = 17,
    /// <summary>
    /// Phase ID for milling of the top layer
    /// </summary>
    MillingTop = 23,
    /// <summary>
    /// Phase ID for milling of the layer 2
    /// </summary>
    MillingLayer2 = 25,
    /// <summary>
    /// Phase ID for milling of the layer 3
    /// </summary>
    MillingLayer3 = 26,
    /// <summary>
    /// Phase ID for milling of the layer 4
    /// </summary>
    MillingLayer4 = 27,
    /// <summary>
    /// Phase ID for milling of the layer 5
    /// </summary>
    MillingLayer5 = 28,
    /// <summary>
    /// Phase ID for milling of the layer 6
    /// </summary>
    MillingLayer6 = 29,
    /// <summary>
    /// Phase ID for milling of the layer 7
    /// </summary>
    MillingLayer7 = 30,
    /// <summary>
    /// Phase ID for milling of the bottom layer
    /// </summary>
    MillingBottom = 31,
    /// <summary>
    /// Phase ID for drilling the plated holes
    /// </summary>
    DrillingPlated = 32,
    /// <summary>
    /// Phase ID for drilling the un-plated holes
    /// </summary>
    DrillingUnplated = 33,
    /// <summary>
    /// Phase ID for reading the bottom fudicials
    /// </summary>
    ReadFiducialsTop = 34,
    /// <summary>
    /// Phase ID for reading the fudicials and using them for aligning the
    /// layer 2
    /// </summary>
    ReadFiducialLayer2 = 36,
    /// <summary>
    /// Phase ID for reading the fudicials and using them for aligning the
    /// layer 3
    /// </summary>
    ReadFiducialLayer3 = 37,
    /// <summary>
    /// Phase ID for reading the fudicials and using them for aligning the
    /// layer 4
    /// </summary>
    ReadFiducialLayer4 = 38,
    /// <summary>
    /// Phase ID for reading the fudicials and using them for aligning the
    /// layer 5
    /// </summary>
    ReadFiducialLayer5 = 39,
    /// <summary>
    /// Phase ID for reading the fudicials and using them for aligning the
    /// layer 6
    /// </summary>
    ReadFiducialLayer6 = 40,
    /// <summary>
    /// Phase ID for reading the fudicials and using them for aligning the
    /// layer 7
    /// </summary>
    ReadFiducialLayer7 = 41,
    /// <summary>
    /// Phase ID for reading the fudicials and using them for aligning the
    /// bottom layer
    /// </summary>
    ReadFiducialsBottom = 42,
    /// <summary>
    /// Phase ID for plating the through hole
    /// </summary>
    ThroughHolePlating = 43,
    /// <summary>
    /// Phase ID for applying the protection film
    /// </summary>
    ApplyProtectionFilm = 44,
    /// <summary>
    /// Phase ID for processing the pro conduct film
    /// </summary>
    ProcessProConduct = 45,
    /// <summary>
    /// Phase ID for processing the easy contac film
    /// </summary>
    ProcessEasyContac = 46,
    /// <summary>
    /// Phase id for pressing the top and the bottom layers
    /// </summary>
    PressLayerTop_Bottom = 47,
    /// <summary>
    /// Pase id for pressing layer 2 to layer 7
    /// </summary>
    PressLayer2_Layer7 = 48,
    /// <summary>
    /// Phase id for pressing layer 3 to layer 6
    /// </summary>
    PressLayer3_Layer6 = 49,
    /// <summary>
    /// Phase id for pressing layer 2 to layer 5
    /// </summary>
    PressLayer2_Layer5 = 64,
    /// <summary>
    /// Phase id for pressing all the layers
    /// </summary>
    PressAllLayer = 50,
    /// <summary>
    /// Phase id for contour routing
    /// </summary>
    ContourRouting = 51,
    /// <summary>
    /// Phase id for finishing the process
    /// </summary>
    BoardProductionFinished = 52,
    /// <summary>
    /// Phase id for dispensing the top layer
    /// </summary>
    DispenseTop = 54,
    /// <summary>
    /// Phase id for dispensing the bottom layer.
    /// </summary>
    DispenseBottom = 84,
    /// <summary>
    /// Phase id for the material setting page in DISPENSE wizard
    /// </summary>
    MaterialSettings = 55,
    /// <summary>
    /// Phase id for the marking drills page in DISPENSE wizard
    /// </summary>
    MarkingDrills = 56,
    /// <summary>
    /// Phase id for drilling holes used for placement
    /// </summary>
    Placement = 57,
    /// <summary>
    /// Phase id for mounting the laminat
    /// </summary>
    MountLaminat = 58,
    /// <summary>
    /// Phase id for mounting the material on top for the core
    /// </summary>
    MountMaterialTop = 59,
    /// <summary>
    /// Phase id for mounting the material on bottom for the core
    /// </summary>
    MountMaterialBottom = 60,
    /// <summary>
    /// Phase id for preparing the core
    /// </summary>
    PrepareCore = 61,
    /// <summary>
    /// Phase id for preparing the laminat on top of the layer
    /// </summary>
    PrepareLaminatTop = 62,
    /// <summary>
    /// Phase id for preparing the laminat on bottom of the layer
    /// </summary>
    PrepareLaminatBottom = 63,

    /// <summary>
    /// The values jump in blocks of eight, one per layer: Top, Layer2 to Layer7, Bottom. For
    /// example MillingTextTop = 65 and MillingTextBottom = 72.
    /// </summary>
    MillingTextTop = 65,
    MillingTextLayer2 = 66,
    MillingTextLayer3 = 67,
    MillingTextLayer4 = 68,
    MillingTextLayer5 = 69,
    MillingTextLayer6 = 70,
    MillingTextLayer7 = 71,
    MillingTextBottom = 72,

    /// <summary>
    /// ReadTopography uses the next block, 73 to 80, in the same layer order.
    /// </summary>
    ReadTopographyTop = 73,
    ReadTopographyLayer2 = 74,
    ReadTopographyLayer3 = 75,
    ReadTopographyLayer4 = 76,
    ReadTopographyLayer5 = 77,
    ReadTopographyLayer6 = 78,
    ReadTopographyLayer7 = 79,
    ReadTopographyBottom = 80,

    /// <summary>
    /// Values are not in order across the enum: 81 is unused, DispenseBottom takes 84 between these
    /// pairs, and PressLayer2_Layer5 is 64.
    /// </summary>
    Milling25DTop = 82,
    Milling25DBottom = 83,

    /// <summary>
    /// Process25D continues at 85 and 86, after DispenseBottom = 84.
    /// </summary>
    Process25DTop = 85,
    Process25DBottom = 86
}
}
