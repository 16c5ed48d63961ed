/// <summary>
/// xml implement for persistance Parameter
/// </summary>

using System;
using Laser;
using Infrastructure;

namespace Laser
{
	/// <summary>
	/// Ties one key name to a PortSettingsPersistBase: Write and Read pass m_strKeyName to the
	/// store's Save and Load. The key is handed to the base constructor.
	/// </summary>
	internal class PortSettingsFileAccess : ILPKFPersistParam
	{
		// member vars
		protected PortSettingsPersistBase m_pPersist;

		// method implementations
		public PortSettingsFileAccess(String strKeyName, PortSettingsPersistBase pPersist) : base(strKeyName)
		{
			// The flag turns true only after the store is assigned, so if anything before it
			// throws, the finally block calls base.Dispose(true).
			bool WCallBaseDstructor = false;
			try
			{
				m_pPersist = pPersist;

				WCallBaseDstructor = true;
			}
			finally
			{
				if (!WCallBaseDstructor)
				{
					base.Dispose(true);
				}
			}
		}
		unsafe private void DisposeDelete()
		{
		}
		unsafe private void DisposeIt()
		{
			DisposeDelete();
		}
		public virtual Boolean Write(COMPortSettings val)
		{
			Boolean ret = m_pPersist.Save(m_strKeyName, val);
			return ret;
		}
		/// <summary>
		/// ret is set by the store's Load, and the result comes back unchanged.
		/// </summary>
		public virtual COMPortSettings Read(ref Boolean ret)
		{
			COMPortSettings val = m_pPersist.Load(m_strKeyName, ref ret);

			return val;
		}

		/// <summary>
		/// Both branches end in base.Dispose with the same flag, even if local cleanup throws.
		/// </summary>
		override protected void Dispose(System.Boolean bDisposing)
		{
			if (bDisposing)
			{
				try
				{
					DisposeIt();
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
					DisposeDelete();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
