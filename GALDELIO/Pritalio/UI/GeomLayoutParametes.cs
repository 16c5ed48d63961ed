/*
 * Bit flags that can be combined with bitwise OR; None is 0 and sets no bit.
 */
namespace GALDELIO.Pritalio.UI
{
  using System;
  
  [FlagsAttribute]
  public enum GeomLayoutParametes:int
  {
    None = 0,
    LayerSelector = 1,
    PhaseSelector = 2,
    ToolSelector = 4,
    ApertureSelector = 8,
    CoordinatSystem = 16,
    CenterInput = 32,
    DiameterInput = 64,
    /// <summary>
    /// CircleInput is 32 | 64 = 96, so it sets both the center and diameter bits.
    /// </summary>
    CircleInput = CenterInput | DiameterInput,
    StartPointInput = 128,
    EndPointInput = 256,
    ElementType = 512,
    CurveWidthInput = 1024
  }
}
