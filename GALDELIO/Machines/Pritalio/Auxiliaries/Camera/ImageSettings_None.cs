/*
 * Camera image settings for a machine with no usable camera: every getter and setter does nothing
 * and returns UNDEFINED_RESULT, except GetActiveROI, which returns SUCCESS. Getters with out or
 * ref parameters fill them with fixed values (0 for contrast, -1 for gain, brightness and pixel
 * size) so callers never read unassigned values.
 */
using GALDELIO.Core.UI.Common.CoreResources;

using GALDELIO.Core.Client.IContracts.Enumerations;
using System.Runtime.CompilerServices;
namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
{
	public class ImageSettings_None : ImageSettings
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public ImageSettings_None()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public sealed override Result GetContrast(out int theValue)
		{
			theValue = 0;
			return Result.UNDEFINED_RESULT;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public sealed override Result SetContrast(int theValue)
		{
			return Result.UNDEFINED_RESULT;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public sealed override Result GetCameraImageSize(ref double theCameraImageSizeX_mm, ref double theCameraImageSizeY_mm)
		{
			// The two ref arguments are left exactly as the caller passed them in.
			return Result.UNDEFINED_RESULT;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected sealed override Result getSizePixel(ref int theX_px, ref int theY_px)
		{
			theX_px = -1;
			theY_px = -1;
			return Result.UNDEFINED_RESULT;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public sealed override Result SetMasterGain(int theValue)
		{
			return Result.UNDEFINED_RESULT;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public sealed override Result GetMasterGain(out int theValue)
		{
			theValue = -1;
			return Result.UNDEFINED_RESULT;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public sealed override Result SetBrightness(int theValue)
		{
			return Result.UNDEFINED_RESULT;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public sealed override Result GetBrightness(out int theValue)
		{
			theValue = -1;
			return Result.UNDEFINED_RESULT;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		public sealed override Result GetActiveROI(out Rect2D theSearchRoi_mm)
		{
			// Unlike every other member this reports SUCCESS, so a caller that checks only the
			// Result receives this constant rectangle of negative values rather than an error.
			theSearchRoi_mm = new Rect2D(-1.0, -1.1, -1.0, -1.1);
			return Result.SUCCESS;
		}
	}
}
