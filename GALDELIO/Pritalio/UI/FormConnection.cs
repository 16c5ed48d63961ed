namespace GALDELIO.Pritalio.UI
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Forms;

  using GALDELIO.Core.IContracts.EventArgs;
  using GALDELIO.Core.Utility.UI;
  using GALDELIO.Pritalio.Machines;
  using GALDELIO.Core.Utility;
  using Core.UI.Common;


  /// <summary>
  /// Dialog to connect to the machine.
  /// </summary>
  public partial class FormConnection : OperationView
  {

    public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> Connect;
    public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> Disconnect;
	
    /// <summary>
    /// constructor
    /// </summary>
    public FormConnection()
    {
      // In the designer, OK is wired to the connect handler and Apply to the disconnect handler.
      InitializeComponent();

      myOkBtn.Select();
      // The Cancel button and the window's close button share one handler, so both close paths
      // behave the same.
      myCancelBtn.Click += onClosePressed;

      base.CloserPressed += onClosePressed;

    }

    /// <summary>
    /// fills all known types
    /// </summary>
    /// <param name="theTypes">the detected types of the query</param>
    private List<string> machineNamesShownToUser(List<PritalioTypes> theTypes)
    {
      var aList = new List<string>();

      foreach (PritalioTypes aType in theTypes)
      {
        switch (aType)
        {
          // PritalioNone is still listed, under the S-family caption. It is also what SelectedType
          // returns when nothing is selected, so a caller cannot tell the two cases apart.
          case PritalioTypes.PritalioNone:

            aList.Add(TranslationController.tr("FormConnection.myMachinesBox.PritalioSFamily.item", this));
            break;
          case PritalioTypes.S100:
            aList.Add(TranslationController.tr("FormConnection.myMachinesBox.PritalioS100.item", this));
            break;
          case PritalioTypes.S103:
            // These captions are fixed text and are not translated, unlike the two cases above.
            aList.Add("PritaLio E44");
            break;
          case PritalioTypes.PritalioM60:
            aList.Add("PritaLio E33");
            break;
          case PritalioTypes.PritalioC30:
            aList.Add("PritaLio C30");
            break;
          case PritalioTypes.PritalioI60:
            aList.Add("PritaLio E34");
            break;
          default:
            // Unknown types fall back to the enum name, so a new type still appears in the list
            // without a caption.
            aList.Add(aType.ToString());
            break;
        }
      }

      return aList;
    }

    private Dictionary<PritalioTypes, string> getMachineDictionary(List<PritalioTypes> theTypes)
    {
      // Sorting by enum name must happen before the names are built, so that names[i] still
      // belongs to theTypes[i] in the loops below.
      theTypes = theTypes.OrderBy(o => o.ToString()).ToList();

      List<string> names = machineNamesShownToUser(theTypes);

      Dictionary<PritalioTypes, string> dict = new Dictionary<PritalioTypes, string>();
      var C30idx = -1;
      var S100idx = -1;
      var M60idx = -1;
      var M103idx = -1;

      // Every type except C30, S100, M60 and S103 goes in first, in name order. Those four are
      // held back by index and appended afterwards in a fixed order. The list shows this order
      // because nothing is ever removed from the dictionary, so it enumerates in insertion order.
      for (int i = 0; i < theTypes.Count; i++)
      {
        if ((theTypes[i] != PritalioTypes.PritalioC30) &&
            (theTypes[i] != PritalioTypes.S100) &&
            (theTypes[i] != PritalioTypes.PritalioM60) &&
            (theTypes[i] != PritalioTypes.S103))
        {
          // A type listed twice makes Add throw ArgumentException, so the caller must pass each
          // type only once.
          dict.Add(theTypes[i], names[i]);
        }
        else
        {
          if (theTypes[i] == PritalioTypes.S100)
          {
            S100idx = i;
          }
          if (theTypes[i] == PritalioTypes.PritalioM60)
          {
            M60idx = i;
          }
          if (theTypes[i] == PritalioTypes.S103)
          {
            M103idx = i;
          }
          if (theTypes[i] == PritalioTypes.PritalioC30)
          {
            C30idx = i;
          }

        }
      }

      // The Contains check guarantees the stored index is no longer -1. Appending in the order
      // C30, S100, S103, M60 puts these four at the end of the list.
      if (theTypes.Contains(PritalioTypes.PritalioC30))
      {
        dict.Add(theTypes[C30idx], names[C30idx]);
      }
      if (theTypes.Contains(PritalioTypes.S100))
      {
        dict.Add(theTypes[S100idx], names[S100idx]);
      }
      if (theTypes.Contains(PritalioTypes.S103))
      {
        dict.Add(theTypes[M103idx], names[M103idx]);
      }
      if (theTypes.Contains(PritalioTypes.PritalioM60))
      {
        dict.Add(theTypes[M60idx], names[M60idx]);
      }

      return dict;
    }


    /// <summary>
    /// fills the machin box with all detected types
    /// </summary>
    /// <param name="theTypes">the detected types</param>
    public void FillMachinesBox(List<PritalioTypes> theTypes)
    {
      var aTypesDictionary = getMachineDictionary(theTypes);

      myMachinesBox.ValueMember = "Key";
      myMachinesBox.DisplayMember = "Value";
      // Each item's value is the PritalioTypes key and its caption is the translated name.
      // SelectedType reads and writes through this key.
      myMachinesBox.DataSource = new BindingSource(aTypesDictionary, null);
    }

    /// <summary>
    /// Sets the user actionable state of the controls
    /// </summary>
    public bool AllowUserAction
    {
      set
      {
        myBaseMainPanel.Enabled = value;
      }
    }

    /// <summary>
    /// Gets/Sets the infotext
    /// </summary>
    public string InfoText
    {
      get
      {
        return myHelpText.Text;
      }
      set
      {
        myHelpText.Text = value;
      }
    }

    /// <summary>
    /// Gets/Sets the  selected machine type
    /// </summary>
    public PritalioTypes SelectedType
    {
      get
      {
        // If the list is empty or has no selection, SelectedValue is null and this returns
        // PritalioNone.
        if (myMachinesBox.SelectedValue != null && myMachinesBox.SelectedValue is PritalioTypes)
        {
          return (PritalioTypes)myMachinesBox.SelectedValue;
        }
        else
        {
          return PritalioTypes.PritalioNone;
        }
      }

      set
      {
        myMachinesBox.SelectedValue = value;

      }
    }

    /// <summary>
    /// Gets/Sets the isconnected state of the dialog
    /// </summary>
    public bool IsMachineConnected
    {
      get
      {
        // The connected state is not stored separately. It is read back from whether the Apply
        // (disconnect) button is enabled, so enabling that button elsewhere also changes this
        // value.
        return myApplyBtn.Enabled;
      }
      set
      {
        if (value)
        {
          ThreadSafeAccess.SetControlEnabled(myApplyBtn, true);
          ThreadSafeAccess.SetControlText(myOkBtn, TranslationController.tr("ConnectionForm.ButtonContinue.Text", this));
        }
        else
        {
          ThreadSafeAccess.SetControlEnabled(myApplyBtn, false);
          ThreadSafeAccess.SetControlText(myOkBtn, TranslationController.tr("ConnectionForm.ButtonConnect.Text", this));
        }
      }
    }

    /// <summary>
    /// localizes the view
    /// </summary>
    /// <returns>the success</returns>
    public override bool LocalizeObject()
    {
      // The button captions depend on the connection and standby state, so they are set after the
      // base localization.
      bool retValue = base.LocalizeObject();

      if (IsMachineConnected)
      {
        ThreadSafeAccess.SetControlText(myOkBtn, TranslationController.tr("ConnectionForm.ButtonContinue.Text", this));
      }
      else
      {
        ThreadSafeAccess.SetControlText(myOkBtn, TranslationController.tr("ConnectionForm.ButtonConnect.Text", this));
      }

      // IsStandbyDevice is only read here. Changing it takes effect on the Apply caption at the
      // next LocalizeObject call.
      if (IsStandbyDevice)
      {
        ThreadSafeAccess.SetControlText(myApplyBtn, TranslationController.tr("ConnectionForm.ButtonConnestState.Text", this));
      }
      else
      {
        ThreadSafeAccess.SetControlText(myApplyBtn, TranslationController.tr("ConnectionForm.ButtonDisconnect.Text", this));
      }
      return retValue;
    }

    /// <summary>
    /// Gets/Sets the flag if the dialog is for a standby device
    /// </summary>
    public bool IsStandbyDevice { get; set; }

    /// <summary>
    /// Event if the connect has clicked
    /// </summary>
    /// <param name="theSender"><see cref="object"/></param>
    /// <param name="theArgs"><see cref="System.EventArgs"/></param>
    private void onConnectButtonClicked(object theSender, System.EventArgs theArgs)
    {
      // With no subscriber, a click does nothing.
      if (Connect != null)
      {
        Connect(this, new GALDELIO.Core.IContracts.EventArgs.EventArgs());
      }
    }

    /// <summary>
    /// Event if the disconnect was clicked
    /// </summary>
    /// <param name="theSender"><see cref="object"/></param>
    /// <param name="theArgs"><see cref="System.EventArgs"/></param>
    private void onDisconnectButtonClicked(object theSender, System.EventArgs theArgs)
    {
      if (Disconnect != null)
      {
        Disconnect(this, new GALDELIO.Core.IContracts.EventArgs.EventArgs());
      }
    }
  }
}
