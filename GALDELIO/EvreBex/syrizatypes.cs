/*
 * Builds the concrete pixel layouts on SyriZa: base classes for 1, 2, 3 and 4 bytes per pixel,
 * subclasses that add a used-bit depth or per-channel bit depths, and the final grey and RGB
 * types. Each byte-size class follows one pattern. Typed PixPtr accessors compute a packed
 * row-major offset into m_pImgBuf. CreateImg overloads funnel into base.CreateImg with the class's
 * fixed byte count and can copy a caller's buffer in afterwards. AssignImg points the image at
 * caller memory and gives it a fresh unmanaged reference count. Most members wrap field access in
 * Lock and Unlock pairs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvreBex
{
    /// <summary>
    /// Image with 3 bytes per pixel.
    /// </summary>
    public class Bpp24Image : SyriZa
    {
        public Bpp24Image(uint w, uint h) : base(w, h, 3)
        {
        }

        /// <summary>
        /// This constructor sets only the byte count and no size.
        /// </summary>
        public Bpp24Image()
        {
            m_nBPP = 3;
        }

        /// <summary>
        /// The pointer holds whatever m_pImgBuf held at the call, so a later CreateImg or AssignImg
        /// that replaces the field does not update pointers already handed out.
        /// </summary>
        public virtual unsafe LPKFRGB24* PixPtr()
        {
            Lock();
            LPKFRGB24* pPix = (LPKFRGB24*)m_pImgBuf.ToPointer();
            Unlock();
            return pPix;
        }

        public virtual unsafe LPKFRGB24* PixPtr(uint x, uint y)
        {
            Lock();
            // Rows are packed with no padding. For x = 2, y = 1 and a width of 10 the offset is
            // 1*10*3 + 2*3 = 36 bytes. x and y must lie inside the image, because they are not
            // checked.
            LPKFRGB24* pPix = (LPKFRGB24*)((byte*)m_pImgBuf.ToPointer() + y * m_nW * 3 + x * 3);
            Unlock();
            return pPix;
        }

        /// <summary>
        /// The nBPP argument is ignored; the depth always comes from this class.
        /// </summary>
        public override unsafe int CreateImg(uint w, uint h, int nBPP, IntPtr pBuf)
        {
            return CreateImg(w, h, (LPKFRGB24*)pBuf.ToPointer());
        }

        public virtual unsafe int CreateImg(uint w, uint h, LPKFRGB24* pBuf)
        {
            // CreateImg(w, h) runs first, so m_pImgBuf refers to the buffer for the new size.
            // Exactly w*h*3 bytes are then copied from pBuf, which must be at least that long.
            Lock();
            int nResult = CreateImg(w, h);
            uint nBytes = w * h * 3;
            Buffer.MemoryCopy(pBuf, m_pImgBuf.ToPointer(), nBytes, nBytes);
            Unlock();
            return nResult;
        }

        public override int CreateImg(uint w, uint h, int nBPP)
        {
            return CreateImg(w, h);
        }

        /// <summary>
        /// Calls SyriZa's version directly through base, so the ChannelImage24 override of the
        /// three-argument CreateImg is not reached on this path.
        /// </summary>
        public virtual int CreateImg(uint w, uint h)
        {
            return base.CreateImg(w, h, 3);
        }

        public override unsafe int AssignImg(uint w, uint h, int nBPP, IntPtr pExternalBuf)
        {
            return AssignImg(w, h, (LPKFRGB24*)pExternalBuf.ToPointer());
        }

        public virtual unsafe int AssignImg(uint w, uint h, LPKFRGB24* pExternalBuf)
        {
            Lock();
            // DecRef runs before any field changes, so it acts on the buffer and count the image
            // held until now.
            DecRef();
            // Only the address of pExternalBuf is stored, with no copy, so the caller's memory
            // must outlive its use by this image.
            m_bExternalBuffer = true;
            m_nW = w;
            m_nH = h;
            m_pImgBuf = new IntPtr(pExternalBuf);
            // A new unmanaged int from Marshal.AllocHGlobal becomes the reference count, starting
            // at 1. This keeps the external buffer's count apart from any earlier one.
            int* pRefCount = (int*)Marshal.AllocHGlobal(sizeof(int)).ToPointer();
            *pRefCount = 1;
            m_pRefCount = pRefCount;
            Unlock();
            return SyriZaErrors.IMAGE_NOERR;
        }
    }

    /// <summary>
    /// 3 bytes per pixel image with per channel bit depths.
    /// </summary>
    public class ChannelImage24 : Bpp24Image
    {
        /// <summary>
        /// Holds the bit depth of each channel, indexed by channel number, and its length equals
        /// m_nNumChannels.
        /// </summary>
        protected int[] m_aBitsPerChannel;

        /// <summary>
        /// Replaces the array with a new one of zeros. The constructors then set each entry to 8,
        /// while CreateImg leaves every entry at 0.
        /// </summary>
        protected void InitChannels(int nChannels)
        {
            m_nNumChannels = nChannels;
            m_aBitsPerChannel = new int[m_nNumChannels];
        }

        /// <summary>
        /// IndexerName exposes the indexer under the name BitsPerChannel. An index outside the
        /// array throws IndexOutOfRangeException.
        /// </summary>
        [IndexerName("BitsPerChannel")]
        public int this[int nChannel]
        {
            get
            {
                Lock();
                int nBits = m_aBitsPerChannel[nChannel];
                Unlock();
                return nBits;
            }
        }

        /// <summary>
        /// Goes through the sized Bpp24Image constructor, so the byte count stays 3 whatever
        /// nChannels is.
        /// </summary>
        public ChannelImage24(uint w, uint h, int nChannels) : base(w, h)
        {
            InitChannels(nChannels);
            for (int i = 0; i < m_aBitsPerChannel.Length; i++)
            {
                m_aBitsPerChannel[i] = 8;
            }
        }

        public ChannelImage24()
        {
            InitChannels(3);
            for (int i = 0; i < m_aBitsPerChannel.Length; i++)
            {
                m_aBitsPerChannel[i] = 8;
            }
        }

        /// <summary>
        /// Runs CreateImg_Internal with the given nBPP, then rebuilds the channel array with nBPP
        /// entries. For example, nBPP = 3 gives three channels whose depths read as 0. The result
        /// is always IMAGE_NOERR.
        /// </summary>
        public override int CreateImg(uint w, uint h, int nBPP)
        {
            Lock();
            CreateImg_Internal(w, h, nBPP);
            InitChannels(nBPP);
            Unlock();
            return SyriZaErrors.IMAGE_NOERR;
        }
    }

    /// <summary>
    /// 24 bit RGB image.
    /// </summary>
    public class LPKFRGB24Image : ChannelImage24
    {
        public LPKFRGB24Image(uint w, uint h) : base(w, h, 3)
        {
        }

        public LPKFRGB24Image()
        {
        }

        /// <summary>
        /// Reads byte 0 of the pixel at (x, y); Green and Blue read bytes 1 and 2, so the channels
        /// are taken in the memory order R, G, B.
        /// </summary>
        public virtual unsafe byte Red(uint x, uint y)
        {
            return ((byte*)PixPtr(x, y))[0];
        }

        public virtual unsafe byte Green(uint x, uint y)
        {
            return ((byte*)PixPtr(x, y))[1];
        }

        public virtual unsafe byte Blue(uint x, uint y)
        {
            return ((byte*)PixPtr(x, y))[2];
        }
    }

    /// <summary>
    /// Image with 4 bytes per pixel.
    /// </summary>
    public class Bpp32Image : SyriZa
    {
        public Bpp32Image(uint w, uint h) : base(w, h, 4)
        {
        }

        public Bpp32Image()
        {
            m_nBPP = 4;
        }

        public virtual unsafe uint* PixPtr()
        {
            Lock();
            uint* pPix = (uint*)m_pImgBuf.ToPointer();
            Unlock();
            return pPix;
        }

        public virtual unsafe uint* PixPtr(uint x, uint y)
        {
            Lock();
            // Each pixel takes 4 bytes. For x = 3, y = 2 and a width of 5 the offset is 2*5*4 +
            // 3*4 = 52 bytes.
            uint* pPix = (uint*)((byte*)m_pImgBuf.ToPointer() + y * m_nW * 4 + x * 4);
            Unlock();
            return pPix;
        }

        public override unsafe int CreateImg(uint w, uint h, int nBPP, IntPtr pBuf)
        {
            return CreateImg(w, h, (uint*)pBuf.ToPointer());
        }

        public virtual unsafe int CreateImg(uint w, uint h, uint* pBuf)
        {
            Lock();
            // After the buffer is set up for the new size, w*h*4 bytes are copied from pBuf.
            int nResult = CreateImg(w, h);
            uint nBytes = w * h * 4;
            Buffer.MemoryCopy(pBuf, m_pImgBuf.ToPointer(), nBytes, nBytes);
            Unlock();
            return nResult;
        }

        public override int CreateImg(uint w, uint h, int nBPP)
        {
            return CreateImg(w, h);
        }

        public virtual int CreateImg(uint w, uint h)
        {
            // As in Bpp24Image, the base call bypasses the ChannelImage32 override.
            return base.CreateImg(w, h, 4);
        }

        public override unsafe int AssignImg(uint w, uint h, int nBPP, IntPtr pExternalBuf)
        {
            return AssignImg(w, h, (uint*)pExternalBuf.ToPointer());
        }

        public virtual unsafe int AssignImg(uint w, uint h, uint* pExternalBuf)
        {
            Lock();
            // Same steps as Bpp24Image.AssignImg: drop the old hold, store the caller's address,
            // and start a new unmanaged count at 1.
            DecRef();
            m_bExternalBuffer = true;
            m_nW = w;
            m_nH = h;
            m_pImgBuf = new IntPtr(pExternalBuf);
            int* pRefCount = (int*)Marshal.AllocHGlobal(sizeof(int)).ToPointer();
            *pRefCount = 1;
            m_pRefCount = pRefCount;
            Unlock();
            return SyriZaErrors.IMAGE_NOERR;
        }
    }

    /// <summary>
    /// 4 bytes per pixel image with per channel bit depths.
    /// </summary>
    public class ChannelImage32 : Bpp32Image
    {
        protected int[] m_aBitsPerChannel;

        protected void InitChannels(int nChannels)
        {
            m_nNumChannels = nChannels;
            m_aBitsPerChannel = new int[m_nNumChannels];
        }

        [IndexerName("BitsPerChannel")]
        public int this[int nChannel]
        {
            get
            {
                Lock();
                int nBits = m_aBitsPerChannel[nChannel];
                Unlock();
                return nBits;
            }
        }

        public ChannelImage32(uint w, uint h, int nChannels) : base(w, h)
        {
            // The byte count stays 4 from Bpp32Image, and the channel count comes from the caller.
            InitChannels(nChannels);
            for (int i = 0; i < m_aBitsPerChannel.Length; i++)
            {
                m_aBitsPerChannel[i] = 8;
            }
        }

        public ChannelImage32()
        {
            InitChannels(3);
            for (int i = 0; i < m_aBitsPerChannel.Length; i++)
            {
                m_aBitsPerChannel[i] = 8;
            }
        }

        public override int CreateImg(uint w, uint h, int nBPP)
        {
            Lock();
            CreateImg_Internal(w, h, nBPP);
            // As in ChannelImage24, the channel count becomes nBPP with every depth 0, and the
            // result is always IMAGE_NOERR.
            InitChannels(nBPP);
            Unlock();
            return SyriZaErrors.IMAGE_NOERR;
        }
    }

    /// <summary>
    /// 32 bit RGB image.
    /// </summary>
    public class LPKFRGB32Image : ChannelImage32
    {
        public static uint PackRgb(byte r, byte g, byte b)
        {
            // Puts r in the low byte, g in the next byte and b in the third, and leaves the top
            // byte 0. For example, r = 1, g = 2, b = 3 gives 0x00030201 = 197121.
            return r | (uint)g << 8 | (uint)b << 16;
        }

        /// <summary>
        /// Passes 4 channels, while the parameterless constructor below goes through
        /// ChannelImage32() and gets 3.
        /// </summary>
        public LPKFRGB32Image(uint w, uint h) : base(w, h, 4)
        {
        }

        public LPKFRGB32Image()
        {
        }

        public virtual unsafe void SetRGB(uint x, uint y, uint rgb)
        {
            // Writes the whole 4-byte value at offset y*m_nW*4 + x*4. On a little-endian machine a
            // PackRgb value lands in memory as r, g, b, 0. x and y are not checked.
            byte* pBuf = (byte*)m_pImgBuf.ToPointer();
            *(uint*)(pBuf + y * m_nW * 4 + x * 4) = rgb;
        }
    }

    /// <summary>
    /// Image with 1 byte per pixel.
    /// </summary>
    public class ByteImage : SyriZa
    {
        public ByteImage(uint w, uint h) : base(w, h, 1)
        {
        }

        public ByteImage()
        {
            m_nBPP = 1;
        }

        public virtual unsafe byte* PixPtr()
        {
            Lock();
            byte* pPix = (byte*)m_pImgBuf.ToPointer();
            Unlock();
            return pPix;
        }

        public virtual unsafe byte* PixPtr(uint x, uint y)
        {
            Lock();
            // With one byte per pixel the offset is y*m_nW + x; x = 4, y = 2 and a width of 8 give
            // 20.
            byte* pPix = (byte*)m_pImgBuf.ToPointer() + y * m_nW + x;
            Unlock();
            return pPix;
        }

        public override unsafe int CreateImg(uint w, uint h, int nBPP, IntPtr pBuf)
        {
            return CreateImg(w, h, (byte*)pBuf.ToPointer());
        }

        public virtual unsafe int CreateImg(uint w, uint h, byte* pBuf)
        {
            Lock();
            int nResult = CreateImg(w, h);
            // Here the byte count is simply w*h.
            uint nBytes = w * h;
            Buffer.MemoryCopy(pBuf, m_pImgBuf.ToPointer(), nBytes, nBytes);
            Unlock();
            return nResult;
        }

        public override int CreateImg(uint w, uint h, int nBPP)
        {
            return CreateImg(w, h);
        }

        public virtual int CreateImg(uint w, uint h)
        {
            return base.CreateImg(w, h, 1);
        }

        public override unsafe int AssignImg(uint w, uint h, int nBPP, IntPtr pExternalBuf)
        {
            return AssignImg(w, h, (byte*)pExternalBuf.ToPointer());
        }

        public virtual unsafe int AssignImg(uint w, uint h, byte* pExternalBuf)
        {
            Lock();
            // Same ordering as the wider AssignImg methods: DecRef runs before the buffer address
            // and the new count replace the old ones.
            DecRef();
            m_bExternalBuffer = true;
            m_nW = w;
            m_nH = h;
            m_pImgBuf = new IntPtr(pExternalBuf);
            int* pRefCount = (int*)Marshal.AllocHGlobal(sizeof(int)).ToPointer();
            *pRefCount = 1;
            m_pRefCount = pRefCount;
            Unlock();
            return SyriZaErrors.IMAGE_NOERR;
        }
    }

    /// <summary>
    /// 1 byte per pixel image with a number of used bits.
    /// </summary>
    public class ByteDepthImage : ByteImage
    {
        /// <summary>
        /// There is no setter here; the constructors set the value.
        /// </summary>
        public int UsedBits
        {
            get
            {
                Lock();
                int nUsedBits = m_nUsedBits;
                Unlock();
                return nUsedBits;
            }
        }

        public ByteDepthImage(uint w, uint h, int nUsedBits) : base(w, h)
        {
            // nUsedBits is stored as given, with no range check against the 8 bits of a pixel.
            m_nUsedBits = nUsedBits;
        }

        public ByteDepthImage()
        {
            // The default of 8 matches the full byte.
            m_nUsedBits = 8;
        }
    }

    /// <summary>
    /// 8 bit grey image.
    /// </summary>
    public class GALDELIOGrey8Image : ByteDepthImage
    {
        public GALDELIOGrey8Image(uint w, uint h) : base(w, h, 8)
        {
        }

        public GALDELIOGrey8Image()
        {
        }
    }

    /// <summary>
    /// Image with 2 bytes per pixel.
    /// </summary>
    public class WordImage : SyriZa
    {
        public WordImage(uint w, uint h) : base(w, h, 2)
        {
        }

        public WordImage()
        {
            m_nBPP = 2;
        }

        public virtual unsafe ushort* PixPtr()
        {
            Lock();
            ushort* pPix = (ushort*)m_pImgBuf.ToPointer();
            Unlock();
            return pPix;
        }

        public virtual unsafe ushort* PixPtr(uint x, uint y)
        {
            Lock();
            // With two bytes per pixel, x = 1, y = 3 and a width of 6 give 3*6*2 + 1*2 = 38 bytes,
            // which is ushort index 19.
            ushort* pPix = (ushort*)((byte*)m_pImgBuf.ToPointer() + y * m_nW * 2 + x * 2);
            Unlock();
            return pPix;
        }

        public override unsafe int CreateImg(uint w, uint h, int nBPP, IntPtr pBuf)
        {
            return CreateImg(w, h, (ushort*)pBuf.ToPointer());
        }

        public virtual unsafe int CreateImg(uint w, uint h, ushort* pBuf)
        {
            Lock();
            int nResult = CreateImg(w, h);
            // w*h*2 bytes are copied, so pBuf must hold at least w*h ushort values.
            uint nBytes = w * h * 2;
            Buffer.MemoryCopy(pBuf, m_pImgBuf.ToPointer(), nBytes, nBytes);
            Unlock();
            return nResult;
        }

        public override int CreateImg(uint w, uint h, int nBPP)
        {
            return CreateImg(w, h);
        }

        public virtual int CreateImg(uint w, uint h)
        {
            return base.CreateImg(w, h, 2);
        }

        public override unsafe int AssignImg(uint w, uint h, int nBPP, IntPtr pExternalBuf)
        {
            return AssignImg(w, h, (ushort*)pExternalBuf.ToPointer());
        }

        public virtual unsafe int AssignImg(uint w, uint h, ushort* pExternalBuf)
        {
            Lock();
            // Same ordering as the other AssignImg methods, with a fresh count of 1 for the
            // caller's buffer.
            DecRef();
            m_bExternalBuffer = true;
            m_nW = w;
            m_nH = h;
            m_pImgBuf = new IntPtr(pExternalBuf);
            int* pRefCount = (int*)Marshal.AllocHGlobal(sizeof(int)).ToPointer();
            *pRefCount = 1;
            m_pRefCount = pRefCount;
            Unlock();
            return SyriZaErrors.IMAGE_NOERR;
        }
    }

    /// <summary>
    /// 2 bytes per pixel image with a number of used bits.
    /// </summary>
    public class WordDepthImage : WordImage
    {
        public int UsedBits
        {
            get
            {
                Lock();
                int nUsedBits = m_nUsedBits;
                Unlock();
                return nUsedBits;
            }
        }

        public WordDepthImage(uint w, uint h, int nUsedBits) : base(w, h)
        {
            // The value is stored without checking that it fits in the 16 bits of a pixel.
            m_nUsedBits = nUsedBits;
        }

        public WordDepthImage()
        {
            // The default of 16 matches the full width of a ushort pixel.
            m_nUsedBits = 16;
        }
    }

    /// <summary>
    /// 16 bit grey image.
    /// </summary>
    public class GALDELIOGrey16Image : WordDepthImage
    {
        /// <summary>
        /// Passes nUsedBits unchanged to WordDepthImage; the two-argument constructor below fixes
        /// it at 16.
        /// </summary>
        public GALDELIOGrey16Image(uint w, uint h, int nUsedBits) : base(w, h, nUsedBits)
        {
        }

        public GALDELIOGrey16Image(uint w, uint h) : base(w, h, 16)
        {
        }

        public GALDELIOGrey16Image()
        {
        }
    }
}
