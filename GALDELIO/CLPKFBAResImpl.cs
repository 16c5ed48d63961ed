using System;
using System.Collections.Generic;
using System.Threading;
using TalteVio;

/// <summary>
/// BlobResultのデータラッパー。
/// </summary>
public class CLPKFBAResImpl : CLPKFBAResLocker
	{
		//--------------------------------
		//      private data
		//--------------------------------        
		
		// BlobFeatures and BlobMoments結果クラス配列
		protected List<CLPKFBAResult>	m_pResults;

		//--------------------------------
		//          c-tor/d-tor
		//--------------------------------        
		
		// コンストラクタ
		public CLPKFBAResImpl()
			// initialize empty vector
		{
			try
			{
				m_pResults = new List<CLPKFBAResult>();
			}
			catch
			{
				// If the list allocation fails, the base locker is released before the exception
				// propagates, because no finished object will exist to dispose it.
				base.Dispose(true);	// 内部リソース破棄
				throw;				// 例外を再送
			}
		}

		/// <summary>
		/// releases the stored results
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if( disposing)
			{
				//	管理対象リソースの解放
        try
        {
          // ローカル用のリソース開放
          Clear();
          // List<T> does not implement IDisposable, so this branch never runs for the current
          // field type.
          if ((m_pResults as System.IDisposable) != null)
          {
            (m_pResults as System.IDisposable).Dispose();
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
          Clear();
          if ((m_pResults as System.IDisposable) != null)
          {
            (m_pResults as System.IDisposable).Dispose();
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
		/// 結果を追加する
		/// </summary>
		public bool Add(CLPKFBAResult pRes)
		{
			// Duplicates and null entries are accepted; a null entry makes get_Features and Clear
			// throw on access.
			Lock();
			m_pResults.Add(pRes);
			Unlock();
			return true;
		}

		/// <returns>blob count</returns>
		public int  BlobCount
		{
			// 外部から呼び出す時はこのメソッドを経由して、Lock,Unlock対応にする。
			get 
			{
				Lock();
				int nCount = m_pResults.Count;	// returns feature count
				Unlock();
				return nCount;
			}
		}
  
		/// <summary>
		/// フィーチャ結果取得
		/// </summary>
		/// <param name="index">対象インデックス</param>
		/// <returns> features object, null if the index is out of range</returns>
		public ValmeVan.IBlobFeatures  get_Features(int index)
		{
			ValmeVan.IBlobFeatures ret = null;
			// The check and the read are made under the same lock, so the count cannot change
			// between them.
			Lock();
			try
			{
				if( (index<0) || (index>=m_pResults.Count))
					ret = null;
				else
				{
					ret = m_pResults[index].m_pFeat;
				}
			}
			finally
			{
				Unlock();
			}

			return ret;
		}	

		/// <returns>all blobs feature object array</returns>
		public ValmeVan.IBlobFeatures[]  AllBlobsFeatures
		{
			get
			{
				ValmeVan.IBlobFeatures [] ret = null;
				int n = 0;
				// Reads the count before locking; the lock below is then re-entered by
				// get_Features for each index, which requires Lock to be reentrant.
				int nBlblobCount = BlobCount;
				Lock();           
				ret = new ValmeVan.IBlobFeatures[nBlblobCount];
				for( n=0; n < nBlblobCount; n++)
				{
					// フィーチャ結果取得
					ret[n] = get_Features(n);
				}
				Unlock();
				return ret;
			}
		}

		/// <summary>
		/// モーメント取り出す
		/// </summary>
		/// <param name="index">ブロブ順番</param>
		/// <returns>モーメント, null if the index is out of range</returns>
		public ValmeVan.IBlobMoments  get_Moments(int index)
		{
			ValmeVan.IBlobMoments ret = null;
			Lock();
			if( (index<0) ||(index>=m_pResults.Count))
				ret = null;
			else
			{
				ret = m_pResults[index].m_pMom;
			}
			Unlock();
			return ret;
		}
	
		public ValmeVan.IBlobMoments[] AllBlobsMoments
		{
			get 
			{
				ValmeVan.IBlobMoments [] ret = null;
				int n = 0;
				int nBlblobCount = BlobCount;
				Lock();
				ret = new ValmeVan.IBlobMoments[nBlblobCount];
				for( n=0; n < nBlblobCount; n++)
				{
					// モーメント結果取得
					ret[n] = get_Moments(n);
				}
				Unlock();
				return ret;
			}
		}

		/// <summary>
		/// 登録済みの結果をすべて解放して削除するメソッド。
		/// </summary>
		public void Clear()
		{
			Lock();
			foreach (CLPKFBAResult pResult in m_pResults)
			{
				// addrefした時に解放だけして置く
				if (pResult.m_pFeat != null)
				{
					// The cast requires the feature type to implement IDisposable.
					System.IDisposable pDisposable = pResult.m_pFeat;
					pDisposable.Dispose();
				}
				if (pResult.m_pMom != null)
				{
					System.IDisposable pDisposable = pResult.m_pMom;
					pDisposable.Dispose();
				}
			}
			// Entries are removed only after all their members are disposed, so the list never
			// holds disposed objects once Clear returns.
			m_pResults.Clear();
			Unlock();
		}
  
		/// <summary>
		/// スコアアクセスプロパティ (-1 if the index is out of range)
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Score")]
		public double this[int index]
  {
      get
    {
					double dScore;
      // Returns -1.0 for an out-of-range index, so a real score of -1 cannot be told apart from a
      // missing blob.
					Lock();
      if( (index<0)|| (index>=m_pResults.Count))
      {
        dScore = -1.0;
      }
      else
      {
					dScore = m_pResults[index].m_fScore;
      }
					Unlock();
					return dScore;
				}
			}    
	}
