using System;
 



namespace TalteVio
	{
	/// <summary>
	/// this is the base class for all persistence strategies the applications/dlls
	/// working with the persistence container are using to persist their data
	/// in .Net
	/// </summary>
	internal class ILPKFPersistStrat : IDisposable
		{
			protected String  m_strFileName; //the name of the file 
			protected String  m_strSection;  //the section of the file -- specific use depends on the implementing dll
    
			/// <summary>
			/// c-tor of ILPKFPersistStrat
			/// </summary>
			/// <param name="strFileName"></param>
			/// <param name="strSection"></param>
			public ILPKFPersistStrat(String strFileName,
				String strSection)
				{  
					// String.Copy throws ArgumentNullException on null, so both arguments must be
					// non-null.
					m_strFileName = String.Copy(strFileName);
					m_strSection = String.Copy(strSection);      
				}
    
			/// <summary>
			/// default c-tor of ILPKFPersistStrat
			/// </summary>
			public ILPKFPersistStrat()
				{
					// These defaults apply only when no file name or section is given; derived
					// strategies read them through GetFileName and GetSection.
					m_strFileName = String.Copy("c:\\ILPKFPersistStrat_default.txt");
					m_strSection = String.Copy("ILPKFPersistStrat_defaultsection");
				}
    
			/// <summary>
			/// the d-tor.<p>
			/// Deletes class-owned (or emulated) memory
			/// </summary>
			~ILPKFPersistStrat()
				{
					// The finalizer passes false, so an override must touch only unmanaged state
					// on that path.
					Dispose(false);
				}
			/// <summary>
			/// public d-tor
			/// </summary>
			public void Dispose()
			{   
				Dispose(true);
				// After an explicit Dispose the finalizer is skipped, so cleanup runs once on this
				// path.
				GC.SuppressFinalize(this);      
			}      
			/// <summary>
			/// internal d-tor..normally called from public d-tor
			/// </summary>
			/// <param name="disposing"></param>
			protected virtual void Dispose(bool disposing)
			{
				// Empty in the base; derived classes override Dispose(bool) and should call this
				// base version last.
				if(disposing)
				{
					// Dispose managed resources
					}
				// Free unmanaged resources
				}
    
			/// <summary>
			/// getter method returns the m_strFileName member.<P>
			/// This is the name of a file of any type which is used to persist e.g. the settings in memory
			/// </summary>
			/// <returns></returns>
			public String  GetFileName()
				{
					return m_strFileName;
				}
    
			/// <summary>
			/// getter method returning the m_strSection member <p>
			/// the use depends on the implementing dll
			/// </summary>
			/// <returns></returns>
			public String  GetSection()
				{
					return m_strSection;
				}

		}
}
