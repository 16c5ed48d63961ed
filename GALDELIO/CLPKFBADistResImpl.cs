using System;
using System.Collections.Generic;
using System.Threading;
using TalteVio;

/// <summary>
/// BlobToBlobDist(距離計測のresult)のデータラッパー
/// </summary>
public class CLPKFBADistResImpl : CLPKFBAResLocker
	{        
		/// <summary>
		/// ブロブ間距離結果の保持配列
		/// </summary>
		protected List<CLPKFBlobToBlobDist>	m_pBTBResults;	// result간의 거리 fvector

		/// <summary>
		/// c-tor
		/// </summary>
		public CLPKFBADistResImpl()
		{
			// Same pattern as the result container: base resources are released if allocation
			// fails.
			try
			{
				m_pBTBResults = new List<CLPKFBlobToBlobDist>();
			}
			catch
			{
				base.Dispose(true);	// 内部リソース破棄
				throw;				// 例外を再送
			}
		}

		/// <summary>
		/// releases the stored distance results
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if( disposing)
			{
				//	管理対象リソースの解放
        try
        {
          // ローカル用のリソース開放
          if ((m_pBTBResults as System.IDisposable) != null)
          {
            (m_pBTBResults as System.IDisposable).Dispose();
          }
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        //	非管理対象リソースの解放
        try
        {
          // ローカル用のリソース開放
          if ((m_pBTBResults as System.IDisposable) != null)
          {
            (m_pBTBResults as System.IDisposable).Dispose();
          }
          
        }
        finally
        {
          base.Dispose(false);
        }
      }    
		}
		//--------------------------------
		//          operations
		//--------------------------------

		/// <summary>
		/// インデックスでBlobToBlobDist(距離計測による結果)を取得する。
		/// </summary>
		/// <param name="index"></param>
		/// <returns>null if the index is out of range</returns>
		[System.Runtime.CompilerServices.IndexerName("BlobToBlobDist")]
		public ValmeVan.IBlobToBlobDist this[int index]
		{
			get 
			{
				ValmeVan.IBlobToBlobDist retValue = null;
				// The count is taken under a separate lock, so the bound check and the read below
				// are not atomic.
				if(( index < 0) || ( index >= BlobDistanceCount))
				{
					retValue = null;
				}
				else
				{
					Lock();
					retValue = m_pBTBResults[index];
					Unlock();
				}
				return retValue;
			}
		}

		/// <summary>
		/// ブロブ間距離結果の要素数
		/// </summary>
		public int BlobDistanceCount
		{
			get 
			{
				Lock();
				int nCount = m_pBTBResults.Count;	// returns feature count
				Unlock();
				return nCount;
			}
		}

		/// <summary>
		/// 全ブロブ間距離結果
		/// </summary>
		public ValmeVan.IBlobToBlobDist[] AllBlobToBlobDists
		{
			get 
			{
				ValmeVan.IBlobToBlobDist[] ret = null;
				int n = 0;
				// The count is read before Lock; for each index this[n] locks again, which relies
				// on a reentrant Lock.
				int nBlblobCount = BlobDistanceCount;
				Lock();
				ret = new ValmeVan.IBlobToBlobDist[nBlblobCount];
				for( n=0; n < nBlblobCount; n++)
				{
					// 距離結果取得
					ret[n] = this[n];
				}
				Unlock();
				return ret;
			}
		}

		/// <summary>
		/// 距離結果を追加する.
		/// </summary>
		/// <param name="pBlobToBlobDist"></param>
		/// <returns></returns>
		public bool AddDistResult(CLPKFBlobToBlobDist pBlobToBlobDist)
		{
			Lock();
			// Null and duplicate entries are stored as given; the indexer returns them unchanged.
			m_pBTBResults.Add(pBlobToBlobDist);
			Unlock();
			return true;
		}
	}
