/// <summary>
/// Holds an image count, which is 2 unless a count is passed to the second constructor.
/// </summary>
class GALDELIOSnapNParams
{
	#region Member
	public int m_nImgCount;
	#endregion
	
	#region Constructor
	public GALDELIOSnapNParams()
	{
		m_nImgCount = 2;
	}

	public GALDELIOSnapNParams(bool bDoPreProc, int nImgCount)
	{
		m_nImgCount = nImgCount;
	}
	#endregion 

}
