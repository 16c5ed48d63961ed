/*
 * Carries a ParameterContainer to handlers of a manual centering request; because the container is
 * a class and the args keep the very object passed in, the DialogResult and IsListenerFinished
 * flag a listener sets are visible through the raiser's own reference.
 */
namespace GALDELIO.CPro2DBase.Machines.Alignment {
  public class ManualCenteringNeededEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs {
    private ParameterContainer m_Parameters;
    public ParameterContainer Parameters {
      set { m_Parameters = value; }
      get { return m_Parameters; }
    }

    //------ constructor ---------------------------------------
    public ManualCenteringNeededEventArgs(ref ParameterContainer theParameters) : base() {
      m_Parameters = theParameters;
    }

    //######################################################################################
    public class ParameterContainer {
      private System.Windows.Forms.DialogResult m_ReturnedDialogResult;
      public System.Windows.Forms.DialogResult ReturnedDialogResult {
        set { m_ReturnedDialogResult = value; }
        get { return m_ReturnedDialogResult; }
      }

      private bool m_IsListenerFinished;
      public bool IsListenerFinished {
        set { m_IsListenerFinished = value; }
        get { return m_IsListenerFinished; }
      }

      /// <summary>
      /// Starts as DialogResult.None and IsListenerFinished false, so a container no listener
      /// touched reads as unanswered and unfinished.
      /// </summary>
      public ParameterContainer() : base() {
        m_ReturnedDialogResult = System.Windows.Forms.DialogResult.None;
        m_IsListenerFinished = false;
      }//public ParameterContainer
    }//class ParameterContainer
  }//class ManualCenteringNeededEventArgs
}//namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
