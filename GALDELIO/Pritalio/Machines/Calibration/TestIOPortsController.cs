#region .NET

using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Machine;

#endregion .NET

#region GALDELIO.Core

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;
using DigitalPorts = GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.DigitalPorts;
using SystemType = GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants.SystemType;

#endregion GALDELIO.Core

#region GALDELIO.Pro2D

using GALDELIO.Pritalio.Machines.UI;

#endregion GALDELIO.Pro2D


namespace GALDELIO.Pritalio.Machines.Calibration
{
  /// <summary>Machine independent controller to test all IO ports.
  /// </summary>
  public class TestIOPortsController
  {
    #region ----  Members  --------------------------------------------------------------------

    /// <summary>Current dialog.
    /// </summary>
    private FormPortTesting m_Dialog = null;

    /// <summary>machine 2d proto data
    /// </summary>
    private PritalioController m_Pritalio;

    /// <summary>
    /// Group value for the input lines; its 8 lines lie just below it in the enum.
    /// </summary>
    private DigitalPorts m_InPortFull;

    /// <summary>
    /// Group value for the output lines, chosen per system type like the input group.
    /// </summary>
    private DigitalPorts m_OutPortFull;

    private DigitalPorts m_BasePort;

    private int m_SucceededTries = 0;

    #endregion   Members

    #region ----  Constructors & Destructor  --------------------------------------------------

    /// <summary>Initializes a new instance of the <see cref="TestIOPortsController"/> class.
    /// </summary>
    /// <param name="thePritalio">The machine.</param>
    public TestIOPortsController( PritalioController thePritalio)
    {
      m_Pritalio           = thePritalio;
      if (m_Pritalio.SystemType == SystemType.ProMat_S)
      {
        m_InPortFull = DigitalPorts.PortD1D12;
        m_OutPortFull = DigitalPorts.PortD13D15_A0A4;
      }
      else if (m_Pritalio.SystemType == SystemType.ProMat_X)
      {
        m_InPortFull = DigitalPorts.PortD1D8_B1B8;
        m_OutPortFull = DigitalPorts.PortD9D12_B9B12;
      }
      else if (m_Pritalio.SystemType == SystemType.EssenceNet)
      {
        m_InPortFull = DigitalPorts.PortB1B8;
        m_OutPortFull = DigitalPorts.PortB9B12;
      }
      else
      {
        m_InPortFull = DigitalPorts.PortD1D8;
        m_OutPortFull = DigitalPorts.PortD9D12;
      }
      // The base port handed to the dialog is the out-port group value minus 8, the same offset
      // the loops in updateValues use to name individual lines; this relies on the DigitalPorts
      // enum ordering.
      m_BasePort = m_OutPortFull - 8;
      m_Dialog         = null;
    }

    #endregion Constructors & Destructor

    #region ----  Methods ---------------------------------------------------------------------

    /// <summary>Starts the Dialog for ActuatorsAndSensors testing.
    /// </summary>
    /// <param name="theParent">The parent window.</param>
    public void Start( Control theParent)
    {
      ThreadSafeAccess.InvokeIfRequired(theParent, () =>
      {
        m_Dialog = new FormPortTesting(m_BasePort);
        m_Dialog.Show(theParent);
        // Every visibility change starts another timer chain, in addition to the one started by
        // Start.
        m_Dialog.VisibleChanged += new EventHandler(this.m_Dialog_VisibleChanged);
        m_Dialog.SwitchPortCalled += new EventHandler<FormPortTesting.SwitchPortEventArgs>(this.m_Dialog_SwitchPortCalled);
      });

      // Reads run on the calling thread after the dialog has been created, possibly on the UI
      // thread via InvokeIfRequired.
      Result aResult = updateValues();

      if (Result.Succeeded != aResult)
        UIHelper.ShowServiceInfo(m_Dialog, "Error while reading ports" + aResult.ToString());

      startRefreshForm();
    }

