using System;

namespace EvreBex
{
    /// <summary>
    /// SyriZa Class
    /// </summary>
    public abstract class SyriZa : LANSATO.ISyriZa, System.IDisposable
    {
        protected unsafe int* m_pRefCount;
        protected bool m_bExternalBuffer;
        protected uint m_nH;
        protected uint m_nW;
        protected int m_nBPP;
        protected int m_nNumChannels;
        protected int m_nUsedBits;
        protected System.IntPtr m_pImgBuf;
        /// <summary>
        /// Holds one boxed IntPtr that serves as the Monitor object. Lock and Unlock only pair up
        /// because the same box is stored once and never replaced.
        /// </summary>
        private System.ValueType m_lock;

        /// <summary>
        /// Allocate native memory
        /// </summary>
        /// <param name="nSize">size in byte</param>
        /// <returns>pointer to allocated memory</returns>
        private static unsafe void* AllocNative(uint nSize)
        {
            return System.Runtime.InteropServices.Marshal.AllocHGlobal(new System.IntPtr((long)nSize)).ToPointer();
        }

        /// <summary>
        /// Release native memory
        /// </summary>
        /// <param name="pMem">pointer to memory</param>
        private static unsafe void FreeNative(void* pMem)
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(pMem));
        }

        /// <summary>
        /// Set native memory to zero
        /// </summary>
        /// <param name="pMem">pointer to memory</param>
        /// <param name="nSize">size in byte</param>
        private static unsafe void FillZero(byte* pMem, uint nSize)
        {
            // Zeroes byte by byte. A size of 0 writes nothing.
            for (uint i = 0; i < nSize; i++)
            {
                pMem[i] = 0;
            }
        }

        /// <summary>
        /// Copy native memory
        /// </summary>
        /// <param name="pDest">destination</param>
        /// <param name="pSrc">source</param>
        /// <param name="nSize">size in byte</param>
        private static unsafe void CopyNative(void* pDest, void* pSrc, uint nSize)
        {
            byte* pD = (byte*)pDest;
            byte* pS = (byte*)pSrc;
            for (uint i = 0; i < nSize; i++)
            {
                pD[i] = pS[i];
            }
        }

        /// <summary>
        /// Return reference counter
        /// </summary>
        /// <returns>pointer to reference counter</returns>
        protected unsafe int* GetRefCount()
        {
            Lock();
            int* pRefCount;

            pRefCount = m_pRefCount;
            Unlock();

            return pRefCount;
        }

        /// <summary>
        /// Replace reference counter
        /// </summary>
        /// <param name="pRefCount"></param>
        protected unsafe void SetRefCount(int* pRefCount)
        {
            Lock();
            m_pRefCount = pRefCount;
            Unlock();
        }

        /// <summary>
        /// Fill an IPSize structure with the given parameters
        /// </summary>
        /// <param name="roi">Size to fill</param>
        /// <param name="x">x offset</param>
        /// <param name="y">y offset</param>
        /// <param name="w">width</param>
        /// <param name="h">height</param>
        protected void FillROISize(ref JallaNex.IPSize roi, int x, int y, int w, int h)
        {
            roi.nOffsX = x;
            roi.nOffsY = y;
            roi.nWndClientWidth = w;
            roi.nROIWidth  = w;
            roi.nWidth  = w;
            roi.nWndClientHeight = h;
            roi.nROIHeight = h;
            roi.nHeight  = h;
        }

        /// <summary>
        /// Decrement ref count and if ref count is 0, delete buffer
        /// </summary>
        protected unsafe void DecRef()
        {
            Lock();
            if (m_pRefCount != null)
            {
                // Zero means this was the last image holding the buffer.
                if (0 == System.Threading.Interlocked.Decrement(ref *m_pRefCount))
                {
                    // An external buffer belongs to the caller and is never freed here; only the
                    // counter is.
                    if (!m_bExternalBuffer)
                    {

                        byte* bul = (byte*)m_pImgBuf.ToPointer();
                        FreeNative(bul);
                        m_pImgBuf = new System.IntPtr(0);

                    }

                    FreeNative(m_pRefCount);
                    m_pRefCount = null;
                }
            }
            Unlock();
        }

        /// <summary>
        /// Copy properties of given image
        /// </summary>
        /// <param name="pSrcImg"></param>
        protected virtual void CopyProperties(SyriZa pSrcImg)
        {
            Lock();
            m_nW = pSrcImg.m_nW;
            m_nH = pSrcImg.m_nH;
            m_nBPP = pSrcImg.m_nBPP;
            m_nNumChannels = pSrcImg.m_nNumChannels;
            m_nUsedBits = pSrcImg.m_nUsedBits;
            Unlock();
        }

        /// <summary>
        /// Create a new image
        /// </summary>
        /// <param name="w">width</param>
        /// <param name="h">height</param>
        /// <param name="nBPP">byte per pixel</param>
        /// <returns>error code</returns>
        protected unsafe int CreateImg_Internal(uint w, uint h, int nBPP)
        {
            Lock();
            // Monitor locks are reentrant on the same thread, so DecRef can take the lock again
            // inside this one. The old share is released before the fields are overwritten,
            // because afterwards the old buffer and counter pointers would be gone.
            DecRef();

            int nErr;

            m_bExternalBuffer = false;
            m_nW = w;
            m_nH = h;
            m_nBPP = nBPP;
            // Used bits are bytes per pixel times 8, for example 2 gives 16.
            m_nUsedBits = m_nBPP << 3;
            m_nNumChannels = 1;

            // Byte size, for example 640 x 480 x 2 = 614400. In the default unchecked context the
            // uint product wraps on overflow.
            uint nSize = w * h * (uint)nBPP;
            byte* pData = (byte*)AllocNative(nSize);
            FillZero(pData, nSize);
            System.IntPtr nExt=new System.IntPtr(pData);
            m_pImgBuf = nExt;
            // The counter lives in native memory so that every image sharing the buffer sees the
            // same value. It starts at 1 for this image.
            m_pRefCount = (int*)(AllocNative(sizeof(int)));
            if (m_pRefCount != null)
            {
                *m_pRefCount = 1;
            }
            else
            {
                m_pRefCount = null;
            }
            Unlock();

            nErr = SyriZaErrors.IMAGE_NOERR;

            return nErr;
        }
        /// <summary>
        /// Assign a new image to the current image
        /// </summary>
        /// <param name="pSrcImg"></param>
        /// <returns>error code</returns>
        protected unsafe int AssignImg_Internal(SyriZa pSrcImg)
        {
            int nErr;

            // Self-assignment returns early. Otherwise DecRef could free the buffer, when the
            // count is 1, just before it is shared again.
            if (this == pSrcImg)
            {
                nErr = SyriZaErrors.IMAGE_NOERR;
            }
            else
            {
                Lock();
                DecRef();
                m_bExternalBuffer = pSrcImg.m_bExternalBuffer;
                CopyProperties(pSrcImg);
                m_pImgBuf = pSrcImg.m_pImgBuf;
                // The source's native counter is shared and raised, so the buffer is freed only
                // when the last holder calls DecRef.
                m_pRefCount = pSrcImg.m_pRefCount;
                if (m_pRefCount != null)
                {
                    System.Threading.Interlocked.Increment(ref *m_pRefCount);
                }
                Unlock();
                nErr = SyriZaErrors.IMAGE_NOERR;
            }

            return nErr;
        }
        /// <summary>
        /// Copy an image into current image
        /// </summary>
        /// <param name="pSrcImg"></param>
        /// <returns>error code</returns>
        protected unsafe int CopyImg_Internal(SyriZa pSrcImg)
        {
            Lock();

            int nErr;

            // CreateImg drops the current share and allocates a fresh zeroed buffer, so the result
            // never shares memory with the source.
            nErr = CreateImg(pSrcImg.m_nW, pSrcImg.m_nH, pSrcImg.m_nBPP);

            // The byte count uses this image's fields, which CreateImg has just set to the
            // source's values.
            CopyNative(m_pImgBuf.ToPointer(), pSrcImg.m_pImgBuf.ToPointer(), m_nW * m_nH * (uint)m_nBPP);

            Unlock();

            return nErr;
        }
        /// <summary>
        /// Move an image to the current image
        /// </summary>
        /// <param name="pSrcImg"></param>
        /// <returns>error code</returns>
        protected unsafe int MoveImg_Internal(SyriZa pSrcImg)
        {
            Lock();
            DecRef();
            m_bExternalBuffer = pSrcImg.m_bExternalBuffer;
            CopyProperties(pSrcImg);
            m_pImgBuf = pSrcImg.m_pImgBuf;
            m_pRefCount = pSrcImg.m_pRefCount;
            // The source is left with no counter and no buffer, so its later DecRef or Dispose
            // releases nothing. The count stays unchanged because the one share moves instead of
            // being duplicated.
            pSrcImg.m_pRefCount = null;
            pSrcImg.m_pImgBuf = new System.IntPtr(0);
            Unlock();

            return SyriZaErrors.IMAGE_NOERR;
        }

        /// <summary>
        /// Sets up the lock and an empty state, so the DecRef inside AssignImg finds a null counter
        /// and releases nothing.
        /// </summary>
        protected unsafe int SyriZa_CopyConstr_Internal(SyriZa pSrcImg)
        {
            int nRes;
            System.ValueType m_lock1 = new System.IntPtr(0);
            m_lock = m_lock1;
            m_pImgBuf = new System.IntPtr(0);
            m_pRefCount = null;
            nRes = AssignImg(pSrcImg);

            return nRes;
        }

        #region Properties
        /// <summary>
        /// Number of Channels
        /// </summary>
        /// <value>read-only</value>
        public virtual uint NumChannels
        {
            get
            {
                Lock();
                uint val = (uint)m_nNumChannels;
                Unlock();
                return val;
            }
        }
        /// <summary>
        /// Size of buffer in byte
        /// </summary>
        /// <value>read-only</value>
        public virtual uint Size
        {
            get
            {
                Lock();
                // Same w * h * bytes-per-pixel product as the allocation.
                uint val = m_nW * m_nH * (uint)m_nBPP;
                Unlock();
                return val;
            }
        }
        /// <summary>
        /// Width of image
        /// </summary>
        /// <value>read-only</value>
        public virtual uint Width
        {
            get
            {
                Lock();
                uint val = m_nW;
                Unlock();
                return val;
            }
        }
        /// <summary>
        /// height of image
        /// </summary>
        /// <value>read-only</value>
        public virtual uint Height
        {
            get
            {
                Lock();
                uint val = m_nH;
                Unlock();
                return val;
            }
        }
        /// <summary>
        /// bytes per pixel
        /// </summary>
        /// <value>read-only</value>
        public virtual int BytesPerPixel
        {
            get
            {
                Lock();
                int val = m_nBPP;
                Unlock();
                return val;
            }
        }
        /// <summary>
        /// Buffer allocated by image
        /// </summary>
        /// <value>read-only</value>
        public virtual System.IntPtr ImgBuffer
        {
            get
            {
                Lock();
                System.IntPtr val = m_pImgBuf;
                Unlock();
                return val;
            }
        }
        /// <summary>
        /// External buffer
        /// </summary>
        /// <value>read-only</value>
        public virtual bool ExternalBuffer
        {
            get
            {
                Lock();
                bool val = m_bExternalBuffer;
                Unlock();
                return val;
            }
        }
        /// <summary>
        /// Current ref count
        /// </summary>
        /// <value>read-only</value>
        public virtual unsafe int RefCount
        {
            get
            {
                Lock();
                int val;
                // A null counter marks an empty or moved-from image, which is reported as 0.
                if (m_pRefCount != null)
                {
                    val = *m_pRefCount;
                }
                else
                {
                    val = 0;
                }
                Unlock();
                return val;
            }
        }
        #endregion
        /// <summary>
        /// SyriZa Constructor
        /// </summary>
        /// <param name="w">width</param>
        /// <param name="h">height</param>
        /// <param name="nBPP">byte per pixel</param>
        public SyriZa(uint w, uint h, int nBPP)
        {

            // Boxing happens once here, and every later Lock and Unlock uses this one object. A
            // fresh box would be a different monitor.
            System.ValueType m_lock1 = new System.IntPtr(0);
            m_lock = m_lock1;
            // This is a virtual call, so a derived override runs before the derived constructor
            // body.
            CreateImg(w, h, nBPP);
        }
        /// <summary>
        /// SyriZa Constructor
        /// </summary>
        public unsafe SyriZa()
        {
            System.ValueType m_lock1 = new System.IntPtr(0);
            m_lock = m_lock1;
            m_nW = 0;
            m_nH = 0;
            // The empty default is 1 byte per pixel and 8 used bits, with no buffer and no
            // counter, so the first DecRef has nothing to release.
            m_nBPP = 1;
            m_nUsedBits = m_nBPP << 3;
            m_pImgBuf = new System.IntPtr(0);
            m_pRefCount = null;
            m_bExternalBuffer = false;
            m_nNumChannels = 1;

            JallaNex.IPSize roi = new JallaNex.IPSize();
            FillROISize(ref roi, 0, 0, (int)m_nW, (int)m_nH);
        }


        #region IDisposable Members

        /// <summary>
        /// Sweep away all
        /// </summary>
        private void DisposeManaged()
        {
            ReleaseUnmanaged();
        }
        /// <summary>
        /// object destroyer
        /// </summary>
        private void ReleaseUnmanaged()
        {
            DecRef();
            System.IDisposable disposable = m_lock as System.IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        #region reimplementation
        /// <summary>
        /// Create an image and copy the given bits into image (create internal image!)
        /// </summary>
        /// <param name="w">width</param>
        /// <param name="h">height</param>
        /// <param name="nBPP">byte per pixel</param>
        /// <param name="pBuf">pointer on buffer</param>
        /// <returns>error code</returns>
        public virtual unsafe int CreateImg(uint w, uint h, int nBPP, System.IntPtr pBuf)
        {
            Lock();

            int nErr;

            nErr = CreateImg(w, h, nBPP);
            // pBuf must hold at least w * h * nBPP bytes. The copy comes after CreateImg because
            // that call allocates the destination.
            CopyNative(this.m_pImgBuf.ToPointer(), pBuf.ToPointer(), w * h * (uint)nBPP);

            Unlock();

            return nErr;

        }


        public virtual int CreateImg(uint w, uint h, int nBPP)
        {
            int _tmp0_tmp = CreateImg_Internal(w, h, nBPP);

            return _tmp0_tmp;
        }

        /// <summary>
        /// Assign a new image to the current image
        /// </summary>
        /// <param name="pSrcImg">Source image</param>
        /// <returns></returns>

        public int AssignImg(SyriZa pSrcImg)
        {
            int _tmp0_tmp = AssignImg_Internal(pSrcImg);

            return _tmp0_tmp;
        }

        /// <summary>
        /// Binds the outside buffer without copying it. The caller keeps ownership and must keep
        /// the buffer alive while any image sharing it exists. A counter is still allocated so the
        /// binding can be shared through AssignImg.
        /// </summary>
        public virtual unsafe int AssignImg(uint w, uint h, int nBPP, System.IntPtr pExternalBuf)
        {
            Lock();
            DecRef();
            m_bExternalBuffer = true;
            m_nW = w;
            m_nH = h;
            m_nBPP = nBPP;
            m_nUsedBits = m_nBPP << 3;
            m_pImgBuf = pExternalBuf;
            m_pRefCount = (int*)(AllocNative(sizeof(int)));
            if (m_pRefCount != null)
            {
                *m_pRefCount = 1;
            }
            else
            {
                m_pRefCount = null;
            }
            Unlock();

            return SyriZaErrors.IMAGE_NOERR;

        }

        public int CopyImg(SyriZa pSrcImg)
        {
            int _tmp0_tmp = CopyImg_Internal(pSrcImg);

            return _tmp0_tmp;
        }

        public int MoveImg(SyriZa pSrcImg)
        {
            int _tmp0_tmp = MoveImg_Internal(pSrcImg);

            return _tmp0_tmp;
        }

        public virtual unsafe int DeleteImg()
        {
            Lock();
            DecRef();
            // DecRef clears these only when the count reaches zero. Clearing them here also
            // detaches this image when others still hold the buffer.
            m_pRefCount = null;
            m_pImgBuf = new System.IntPtr(0);
            Unlock();

            return SyriZaErrors.IMAGE_NOERR;
        }
        /// <summary>
        /// Lock this image
        /// </summary>
        protected void Lock()
        {
            System.Threading.Monitor.Enter(m_lock);
        }
        /// <summary>
        /// Unlock this image
        /// </summary>
        protected void Unlock()
        {
            System.Threading.Monitor.Exit(m_lock);
        }
        /// <summary>
        /// Actually perform the Dispose logic
        /// </summary>
        /// <param name="b">Disposing true/false</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool b)
        {
            // Both branches end in ReleaseUnmanaged, so each path releases this image's one share.
            if (b)
            {
                DisposeManaged();
                return;
            }
            ReleaseUnmanaged();
        }
        #endregion
        /// <summary>
        /// Dispose this
        /// </summary>
        /// <remarks>
        /// This is the way you should delete the image if you are using this from
        /// another .net language. This call forwards to the protected Dispose function.
        /// </remarks>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
