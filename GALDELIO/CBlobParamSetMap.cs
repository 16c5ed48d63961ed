/*
 * Keeps blob-analysis parameter sets in a single XML file under the store's parameter path. It
 * adds only a file name and a source of section names to the base store. The constructor
 * subscribes the XML helper's section lister, which the base calls when it loads sets from the
 * file. Dispose removes that subscription before it disposes the base.
 */
using System;
using System.IO;
using Infrastructure;

public class CBlobParamSetMap : Infrastructure.ParamStoreBase
{
  private String[] OnSectionNamesRequest(int nMaxChars, String strFileName, ref uint nFound)
  {
    String[] strRes = CPersistXmlHelper.GetSectionNames(nMaxChars, strFileName, ref nFound);
    return strRes;
  }

  public CBlobParamSetMap(String strSectionBaseName, String strRoot)
    : base(strSectionBaseName, strRoot)
  {
    bool bConstructed = false;
    try
    {
      SectionNamesRequest += new DeviceDelegates.SectionNamesRequestDelegate(OnSectionNamesRequest);
      bConstructed = true;
    }//try
    finally
    {
      // If subscribing threw, the base store is disposed here, because the caller never receives
      // the object.
      if (!bConstructed)
      {
        base.Dispose(true);
      }
    }//finally
  }//cnstr

//*
  private void EndInstance()
  {
    SectionNamesRequest -= new DeviceDelegates.SectionNamesRequestDelegate(OnSectionNamesRequest);
  }//EndInstance

//***
  public override String MakeParamFileName()
  {
    String strRes;
    Lock();
    // Until SetParamFilePath is called, the base path is empty, and the result is just the bare
    // file name.
    strRes = Path.Combine(m_ParamFilePath, "BlobAnalysisParams.xml");
    Unlock();
    return strRes;
  }//MakeParamFileName

//*
  public override String GetParamFileName()
  {
    string strRes = "BlobAnalysisParams.xml";
    return strRes;
  }//GetParamFileName


//***
  protected override void Dispose(bool bDisposing)
  {
    if (bDisposing)
    {
      try
      {
        EndInstance();
      }//try
      finally
      {
        base.Dispose(true);
      }//finally
    }
    else
    {
      try
      {
        SectionNamesRequest -= new DeviceDelegates.SectionNamesRequestDelegate(OnSectionNamesRequest);
      }
      finally
      {
        base.Dispose(false);
      }
    }
  }//Dispose
}//class
