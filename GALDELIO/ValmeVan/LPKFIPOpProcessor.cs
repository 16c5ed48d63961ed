using System.Threading;

using EvreBex;

namespace ValmeVan
{
    //==============================================================================================
    /// LPKFIPOpProcessor class, this is a concrete image processor
    /// that will 'find' the appropriate mode of operation ( strategy ) 
    /// and perform a single execution
    /// This processor class support the next modes of operation:
    /// Intersection, Center Point, Line
    //==============================================================================================
    public class LPKFIPOpProcessor : LPKFIPOpProcessorBase, IIPOpProcessorAuto
    {
        //==========================================================================================
        // STRATEGY MEMBERS
        //==========================================================================================
        GALDELIOLineStrat m_pStratLine;             // The line strategy member
        GALDELIOIntersectionStrat m_pStratIntersec; // The intersection strategy member
        GALDELIOCenterPointStrat m_pStratCenterPoint; // The center point strategy member


        //==========================================================================================
        /// create a new object of type LPKFIPOpProcessor and 
        /// create all of the strategies
        //==========================================================================================
        public LPKFIPOpProcessor()
        {
            // Tracks whether all three strategies were built; if any constructor throws, the flag
            // stays false and the finally block releases whatever was already created before the
            // exception propagates.
            bool bDispose = false;
            try
            {
                m_pStratLine = new GALDELIOLineStrat(); // create the line strategy object
                m_pStratIntersec = new GALDELIOIntersectionStrat(); // create the intersection strategy object
                m_pStratCenterPoint = new GALDELIOCenterPointStrat(); // create the center point strategy object
                
                // Set only after the last strategy is built, so a partial construction is always
                // cleaned up.
                bDispose = true;
            }
            finally
            {
                // Dispose runs here only on failure; on success the object owns the strategies
                // until its own Dispose.
                if( !bDispose )
                    Dispose(disposing: true);
            }
        }

        //==========================================================================================
        /// Performs release of all strategy objects
        //==========================================================================================
        private void DisposeMembers()
        {
            // Each member is checked for null because a failed constructor can leave later
            // strategies unassigned.
            if (m_pStratLine != null)
                m_pStratLine.Dispose();

            if (m_pStratIntersec != null)
                m_pStratIntersec.Dispose();

            if (m_pStratCenterPoint != null)
                m_pStratCenterPoint.Dispose();
        }

        //==========================================================================================
        /// method finds the appropriate mode of operation according to the
        /// number of operations utilized and their types
        //==========================================================================================
        public virtual IIPOpProcessorStratBase FindSuitableStrat()
        {
            // Selection rules: no operators gives null; one operator prefers a point result over a
            // line result; two line results give the intersection strategy; otherwise at least two
            // point results among all operators give the center point strategy.
            int nOpCount = m_pOps.Count;
            if (nOpCount < 1)
                return null;
            else if (nOpCount == 1)
            {
                // A point result wins over a line result for a single operator, so an operator
                // exposing both always maps to the center point strategy.
                IPointResult pCenterPt = GALDELIOStratHelper.GetResults(m_pOps[0]);
                if (pCenterPt != null)
                {
                    Strat = m_pStratCenterPoint;
                    return Strat;
                }
                else
                {
                    ILineResult pLineResult = GALDELIOStratHelper.GetLineResult(m_pOps[0]);
                    if( pLineResult != null )
                    {
                        Strat = m_pStratLine;
                        return Strat;
                    }
                }
                // Neither result type was found, so the previously selected strategy (possibly
                // null) is returned unchanged.
                return Strat;
            }
            else if ( nOpCount == 2)
            {
                ILineResult pLineRes1 = GALDELIOStratHelper.GetLineResult(m_pOps[0]);
                ILineResult pLineRes2 = GALDELIOStratHelper.GetLineResult(m_pOps[1]);


                // Both operators must yield a line result; if either does not, the code falls
                // through to the point-result count below.
                if ( pLineRes1 != null && pLineRes2 != null )
                {
                    Strat = m_pStratIntersec;
                    return Strat;
                }
            }
            
            IPointResult pResult = null;
            int i = 0;
            int nCountPointResults = 0;
            // Counts operators yielding a point result and stops early at two, since only reaching
            // two matters.
            for ( i = 0, nCountPointResults = 0; i < nOpCount; ++i)
            {
                pResult = GALDELIOStratHelper.GetResults(m_pOps[i]);
                if ( pResult != null )
                {
                    ++nCountPointResults;
                }
                if ( nCountPointResults >= 2 )
                {
                    break;
                }
            }

            if ( nCountPointResults >= 2)
            {
                // If fewer than two point results exist, Strat keeps its previous value rather
                // than being reset to null.
                Strat = m_pStratCenterPoint;
            }
            return Strat;
        }


        //==========================================================================================
        /// Executes a single execution
        //==========================================================================================
        public override void Execute ( SyriZa pImgIn, SyriZa pImgOut, string strExecID ) 
        {
            
            // A strategy chosen earlier is reused; selection runs only when none is set yet.
            if( Strat != null )
            {
                base.Execute(pImgIn, pImgOut, strExecID);
            }
            else
            {
                // Selection writes Strat, so it runs under the lock; the base execution runs
                // outside it.
                Lock();
                FindSuitableStrat();
                Unlock();
                base.Execute(pImgIn, pImgOut, strExecID);
            }
        }


        //==========================================================================================
        /// Overridden methods performs managed and unamanged cleanup
        //==========================================================================================
        protected override void Dispose(bool disposing)
        {
            // Both branches release the strategies; only the flag passed to the base class
            // differs.
            if (disposing)
            {
                // Dispose managed resources.
                try
                {
                    DisposeMembers();
                }
                finally
                {
                    // In finally so the base cleanup still runs if releasing a strategy throws.
                    base.Dispose(bDisposing: true);
                }
            }
            else
            {
                // Dispose unmanaged resources.
                try
                {
                    DisposeMembers();
                }
                finally
                {
                    base.Dispose(bDisposing: false);
                }
            }
        }

    } // class LPKFIPOpProcessor
} // namespace
