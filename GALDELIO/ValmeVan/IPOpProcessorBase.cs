using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using EvreBex;


namespace ValmeVan
{
    #region public class LPKFIPOpProcessorBase : IIPOpProcessor
    public partial class LPKFIPOpProcessorBase : IIPOpProcessor, IDisposable
    {
        #region private Member
        private object m_lock;
        private JallaNex.IImgCalibration m_pCalibRef;

        private System.ValueType m_pImgDim;
        private System.ValueType m_pClientWndDim;
        #endregion

        #region protected Member
        protected IIPPanAndZoom m_pPanAndZoomProvider;
        protected bool m_bValid;
        protected IIPOpProcessorStratBase m_pStrat;
        protected List<IImageOpBase> m_pOps;
        protected IResultBase m_pResultBase;
        #endregion

        #region public methods
        public LPKFIPOpProcessorBase()
        {
            // A new processor starts invalid, with no strategy and no ops, and stays invalid until
            // Execute runs a strategy.
            m_bValid = false;
            m_lock = new object();
            
            m_pImgDim = null;
            m_pClientWndDim = null;
            
            m_pCalibRef = null;

            m_pStrat = null;
            m_pResultBase = null;
            m_pPanAndZoomProvider = null;

            m_pOps = new List<IImageOpBase>();
            m_pOps.Clear();
        }

        ~LPKFIPOpProcessorBase()
        {
            // The finalizer runs the same CleanUp as Dispose.
            Dispose(false);
        }

        private void CleanUp()
        {
            IDisposable disposable;

            // Only empties the list; the ops themselves are not disposed here.
            m_pOps.Clear();
            disposable = m_pOps as IDisposable;
            if (disposable != null)
                disposable.Dispose();

            if (m_pImgDim != null)
            {
                // The dimensions are boxed value types, disposed only when the boxed type
                // implements IDisposable.
                disposable = m_pImgDim as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            if (m_pClientWndDim != null)
            {
                disposable = m_pClientWndDim as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }

            disposable = m_lock as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }
        #endregion

        #region IIPOpProcessor Members

        /// <summary>
        /// add a new Operation to the list of IP Operations
        /// </summary>
        /// <param name="pOp"> the desired IP Operation</param>
        /// <returns>returns true if it could be added, false otherwise (operation already exists)</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool AddOp(IImageOpBase pOp)
        {
            if (pOp == null)
            {
                return false;
            }

            Lock();

            bool r = false;


            //Operation is not already in the list --> add it
            if (!m_pOps.Contains(pOp))
            {
                r = true;
            }

            // A duplicate leaves both the list and the size parameters untouched. The size
            // parameters are refreshed, image dimensions before window dimensions, only when an op
            // was really added.
            if (r)
            {               
                m_pOps.Add(pOp);

                updateOpSizeParamsWithImgDim();
                updateOpSizeParamsWithClientWndDim();
            }

            Unlock();

            return r;
        }

        /// <summary>
        /// remove an Operation from the list of IP Operations
        /// </summary>
        /// <param name="pOp">the desired IP Operation</param>
        /// <returns>returns true if it could be removed, false otherwise (operation does not exist)</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool RemoveOp(IImageOpBase pOp)
        {
            if (pOp == null)
                return false;

            Lock();

            bool r = m_pOps.Contains(pOp);
            if (r)
            {
                // Removes the first equal element. AddOp never stores duplicates, so this takes
                // the op out of the pipeline entirely.
                m_pOps.Remove(pOp);
            }

            Unlock();

            return r;
        }

        /// <summary>
        /// remove all operations from the operation list
        /// </summary>
        public virtual void RemoveOps()
        {
            Lock();
            m_pOps.Clear();
            Unlock();
        }

        /// <summary>
        /// returns, whether the operation processor is valid
        /// if the current strategy is valid (e.g. the measurement value lies within an expected band),
        /// the processing of the operations has not encountered any problems, the list of operations is non empty
        /// a strategy must be set for the Operations-Processor to become valid (not necessarily)
        /// </summary>
        public virtual bool IsValid
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                bool b = false;

                Lock();
                // Returns false when there is neither a strategy nor an op, whatever m_bValid
                // holds. NumOps takes the lock again on this thread, which Monitor allows because
                // it is re-entrant.
                if (m_pStrat != null || this.NumOps > 0)
                {
                    b = m_bValid;
                }
                Unlock();

                return b;
            }
        }

