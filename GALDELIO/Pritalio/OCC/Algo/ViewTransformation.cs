/*
 * Wraps a native transformation object held as a raw pointer and builds it up in 2D through native
 * helper calls. Clear resets it, Add2DTranslation and Add2DRotation pass plane values with a zero
 * z, and GetData hands the pointer to native callers. Disposing deletes the native object and
 * nulls the pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.OCC.Algo
{
	public class ViewTransformation : IDisposable
	{
            #region IDisposable Members

           unsafe MachData_Transformation * myData = null; 
            
            public void Dispose() 
            {
                // Dem Destruktor sagen, dass wir schon aufr„umen
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Deletes the native object whether disposal is explicit or comes from a finalizer;
            /// afterwards GetData returns null, and any pointer taken from it earlier refers to
            /// deleted data.
            /// </summary>
            private unsafe void dispose([MarshalAs(UnmanagedType.U1)] bool theIsExplicitDestruction) 
            {
                OCChelper_Namespace.Module1.delete(myData);

                myData = null;

            }

            #endregion
    
            #region Operations

            public void Clear() 
            {
              unsafe
              {
                OCChelper_Namespace.Module1.pocc_ClearTransformation (myData);
              }
            }

            public void Add2DTranslation (double theDirX, double theDirY)
            {
              unsafe
              {
                 OCChelper_Namespace.Module1.pocc_AddTranslation (myData, theDirX, theDirY, 0); 
              }
            }

            /// <summary>
            /// The rotation axis passes through (theXCoord, theYCoord, 0) with direction (0, 0, 1),
            /// so this rotates in the XY plane about that point.
            /// </summary>
            public void Add2DRotation (double theXCoord, double theYCoord, double theAngle)
            {
              unsafe
              {
                 OCChelper_Namespace.Module1.pocc_AddRotationRel (myData, theXCoord, theYCoord, 0, 0, 0, 1, theAngle); 
              }
            }

            /// <summary>
            /// Ownership stays with this object, which deletes the data on dispose, so callers must
            /// not delete the returned pointer themselves.
            /// </summary>
            public unsafe MachData_Transformation * GetData()
            {
              return myData; 
            }

            #endregion 

            #region Destruction

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    // Dispose-Logik
                    dispose(true);
                    GC.SuppressFinalize(this);
                }
                else
                {
                    // Destruktor-Logik
                    dispose(false);
                }
            }
	
            #endregion   
 	}
}
