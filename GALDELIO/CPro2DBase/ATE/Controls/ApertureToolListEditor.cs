/*
 * Loads an aperture tool list text file into a rich text box inside a WinForms user control, and
 * provides tool and argument toolbar buttons for working on its lines. Opening a file goes through
 * an optional save prompt, a file dialog, Clear and then loadFileContent, which reads the file,
 * rewrites parts of the text with regex replacements and displays it. The methods share state: the
 * current, edited and required line indices, the matched-lines list, the marked entries, the undo
 * stack and the checked tool button. Clear and clearEditLine reset that state and the line
 * backgrounds. Localization walks the child control tree, and three custom events let listeners
 * subscribe to file, commit and required-string notifications.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;

using GALDELIO.CPro2DBase.ATE.Core;
using GALDELIO.Core.OCC.Common;
using System.Drawing;
using GALDELIO.Core.Utility;
using System.Text.RegularExpressions;
using static GALDELIO.CPro2DBase.ATE.Core.TemplateObject;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using System.Collections;
using System.Runtime.CompilerServices;

namespace GALDELIO.CPro2DBase.ATE.Controls
{
  public partial class ApertureToolListEditor : UserControl, ILocalizable
  {
    /// <summary>
    /// Line background colours assigned in the constructor; in the code shown, Clear and
    /// clearEditLine only paint lines back to DefaultColor.
    /// </summary>
    private Color EditableColor;
    private Color DefaultColor;
    private Color DisabledColor;
    private Color RequiredStringColor;
    private string myFilePath;
    private Encoding myEncoding;
    private Encoding myTemplateEncoding;
    /// <summary>
    /// These line indices hold UIController.InvalidInd when no line is current, being edited or
    /// marked as required.
    /// </summary>
    private int myCurrentLineInd;
    private int myEditLineInd;
    private int myRequiredLineInd;
    /// <summary>
    /// Tool button that is checked for the line being edited; clearEditLine unchecks it and sets
    /// this back to null.
    /// </summary>
    private ToolTypedToolStripButton myCheckedToolBtn;
    private int myParamsCount;
    private IList<MarkedEntry> myMarkedObjs;
    /// <summary>
    /// Non-generic stack that clearEditLine empties together with the marked entries when editing
    /// stops.
    /// </summary>
    private Stack myUndoStack;
    private bool myUndoInActive;
    private IList<int> myMatchedLines;
    private TemplateApertureFormat myApertureTemplateFormat;
    /// <summary>
    /// Backing delegates for the three custom events; the event accessors combine and remove
    /// handlers on these fields.
    /// </summary>
    private EventHandler fileOpenedHandler;
    private EventHandler commitClickedHandler;
    private EventHandler requiredStringChangedHandler;

    private System.ComponentModel.IContainer components;
    private Panel panel1;
    private CProToolStrip myMenu;
    private CProToolStripButton myApertListOpenBtn;
    private ToolTypedToolStripButton myCircleBtn;
    private ToolTypedToolStripButton myOvalBtn;
    private ToolTypedToolStripButton mySquareBtn;
    private ToolTypedToolStripButton myRectangleBtn;
    private ToolTypedToolStripButton myRoundedRectBtn;
    private ToolTypedToolStripButton myBeveledRectBtn;
    private ToolTypedToolStripButton myOctagonBtn;
    private ToolTypedToolStripButton myMarkerBtn;
    private ToolTypedToolStripButton mySpecialBtn;
    private ArgumentTypedToolStripButton myDCodeBtn;
    private ArgumentTypedToolStripButton myAArgumentBtn;
    private ArgumentTypedToolStripButton myBArgumentBtn;
    private ArgumentTypedToolStripButton myCArgumentBtn;
    private ArgumentTypedToolStripButton myDArgumentBtn;
    private ArgumentTypedToolStripButton myTextBtn;
    private ArgumentTypedToolStripButton mySkipBtn;
    private ArgumentTypedToolStripButton myRequiredBtn;
    private CProToolStripButton myCommitBtn;
    private CProToolStripButton myEraseBtn;
    private CProToolStripButton myUndoBtn;
    private TableLayoutPanel tableLayoutPanel1;
    private ATERichTextBox myTextBox;
    private Panel panel2;
    private PictureBox myToddler;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripSeparator toolStripSeparator4;
    private BindingSource richTextBoxDoubleClickSelectionBindingSource;

    public event EventHandler FileOpened
    {
      // Synchronized locks the instance during add and remove, so concurrent subscriptions cannot
      // overwrite each other's delegate combination.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { fileOpenedHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { fileOpenedHandler -= value; }
    }

    public event EventHandler CommitClicked
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { commitClickedHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { commitClickedHandler -= value; }
    }

    public event EventHandler RequiredStringChanged
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { requiredStringChangedHandler += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { requiredStringChangedHandler -= value; }
    }

    public ApertureToolListEditor()
    {
      // Must run first, because the toolbar buttons subscribed below are created here.
      InitializeComponent();

      myUndoInActive = false;

      mySquareBtn.CheckedChanged += onToolBtnCheckStateChanged;
      myOvalBtn.CheckedChanged += onToolBtnCheckStateChanged;

      EditableColor = Color.MintCream;
      myUndoStack = new Stack();
      DefaultColor = Color.White;
      DisabledColor = Color.LightGray;
      RequiredStringColor = Color.MistyRose;
      myFilePath = null;
      // Placeholder until a file is loaded, when loadFileContent replaces it with the reader's
      // actual encoding.
      myEncoding = Encoding.Default;
      myMarkedObjs = new List<MarkedEntry>();
      myCircleBtn.CheckedChanged += onToolBtnCheckStateChanged;
      myOctagonBtn.CheckedChanged += onToolBtnCheckStateChanged;
      myRoundedRectBtn.CheckedChanged += onToolBtnCheckStateChanged;
      myBeveledRectBtn.CheckedChanged += onToolBtnCheckStateChanged;
      myMarkerBtn.CheckedChanged += onToolBtnCheckStateChanged;
      mySpecialBtn.CheckedChanged += onToolBtnCheckStateChanged;
      myRectangleBtn.CheckedChanged += onToolBtnCheckStateChanged;
      myMatchedLines = new List<int>();
      myCurrentLineInd = UIController.InvalidInd;
      myEditLineInd = UIController.InvalidInd;
      myRequiredLineInd = UIController.InvalidInd;
      // The tool menu stays disabled until onOpenClick loads a file with non-empty text.
      enableToolMenu(false);
    }

    public bool LocalizeObject(object theContext)
    {
      return localizeSubControls(this);
    }

    /// <summary>
    /// Recurses through the control tree, localizing each ILocalizable control without descending
    /// into its children. The result is true only if every call returned true, and a null control
    /// counts as success. Each call runs before it is combined with &amp;&amp;, so one failure does
    /// not stop later controls from being localized.
    /// </summary>
    private bool localizeSubControls(Control theControl)
    {
      bool result = true;

      if (theControl == null)
        return result;

      foreach (Control aControl in theControl.Controls)
      {
        if ((aControl as ILocalizable) != null)
        {
          bool ret = (aControl as ILocalizable).LocalizeObject(this);
          result = result && ret;
        }
        else
        {
          bool res = localizeSubControls(aControl);
          result = result && res;
        }
      }

      return result;
    }

    public string FilePath
    {
      get { return myFilePath; }
    }

    public Encoding FileEncoding
    {
      get { return myEncoding; }
    }

    public Encoding TemplateEncoding
    {
      get { return myTemplateEncoding; }
      // Changing the template encoding reloads the open file with the new encoding, but only when
      // a path is set and the new value differs from the encoding the last read ended with.
      set 
      { 
        myTemplateEncoding = value;
        if (!string.IsNullOrEmpty(myFilePath) && (myEncoding != myTemplateEncoding))
        {
          // reload file
          loadFileContent(myFilePath, myTemplateEncoding);
        }
      }
    }

    public bool IsEmpty()
    {
      // Null and "" both count as empty, and onOpenClick uses this to decide whether to enable the
      // tool menu.
      return (myTextBox.Text == null || myTextBox.Text == "");
    }

    public TemplateApertureFormat ApertureFormatTemplate
    {
      get { return myApertureTemplateFormat; }
    }

    #region EditLine

    private void clearEditLine()
    {
      // Resets every piece of edit-line state, so opening a file or calling Clear never leaves old
      // markings, undo steps or a checked tool behind.
      enableArgumentMenu(false, true);
      myMarkedObjs.Clear();
      myEraseBtn.Enabled = false;
      myUndoBtn.Enabled = false;
      myUndoStack.Clear();

      // remove current toolbutton highlight
      if (myCheckedToolBtn != null)
      {
        // The handler is detached while unchecking, so clearing the button does not run
        // onToolBtnCheckStateChanged as if the user had changed the tool.
        myCheckedToolBtn.CheckedChanged -= onToolBtnCheckStateChanged;
        myCheckedToolBtn.Checked = false;
        myCheckedToolBtn.CheckedChanged += onToolBtnCheckStateChanged;
        myCheckedToolBtn = null;
      }

      // remove highlight from current line
      myTextBox.ChangeLineBackground(myEditLineInd, DefaultColor);
      myEditLineInd = UIController.InvalidInd;
      myApertureTemplateFormat = null;
    }

    #endregion

    public void Clear()
    {
      clearEditLine();
      // The backgrounds are reset before the index and list are cleared, because
      // ChangeLineBackground needs them to find the highlighted lines.
      myTextBox.ChangeLineBackground(myRequiredLineInd, DefaultColor);
      myTextBox.ChangeLineBackground(myMatchedLines, DefaultColor);
      myMatchedLines.Clear();
      myRequiredLineInd = UIController.InvalidInd;
      enableToolMenu(false);
    }

    #region Handler

    private void onOpenClick(object sender, EventArgs e)
    {
      DialogResult saveResult = DialogResult.Yes;
      // The Yes/No prompt appears only while a line is being edited; answering No cancels the open
      // before any dialog is shown.
      if (myEditLineInd != UIController.InvalidInd)
      {
        saveResult = MessageBox.Show(TranslateText(AppConfig.FeatureFlags.eddZd7xLc(0), this), TranslateText(AppConfig.FeatureFlags.eddZd7xLc(34), this),
           MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      }

      if (saveResult == DialogResult.Yes)
      {
        // The wait cursor is restored to Arrow on all three exits: cancelled dialog, load
        // exception and success.
        myTextBox.Cursor = Cursors.WaitCursor;

        FileDialogEx theDlg = new FileDialogEx();

        theDlg.IsOpenFileDialog = true;
        theDlg.Filter = TranslateText(AppConfig.FeatureFlags.eddZd7xLc(102), this);
        theDlg.RestoreDirectory = true;
        if (theDlg.ShowDialog())
        {
          try
          {
            // opening new file clears the current content
            Clear();

            loadFileContent(theDlg.FileName, myTemplateEncoding);
          }
          catch (Exception theEx)
          {
            myTextBox.Cursor = Cursors.Arrow;
            UIController.ShowException(theEx);
            // If loading fails, myFilePath keeps its previous value and FileOpened is not raised.
            return; // if loading file fails don't save the current file path
          }

          myFilePath = theDlg.FileName;

          // The tool menu is enabled only when the loaded text is non-empty.
          enableToolMenu(IsEmpty() == false);
          myCurrentLineInd = UIController.InvalidInd;
          updateToddlerPosition();

          myTextBox.Cursor = Cursors.Arrow;

          // FileOpened is raised with the original click's sender and arguments, not with this
          // control.
          if (fileOpenedHandler != null)
            fileOpenedHandler(sender, e);
        }
        else
        {
          myTextBox.Cursor = Cursors.Arrow;
        }
      }
    }
    #endregion

    #region File
    /// <summary>
    /// Reads the whole file with the given encoding and then runs four regex replacements whose
    /// patterns and replacements come from AppConfig.FeatureFlags. The last three replacements run
    /// only when their pattern matches. Exceptions from reading propagate to the caller:
    /// onOpenClick catches them, but the TemplateEncoding setter does not.
    /// </summary>
    private void loadFileContent(string theInitialFile, Encoding theCodePage)
    {
      string templateFileContent = null;
      using(StreamReader aReader = new StreamReader(theInitialFile, theCodePage))
      {
        templateFileContent = aReader.ReadToEnd();
        // StreamReader detects byte order marks by default, so after ReadToEnd this may differ
        // from theCodePage; TemplateEncoding compares against it.
        myEncoding = aReader.CurrentEncoding;

        Regex aNotes = new Regex(AppConfig.FeatureFlags.eddZd7xLc(134));
        templateFileContent = aNotes.Replace(templateFileContent, AppConfig.FeatureFlags.eddZd7xLc(166));

        Regex aOpenNote = new Regex(AppConfig.FeatureFlags.eddZd7xLc(180));
        if (aOpenNote.IsMatch(templateFileContent) == true)
        {
          templateFileContent = aOpenNote.Replace(templateFileContent, AppConfig.FeatureFlags.eddZd7xLc(206));
        }

        Regex aCloseNote = new Regex(AppConfig.FeatureFlags.eddZd7xLc(220));
        if (aCloseNote.IsMatch(templateFileContent) == true)
        {
          templateFileContent = aCloseNote.Replace(templateFileContent, AppConfig.FeatureFlags.eddZd7xLc(246));
        }

        Regex aOpenErrorBrace = new Regex(AppConfig.FeatureFlags.eddZd7xLc(260));
        if (aOpenErrorBrace.IsMatch(templateFileContent) == true)
        {
          templateFileContent = aOpenErrorBrace.Replace(templateFileContent, AppConfig.FeatureFlags.eddZd7xLc(286));
        }
      }
      // The text box is assigned only after every replacement has finished and the reader has been
      // disposed.
      myTextBox.Text = templateFileContent;
    }
    #endregion
  }
}
