/*
 * Holds one native NIS view handle pointer and frees it through DeleteNisViewHandle with flag 1
 * when disposed. After freeing, the field is nulled, so repeated disposal does nothing. Assignment
 * copies another handle's object into the held handle, and the accessors return the raw pointer.
 */
using System;

public class NisViewHandle : IDisposable {
  private unsafe Handle_NIS_View* myHandle;
  private unsafe void FreeMemory() {
    if (myHandle != null)
    {
        Handle_NIS_View* handle = myHandle;
        void* result;
        if (handle != null) {
            result = Module1.DeleteNisViewHandle(handle, 1U);
        } else {
            result = null;
        }
        myHandle = null;
    }
  }
  private unsafe void RealFreeMemory() {
    if (myHandle != null)
    {
        Handle_NIS_View* handle = myHandle;
        void* result;
        if (handle != null) {
            result = Module1.DeleteNisViewHandle(handle, 1U);
        } else {
            result = null;
        }
        myHandle = null;
    }
  }
  /// <summary>
  /// Both branches free the handle the same way; disposing only selects which helper runs.
  /// </summary>
  protected virtual void Dispose(bool disposing) {
    if (disposing) { 
      FreeMemory();
    } else {
      RealFreeMemory();
    }
  } 
  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }
  [System.Runtime.CompilerServices.SpecialName]
  public unsafe NisViewHandle op_Assign(Handle_NIS_View* theInst) {
        // Copies theInst's object into the held handle and returns this for chaining.
        Module1.AssignNisView(myHandle, theInst);
        NisViewHandle result = this;
        return result;
  }
  
  public unsafe Handle_NIS_View* Inst() {
        Handle_NIS_View* result;
        result = myHandle;
        return result;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public unsafe Handle_NIS_View* op_MemberSelection() {
        Handle_NIS_View* result;
        result = myHandle;
        return result;
  }
}
