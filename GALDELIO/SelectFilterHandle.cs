/*
 * Wraps a native select-filter handle pointer, deleting it through Module1 when disposed or
 * finalized and letting another handle be copied into it through an assignment operator.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public class SelectFilterHandle : IDisposable
{
	unsafe private Handle_NIS_SelectFilter* myHandle;

	private unsafe void _DestroyHandle()
	{
		if (myHandle != null)
		{
			var _item = myHandle;
			void* @null;
			if (_item != null)
				@null = Module1.DeleteSelectFilter(_item, 1);
			else
				@null = (void*)null;
			// Clearing the pointer makes any later Dispose or finalizer call skip the delete.
			myHandle = (Handle_NIS_SelectFilter*)null;
		}
	}

	/// <summary>
	/// Returns null once the handle has been released.
	/// </summary>
	unsafe public Handle_NIS_SelectFilter* Inst()
	{
		var x1 = myHandle;
		return x1;
	}

	unsafe private void __DestroyHandle()
	{
		if (myHandle != null)
		{
			var _item = myHandle;
			void* @null;
			if (_item != null)
				@null = Module1.DeleteSelectFilter(_item, 1);
			else
				@null = (void*)null;
			myHandle = (Handle_NIS_SelectFilter*)null;
		}
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		if (A_0)
		{
			_DestroyHandle();
		}
		else
		{
			__DestroyHandle();
		}
	}

	unsafe public void Dispose()
	{
		Dispose(true);
		// The handle is already released, so the finalizer is no longer needed.
		GC.SuppressFinalize((Object)this);
	}

	[SpecialName]
	unsafe public SelectFilterHandle op_Assign(Handle_NIS_SelectFilter* theInst)
	{
		Module1.CopySelectFilterHandle(myHandle, theInst);
		// Returns this instance so the assignment can be used as an expression.
		var _item = this;
		return _item;
	}

	~SelectFilterHandle()
	{
		Dispose(false);
	}
}
