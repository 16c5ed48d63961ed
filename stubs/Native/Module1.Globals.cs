// Stands in for the static data of the native libraries that the C++/CLI parts (022, 027, 032) keep
// as members of Module1: the precision values of OpenCascade's Precision package and the tolerance
// globals that the modules' initialisers fill from them.
internal unsafe partial class Module1
{
    internal static double ConfusionTolerance, ConfusionTolerance2, ConfusionTolerance3;
    internal static double SquareConfusionTolerance, SquareConfusionTolerance2, SquareConfusionTolerance3;
    internal static double ConfusionTolerance4, SquareConfusionTolerance4, ConfusionTolerance5, SquareConfusionTolerance5, Tolerance1, Tolerance2, ConfusionTolerance6, SquareTolerance2, SquareConfusionTolerance6, EqualityTolerance, DepthScale, Tolerance3, SquareTolerance3, Tolerance5, SquareTolerance5;
    internal static double Tolerance6, SquareTolerance6, Tolerance7, SquareTolerance7, Tolerance8, SquareTolerance8, Tolerance9, SquareTolerance9, FirstEpsilon, FirstSquareEpsilon, SecondEpsilon, SecondSquareEpsilon, CoreConfusionTolerance, CoreSquareConfusionTolerance;
    internal static double SquareTolerance1, Tolerance4, SquareTolerance4, Precision1, PrecisionSquare1, Precision2, PrecisionSquare2, Precision3, PrecisionSquare3, Precision4, PrecisionSquare4, Precision5, PrecisionSquare5;
    internal static float ViewConfusionTolerance, ViewSquareConfusionTolerance;

    // Precision::Confusion(), under the names each module imports them by.
    internal static double PrecisionConfusion() { return 1e-7; }
    internal static double CorePrecisionConfusion() { return PrecisionConfusion(); }
    internal static double AlgoPrecisionConfusion() { return PrecisionConfusion(); }
    internal static double ViewPrecisionConfusion() { return PrecisionConfusion(); }
}

// Handle assignment and release for the managed wrappers that keep a native handle slot.
internal static unsafe class NativeHandles
{
    internal static void Assign<T>(T* target, T* source) where T : unmanaged
    {
        if (target != null) *(void**)target = source == null ? null : *(void**)source;
    }

    internal static void Delete<T>(T* handle, uint flags) where T : unmanaged
    {
        if (handle != null) *(void**)handle = null;
    }
}
