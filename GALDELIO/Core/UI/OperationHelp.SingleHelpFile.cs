/*
 * Opens a localized PDF help document through the Windows Forms help system, or shows an error
 * dialog with a link when no PDF handler is found in the registry. Initialize stores the base help
 * file path and resolves it to a language-specific PDF, and SwitchToCurrentLanguage resolves it
 * again after the UI language changes. startOperation shows help or the error message only when a
 * file has been resolved, then aborts itself on every path, so the operation never stays active.
 */
using System;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace GALDELIO.Core.UI
{
  public class OperationHelp : OperationController
  {
    /// <summary>
    /// Base path without language suffix or extension, kept so the localized file can be looked up
    /// again when the language changes.
    /// </summary>
    private string myMainHelpFile;
    /// <summary>
    /// Created only once a PDF has been resolved; while it is null, startOperation shows nothing
    /// and just aborts.
    /// </summary>
    private HelpProvider myHelpProvider;

    public OperationHelp() : base((int)PROC.HELP)
    {
    }

    public void Initialize(string theMainHelpFile)
    {
      myMainHelpFile = theMainHelpFile;
      setHelpFile(myMainHelpFile);
    }

    public void SwitchToCurrentLanguage()
    {
      setHelpFile(myMainHelpFile);
    }

    protected override void startOperation()
    {
      if (myHelpProvider != null)
      {
        if (checkReader())
        {
          Help.ShowHelp(UILogicController.MainFrame, myHelpProvider.HelpNamespace);
        }
        else
        {
          string aMessage = TranslationController.tr("MSG_READER_NOT_FOUND",this);
          LinkLabel.Link aLink = null;

          // The placeholder position is taken before formatting, so the link starts exactly where
          // the link text is inserted; for "Get {0} here" the link starts at index 4 and spans the
          // link text's length.
          int aLinkStart = aMessage.IndexOf("{0}");
          if (aLinkStart >= 0)
          {
            string aLinkText = TranslationController.tr("MSG_ADOBE_LINK",this);

            aMessage = string.Format(aMessage, aLinkText);
            aLink = new LinkLabel.Link(aLinkStart, aLinkText.Length, aLinkText);
          }

          CProMessageBox.ShowDialog(TranslationController.tr("FRM_HELP_SYSTEM",this), aMessage, aLink, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      Abort();
    }

    private void setHelpFile(string theFileName)
    {
      string aFileName = getLocalizedHelpFileName(theFileName);

      if (!string.IsNullOrEmpty(aFileName))
      {
        if (myHelpProvider == null)
        {
          myHelpProvider = new HelpProvider();
          myHelpProvider.SetHelpNavigator(UILogicController.MainFrame, HelpNavigator.TableOfContents);
        }
        // If no file could be resolved, the previously set help file is kept unchanged.
        myHelpProvider.HelpNamespace = aFileName;
      }
    }

    /// <summary>
    /// Tries "&lt;base&gt;.&lt;language&gt;.pdf", such as "Manual.de-DE.pdf", then falls back to
    /// "Manual.en-US.pdf", and returns null when neither exists.
    /// </summary>
    private string getLocalizedHelpFileName(string theHelpFile)
    {
      string aLangName = TranslationController.GetCurrentLanguageName();
      if ((aLangName != null) && (File.Exists(theHelpFile + "." + aLangName + ".pdf")))
      {
        return theHelpFile + "." + aLangName + ".pdf";
      }
      else if (File.Exists(theHelpFile + ".en-US.pdf"))
      {
        return theHelpFile + ".en-US.pdf";
      }
      else
      {
        return null;
      }
    }

    private bool checkReader()
    {
      bool aReaderFound = false;

      // A reader counts as present only when the ".pdf" class key has an "OpenWithList" subkey
      // with at least one entry.
      RegistryKey aPdfKey = Registry.ClassesRoot.OpenSubKey(".pdf");
      if (aPdfKey != null)
      {
        RegistryKey aReader = aPdfKey.OpenSubKey("OpenWithList");
        aReaderFound = (aReader != null) && (aReader.SubKeyCount > 0);
      }

      return aReaderFound;
    }

    /// <summary>
    /// Help may run alongside any other operation and is always permitted.
    /// </summary>
    public override bool IsValid(int theOtherOperationID)
    {
      return true;
    }

    public override bool IsGranted()
    {
      return true;
    }

    protected override void stopOperation()
    {
    }

    protected override void abortOperation()
    {
    }

    protected override void commitOperation()
    {
    }

    protected override void resumeOperation()
    {
    }

    protected override void suspendOperation()
    {
    }
  }
}
