/*
 * A four-byte sequential struct whose two static methods take raw pointers: Assign passes the
 * target and source handles to Module1, and Destroy passes a single handle.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
public struct Handle_DataModel_IAperture
{
	[SpecialName]
	public unsafe static void Assign(Handle_DataModel_IAperture* thisRef, Handle_DataModel_IAperture* theOther)
	{
		// The target handle comes first and the source second.
		Module1.ConstructIApertureHandle(thisRef, theOther);
	}

	[SpecialName]
	public unsafe static void Destroy(Handle_DataModel_IAperture* thisRef)
	{
		Module1.DestroyIApertureHandle(thisRef);
	}
}
