/*
 * Stores one blob's geometric features in a 96-byte block of unmanaged memory holding twelve
 * doubles, and each property reads or writes the double at its own fixed byte offset. The
 * constructor allocates the block without zeroing it, so a field holds leftover bytes until it is
 * set. CopyDeep copies a whole block from one instance to another. Free or Dispose releases the
 * block, and after that the properties must not be used.
 */
using System;
using System.Runtime.InteropServices;
using ValmeVan;

public class CLPKFBlobFeatures : IBlobFeatures, IDisposable
{
	/// <summary>
	/// Owned by this instance; null after Free.
	/// </summary>
	private unsafe TBAFeatures* m_features;

	public CLPKFBlobFeatures()

	{
		unsafe
		{
			// 96 bytes is twelve 8-byte doubles, the highest offset 88 plus 8.
			TBAFeatures* f = (TBAFeatures*)Marshal.AllocHGlobal(96);
			m_features = f;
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
			// This null check, together with the reset below, lets Free run again, for example
			// Free followed by Dispose, without releasing the block twice.
			if (m_features!=null ) {
			
			
				Marshal.FreeHGlobal((IntPtr)m_features);
			
			
			}
		
		
		
			m_features = null;
		}
		
	}	

	public virtual double CenterX
	{
		get
		{
			double f;
			unsafe
			{
				// Offset 0; the other properties sit at 8-byte steps that do not follow
				// declaration order, for example Diam at 16, Quality at 40 and RectWidth at 80.
				f = *((double *)(this.m_features));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				 *((double *)(this.m_features))=argvalue;
			}
		}
	}

	public virtual double CenterY
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_features + 8));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_features + 8))=argvalue;
			}
		}
	}

	public virtual double RectWidth
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_features + 80));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_features + 80))=argvalue;

			}
		}
	}

	public virtual double RectHeight
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_features + 88));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_features + 88))=argvalue;
			}
		}
	}

	public virtual double Quality
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_features + 40));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_features + 40))=argvalue;
			}
		}
	}

	public virtual double Diam
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_features + 16));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_features + 16))=argvalue;
			}
		}
	}

	public virtual double ScaleX
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_features + 24));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_features + 24))=argvalue;
			}
		}
	}

	public virtual double ScaleY
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_features + 32));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_features + 32))=argvalue;
			}
		}
	}

	public virtual double ChainCodeLength
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_features + 48));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_features + 48))=argvalue;
			}
		}
	}

	public virtual double Area
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_features + 56));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_features + 56))=argvalue;
			}
		}
	}

	public virtual double FormFactor
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_features + 64));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_features + 64))=argvalue;
			}
		}
	}

	public virtual double Roughness
	{
		get
		{
			double f;
			unsafe
			{
				f = *((double*)((byte *)this.m_features + 72));
			}
			return f;
		}

		set
		{
			double argvalue = value;
			unsafe
			{
				*((double*)((byte *)this.m_features + 72))=argvalue;
			}
		}
	}


	/// <summary>
	/// Copies all 96 bytes from src into dst's own block, so the two never share memory; both must
	/// still hold their blocks.
	/// </summary>
	public static void CopyDeep(CLPKFBlobFeatures src, CLPKFBlobFeatures dst)
	{
		unsafe
		{
			Buffer.MemoryCopy(src.m_features, dst.m_features, 96, 96);
		}
	}

	/// <summary>
	/// Both branches end in Free, so the flag does not change what is released.
	/// </summary>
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