    /// <summary>Handles the SwitchPortCalled event of the m_Dialog control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="FormPortTesting.SwitchPortEventArgs"/> instance containing the event data.</param>
    private void m_Dialog_SwitchPortCalled(object sender, FormPortTesting.SwitchPortEventArgs e)
    {
      // A switch request writes 1 for high and 0 for low to the single port named in the event.
      Result aResult = m_Pritalio.SetIOPort(e.PortNumber,e.IsSwitchHigh ?1 : 0);
      if (Result.Succeeded != aResult)
        UIHelper.ShowServiceInfo(m_Dialog, "Error while writing ports" + aResult.ToString());
    }

    /// <summary>Starts the refresh timer.
    /// </summary>
    private void startRefreshForm()
    {
      Timer theTimer = new Timer();

      theTimer.Tick += new EventHandler(this.CheckValuesTimer_Tick);
      theTimer.Interval = 1000; // 1 second to check
      theTimer.Enabled = true;
    }
    
    /// <summary>Handles the VisibleChanged event of the m_Dialog control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void m_Dialog_VisibleChanged(object sender, EventArgs e)
    {
      startRefreshForm();
    }

    /// <summary>Refresh the values of the formular.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void CheckValuesTimer_Tick(object sender, EventArgs e)
    {
      // Each timer fires once: it is stopped and disposed here, and a new one is created at the
      // end only while the dialog is still open and visible, so closing the dialog ends the
      // refresh chain.
      if (sender is Timer)
      {
        (sender as Timer).Enabled = false;
        (sender as Timer).Dispose();
      }

      Result aResult = updateValues();

      // The counter is reset on any failure and also once it reaches 10000 successes, which keeps
      // it from growing without bound.
      if (aResult != Result.Succeeded || m_SucceededTries >= 10000)
      {
        // An error is only shown after at least 5 successful reads in a row, so repeated failures
        // do not raise a message every second.
        if (m_SucceededTries >= 5 && m_Dialog != null && !m_Dialog.IsDisposed && m_Dialog.Visible)
        {
          UIHelper.ShowServiceInfo(m_Dialog, "Error while reading ports" + aResult.ToString());
        }
        m_SucceededTries = 0;
      }
      else
      {
        m_SucceededTries++;
      }

      if (m_Dialog != null && !m_Dialog.IsDisposed && m_Dialog.Visible)
      {
        startRefreshForm();
      }
    }

    /// <summary>Update the formatular values.
    /// </summary>
    /// <returns></returns>
    private Result updateValues()
    {
      Int32 thePortMask = 0;

      // Without a live dialog there is nothing to show, so this counts as a failed read and the
      // timer chain stops.
      if (m_Dialog == null || m_Dialog.IsDisposed)
        return Result.Failed;
      
      //read in ports
      {
        Result aResult = m_Pritalio.GetIOPort(m_InPortFull, out thePortMask);
        if (Result.Succeeded != aResult)
          return aResult;
      }

      int theMask = 1;
      for (int i = 0; i < 8; i++)
      {
        // Bit i of the mask maps to the port that lies 8 below the group value plus i; for example
        // a mask of 5 sets lines 0 and 2 high and the other six low.
        DigitalPorts currentPort = m_InPortFull - 8 + i;
        Int32 theAnd = thePortMask & theMask;
        m_Dialog.SetPortState(currentPort, (theAnd == 0 ? false : true));
        // Subtracting the tested bit clears it from the mask; only the low 8 bits are ever
        // examined.
        thePortMask = thePortMask - theAnd;
        theMask = theMask * 2;
      }


      //read out ports
      {
        Result aResult = m_Pritalio.GetIOPort(m_OutPortFull, out thePortMask);
        if (Result.Succeeded != aResult)
          return aResult;
      }

      theMask = 1;
      for (int i = 0; i < 8; i++)
      {
        DigitalPorts currentPort = m_OutPortFull - 8 + i;
        Int32 theAnd = thePortMask & theMask;
        m_Dialog.SetPortState(currentPort, (theAnd == 0 ? false : true));
        thePortMask = thePortMask - theAnd;
        theMask = theMask * 2;
      }

      return Result.Succeeded;
    }
    #endregion Methods

  }
}
