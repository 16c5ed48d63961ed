/*
 * Adapts a PersistStrategyBase to ILPKFPersistParam for one key name, once for line-finder
 * parameters and once for corner-finder parameters. Write and Read pass the key from the base
 * class, the value and a record length to the strategy's Save and Load, while ReadAsString returns
 * the stored record as text. The length is the unmanaged size of the parameter type, so the
 * strategy reads and writes records of that fixed size. The strategy is held by reference and is
 * not disposed here.
 */
using System;
using System.Runtime.InteropServices;

namespace Infrastructure
{
    class LineFinderParamPersist:ILPKFPersistParam
    {
        /// <summary>
        /// Only stores the strategy; the flag pattern disposes the base if that assignment throws.
        /// </summary>
        public LineFinderParamPersist(string strKeyName,PersistStrategyBase pPersist):base(strKeyName)
        {
            bool   bRet=false;
            try {
                m_pPersist=pPersist;
                bRet=true;
            }
            finally
            {
                if(bRet==false){
                    base.Dispose(true);
                }
            }
        }

  
        public int GetDataLen()
        {
            // A new instance is boxed only to get its type; the result equals the unmanaged size
            // of LPKFLFParams.
            ValmeVan.LPKFLFParams    intVal = new ValmeVan.LPKFLFParams();
            ValueType defVal=(ValueType)intVal;

            return Marshal.SizeOf(defVal.GetType());;
        }

        public virtual bool Write(ValueType val)
        {
            // The success flag from the strategy is returned unchanged.
            bool ret=m_pPersist.Save(m_strKeyName,val,GetDataLen());

            return ret;
        }
      
        public virtual ValueType Read(ValueType defVal,ref bool ret)
        {
            // ret is set by Load through the reference; defVal is passed along with the key and
            // the record length.
            ValueType obDefVal= m_pPersist.Load(m_strKeyName,defVal, GetDataLen(),ref ret);
         
            return obDefVal;
        }
				
		public virtual string ReadAsString()
		{		
				string ret=m_pPersist.LoadAsString(m_strKeyName);
							
				return ret;
		}
      
        protected PersistStrategyBase m_pPersist;
        
        #region IDisposable Members

        protected override void Dispose(bool b)
        {
            // The try blocks are empty, so disposal only forwards to the base and the strategy
            // stays with its owner.
            if (b)
            {
                try
                {
            
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
              
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion
    }


    /// <summary>
    /// Same pattern as LineFinderParamPersist, but bound to a PersistStrategyBase and to the
    /// GALDELIOCornerFinderParams layout.
    /// </summary>
    class CornerFinderParamPersist:ILPKFPersistParam
    {
        public CornerFinderParamPersist(string strKeyName,PersistStrategyBase pPersist):base(strKeyName)
        {
            bool   bRet=false;
            try {
                m_pPersist=pPersist;
                bRet=true;
            }
            finally
            {
                if(bRet==false){
                    base.Dispose(true);
                }
            }
        }

  
        /// <summary>
        /// Record length for corner-finder parameters, taken from the unmanaged size of
        /// GALDELIOCornerFinderParams.
        /// </summary>
        public int GetDataLen()
        {
            ValmeVan.GALDELIOCornerFinderParams    intVal = new ValmeVan.GALDELIOCornerFinderParams();
            ValueType defVal=(ValueType)intVal;

            return Marshal.SizeOf(defVal.GetType());;
        }

        public virtual bool Write(ValueType val)
        {
            bool ret=m_pPersist.Save(m_strKeyName,val,GetDataLen());

            return ret;
        }
      
        public virtual ValueType Read(ValueType defVal,ref bool ret)
        {
            // Same read path as the line-finder class, but with the corner-finder record length.
            ValueType obDefVal= m_pPersist.Load(m_strKeyName,defVal, GetDataLen(),ref ret);
         
            return obDefVal;
        }
				
		public virtual string ReadAsString()
		{		
				string ret=m_pPersist.LoadAsString(m_strKeyName);
							
				return ret;
		}
      
        protected PersistStrategyBase m_pPersist;
        
        #region IDisposable Members

        protected override void Dispose(bool b)
        {
            if (b)
            {
                try
                {
            
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
              
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion
    }

}