        /// <summary>
        /// returns the number of IP Operation within the list
        /// </summary>
        public virtual int NumOps
        {
            get
            {
                Lock();
                int n = m_pOps.Count;
                Unlock();

                return n;
            }
        }

        /// <summary>
        /// returns a reference to the non-mutable pipeline of operations constisting of empty, virtual, singleton and multiple operations
        /// </summary>
        public virtual IList<IImageOpBase> Ops
        {
            get
            {
                IList<IImageOpBase> pReadOnly = null;
                Lock();
                pReadOnly = m_pOps;
                Unlock();
                return pReadOnly;
            }
        }

        /// <summary>
        /// returns the current processor strategy
        /// the processor strategy calculates, whether the measurement values of all operations lie within
        /// an expected band - the setting of a strategy will make the OP-processor valid (not necessarily)
        /// </summary>
        public virtual IIPOpProcessorStratBase Strat
        {
            get
            {
                IIPOpProcessorStratBase pIPOpProcessorStrat = null;
                Lock();
                pIPOpProcessorStrat = m_pStrat;
                Unlock();
                return pIPOpProcessorStrat;
            }
            set
            {
                Lock();
                // Setting a strategy does not change m_bValid; only Execute does.
                m_pStrat = value;
                Unlock();
            }
        }

        /// <summary>
        /// returns the current processor result base
        /// otherwise the result of the current strategy is returned
        /// </summary>
        public virtual IResultBase ResultBase
        {
            get
            {
                IResultBase pResult = null;
                Lock();
                pResult = m_pResultBase;
                Unlock();
                return pResult;
            }
            set
            {
                Lock();
                // Overwritten with the strategy's result at the end of every Execute that has a
                // strategy.
                m_pResultBase = value;
                Unlock();
            }
        }

        /// <summary>
        /// execute the processor
        /// all singleton operations, its processor strategy (if existent) will be executed and calculated
        /// </summary>
        /// <param name="pImgIn">the image which should be worked upon</param>
        /// <param name="pImgOut">if not null, here the image is written to, if the operation processor includes at least 
        /// one terminating singleton operation - otherwise this parameter is ignored
        /// </param>
        public virtual void Execute(SyriZa pImgIn, SyriZa pImgOut, string strExecID)
        {
            IImageOpBase pOp = null;
            // Results are cleared before the input checks. A call with no image or no strategy
            // still wipes the previous results, and listeners then get a null image for that
            // execution id.
            ClearResults();

            if (pImgIn == null)
            {
                raise_OnNewResults(this, null, strExecID);
                return;
            }

            // Read through the locked property. With no strategy, no op runs and m_bValid keeps
            // its last value.
            if (Strat == null)
            {
                raise_OnNewResults(this, null, strExecID);
                return;
            }


            // Everything from here to Unlock runs under one lock, so AddOp, RemoveOp and the
            // setters wait until the whole pipeline has run. Ops run in list order, and each gets
            // the same input and output image.
            Lock(); // lock while execution            
            try
            {
            // Set on every run, so when Calc is called the strategy's Processor refers to the
            // processor now executing.
            m_pStrat.Processor = this;

            //handle Processor level
            //for each operation call execute
            foreach (IImageOpBase item in m_pOps)
            {
                pOp = item;
                pOp.Execute(pImgIn, pImgOut, strExecID);
            }

            // Calc is the only place m_bValid changes after construction. It is written through
            // the ref while the lock is held, and the strategy's result object then becomes this
            // processor's result.
            m_pStrat.Calc(ref m_bValid);
            m_pResultBase = m_pStrat.ResultBase;            
            }
            finally
            {
                Unlock(); // unlock always, if lock has been called --> after unlock errors may accur
            }

            // Raised after Unlock, so listeners run without this processor's lock held. A handler
            // that waits on another thread using the processor cannot block on this lock.
            // Listeners always get this processor as trigger, plus the input image.
            raise_OnNewResults(this, pImgIn, strExecID);//after every run of execute, OnNewResults will be raised for the processor
        }

