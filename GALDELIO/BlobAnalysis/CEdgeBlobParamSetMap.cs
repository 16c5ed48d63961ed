/*
 * Manages the edge-blob parameter sets kept in an XML file, on top of ParamSetManager. The
 * constructor subscribes a handler that answers section-name requests by reading the XML file
 * through CPersistXmlHelper. Disposal unsubscribes that handler before the base cleanup runs.
 */
using System;

using GALDELIO.Core.Device;
using DeviceError;
using Infrastructure;

namespace GALDELIO.BlobAnalysis
{
	public class CEdgeBlobParamSetMap : ParamSetManager
	{
		public CEdgeBlobParamSetMap(string strSectionBaseName, string strRoot) : base(strSectionBaseName, strRoot)
		{
			// If the subscription throws, bSuccess stays false and the finally block disposes the
			// base before the exception propagates.
			bool bSuccess = false;
			try
			{
				SectionNamesRequest += new DeviceDelegates.SectionNamesRequestDelegate(this.OnSectionNamesRequest);
				bSuccess = true;
			}
			finally
			{
				if (!bSuccess)
				{
					base.Dispose(true);
				}
			}
		}

		void _Release()
		{
			SectionNamesRequest -= new DeviceDelegates.SectionNamesRequestDelegate(this.OnSectionNamesRequest);
		}
		
		void _FinalRelease()
		{
			_Release();
		}
		
		override public string MakeParamFileName()
		{
			string strPfn = null;
			Lock();
			strPfn = System.IO.Path.Combine(m_ParamFilePath, "EdgeBlobOpParams.xml");
			Unlock();
			return strPfn;
		}

		override public string GetParamFileName()
		{
			// Returns only the bare file name, whereas MakeParamFileName prefixes m_ParamFilePath.
			string strPfn = "EdgeBlobOpParams.xml";
			return strPfn;
		}

		private string[]  OnSectionNamesRequest(Int32 nMaxChars, string strFileName, ref UInt32 nFound)
		{
			string[] strSectionNames = null;
			strSectionNames = CPersistXmlHelper.GetSectionNames(nMaxChars, strFileName, ref nFound);
			return strSectionNames;
		}

		override protected void Dispose(bool bExplicit)
		{
			// Both branches unsubscribe the handler first, and the finally blocks make sure
			// base.Dispose still runs if that step throws.
			if( bExplicit)	// dispose
			{
				try
				{
					_FinalRelease();
				}
				finally
				{
					base.Dispose(bExplicit);
				}
			}
			else	// release
			{
				try
				{
					_Release();
				}
				finally
				{
					base.Dispose(bExplicit);
				}
			}
		}
	}	// class CEdgeBlobParamSetMap
}	// namespace GALDELIO.BlobAnalysis
