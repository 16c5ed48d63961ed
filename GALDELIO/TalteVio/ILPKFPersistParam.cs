using System;
 


namespace TalteVio
	{
	/// <summary>
	/// base class for the parameter objects persisted by a persistence strategy
	/// </summary>
	internal abstract class ILPKFPersistParam : IDisposable
		{
			/// <summary>
			/// object providing the key name, used e.g. by the persistence strategy object to persist a data "block"
			/// </summary>
			protected String   m_strKeyName;
		
			/// <summary>
			/// c-tor of ILPKFPersistParam
			/// </summary>
			/// <param name="strKeyName"></param>
			public ILPKFPersistParam(String strKeyName)
				{
					// Throws ArgumentNullException if strKeyName is null.
					m_strKeyName = String.Copy(strKeyName);
				}
    
			/// <summary>
			/// default c-tor
			/// </summary>
			public ILPKFPersistParam()
				{
					// Every parameter built by the default constructor shares this key, so two of
					// them map to the same persisted block.
					m_strKeyName = String.Copy("key_default");      
				}
    
			/// <summary>
			/// d-tor frees class-owned memory, e.g. heap objects
			/// </summary>
			~ILPKFPersistParam()
				{
					Dispose(false);
				}
			/// <summary>
			/// public d-tor
			/// </summary>
			public void Dispose()
			{   
				Dispose(true);
				// Prevents the finalizer from calling Dispose(false) again after an explicit
				// dispose.
				GC.SuppressFinalize(this);      
			}      
			/// <summary>
			/// internal d-tor. Usually called from public d-tor.
			/// </summary>
			/// <param name="disposing"></param>
			protected virtual void Dispose(bool disposing)
			{
				// No resources are held here; overrides own any cleanup.
				if(disposing)
				{
					// Dispose managed resources
					}
				// Free unmanaged resources
				}
		}
}
