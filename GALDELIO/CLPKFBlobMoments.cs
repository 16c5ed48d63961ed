/*
 * Stores one blob's moments in a 152-byte unmanaged block of nineteen doubles. It holds the area,
 * two centre-of-gravity coordinates, fifteen invariant moments at offsets 24 to 136, and an
 * orientation angle at 144. Values are reached by fixed offsets, copied whole by CopyDeep and
 * released by Free or Dispose.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ValmeVan;

public class CLPKFBlobMoments : IBlobMoments, IDisposable
{
	private unsafe TBAMoments* m_moments;

	public CLPKFBlobMoments()
	{
		unsafe
		{
			TBAMoments* f = (TBAMoments*)Marshal.AllocHGlobal(152);
			m_moments = f;
		}
	}

	private void Cleanup()
	{
		Free();
	}

	private void Destroy()
	{
		Cleanup();
	}
	public void Free()
	{
		unsafe
		{
			// The null check and the reset below let Free run more than once without a second
			// release.
			if (m_moments != null)
			{
				Marshal.FreeHGlobal((IntPtr)m_moments);


			}



			m_moments = null;
		}

	}

	/// <summary>
	/// Copies all 152 bytes between the two blocks; both instances must still own theirs.
	/// </summary>
	public static void CopyDeep(CLPKFBlobMoments src, CLPKFBlobMoments dst)
	{
		unsafe
		{
			Buffer.MemoryCopy(src.m_moments, dst.m_moments, 152, 152);
		}
	}

	public virtual double Area
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_moments));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_moments))=argvalue;
			}
		}
	}

	public virtual double COGX
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_moments + 8));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_moments + 8))=argvalue;
			}
		}
	}

	public virtual double COGY
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_moments + 16));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_moments + 16))=argvalue;
			}
		}
	}

	public virtual double OrientationAngle
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_moments + 144));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_moments + 144))=argvalue;
			}
		}
	}







	public virtual double[] InvarMoms
	{

		get
		{
			int f = 0;
			double[] n = null;
			f = 0;
			n = new double[15];
			f = 0;
			unsafe
			{
				while (f < 15)
				{
					// Element f is at 24 + 8f, so index 0 is at 24 and index 14 at 136, just
					// before OrientationAngle.
					n[f] = *((double*)((byte *)this.m_moments + 24 + f * 8));
					f += 1;
				}
			}
			return n;
		}
		// Reads value[0] to value[14], so the array must have at least 15 elements.
		set
		{
			int f = 0;
			f = 0;
			unsafe
			{
				while (f < 15)
				{
					*((double*)((byte *)this.m_moments + 24 + f * 8)) = value[f];
					f += 1;
				}
			}
		}
	}

	/// <summary>
	/// Other .NET languages see this indexer under the name InvarMom. nIndex is not range-checked,
	/// so only 0 to 14 address invariant moments.
	/// </summary>
	[IndexerName("InvarMom")]
	public virtual double this[int nIndex]
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_moments + 24 + nIndex * 8));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_moments + 24 + nIndex * 8))=argvalue;
			}
		}
	}
	protected virtual void Dispose(bool f)
	{
		if (f)
		{
			Destroy();
		}
		else
		{
			Cleanup();
		}
	}



	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
