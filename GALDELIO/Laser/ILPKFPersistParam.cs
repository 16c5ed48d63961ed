using System;

namespace Laser
{
	/// <summary>
	/// Base class for PersistParam: Keyname for LatestObjectNames File/Section Strategy
	/// </summary>
	internal abstract class ILPKFPersistParam : IDisposable
	{
		/// <summary>
		/// Keyname of persistence
		/// </summary>
		protected string m_strKeyName;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strKeyName">Keyname for persistence</param>
		public ILPKFPersistParam(string strKeyName)
		{
			// String.Copy throws ArgumentNullException on a null key name, so this object never
			// holds a null key.
			m_strKeyName = String.Copy(strKeyName);
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public ILPKFPersistParam()
		{
			// Every instance made with this constructor uses the same key name. Instances that
			// share a file and section would then read and write the same entry.
			m_strKeyName = String.Copy("key_default");
		}

		#region Dispose pattern implementation
		/// <summary>
		/// This is empty, so disposing this class or finalizing it releases nothing. Subclasses add
		/// their cleanup by overriding Dispose(bool).
		/// </summary>
		private void __dtor()
		{

		}

		/// <summary>
		/// Dispose bodies that inherit from this base
		/// </summary>
		private void DisposeBodies()
		{
			__dtor();
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~ILPKFPersistParam()
		{
			__dtor();
		}

		/// <summary>
		/// Releases the resources of this object
		/// </summary>
		/// <param name="disposing">true if called by users</param>
		protected virtual void Dispose(Boolean disposing)
		{
			// Dispose Bodies that inherit from this base
			if (disposing)
				DisposeBodies();
			// Clean up Memory
			else
				__dtor();
		}

		/// <summary>
		/// To be called by users
		/// </summary>
		public void Dispose()
		{
			// Dispose of this object
			Dispose(true);
			// Finalization is suppressed only after Dispose(true) has finished without throwing.
			GC.SuppressFinalize(this); //prevents Collector from running
		}

		#endregion
	}
}
