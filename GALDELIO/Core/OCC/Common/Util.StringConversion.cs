namespace GALDELIO.Core.OCC.Common
{
	using System.Runtime.InteropServices;

	public partial class Util
	{
		/// <summary>
		/// Reads a zero-terminated UTF-8 native string; empty for none.
		/// </summary>
		public unsafe static string ConvertFromUTF8(sbyte* theSrc)
		{
			return theSrc == null ? string.Empty : new string(theSrc, 0, lengthOf(theSrc), System.Text.Encoding.UTF8);
		}

		private unsafe static int lengthOf(sbyte* theSrc)
		{
			int length = 0;
			while (theSrc[length] != 0)
			{
				length++;
			}
			return length;
		}

		/// <summary>
		/// Copies a string into a native wide-character buffer of theDestSize characters and ends
		/// it with a zero; a string that does not fit is not copied.
		/// </summary>
		/// <returns>true if and only if the string was copied.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static bool ConvertToUni(string theSrc, int theDestSize, char* theDest)
		{
			if (theDest == null || theSrc == null || theSrc.Length >= theDestSize)
			{
				return false;
			}
			for (int i = 0; i < theSrc.Length; i++)
			{
				theDest[i] = theSrc[i];
			}
			theDest[theSrc.Length] = '\0';
			return true;
		}
	}
}