        /// <summary>
        /// returns the calibration data of the processor pipeline
        /// </summary>
        public virtual JallaNex.IImgCalibration Calibration
        {
            get
            {
                JallaNex.IImgCalibration pCal = null;
                Lock();
                pCal = m_pCalibRef;
                Unlock();
                return pCal;
            }
             set
             {
                IImageOpBase pOp = null;

                Lock();
                m_pCalibRef = value;
                {
                    //for each operation, the calibration data is updated
                    foreach (IImageOpBase item in m_pOps)
                    {
                        pOp = item;
                        // Only the ops in the list right now receive the calibration. Ops added
                        // later are not updated by this setter; m_pCalibRef keeps the value for
                        // the getter.
                        pOp.Calibration = value;
                    }
                }
                Unlock();
             }
        }


        public virtual void ResetCalibration()
        {
        }

        public virtual System.ValueType GetImgDim()
        {
            Lock();
            System.ValueType dim = m_pImgDim;
            Unlock();
            return dim;
        }

        public virtual void SetImgDim(System.ValueType dim)
        {
            Lock();
            m_pImgDim = dim;
            updateOpSizeParamsWithImgDim();
            Unlock();
        }

        public virtual System.ValueType GetClientWndDim()
        {
            Lock();
            System.ValueType dim = m_pClientWndDim;
            Unlock();
            return dim;
        }

        public virtual void SetClientWndDim(System.ValueType dim)
        {
            Lock();
            m_pClientWndDim = dim;
            updateOpSizeParamsWithClientWndDim();
            Unlock();
        }

        // The image size goes into each operator's size parameters.
        private void updateOpSizeParamsWithImgDim()
        {
            if (!(m_pImgDim is JallaNex.IPSize dim))
                return;
            foreach (IImageOpBase pOp in m_pOps)
            {
                if (pOp.GetSizeParams() is JallaNex.IPSize size)
                {
                    size.nWidth = dim.nWidth;
                    size.nHeight = dim.nHeight;
                    pOp.SetSizeParams(size);
                }
            }
        }

        // The display window's client size goes into each operator's size parameters.
        private void updateOpSizeParamsWithClientWndDim()
        {
            if (!(m_pClientWndDim is JallaNex.IPSize dim))
                return;
            foreach (IImageOpBase pOp in m_pOps)
            {
                if (pOp.GetSizeParams() is JallaNex.IPSize size)
                {
                    size.nWndClientWidth = dim.nWndClientWidth;
                    size.nWndClientHeight = dim.nWndClientHeight;
                    pOp.SetSizeParams(size);
                }
            }
        }

        /// <summary>
        /// returns the current Operator size parameters
        /// </summary>
        /// <returns> the current Operator size parameters</returns>
        public virtual System.ValueType GetSizeParams()
        {
            System.ValueType size = null;

            size = null;
            Lock();
            // Size parameters pass through only when the pipeline holds exactly one op. With zero
            // or several ops this returns null.
            if (m_pOps.Count == 1)//in case of a IIPOperatorBase
                size = m_pOps[0].GetSizeParams();
            Unlock();

            return size;
        }

        /// <summary>
        /// sets the current Operator size parameters
        /// </summary>
        public virtual void SetSizeParams(System.ValueType size)
        {
            Lock();
            // With zero or several ops the value is dropped without notice.
            if (m_pOps.Count == 1)//in case of a IIPOperatorBase
                m_pOps[0].SetSizeParams(size);
            Unlock();
        }

