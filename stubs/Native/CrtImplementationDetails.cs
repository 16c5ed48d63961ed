// Stands in for the C++/CLI runtime's module start-up support (the CrtImplementationDetails
// namespace of the Visual C++ runtime) that the decompiled module initialiser of part 022 names.
namespace CrtImplementationDetails
{
}
