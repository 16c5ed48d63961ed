/*
 * Abstract persistence strategy for COM port settings: subclasses implement Load and Save by key.
 * This base passes the file name and section to its own base and chains disposal, so the base
 * Dispose runs even if local cleanup throws.
 */
using Infrastructure;
using Laser;

namespace Laser
{
  internal abstract class PortSettingsPersistBase : ILPKFPersistStrat
  {
    public abstract COMPortSettings Load(string strKey, ref bool ret);
    public abstract bool Save(string strKey, COMPortSettings pData);

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          this.DestroyInstance();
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
          this.FinalizeInstance();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }

    public PortSettingsPersistBase(string strFileName, string strSection) : base(strFileName, strSection) {}

    private void FinalizeInstance()
    {
    }

    private void DestroyInstance()
    {
      this.FinalizeInstance();
    }
  }
}
