/*
 * Lists where break-out tabs are placed, with Indefinite as the zero default.
 */
namespace GALDELIO.Pritalio.OCC.Algo
{
    public enum BreakOutTabPosition
    {
         Indefinite = 0,
         Corners = 1,
         AllSides = 2,
         VerticalSides = 3,
         HorizontalSides = 4,
    }
}
