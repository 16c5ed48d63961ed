/*
 * Holds a distance result between two blobs in a 32-byte unmanaged block. Two int blob indices
 * fill the first 8 bytes, followed by three doubles for line-fit angle, line-fit radius and
 * distance to the image centre. SetBADistResult and GetBADistResult copy the whole block in from,
 * or out to, a caller's TBABlobToBlobDist pointer, and Free or Dispose release it.
 */
using System;
using System.Runtime.InteropServices;
using ValmeVan;

public class CLPKFBlobToBlobDist : IBlobToBlobDist, IDisposable
{
	private unsafe TBABlobToBlobDist* m_pBTBDist;

	public CLPKFBlobToBlobDist()
	{
		unsafe
		{
			TBABlobToBlobDist* f = (TBABlobToBlobDist*)Marshal.AllocHGlobal(32);
			m_pBTBDist = f;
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


	public unsafe void SetBADistResult(TBABlobToBlobDist * pBTBDist)
	{
		unsafe
		{
			// The caller's pointer must reference at least 32 readable bytes.
			Buffer.MemoryCopy(pBTBDist, m_pBTBDist, 32, 32);
		}
	}

	public unsafe void GetBADistResult(TBABlobToBlobDist * pBTBDist)
	{
		unsafe
		{
			// The caller's pointer needs 32 writable bytes and receives a copy, so later changes
			// here do not reach it.
			Buffer.MemoryCopy(m_pBTBDist, pBTBDist, 32, 32);

		}
	}

	public void Free()
	{
		unsafe
		{
			if (m_pBTBDist!=null) {
				Marshal.FreeHGlobal((IntPtr)m_pBTBDist);
			}


			m_pBTBDist = null;
		}

	}

	public virtual int BlobIdx1
	{
		get
		{
			int f;
			unsafe
			{
				f = *(int *)m_pBTBDist;
			}
			return f;
		}

		set
		{
			int argvalue = value;
			unsafe
			{
				*(int *)m_pBTBDist=argvalue;
			}
		}
	}

	public virtual int BlobIdx2
	{
		get
		{
			int f;
			unsafe
			{
				// Int pointer arithmetic: + 1 moves four bytes, so BlobIdx2 is at byte offset 4.
				f = *((int *)m_pBTBDist + 1);
			}
			return f;
		}

		set
		{
			int argvalue = value;
			unsafe
			{
				*((int *)m_pBTBDist + 1)= argvalue;
			}
		}
	}

	public virtual double LineFitAngle
	{
		get
		{
			double f;
			unsafe
			{
				// The doubles start at byte 8, after the two ints, and follow at 16 and 24.
				f = *(double *)((byte *)m_pBTBDist + 8);
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*(double *)((byte *)m_pBTBDist + 8) = argvalue;
			}
		}
	}

	public virtual double LineFitRadius
	{
		get
		{
			double f;
			unsafe
			{
				f = *(double *)((byte *)m_pBTBDist + 16);
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*(double *)((byte *)m_pBTBDist + 16) = argvalue;
			}
		}
	}

	public virtual double DistToImgCenter
	{
		get
		{
			double f;
			unsafe
			{
				f = *(double *)((byte *)m_pBTBDist + 24);
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*(double *)((byte *)m_pBTBDist + 24) = argvalue;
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
