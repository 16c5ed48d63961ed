namespace GALDELIO.Core.OCC.Common
{
	/// <summary>
	/// OK is 0 and failures are 1 to 7. Special statuses start at 100.
	/// </summary>
	public enum AlgoResult
	{
		StatusSpecial8 = 107,
		StatusSpecial7 = 106,
		StatusSpecial6 = 105,
		StatusSpecial5 = 104,
		StatusSpecial4 = 103,
		StatusSpecial3 = 102,
		StatusSpecial2 = 101,
		StatusSpecial1 = 100,
		OutOfMemory = 7,
		InternalError = 6,
		AlgorithmFailure = 5,
		DataModelFailure = 4,
		PreconditionFailure = 3,
		UnresolvedParam = 2,
		NotDone = 1,
		OK = 0,
		// The name under which the 2D base layer's milling operations (029) read success.
		Success = OK
	}

	public enum BRepShapeType
	{
		Other = 10,
		Vertex = 7,
		Edge = 6,
		Wire = 5,
		Face = 4,
		Undefined = -1,
		Shape = 8
	}
}
