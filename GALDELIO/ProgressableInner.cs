/*
 * Holds a pointer to a native progressable handle and deletes it through either Dispose path, then
 * nulls the field so a repeated call does nothing. op_Assign passes the held pointer and a native
 * instance to a native assign call, and Inst returns the raw pointer without giving up ownership.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public class ProgressableInner : IDisposable
{
	private unsafe Handle_DataModel_UnmanagedProgressable* myHandle;

	private unsafe void ReleaseHandle()
	{
		if (myHandle != null)
		{
			Module1.DeleteUnmanagedProgressableHandle(myHandle, 1u);
			myHandle = null;
		}
	}

	private unsafe void FinalizeHandle()
	{
		if (myHandle != null)
		{
			Module1.DeleteUnmanagedProgressableHandle(myHandle, 1u);
			myHandle = null;
		}
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseHandle();
			return;
		}
		FinalizeHandle();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	[SpecialName]
	public unsafe ProgressableInner op_Assign(Handle_DataModel_UnmanagedProgressable* theInst)
	{
		Module1.AssignUnmanagedProgressableHandle(myHandle, theInst);
		return this;
	}

	public unsafe Handle_DataModel_UnmanagedProgressable* Inst()
	{
		return myHandle;
	}
}
