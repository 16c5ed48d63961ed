namespace GALDELIO.Core.OCC.Common
{
  using System;
  using System.IO;
  using System.Windows.Forms;
  using GALDELIO.Core.Utility;

  /// <summary>
  /// The program's file dialog: an open or a save dialog, optionally for a folder, with up to two
  /// lists of choices that come back as the selected objects.
  /// </summary>
  public class FileDialogEx : IDisposable
  {
    private object[] myCustomObjects = new object[0];
    private object[] myCustomObjects2 = new object[0];

    public FileDialogEx()
    {
      FileName = string.Empty;
      FileNames = new string[0];
      Filter = string.Empty;
      InitialDirectory = string.Empty;
      DefaultExt = string.Empty;
      Title = string.Empty;
      LabelText = string.Empty;
      CheckPathExists = true;
      AddExtension = true;
    }

    public bool IsOpenFileDialog { get; set; }

    public bool IsOpenDialog
    {
      get { return IsOpenFileDialog; }
      set { IsOpenFileDialog = value; }
    }

    public bool AllowFolderSelection { get; set; }

    public bool Multiselect { get; set; }

    public bool CheckFileExists { get; set; }

    public bool CheckPathExists { get; set; }

    public bool RestoreDirectory { get; set; }

    public bool AddExtension { get; set; }

    public bool ShowHelp { get; set; }

    public string FileName { get; set; }

    public string[] FileNames { get; private set; }

    public string Filter { get; set; }

    public int FilterIndex { get; set; }

    /// <summary>
    /// Gets the filter the user chose when the dialog closed.
    /// </summary>
    public int CurrentFilterIndex { get; private set; }

    public string InitialDirectory { get; set; }

    public string DefaultExt { get; set; }

    public string Title { get; set; }

    /// <summary>
    /// Gets or sets the caption of the list of choices.
    /// </summary>
    public string LabelText { get; set; }

    /// <summary>
    /// Gets or sets whether the second list of choices is used.
    /// </summary>
    public bool UseCombo2 { get; set; }

    /// <summary>
    /// Gets or sets the chosen object of the first list.
    /// </summary>
    public object SelectedObject { get; set; }

    /// <summary>
    /// Gets or sets the chosen object of the second list.
    /// </summary>
    public object SelectedObject2 { get; set; }

    /// <summary>
    /// Sets the first list of choices; its first object is chosen unless another one is.
    /// </summary>
    public void InitCustomObjects(object[] theObjects)
    {
      myCustomObjects = theObjects ?? new object[0];
      if (SelectedObject == null || Array.IndexOf(myCustomObjects, SelectedObject) < 0)
      {
        SelectedObject = myCustomObjects.Length > 0 ? myCustomObjects[0] : null;
      }
    }

    /// <summary>
    /// Sets the second list of choices; its first object is chosen unless another one is.
    /// </summary>
    public void InitCustomObjects2(object[] theObjects)
    {
      myCustomObjects2 = theObjects ?? new object[0];
      if (SelectedObject2 == null || Array.IndexOf(myCustomObjects2, SelectedObject2) < 0)
      {
        SelectedObject2 = myCustomObjects2.Length > 0 ? myCustomObjects2[0] : null;
      }
    }

    public bool ShowDialog()
    {
      return ShowDialog(null);
    }

    /// <summary>
    /// Shows the dialog over an owner window; with lists of choices, a dialog that offers them
    /// beside the file name.
    /// </summary>
    /// <returns>true if and only if the user confirmed a file or folder.</returns>
    public bool ShowDialog(IWin32Window theOwner)
    {
      return myCustomObjects.Length > 0 ? showWithChoices(theOwner) : showFileDialog(theOwner);
    }

    /// <summary>
    /// The file name (typed, or chosen in the plain file dialog behind the browse button) and one
    /// object of each list of choices (the second only with UseCombo2), under LabelText.
    /// </summary>
    private bool showWithChoices(IWin32Window theOwner)
    {
      using (var aForm = new Form { Text = Title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false,
                                    ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
      {
        var aLayout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
        var aName = new TextBox { Name = "myFileName", Text = FileName, Width = 320 };
        var aBrowse = new Button { Name = "myBrowseBtn", Text = "...", AutoSize = true };
        var anOk = new Button { Name = "myOkBtn", Text = TranslationController.tr("CoreUICommon.General.Ok"), AutoSize = true, DialogResult = DialogResult.OK, Enabled = aName.Text.Length > 0 };
        var aCancel = new Button { Name = "myCancelBtn", Text = TranslationController.tr("CoreUICommon.General.Cancel"), AutoSize = true, DialogResult = DialogResult.Cancel };
        aBrowse.Click += (s, e) => { FileName = aName.Text; if (showFileDialog(aForm)) aName.Text = FileName; };
        aName.TextChanged += (s, e) => anOk.Enabled = aName.Text.Length > 0;
        aLayout.Controls.Add(aName);
        aLayout.Controls.Add(aBrowse);
        var aLabel = new Label { Text = LabelText, AutoSize = true };
        aLayout.Controls.Add(aLabel);
        aLayout.SetColumnSpan(aLabel, 2);
        ComboBox aChoices = addChoices(aLayout, "myChoices", myCustomObjects, SelectedObject);
        ComboBox aChoices2 = UseCombo2 ? addChoices(aLayout, "myChoices2", myCustomObjects2, SelectedObject2) : null;
        anOk.Anchor = AnchorStyles.Right;
        aLayout.Controls.Add(anOk);
        aLayout.Controls.Add(aCancel);
        aForm.Controls.Add(aLayout);
        aForm.AcceptButton = anOk;
        aForm.CancelButton = aCancel;
        if (aForm.ShowDialog(theOwner) != DialogResult.OK)
        {
          return false;
        }
        FileName = AddExtension && DefaultExt.Length > 0 && !Path.HasExtension(aName.Text) ? aName.Text + "." + DefaultExt : aName.Text;
        FileNames = new[] { FileName };
        SelectedObject = aChoices.SelectedItem;
        if (aChoices2 != null)
        {
          SelectedObject2 = aChoices2.SelectedItem;
        }
        return true;
      }
    }

    /// <summary>
    /// A drop-down list of the given choices over both columns, the given object chosen.
    /// </summary>
    private static ComboBox addChoices(TableLayoutPanel theLayout, string theName, object[] theChoices, object theSelected)
    {
      var aCombo = new ComboBox { Name = theName, DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
      aCombo.Items.AddRange(theChoices);
      aCombo.SelectedItem = theSelected;
      theLayout.Controls.Add(aCombo);
      theLayout.SetColumnSpan(aCombo, 2);
      return aCombo;
    }

    /// <summary>
    /// The plain file (or folder) dialog.
    /// </summary>
    private bool showFileDialog(IWin32Window theOwner)
    {
      if (AllowFolderSelection && string.IsNullOrEmpty(Filter))
      {
        using (var folderDialog = new FolderBrowserDialog { Description = Title, SelectedPath = InitialDirectory })
        {
          if (folderDialog.ShowDialog(theOwner) != DialogResult.OK)
          {
            return false;
          }
          FileName = folderDialog.SelectedPath;
          FileNames = new[] { FileName };
          return true;
        }
      }

      FileDialog dialog = IsOpenFileDialog ? new OpenFileDialog { Multiselect = Multiselect } : new SaveFileDialog();
      using (dialog)
      {
        dialog.Filter = Filter;
        dialog.FilterIndex = FilterIndex;
        dialog.InitialDirectory = InitialDirectory;
        dialog.FileName = FileName;
        dialog.DefaultExt = DefaultExt;
        dialog.Title = Title;
        dialog.CheckFileExists = CheckFileExists;
        dialog.CheckPathExists = CheckPathExists;
        dialog.RestoreDirectory = RestoreDirectory;
        dialog.AddExtension = AddExtension;
        dialog.ShowHelp = ShowHelp;
        if (dialog.ShowDialog(theOwner) != DialogResult.OK)
        {
          return false;
        }
        FileName = dialog.FileName;
        FileNames = dialog.FileNames;
        CurrentFilterIndex = dialog.FilterIndex;
        return true;
      }
    }

    public void Dispose()
    {
    }
  }
}
