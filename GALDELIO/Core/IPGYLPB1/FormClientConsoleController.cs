using System;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.UI;
using GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Core.IPGYLPB1
{
  /// <summary>
  /// List of GUI events and properties
  /// </summary>
  internal class FormClientConsoleController : Client.UI.FormClientConsoleController
  {
    private FormClientConsole m_FormClientConsole;
    private IpgYlpB1Laser m_Parent;

    public FormClientConsoleController(FormClientConsole theForm, IpgYlpB1Laser theParent)
      : base(theForm)
    {
      m_FormClientConsole = theForm;
      m_Parent = theParent;
      m_FormClientConsole.VisibleChanged += m_FormClientConsole_VisibleChanged;
    }

    /// <summary>
    /// tells the host application whether the form has been shown or hidden
    /// </summary>
    /// <param name="sender">the form</param>
    /// <param name="e">no arguments</param>
    void m_FormClientConsole_VisibleChanged(object sender, EventArgs e)
    {
      // As in the laser test form, shown and hidden use different codes with the same monitor
      // name.
      if (m_FormClientConsole.Visible)
      {
        //  notify the host application

        m_Parent.NotifyHostApplication(InfoType.HOST_APPLICATION_MONITOR_STATUS, 111010007,
          "Laser Cutting Monitor");
      }
      else
      {
        // The hidden code differs from the shown code; the host tells the two apart by this number
        // alone.
        m_Parent.NotifyHostApplication(InfoType.HOST_APPLICATION_MONITOR_STATUS, 111010006,
          "Laser Cutting Monitor");
      }
    }
  }
}
