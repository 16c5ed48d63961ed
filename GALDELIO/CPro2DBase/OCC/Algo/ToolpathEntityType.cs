namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Values are explicit. Undefined = 0 is the value of an unset field.
    /// </summary>
    public enum ToolpathEntityType
    {
        Undefined = 0,
        Toolpath = 1,
        Curve = 2,
        Element = 3,
        // Toolpath kinds the 2D base UI layer (029) names that had no value.
        Milling = Element + 1,
        Drilling
    }
}
