/*
 * Holds the most recent image for a display window and hands it on through wait handles to a
 * background thread. Images arrive from DisplayImage, LoadImageToDisplay and the acquisition-chain
 * callbacks. Each of these replaces the shared copy m_pImgCopy under the base-class lock and then
 * signals m_evNewImgToDisplay, outside the lock. Handlers are attached to the image operations and
 * image chains listed in global lists for this instance, and flags record what is attached so that
 * handlers are not added twice. Dispose releases the thread and wait handles before the base class
 * cleans up, and IPGDIInitXml reports the same "IPGDI" role that the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using DeviceError;

using EvreBex;
using ValmeVan;
using JallaNex;
using LANSATO;


#pragma warning disable 1591,1570 //missing XML comment for publicly visible type or member

[ComVisible(true)]
public unsafe partial class LPKFIPGDI : ValmeVan.GALDELIOImagingPluginBase,
                                         IIPDrawWindow
{
    /// <summary>
    /// Maps each image chain to whether this object's handlers are currently attached to it. A
    /// chain must already be a key before RegisterImgChainEvents will attach anything to it.
    /// </summary>
    private Dictionary<IImgChain, bool> m_pImgChainEventsRegistered;

    /// <summary>
    /// The chain last passed to RegisterImgChainEvents, or null after any chain is unregistered.
    /// </summary>
    private IImgChain m_pDisplayedImgChain;

    /// <summary>
    /// True once the parameterless RegisterIpOpEvents has run, so the next call removes the old
    /// subscriptions first and UnRegisterIpOpEvents knows there is something to remove.
    /// </summary>
    private bool m_bIPOpEventsRegistered;

    private IIPManualMeasure m_pIFManualMeasure;
    private IIPGraphics m_pIFGraphics;
   
    /// <summary>
    /// Native window pointer; null means there is no window, and SignalNewResults then skips the
    /// redraw.
    /// </summary>
    private CIPGraphicsWndIF* m_pGDIWnd;
   

    private Infrastructure.GALDELIOThread m_pImgToDisplayThread;
    private System.Threading.EventWaitHandle m_evStopImgToDisplayThread;
    private System.Threading.EventWaitHandle m_evNewImgToDisplay;

    /// <summary>
    /// Auto-reset handle set by SignalDispThreadRunsEmpty and awaited by SetDispThreadRunEmpty; it
    /// pairs with the command handle below.
    /// </summary>
    private System.Threading.EventWaitHandle m_evDispThreadRunsEmpty;
    private System.Threading.EventWaitHandle m_evDispThreadRunEmptyCmd;
    private bool m_bDispThreadRunsEmpty;

    /// <summary>
    /// Plain flag kept under the lock and exposed through DisplaySuspended.
    /// </summary>
    private bool m_bDisplaySuspended;

    /// <summary>
    /// The image currently held for display. Every producer frees it and replaces it while holding
    /// the lock, and readers hand out copies of it, never the object itself.
    /// </summary>
    private EvreBex.SyriZa m_pImgCopy;

    /// <summary>
    /// Puts the display thread into, or takes it out of, the "run empty" state and records that
    /// state in m_bDispThreadRunsEmpty.
    /// </summary>
    private void SetDispThreadRunEmpty(bool bEmpty)
    {
        if(bEmpty)
        {
            // When the thread is not running there is nobody to answer the command, so only the
            // flag is set.
            if(!m_pImgToDisplayThread.IsThreadRunning())
            {
                Lock();
                m_bDispThreadRunsEmpty = bEmpty;
                Unlock();
                
            }
            else
            {
                // Sends the command and waits up to 1000 ms for SignalDispThreadRunsEmpty. After a
                // timeout the flag is still set to true, so callers continue as if the thread had
                // gone empty.
                m_evDispThreadRunEmptyCmd.Set();
                
                bool bRet=m_evDispThreadRunsEmpty.WaitOne(1000,false);
                if(!bRet)
                {
                    System.Diagnostics.Trace.TraceInformation("LPKFIPGDI::SetDispThreadRunEmpty: Timeout waiting for thread running empty");
                }
                Lock();
                m_bDispThreadRunsEmpty = true;
                Unlock();
            }            
           
        }
        else
        {
            // A zero-timeout wait on the auto-reset command handle clears any command still
            // pending without blocking, so a stale "run empty" request is not picked up after the
            // state is turned off.
            m_evDispThreadRunEmptyCmd.WaitOne(0,false);
            Lock();
            m_bDispThreadRunsEmpty = false;
            Unlock();
        }
    }

    private bool IsDispThreadRunningEmpty()
    {
        Lock();
       
        bool bRunning=m_bDispThreadRunsEmpty;
        Unlock();
        return bRunning;
    }


    /// <summary>
    /// Sets the flag before it sets the handle, so a caller woken in SetDispThreadRunEmpty sees the
    /// flag already true.
    /// </summary>
    private void  SignalDispThreadRunsEmpty()
    {
        Lock();
        m_bDispThreadRunsEmpty = true;
        Unlock();
        m_evDispThreadRunsEmpty.Set();
    }
    

    /// <summary>
    /// Releases the held image and leaves the field null. It can be called when no image is held.
    /// Callers that already hold the lock call it so that freeing the old image and storing the new
    /// one form one step for other threads.
    /// </summary>
    private void FreeImgCopy()
    {
        Lock();
        if(m_pImgCopy!=null)
        {
            // DeleteImg runs before Dispose, and Dispose is called only if the image type
            // implements IDisposable.
            m_pImgCopy.DeleteImg();
            IDisposable pIDispose;
            pIDispose = m_pImgCopy as IDisposable;
            if (pIDispose != null)
            {
                pIDispose.Dispose();
            }              
        }
        m_pImgCopy = null;
        Unlock();
    }

   

    /// <summary>
    /// Builds the empty registration table and the wait handles, and subscribes TF_SetImgToDisplay
    /// to the thread object's delegate event.
    /// </summary>
    public LPKFIPGDI() : base()
    {
        bool bConstrOK = false;

        try
        {
        
            m_pImgChainEventsRegistered = new Dictionary<IImgChain, bool>();
            m_bIPOpEventsRegistered = false;
            m_pGDIWnd = null;
            m_strRoleName = "IPGDI";

            m_pIFManualMeasure = null;
            m_pIFGraphics = null;

            m_pImgCopy = null;

            // The stop handle is manual-reset, so once set it stays set for every later wait. The
            // new-image handle is auto-reset, so several Set calls before a wait collapse into a
            // single wake-up.
            m_evStopImgToDisplayThread = new System.Threading.EventWaitHandle(false,System.Threading.EventResetMode.ManualReset);
            m_evNewImgToDisplay = new System.Threading.EventWaitHandle(false,System.Threading.EventResetMode.AutoReset);

            m_evDispThreadRunEmptyCmd = new System.Threading.EventWaitHandle(false,System.Threading.EventResetMode.AutoReset);
            m_evDispThreadRunsEmpty = new System.Threading.EventWaitHandle(false,System.Threading.EventResetMode.AutoReset);

            m_pImgToDisplayThread = new Infrastructure.GALDELIOThread();
            m_pImgToDisplayThread.OnThreadDelegateObjParam += new Infrastructure.GALDELIOThread.ThreadDelegateObjParam(TF_SetImgToDisplay);

            m_bDispThreadRunsEmpty = false;
            m_pDisplayedImgChain = null;

            m_bDisplaySuspended = false;

            
            // Reached only if nothing above threw. Otherwise the finally block disposes the base
            // object and the exception still propagates.
            bConstrOK = true;
        }
        finally
        {
            if (!bConstrOK)
            {
                base.Dispose(true);
            }
        }
    }

    /// <summary>
    /// Disposes the thread first and then each wait handle. Every field is set to null, so a second
    /// call finds nothing left to dispose.
    /// </summary>
    private void CleanupThreadAndSyncObj()
    {
        if (m_pImgToDisplayThread != null)
        {
            IDisposable pIDispose;
            pIDispose = m_pImgToDisplayThread;
            if (pIDispose != null)
            {
                pIDispose.Dispose();
            }
        }
        m_pImgToDisplayThread = null;

        if (m_evStopImgToDisplayThread != null)
        {
            IDisposable pIDispose;
            pIDispose = m_evStopImgToDisplayThread;
            if (pIDispose != null)
            {
                pIDispose.Dispose();
            }
        }
        m_evStopImgToDisplayThread = null;

        if (m_evNewImgToDisplay != null)
        {
            IDisposable pIDispose;
            pIDispose = m_evNewImgToDisplay;
            if (pIDispose != null)
            {
                pIDispose.Dispose();
            }
        }
        m_evNewImgToDisplay = null;

        if (m_evDispThreadRunsEmpty != null)
        {
            IDisposable pIDispose;
            pIDispose = m_evDispThreadRunsEmpty;
            if (pIDispose != null)
            {
                pIDispose.Dispose();
            }
        }
        m_evDispThreadRunsEmpty = null;

        if (m_evDispThreadRunEmptyCmd != null)
        {
            IDisposable pIDispose;
            pIDispose = m_evDispThreadRunEmptyCmd;
            if (pIDispose != null)
            {
                pIDispose.Dispose();
            }
        }
        m_evDispThreadRunEmptyCmd = null;
    }

    private void Cleanup()
    {
        CleanupThreadAndSyncObj();
    }

    /// <summary>
    /// Returns the stored manual-measure or graphics interface, which stays null until it is
    /// assigned. Any other type is resolved by GetInterfaceImpl against this object.
    /// </summary>
    public override object GetInterface(Type pType)
    {
        bool bret=true;

        object pInterface = null;

        pInterface = null;

        Lock();

        // bret is always true, so this compares true with the result of Equals; it is a plain
        // type-equality test.
        if (bret == pType.Equals(typeof(IIPManualMeasure)))//manual
        {
            pInterface = m_pIFManualMeasure;
        }
        else if (bret == pType.Equals(typeof(IIPGraphics)))
        {
            pInterface = m_pIFGraphics;
        }
        else
        {
            pInterface = new Infrastructure.GetInterfaceImpl().op_FunctionCall(pType, this);
        }

        Unlock();

        return pInterface;
    }

    /// <summary>
    /// Queues Init on the thread pool and returns at once. Callers must not assume that
    /// initialisation has finished when this returns.
    /// </summary>
    public override void StartInit(object parameter)
    {
        System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.Init), parameter);
    }

    /// <summary>
    /// The display control argument is not used; the call goes straight to the overload without it.
    /// </summary>
    public virtual int InitDispWindow(System.IntPtr hParentWindow,
                                  IImageDisplayControl pControl,
                                  int x, int y, int w, int h,
                                  string strWndName)
    {
        return InitDispWindow(hParentWindow, x, y, w, h,
                               strWndName);

    }

    public virtual void DeInitDispWindow()
    {
        Lock();
        DeInit_Internal();
        Unlock();
        System.Diagnostics.Trace.TraceInformation("LPKFIPGDI::DeInitDispWindow");
    }
   

    /// <summary>
    /// Fails an assertion in debug builds and does nothing in release builds.
    /// </summary>
    public virtual void drawROI(System.Drawing.Graphics pGraphics, JallaNex.IPSize roi)
    {
        System.Diagnostics.Debug.Assert(false);
    }

    /// <summary>
    /// Always reports false. The setter only fails an assertion in debug builds and changes
    /// nothing.
    /// </summary>
    public virtual bool EnableControlDraw
    {
        get
        {
            bool bRet = false;

            return bRet;
        }
        set
        {
            System.Diagnostics.Debug.Assert(false, "LPKFIPGDI does not support overlay control draw!");
        }
    }

    public virtual bool OperatorOverlaySuspended
    {
        get
        {
            bool bRet = false;
            return bRet;
        }
        set
        {
            System.Diagnostics.Debug.Assert(false, "LPKFIPGDI does not support overlay control draw!");
        }
    }

    public virtual IImageDisplayControl ImageDisplayControl
    {
        get
        {
            IImageDisplayControl pRet;
            pRet = null;

            return pRet;
        }
    }

    /// <summary>
    /// Each call adds another subscription, so calling it twice for the same operation makes
    /// OnNewOpResults run twice per event.
    /// </summary>
    public virtual void RegisterIpOpEvents(IImageOpBase pOp)
    {   
        pOp.OnNewResults += new IImageOpBase.NewResultsDelegate(this.OnNewOpResults);
    }
    public virtual void RegisterIpOpEvents()
    {
        List<IImageOpBase> pList;
        IImageOpBase pCurObj;

        Infrastructure.GALDELIOGlobalList<IImageOpBase> pGlobalImgOpList=null;

        pList = null;
        pCurObj = null;
        Lock();
        bool bIPOpsRegistered=m_bIPOpEventsRegistered;
        Unlock();

        // Removes the subscriptions from the previous call first, so repeated calls leave each
        // listed operation with exactly one handler from this object.
        if(bIPOpsRegistered )
        {
            UnRegisterIpOpEvents();
        }
    
        pGlobalImgOpList = Infrastructure.GALDELIOGlobalList<IImageOpBase>.GetObj();
        pList = pGlobalImgOpList.GetList(this.InstanceIndex);

        if (pList != null)
        {
            List<IImageOpBase>.Enumerator pIter;
            for (pIter = pList.GetEnumerator(); pIter.MoveNext(); )
            {
                pCurObj = pIter.Current;

                pCurObj.OnNewResults += new IImageOpBase.NewResultsDelegate(this.OnNewOpResults);
            }
        }

        Lock();
        // The flag is set even when the list for this instance is null.
        m_bIPOpEventsRegistered = true;
        Unlock();
    }

    public virtual void UnRegisterIpOpEvents(IImageOpBase pOp)
    {
        // Removal works with a fresh delegate because delegates compare equal when they share the
        // same target and method.
        pOp.OnNewResults -= new IImageOpBase.NewResultsDelegate(this.OnNewOpResults);
    }

    public virtual void UnRegisterIpOpEvents()
    {
        List<IImageOpBase> pList;
        IImageOpBase pCurObj;
        Infrastructure.GALDELIOGlobalList<IImageOpBase> pGlobalImgOpList = null; ;
        pList = null;
        pCurObj = null;


        Lock();
        bool bIPOpsRegistered = m_bIPOpEventsRegistered;
        Unlock();

        // Returns if the parameterless register has not run, or if the subscriptions were already
        // removed.
        if (!bIPOpsRegistered)
        {
            return;
        }

        pGlobalImgOpList = Infrastructure.GALDELIOGlobalList<IImageOpBase>.GetObj();
        pList = pGlobalImgOpList.GetList(this.InstanceIndex);

        if (pList != null)
        {
            List<IImageOpBase>.Enumerator pIter;
            for (pIter = pList.GetEnumerator(); pIter.MoveNext(); )
            {
                pCurObj = pIter.Current;
                pCurObj.OnNewResults -= new IImageOpBase.NewResultsDelegate(this.OnNewOpResults);
            }
        }

        Lock();
        m_bIPOpEventsRegistered = false;
        Unlock();
    }

    public virtual event IIPDrawWindow.WndChangedDelegate OnWndChanged;

   

    /// <summary>
    /// Asks the native window to redraw. The lock keeps m_pGDIWnd from changing during the call.
    /// </summary>
    public virtual void SignalNewResults()
    {
        Lock();
        if (m_pGDIWnd != null)
            CIPGraphicsWndIF.Redraw(m_pGDIWnd);
        Unlock();
    }


    /// <summary>
    /// Copies the given image into a fresh image owned by this object, so the caller may reuse or
    /// free its own image afterwards.
    /// </summary>
    public virtual void DisplayImage(SyriZa pImg)
    {
        if (pImg == null)
        {
            return;
        }
        Lock();

        FreeImgCopy();

        // The layout of the copy follows the channel count: 1 channel gives a grey image with the
        // source's bytes per pixel, 3 channels give a colour image with mode value 4, and 4
        // channels give mode value 5.
        if (pImg.NumChannels == 1)
        {
            m_pImgCopy = GALDELIOCreateImage.CreateGALDELIOGreyImage((int)pImg.Width, (int)pImg.Height, pImg.BytesPerPixel);
        }
        else if (pImg.NumChannels == 3)
        {
            m_pImgCopy = GALDELIOCreateImage.CreateSyriZa((int)pImg.Width, (int)pImg.Height, 4);
        }
        else if (pImg.NumChannels == 4)
        {
            m_pImgCopy = GALDELIOCreateImage.CreateSyriZa((int)pImg.Width, (int)pImg.Height, 5);

        }

        // For any other channel count the copy is left null and nothing is copied.
        if (m_pImgCopy != null)
        {
            m_pImgCopy.CopyImg(pImg);
        }

        Unlock();

        // Signalled outside the lock and whether or not a copy was made.
        m_evNewImgToDisplay.Set();

    }

    /// <summary>
    /// Returns IIPDRAW_NOT_READY when no image is held. Otherwise the image is written through the
    /// "*.bmp" serializer, and IIPDRAW_NOERR is returned whatever SaveImage did.
    /// </summary>
    public virtual int SaveDisplayedImage(string strFileName)
    {
        GALDELIODefImgSerializer pSerializer = null;
        int iRet = IIPDrawWindowErrors.IIPDRAW_NOT_READY;
        Lock();
        if (m_pImgCopy != null)
        {
            pSerializer = new GALDELIODefImgSerializer("*.bmp");
            pSerializer.SaveImage(m_pImgCopy, strFileName);

            IDisposable pIDispose;
            pIDispose = pSerializer as IDisposable;
            if (pIDispose != null)
            {
                pIDispose.Dispose();
            }

            iRet = IIPDrawWindowErrors.IIPDRAW_NOERR;
        }
        Unlock();
        return iRet;
    }

    public virtual int LoadImageToDisplay(string strFileName)
    {
        int iRet;
        GALDELIODefImgSerializer pSerializer = null;

        iRet = IIPDrawWindowErrors.IIPDRAW_NOT_READY;

        Lock();
        // The current image is freed before the read, so a failed read leaves no image at all and
        // returns IIPDRAW_NOT_READY.
        FreeImgCopy();

        pSerializer = new GALDELIODefImgSerializer("*.bmp");
        m_pImgCopy = pSerializer.ReadImage(strFileName);

        IDisposable pIDispose;
        pIDispose = pSerializer as IDisposable;
        if (pIDispose != null)
        {
            pIDispose.Dispose();
        }

        if (m_pImgCopy != null)
        {
            iRet = IIPDrawWindowErrors.IIPDRAW_NOERR;
        }
        Unlock();


        // The new-image handle is signalled only when the read produced an image.
        if (iRet == IIPDrawWindowErrors.IIPDRAW_NOERR)
        {
            m_evNewImgToDisplay.Set();
        }

        return iRet;
       
    }

    public virtual IImgChain DisplayedImgChain
    {
        get
        {
            IImgChain pImgChain = null;

            Lock();
            pImgChain = m_pDisplayedImgChain;
            Unlock();

            return pImgChain;
        }
    }

    /// <summary>
    /// Returns a new copy built with the same channel mapping as DisplayImage, so the caller never
    /// shares the held buffer. Returns null when no image is held.
    /// </summary>
    public virtual SyriZa GetDisplayedImage()
    {
        SyriZa pImgRet = null;

        pImgRet = null;

        Lock();
        if (m_pImgCopy != null)
        {
            if (m_pImgCopy.NumChannels == 1)
            {
                pImgRet = GALDELIOCreateImage.CreateGALDELIOGreyImage((int)m_pImgCopy.Width, (int)m_pImgCopy.Height, m_pImgCopy.BytesPerPixel);
            }
            else if (m_pImgCopy.NumChannels == 3)
            {
                pImgRet = GALDELIOCreateImage.CreateSyriZa((int)m_pImgCopy.Width, (int)m_pImgCopy.Height, 4);
            }
            else if (m_pImgCopy.NumChannels == 4)
            {
                pImgRet = GALDELIOCreateImage.CreateSyriZa((int)m_pImgCopy.Width, (int)m_pImgCopy.Height, 5);
            }
            pImgRet.CopyImg(m_pImgCopy);
        }
        Unlock();

        return pImgRet;

    }
   

    public virtual bool DisplaySuspended
    {
        get
        {
            Lock();
            bool bIsSuspended = m_bDisplaySuspended;
            Unlock();

            return bIsSuspended;
        }
        set
        {
            Lock();
            m_bDisplaySuspended = value;
            Unlock();

        }
    }

    

   

    /// <summary>
    /// Attaches the acquisition handlers to a chain that is already a key in
    /// m_pImgChainEventsRegistered. Keys already marked true are not subscribed again. The chain
    /// must implement IImgAcquisition, or the cast throws InvalidCastException.
    /// </summary>
    private void RegisterImgChainEvents(IImgChain pImgChain)
    {
        Lock();
        if (m_pImgChainEventsRegistered.ContainsKey(pImgChain))
        {
            // For a new subscription, five handlers are attached at once, including the ROI change
            // handler on the chain's ROIRef, and the key is then marked true.
            if (m_pImgChainEventsRegistered[pImgChain] == false)
            {
                ((IImgAcquisition)pImgChain).OnAcqStateChanged += new IImgAcquisition.AcqStateChanged(this.OnAcqStateChanged);
                ((IImgAcquisition)pImgChain).OnSnapReady += new IImgAcquisition.SnapReady(OnSnapReady);
                ((IImgAcquisition)pImgChain).OnSnapNAndIntegrateReady += new IImgAcquisition.SnapReady(OnSnapNAndIntegrateReady);
                ((IImgAcquisition)pImgChain).OnContinousAcqFrameReady += new IImgAcquisition.ContinousAcqFrameReady(OnContinousAcqFrameReady);
                ((IImgAcquisition)pImgChain).ROIRef.ROIChanged += new IROI.ROIChangedDelegate(OnChangeROI);
               

                m_pImgChainEventsRegistered[pImgChain] = true;
            }

            // Set for every known chain, including one that was already registered, so the last
            // chain processed becomes the displayed chain.
            m_pDisplayedImgChain = pImgChain;

        }
        Unlock();
    }
   

    /// <summary>
    /// Registers every chain in the global list for this instance. For example, with the list [A,
    /// B] and both chains known, both are subscribed and m_pDisplayedImgChain ends as B.
    /// </summary>
    private void RegisterImgChainEvents()
    {
        List<IImgChain> pList;
        IImgChain pCurObj;
        Infrastructure.GALDELIOGlobalList<IImgChain> pGlobalImgChainList = null;
        pList = null;
        pCurObj = null;


        pGlobalImgChainList = Infrastructure.GALDELIOGlobalList<IImgChain>.GetObj();
        pList = pGlobalImgChainList.GetList(this.InstanceIndex);

        if (pList != null)
        {
            List<IImgChain>.Enumerator pIter;
            for (pIter = pList.GetEnumerator(); pIter.MoveNext(); )
            {
                pCurObj = pIter.Current;
                RegisterImgChainEvents(pCurObj);

            }
        }


    }

    /// <summary>
    /// Detaches the same five handlers and marks the chain false.
    /// </summary>
    private void UnRegisterImgChainEvents(IImgChain pImgChain)
    {
        Lock();
        if (m_pImgChainEventsRegistered.ContainsKey(pImgChain) == true)
        {
            if (m_pImgChainEventsRegistered[pImgChain] == true)
            {
                ((IImgAcquisition)pImgChain).OnAcqStateChanged -= new IImgAcquisition.AcqStateChanged(this.OnAcqStateChanged);
                ((IImgAcquisition)pImgChain).OnSnapReady -= new IImgAcquisition.SnapReady(OnSnapReady);
                ((IImgAcquisition)pImgChain).OnSnapNAndIntegrateReady -= new IImgAcquisition.SnapReady(OnSnapNAndIntegrateReady);
                ((IImgAcquisition)pImgChain).OnContinousAcqFrameReady -= new IImgAcquisition.ContinousAcqFrameReady(OnContinousAcqFrameReady);
                ((IImgAcquisition)pImgChain).ROIRef.ROIChanged -= new IROI.ROIChangedDelegate(OnChangeROI);    
    
                m_pImgChainEventsRegistered[pImgChain] = false;
            }
            // Clears the displayed chain whenever a known chain is unregistered, even one that was
            // not being displayed.
            m_pDisplayedImgChain = null;
        }
        Unlock();
    }

    private void UnRegisterImgChainEvents()
    {
        List<IImgChain> pList;
        IImgChain pCurObj;
        Infrastructure.GALDELIOGlobalList<IImgChain> pGlobalImgChainList = null;
        pList = null;
        pCurObj = null;


        pGlobalImgChainList = Infrastructure.GALDELIOGlobalList<IImgChain>.GetObj();
        pList = pGlobalImgChainList.GetList(this.InstanceIndex);

        if (pList != null)
        {
            List<IImgChain>.Enumerator pIter;
            for (pIter = pList.GetEnumerator(); pIter.MoveNext(); )
            {
                pCurObj = pIter.Current;
                UnRegisterImgChainEvents(pCurObj);
            }
        }
    }

    /// <summary>
    /// Returns false for chains that are not keys in the table.
    /// </summary>
    private bool AreImgChainEventsRegistered(IImgChain pImgChain)
    {
        bool bRet = false;
        Lock();
        if (m_pImgChainEventsRegistered.ContainsKey(pImgChain))
        {
            bRet = m_pImgChainEventsRegistered[pImgChain];
        }
        Unlock();

        return bRet;
    }

    private bool AnyImgChainEventsRegistered()
    {
        Lock();
        // ContainsValue scans every entry, so the cost grows with the number of chains.
        bool bRet=m_pImgChainEventsRegistered.ContainsValue(true);
        Unlock();
        return bRet;
    }
   

    /// <summary>
    /// Acquisition state changes are received but not acted on.
    /// </summary>
    private void OnAcqStateChanged(IImgAcquisition.EAcqState eAcqState)
    {

    }


    

    /// <summary>
    /// Ignores the frame when the error container holds any entry, or when the buffer is null or
    /// any size is zero or negative.
    /// </summary>
    private void OnSnapReady(IntPtr pBuffer, int nWidth, int nHeight, int nBPP,  IImgAcquisition.EImgChainColorMode eColorMode, IErrorContainer error)
    {
        if (error.Count == 0)
        {
            if ((pBuffer != IntPtr.Zero) && (nWidth > 0) && (nHeight > 0) && (nBPP > 0))
            {
                Lock();
                FreeImgCopy();

                // The colour mode, cast to int, selects the image layout. The copy length is width
                // × height × bytes per pixel; for example, 640 × 480 × 1 gives 307200 bytes.
                m_pImgCopy = GALDELIOCreateImage.CreateSyriZa(nWidth, nHeight, (int)eColorMode);
                IntPtr pImgBuffer = m_pImgCopy.ImgBuffer;
                Module1.memcpy(pImgBuffer.ToPointer(), pBuffer.ToPointer(), (uint)(nWidth * nHeight * nBPP));

                Unlock();
                // Signalled after the lock is released.
                m_evNewImgToDisplay.Set();
            }

        }
    }

    /// <summary>
    /// Follows the same checks, copy and signal as OnSnapReady.
    /// </summary>
    private void OnSnapNAndIntegrateReady(IntPtr pBuffer, int nWidth, int nHeight, int nBPP, IImgAcquisition.EImgChainColorMode eColorMode, IErrorContainer error)
    {
        if (error.Count == 0)
        {
            if ((pBuffer != IntPtr.Zero) && (nWidth > 0) && (nHeight > 0) && (nBPP > 0))
            {
                Lock();
                FreeImgCopy();
                m_pImgCopy = GALDELIOCreateImage.CreateSyriZa(nWidth, nHeight, (int)eColorMode);

                IntPtr pImgBuffer = m_pImgCopy.ImgBuffer;
                Module1.memcpy(pImgBuffer.ToPointer(), pBuffer.ToPointer(), (uint)(nWidth * nHeight * nBPP));

                Unlock();
                m_evNewImgToDisplay.Set();
            }

        }
    }

    /// <summary>
    /// Fetches the acquisition's last buffer and copies it while holding the lock, so no other
    /// producer can replace m_pImgCopy in between.
    /// </summary>
    private void OnContinousAcqFrameReady( IImgAcquisition pImgAcq, string strID)
    {
        IntPtr pBuffer;
        int w;
        int h;
        bool bNewImage = false;
        h = 0;
        w = 0;
        Lock();
        pBuffer = pImgAcq.GetLastBuffer(false);

        if (pBuffer != IntPtr.Zero)
        {
            IImgAcquisition.EImgChainColorMode eColorMode;
            int nBPP;
            // The rotated size is used, so w and h describe the frame after rotation. If this call
            // fails, the previous image is kept because FreeImgCopy is not reached.
            int iRet = pImgAcq.GetRotatedSize(ref w, ref h);
            if (iRet == IImgChainErrors.CAMCTRL_NOERR)
            {
                nBPP = (int)pImgAcq.BytesPerPixel;
                eColorMode = (IImgAcquisition.EImgChainColorMode)pImgAcq.ColorMode;
                FreeImgCopy();
                m_pImgCopy = GALDELIOCreateImage.CreateSyriZa(w, h, (int)eColorMode);
                IntPtr pImgBuffer = m_pImgCopy.ImgBuffer;
                // The byte count takes its bytes per pixel from the acquisition, not from the
                // created image.
                Module1.memcpy(pImgBuffer.ToPointer(), pBuffer.ToPointer(), (uint)(w * h * nBPP));
                bNewImage = true;
            }

        }

        Unlock();

        if (pBuffer == IntPtr.Zero)
        {
            System.Diagnostics.Trace.TraceInformation("LPKFIPGDI::OnContinousAcqFrameReady: GetLastBuffer returned nullptr");
        }

        // Signalled only when a new copy was made.
        if (bNewImage)
        {
            m_evNewImgToDisplay.Set();
        }
          
    }



    /// <summary>
    /// Both branches release the thread and the wait handles; the disposing branch goes through
    /// Cleanup. In either case base.Dispose runs from the finally block even if cleanup throws.
    /// </summary>
    protected override void Dispose(bool bDisposing)
    {
        
        if (bDisposing)
        {
            try
            {
                Cleanup();
            }
            finally
            {
                base.Dispose(bDisposing);
            }
        }
        else
        {
            try
            {
                CleanupThreadAndSyncObj();
            }
            finally
            {
               base.Dispose(bDisposing);
            }
        }
    }

}


public class IPGDIInitXml : IPGraphicsInitXml
{
    public IPGDIInitXml()
    {
    }

    /// <summary>
    /// Matches the role name that the LPKFIPGDI constructor assigns.
    /// </summary>
    public override string Role
    {
        get{ return "IPGDI";}
    }
}

#pragma warning restore 1591,1570