        /// <summary>
        /// inquiry, whether the size parameters should be visualized or not --> potentially dependend on the mode
        /// e.g. in a UI framework visualization of expected sizes of a vias
        /// </summary>
		//MarshalAs necessary due to bug in .Net 2.0
		//http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=102386
        public virtual bool ShowSizeParams
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
			get
            {
                bool b = true; //show the size params
                IImageOpBase pOp = null;

                Lock();

                //for each operation, the sizeparams are shown
                foreach (IImageOpBase item in m_pOps)
                {
                    pOp = item;
                    if (!pOp.ShowSizeParams)
                    {
                        b = false;
                        break;
                    }
                }

                Unlock();

                return b;
            }

            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
			set
            {
                IImageOpBase pOp = null;
                
                Lock();
                {
                    //for each operation the sizeparams are shown
                    foreach (IImageOpBase item in m_pOps)
                    {
                        pOp = item;
                        pOp.ShowSizeParams = value;
                    }
                }
                Unlock();
            }
        }

        /// <summary>
        /// inquiry whether the operator is an Analysis operator
        /// </summary>
        //MarshalAs necessary due to bug in .Net 2.0
        //http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=102386
        public virtual bool IsAnalysisOp
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get
            {
                // The processor itself never counts as an analysis operator.
                bool r = false;
                r = false;
                return r;
            }
        }

        /// <summary>
        /// Clears all results/internal buffers of the Operators in the pipeline
        /// </summary>
        public virtual void ClearResults()
        {
            IImageOpBase pOp;

            Lock();
            foreach (IImageOpBase item in m_pOps)
            {
                pOp = item;
                pOp.ClearResults();
            }

            // The strategy is optional. Its results are cleared after those of the ops.
            if (m_pStrat != null) m_pStrat.ClearResults();

            Unlock();
        }

        /// <summary>
        /// gets the pan and zoom provider... 
        /// </summary>
        /// <param name="pPanAndZoomProvider">is only used in the framework and should be skipped here</param>
        public virtual void SetPanAndZoomRef(IIPPanAndZoom pPanAndZoomProvider)
        {
            Lock();
            // Only stored here; nothing in this class reads it.
            m_pPanAndZoomProvider = pPanAndZoomProvider;
            Unlock();
        }

        /// <summary>
        /// Event, which is raised, if there are new Results from the strategy
        /// </summary>
        public virtual event IImageOpBase.NewResultsDelegate OnNewResults;

        /// <summary>
        /// triggers event OnNewResults
        /// can be used by derivations
        /// </summary>
        /// <param name="pTriggerOp">The IP operation, that is reporting the new results</param>
        /// <param name="pImg">The image, the processing was based on</param>
        /// <param name="strExecID">execution id, that allows to focus on this return call</param>
        protected virtual void raise_OnNewResults(IImageOpBase pTriggerOp, SyriZa pImg, string strExecID)
        {
            IImageOpBase.NewResultsDelegate delevent = null;
            // Copied to a local first, so a listener unsubscribing on another thread between the
            // null check and the call cannot cause a NullReferenceException.
            delevent = OnNewResults;
            if (delevent != null)
                delevent(pTriggerOp, pImg, strExecID);
        }

        /// <summary>
        /// starts the graphical tool, should only be implemented by operations, which have a graphic tool
        /// </summary>
        public virtual void StartGraphicTool()
        {
            // Fails the assertion in debug builds unless a derived class overrides this; in
            // release builds it does nothing.
            Debug.Assert(false);
        }

        /// <summary>
        /// stops the graphical tool, should only be implemented by operations, which have a graphic tool
        /// </summary>
        public virtual void StopGraphicTool()
        {
            Debug.Assert(false);
        }

        /// <summary>
        /// report, whether the tool is active or not, should only be implemented by operations, which have a graphic tool
        /// </summary>
        //MarshalAs necessary due to bug in .Net 2.0
        //http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=102386
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] 
		public virtual bool IsGraphicToolActive()
        {
            // Fails the assertion in debug builds unless overridden; in release builds this
            // reports false.
            Debug.Assert(false);
            bool b = false;
            return b;
        }
        #endregion

        #region private Methods
        /// <summary>
        /// lock function
        /// </summary>
        protected void Lock()
        {
            // Monitor locks are re-entrant on the owning thread, so a locked member may call
            // another locked member. Each Lock needs a matching Unlock on the same thread; Exit
            // from a thread that does not hold the lock throws SynchronizationLockException.
            Monitor.Enter(m_lock);
        }

        /// <summary>
        /// this is the base for Unlock which undone lock
        /// </summary>
        protected void Unlock()
        {
            Monitor.Exit(m_lock);
        }
        #endregion


        #region IDisposable Members

        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing == true)
            {
                // Free the state of managed objects (call Dispose()).
                CleanUp();
            }
            else
            {
                // Free the state of managed objects (call Dispose()).
                // (nothing to do in here, as the managed resources are kept alive by GC)

                // Free the state of unmanaged objects (call Finalizer).
                CleanUp();
            }
        }

        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources.
            Dispose(true);

            // Tell the garbage collector not to call the Finalizer.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
    #endregion
}
