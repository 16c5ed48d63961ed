/*
 * A 4-byte native handle value with no managed fields. Assign initialises the target handle from
 * another one through a native construct call, and Destroy releases it through a native destroy
 * call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[MiscellaneousBits(64)]
[CLSCompliant(false)]
[NativeCppClass]
[DebugInfoInPDB]
public struct Handle_DataModel_ITool
{
	[SpecialName]
	public unsafe static void Assign(Handle_DataModel_ITool* thisRef, Handle_DataModel_ITool* theOther)
	{
		Module1.ConstructIToolHandle(thisRef, theOther);
	}

	[SpecialName]
	public unsafe static void Destroy(Handle_DataModel_ITool* thisRef)
	{
		Module1.DestroyIToolHandle(thisRef);
	}
}
