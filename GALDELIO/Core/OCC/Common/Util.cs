/*
 * Static helpers that convert between managed and native values: colors between 0–255 channels and
 * unit-range doubles, booleans to and from 1/0, degrees and radians, and integer ID collections to
 * a native packed map or ObjectWithComponents lists. The remaining methods forward to native
 * memory-statistics, allocator-debug and allocation-hook calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.OCC.Common
{
	public partial class Util
	{
		public static int MAXPATH = 260;

		public static int MAXOBJNAME = 128;

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static bool ConvertToUni(string theSrc, int theDestSize, short* theDest)
		{
			// Both element types are 16 bits wide, so the same buffer and size pass unchanged to
			// the char* overload.
			return ConvertToUni(theSrc, theDestSize, (char*)theDest);
		}

		public unsafe static Color ToSystemColor(Quantity_Color* occColor)
		{
			// Channels come back as doubles, are scaled by 255 and then truncated, so 0.5 gives
			// 127, not 128.
			int red = (int)(Module1.ColorRed(occColor) * 255.0);
			int green = (int)(Module1.ColorGreen(occColor) * 255.0);
			int blue = (int)(Module1.ColorBlue(occColor) * 255.0);
			return Color.FromArgb(red, green, blue);
		}

		public unsafe static Quantity_Color* ToQuantityColor(Quantity_Color* i, Color systemColor)
		{
			// Inverse scaling: an R of 255 becomes 1.0 and 128 about 0.502, and alpha is dropped.
			// The result is written into the caller's color, and the same pointer is returned.
			Module1.SetColorValues(i, systemColor.R / 255.0, systemColor.G / 255.0, systemColor.B / 255.0, Quantity_TypeOfColor.Quantity_TOC_RGB);
			return i;
		}

		public static uint ToStandardBoolean([MarshalAs(UnmanagedType.U1)] bool theValue)
		{
			if (true == theValue)
			{
				return 1u;
			}
			return 0u;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool ToSystemBool(uint theValue)
		{
			// Only exactly 1 maps to true; 2 or any other non-zero value gives false.
			if (1 == theValue)
			{
				return true;
			}
			return false;
		}

		public static double ToRadiant(double theValueInDegree)
		{
			// For example, 90 degrees gives π/2 ≈ 1.5708.
			return theValueInDegree * 3.141592653589793 / 180.0;
		}

		public static double ToDegree(double theValueInRad)
		{
			return theValueInRad * 180.0 / 3.141592653589793;
		}

		public unsafe static void ToMapOfInteger(IEnumerable<int> theList, TColStd_PackedMapOfInteger* theMap)
		{
			IEnumerator<int> enumerator = null;
			// The map is cleared first even when theList is null, so a null list yields an empty
			// map.
			Module1.ClearPackedIntegerMap(theMap);
			if (theList == null)
			{
				return;
			}
			enumerator = theList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current;
					Module1.AddToPackedMap(theMap, current);
				}
			}
			finally
			{
				IDisposable disposable = enumerator;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		public static IList<ObjectWithComponents> ConvertToSelectedObjectList(IEnumerable<int> theObjectIDs)
		{
			IEnumerator<int> enumerator = null;
			IList<ObjectWithComponents> list = null;
			list = new List<ObjectWithComponents>();
			// A null input gives an empty list, not null.
			if (theObjectIDs != null)
			{
				enumerator = theObjectIDs.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						int current = enumerator.Current;
						ObjectWithComponents item = new ObjectWithComponents(current, -1, -1);
						list.Add(item);
					}
				}
				finally
				{
					IDisposable disposable = enumerator;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			return list;
		}

		public static IList<int> ConvertToIntList(IEnumerable<ObjectWithComponents> theSelectedObjects)
		{
			IEnumerator<ObjectWithComponents> enumerator = null;
			IList<int> list = null;
			Dictionary<int, bool> dictionary = null;
			if (theSelectedObjects != null)
			{
				dictionary = new Dictionary<int, bool>();
				enumerator = theSelectedObjects.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						ObjectWithComponents current = enumerator.Current;
						// The dictionary drops duplicates: IDs 5, 3, 5 give two keys. The stored
						// false is never read, and the keys come out in Dictionary enumeration
						// order, which is not guaranteed to match input order.
						dictionary[current.ID] = false;
					}
				}
				finally
				{
					IDisposable disposable = enumerator;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				list = new List<int>(dictionary.Keys);
			}
			else
			{
				list = new List<int>();
			}
			return list;
		}

		public static void MMgrStatSave()
		{
			Module1.SaveMemoryStatistics();
		}

		public unsafe static void MMgrStatStop()
		{
			Module1.SwitchMemoryStatistics(0);
		}

		public static void SetIncAllocatorDebug([MarshalAs(UnmanagedType.U1)] bool theDebug)
		{
			uint theValue = theDebug ? 1u : 0u;
			Module1.IncAllocator_SetDebugFlag(theValue);
		}

		public static void PrintAliveIncAllocators()
		{
			Module1.IncAllocator_PrintAlive();
		}

		public unsafe static void MAllocHookSet()
		{
			// Installs the native collector returned by MAllocCollector as the allocation hook;
			// MAllocHookUnset passes null to remove it.
			Module1.SetMAllocCallback(Module1.MAllocCollector());
		}

		public unsafe static void MAllocHookUnset()
		{
			Module1.SetMAllocCallback(null);
		}

		public unsafe static void MAllocHookClear()
		{
			// Clears the collector obtained the same way as in MAllocHookSet.
			Module1.ClearMAllocCollector(Module1.MAllocCollector());
		}
	}
}
