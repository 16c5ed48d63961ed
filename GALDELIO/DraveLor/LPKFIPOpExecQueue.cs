/*
 * Hands image-operation commands from producers to a consumer through a locked FIFO queue and an
 * auto-reset event. EnQueue wraps its arguments in an LPKFIPOpExecCmd and signals the event only
 * when the queue goes from empty to one entry. A consumer waits on m_evExecCmdInQueue and then
 * calls Dequeue until it returns null, because entries added to a non-empty queue raise no new
 * signal. Dispose clears the queue and disposes the event.
 */
using System;
using System.Collections.Generic;

namespace DraveLor
{
    public class LPKFIPOpExecQueue : IDisposable
    {
        private Queue<LPKFIPOpExecCmd> m_ExecQueue;
        /// <summary>
        /// Created unsignaled; with AutoReset, each Set releases one waiting thread and then
        /// returns to unsignaled.
        /// </summary>
        public  System.Threading.EventWaitHandle m_evExecCmdInQueue;

        public LPKFIPOpExecQueue()
        {
            this.m_ExecQueue = new Queue<LPKFIPOpExecCmd>();
            this.m_evExecCmdInQueue = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset);
        }

        private void CleanUp()
        {
            this.m_ExecQueue.Clear();

            IDisposable pDisposableQueue = this.m_ExecQueue as IDisposable;
            if (pDisposableQueue != null)
                pDisposableQueue.Dispose();

            IDisposable pDisposableEvent = this.m_evExecCmdInQueue;
            if (pDisposableEvent != null)
                pDisposableEvent.Dispose();
        }
        private void DisposeManaged()
        {
            this.CleanUp();
        }
        public void EnQueue(EvreBex.SyriZa pImgIn, ValmeVan.IImageOpBase pImgOp,
                            int nCmdID, bool bSingleSnap)
        {
            LPKFIPOpExecCmd pOpCmd = null;

            pOpCmd = new LPKFIPOpExecCmd(pImgIn, pImgOp, nCmdID, bSingleSnap);
            // Adding the entry and testing Count happen under the same lock as Dequeue. A consumer
            // therefore can't drain the queue between the two, and the 0 to 1 step is seen exactly
            // once.
            lock (this.m_ExecQueue)
            {
                this.m_ExecQueue.Enqueue(pOpCmd);

                //
                // Wenn noch nichts da war muss "das neue" signalisiert werde
                //
                if (this.m_ExecQueue.Count == 1)
                    this.m_evExecCmdInQueue.Set();
            }
        }

        public void EnQueue(EvreBex.SyriZa pImgIn, ValmeVan.IImageOpBase pImgOp,
                            string strCmdID, bool bSingleSnap)
        {
            LPKFIPOpExecCmd pNewCmd = null;

            pNewCmd = new LPKFIPOpExecCmd(pImgIn, pImgOp, strCmdID, bSingleSnap);
            lock (this.m_ExecQueue)
            {
                this.m_ExecQueue.Enqueue(pNewCmd);

                // Example: three calls in a row give Count 1, 2 and 3, so only the first call sets
                // the event.
                if (this.m_ExecQueue.Count == 1)
                    this.m_evExecCmdInQueue.Set();
            }
        }

        public LPKFIPOpExecCmd Dequeue()
        {
            LPKFIPOpExecCmd pNextCmd;

            lock (this.m_ExecQueue)
            {
                // The result is null when the event was set but the entries were already taken or
                // cleared.
                if (this.m_ExecQueue.Count > 0)
                {
                    pNextCmd = this.m_ExecQueue.Dequeue();
                }
                else
                {
                    pNextCmd = null;
                }
            }

            return pNextCmd;
        }

        /// <summary>
        /// Leaves the event as it is, so a pending signal can wake a consumer that then gets null
        /// from Dequeue.
        /// </summary>
        public void ClearQueue()
        {
            lock (this.m_ExecQueue)
            {
                this.m_ExecQueue.Clear();
            }
        }

        public int GetNumEntries()
        {
            int nNrOfCmdsInQueue = this.m_ExecQueue.Count;

            return nNrOfCmdsInQueue;
        }

        protected virtual void Dispose(bool bDisposing)
        {
            if(bDisposing == true)
            {
                DisposeManaged();
            }
            else
            {
                this.CleanUp();
            }
        }

        public void Dispose()
        {
            // Dispose(true) runs CleanUp through DisposeManaged, which disposes the event, so the
            // event must not be set or waited on afterwards.
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
