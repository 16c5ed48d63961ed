using System.Windows.Forms;
using System.Xml.Serialization;

namespace Laser
{
	/// <summary>
	/// Binds a fixed key name to a persistence backend so callers read and write power map data
	/// without passing the key.
	/// </summary>
	internal class PowermapPersistParam : ILPKFPersistParam
	{
		public PowermapPersistParam (string strKeyName, PowermapPersistBase pPersist) : base (strKeyName)
		{
			m_pPersist = pPersist;
		}

		#region Private methods
		private void DisposeUnmanaged ()
		{

		}
		private void DisposeManaged ()
		{
			DisposeUnmanaged();
		}
		#endregion
		#region Public methods
		public virtual bool Write (PowermapData val)
		{
			bool rc = m_pPersist.Save (m_strKeyName, val);
			return (rc);
		}

		/// <summary>
		/// ret is set by the backend's Load. A null result with ret false means nothing was loaded.
		/// </summary>
		public virtual PowermapData Read (ref bool ret)
		{
			PowermapData rc = m_pPersist.Load (m_strKeyName, ref ret);
			return (rc);
		}

		#endregion
		#region Member data
		protected PowermapPersistBase m_pPersist;
		#endregion
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				this.DisposeManaged();
				base.Dispose(true);
				return;
			}
			this.DisposeUnmanaged();
			// Release unmanaged resources
			// If disposing equals false, the method has been called by the
			// runtime from inside the finalizer and you should not reference
			// other objects. Only unmanaged resources can be disposed.
			// Call Dispose on your base class.
			base.Dispose(false);
		}
		#endregion
	}
}
