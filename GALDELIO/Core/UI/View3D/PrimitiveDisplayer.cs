/*
 * Wraps a native primitive context pointer and forwards each call to a static function in Module1,
 * passing that pointer along. Callers get an integer key from CreateTemporary and pass it back to
 * show, select, erase or remove that primitive. UpdateTemporaryContext turns the current
 * UpdateMode into an update flag. Disposal clears the context, deletes it and sets the pointer to
 * null, so disposing a second time does nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using GALDELIO.Core.UI.View3D;
using System.Runtime.InteropServices;
using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;


namespace GALDELIO.Core.UI.View3D
{
	public partial class PrimitiveDisplayer : IDisposable
	{
		/// <summary>
		/// Native context used by every forwarding call. Disposal sets it to null, and after that
		/// only SetHasBndBox and dispose check it before use.
		/// </summary>
		private unsafe AISObject_PrimitiveContext* myContext;

		/// <summary>
		/// Read only by UpdateTemporaryContext to decide whether the context is refreshed and with
		/// which flag.
		/// </summary>
		private ViewUpdateMode myUpdateMode;

		/// <summary>
		/// Releases the native context, then stops finalization, because nothing native is left to
		/// free.
		/// </summary>
		private void DestroyExplicit()
		{
			this.dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizer path: releases the native context but leaves finalization as it is.
		/// </summary>
		private void DestroyFinal()
		{
			this.dispose(false);
		}

		public ViewUpdateMode UpdateMode
		{
			get
			{
				ViewUpdateMode viewUpdateMode = this.myUpdateMode;
				return viewUpdateMode;
			}
			set
			{
				this.myUpdateMode = value;
			}
		}

		public int DisplayPrimitive(PrimitiveType theType, IList<double> theParams, Color theColor, int theMode)
		{
			// Passes 0.0 as the last argument.
			int result = this.DisplayPrimitive(theType, theParams, theColor, theMode, 0.0);
			return result;
		}

		public int DisplayPrimitive(PrimitiveType theType, IList<double> theParams, Color theColor)
		{
			// Passes mode 0 and 0.0 as the last argument.
			int result = this.DisplayPrimitive(theType, theParams, theColor, 0, 0.0);
			return result;
		}

		public int DisplayPrimitive(PrimitiveType theType, IList<double> theParams)
		{
			int result;
			// Yellow is the default color when the caller gives none.
			Color yellow = Color.Yellow;
			result = this.DisplayPrimitive(theType, theParams, yellow, 0, 0.0);
			return result;
		}

		public unsafe void ErasePrimitive(int theKey)
		{
			Module1.RemoveContextTemporary(this.myContext, theKey);
		}

		public unsafe void AttachView(Handle_NIS_View* theView)
		{
			Module1.AttachContextView(this.myContext, theView);
		}

		public unsafe void DetachView(Handle_NIS_View* theView)
		{
			Module1.DetachContextView(this.myContext, theView);
		}

		public unsafe void SetSceneZRange(double theZMin, double theZMax)
		{
			Module1.SetContextZRange(this.myContext, theZMin, theZMax);
		}

		/// <summary>
		/// Converts the managed type to the native enum, then asks the context to allocate a
		/// temporary primitive. The returned key is what DisplayTemporary, SetSelectable,
		/// EraseTemporary and RemoveTemporary expect.
		/// </summary>
		public unsafe int CreateTemporary(PrimitiveType theType, int thePriority)
		{
			int result;
			AISObject_PrimitiveType aISObject_PrimitiveType = this.convertType(theType);
			int key = Module1.CreateContextTemporary(this.myContext, aISObject_PrimitiveType, thePriority);
			result = key;
			return result;
		}

		public int CreateTemporary(PrimitiveType theType)
		{
			// Priority defaults to 0.
			int result = this.CreateTemporary(theType, 0);
			return result;
		}

		public void DisplayTemporary(int theKey, IList<double> theParams, Color theColor, double theLineWidthOrTransparency)
		{
			// Passes 0 as the final integer argument.
			this.DisplayTemporary(theKey, theParams, theColor, theLineWidthOrTransparency, 0);
		}

		public void DisplayTemporary(int theKey, IList<double> theParams, Color theColor)
		{
			// A line width or transparency of 1.0 is the default.
			this.DisplayTemporary(theKey, theParams, theColor, 1.0);
		}

		public void DisplayTemporary(int theKey, IList<double> theParams)
		{
			// LightYellow is the default color for temporaries, unlike the Yellow used by
			// DisplayPrimitive.
			Color lightYellow = Color.LightYellow;
			this.DisplayTemporary(theKey, theParams, lightYellow);
		}

		public unsafe void SetSelectable(int theKey, [MarshalAs(UnmanagedType.U1)] bool theSelectable)
		{
			// The native side takes the flag as an unsigned 1 or 0.
			Module1.SetContextSelectable(this.myContext, theKey, (uint)(theSelectable ? 1 : 0));
		}

		public unsafe void EraseTemporary(int theKey)
		{
			Module1.EraseContextTemporary(this.myContext, theKey);
		}

		public unsafe void RemoveTemporary(int theKey)
		{
			Module1.RemoveContextTemporary(this.myContext, theKey);
		}

		public unsafe void UpdateTemporaryContext()
		{
			// With NoUpdate the native context is not touched at all.
			if (this.myUpdateMode != ViewUpdateMode.NoUpdate)
			{
				// ForcedUpdate sends flag 1, and any other mode except NoUpdate sends 0.
				uint flags = 0u;
				if (this.myUpdateMode == ViewUpdateMode.ForcedUpdate)
				{
					flags = 1u;
				}
				Module1.UpdateContext(this.myContext, flags);
			}
		}

		public unsafe void Clear()
		{
			Module1.ClearContext(this.myContext);
		}

		public unsafe void SetHasBndBox([MarshalAs(UnmanagedType.U1)] bool theValue)
		{
			// The null check makes this call do nothing once the context has been disposed.
			if (this.myContext != null)
			{
				Module1.SetContextHasBndBox(this.myContext, (uint)(theValue ? 1 : 0));
			}
		}

		public unsafe AISObject_PrimitiveContext* getContext()
		{
			AISObject_PrimitiveContext* result = this.myContext;
			return result;
		}

		/// <summary>
		/// Static method. It gets the native view behind the viewport, casts it to V3d_View and
		/// converts a model length into a pixel count.
		/// </summary>
		public unsafe static int ConvertToPixels(ViewPort theViewPort, double theLenght)
		{
			int result = Module1.ConvertLengthToPixels((V3d_View*)Module1.GetNisView(theViewPort.GetView()), theLenght);
			return result;
		}

		private unsafe void dispose([MarshalAs(UnmanagedType.U1)] bool theIsExplicitDestruction)
		{
			AISObject_PrimitiveContext* ptr = this.myContext;
			void* ptr2;
			if (ptr != null)
			{
				// The context is cleared before it is deleted, and the pointer is then set to null
				// so a second call takes the else branch.
				Module1.ClearContext(ptr);
				ptr2 = Module1.DeletePrimitiveContext(ptr, 1u);
				this.myContext = null;
			}
			else
			{
				ptr2 = null;
			}
		}

		/// <summary>
		/// Maps each managed primitive type to the native enum value of the same name. Any value
		/// not listed falls back to APT_Point2d.
		/// </summary>
		private AISObject_PrimitiveType convertType(PrimitiveType theType)
		{
			AISObject_PrimitiveType result;
			PrimitiveType primitiveType = theType;
			switch (primitiveType)
			{
				case PrimitiveType.Point2d:
					result = AISObject_PrimitiveType.APT_Point2d;
					break;
				case PrimitiveType.Circle2d:
					result = AISObject_PrimitiveType.APT_Circle2d;
					break;
				case PrimitiveType.Rectangle2d:
					result = AISObject_PrimitiveType.APT_Rectangle2d;
					break;
				case PrimitiveType.Edge2d:
					result = AISObject_PrimitiveType.APT_Edge2d;
					break;
				case PrimitiveType.Line2d:
					result = AISObject_PrimitiveType.APT_Line2d;
					break;
				case PrimitiveType.Arc2d:
					result = AISObject_PrimitiveType.APT_Arc2d;
					break;
				case PrimitiveType.WideEdge2d:
					result = AISObject_PrimitiveType.APT_WideEdge2d;
					break;
				case PrimitiveType.WideArc2d:
					result = AISObject_PrimitiveType.APT_WideArc2d;
					break;
				case PrimitiveType.Point3d:
					result = AISObject_PrimitiveType.APT_Point3d;
					break;
				case PrimitiveType.Box3d:
					result = AISObject_PrimitiveType.APT_Box3d;
					break;
				case PrimitiveType.Rectangle3d:
					result = AISObject_PrimitiveType.APT_Rectangle3d;
					break;
				case PrimitiveType.Line3d:
					result = AISObject_PrimitiveType.APT_Line3d;
					break;
				case PrimitiveType.Edge3d:
					result = AISObject_PrimitiveType.APT_Edge3d;
					break;
				case PrimitiveType.Cylinder3d:
					result = AISObject_PrimitiveType.APT_Cylinder3d;
					break;
				case PrimitiveType.Circle3d:
					result = AISObject_PrimitiveType.APT_Circle3d;
					break;
				case PrimitiveType.Wire3d:
					result = AISObject_PrimitiveType.APT_Wire3d;
					break;
				case PrimitiveType.FilledCircle2d:
					result = AISObject_PrimitiveType.APT_FilledCircle2d;
					break;
				case PrimitiveType.FilledRectangle2d:
					result = AISObject_PrimitiveType.APT_FilledRectangle2d;
					break;
				default:
					result = AISObject_PrimitiveType.APT_Point2d;
					break;
			}
			return result;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool theIsExplicitDestruction)
		{
			// True takes the explicit path, which also stops finalization. False takes the
			// finalizer path.
			if (theIsExplicitDestruction)
			{
				this.DestroyExplicit();
			}
			else
			{
				this.DestroyFinal();
			}
		}

		public void Dispose()
		{
			// Calls the explicit path, then stops finalization for this object.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
