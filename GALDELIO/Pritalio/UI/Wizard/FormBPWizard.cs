namespace GALDELIO.Pritalio.UI.Wizard
{
  using System;
  using System.Windows.Forms;
  using GALDELIO.Pritalio.Machines;

  /// <summary>
  /// Wizard form for the board production: one chapter per production step, from the startup to
  /// the finished board; the operation hides the steps the board does not need. While a step runs,
  /// Cancel only signals the abort (CancelClicked) and the form stays open.
  /// </summary>
  public class FormBPWizard : FormBaseWizard
  {
    private EventHandler<EventArgs> myCancelClicked;
    private DialogResult myButtonPressed;
    private bool myIsProcessing;

    public FormBPWizard(PritalioTypes theMachineType)
    {
      SuspendLayout();
      this.LocKey = "FRM_BPW_HEADLINE";
      foreach (ChapterID aChapter in Enum.GetValues(typeof(ChapterID)))
      {
        if (aChapter < ChapterID.BoardProductionStartup || aChapter > ChapterID.BoardProductionFinished) continue;
        AddChapter(aChapter);
        AddInstruction(SectionToX.ChapterIDToSectionID(aChapter));
      }
      ResumeLayout(false);
      PerformLayout();
    }

    public event EventHandler<EventArgs> CancelClicked
    {
      add { myCancelClicked += value; }
      remove { myCancelClicked -= value; }
    }

    public DialogResult ButtonPressed
    {
      get { return myButtonPressed; }
      set { myButtonPressed = value; }
    }

    public bool IsProcessing
    {
      get { return myIsProcessing; }
      set { myIsProcessing = value; }
    }

    public ChapterID LastChapterID
    {
      get { return myLastChapter; }
    }

    protected override void onNextClicked(object theSender, EventArgs theArgs)
    {
      base.onNextClicked(theSender, theArgs);
      this.myButtonPressed = DialogResult.OK;
    }

    protected override void onCancelClicked(object theSender, EventArgs theArgs)
    {
      if (this.myIsProcessing)
      {
        this.myButtonPressed = DialogResult.Cancel;
        this.DialogResult = DialogResult.None;
        if (this.myCancelClicked != null) this.myCancelClicked(theSender, theArgs);
      }
      else
      {
        base.onCancelClicked(theSender, theArgs);
      }
    }
  }
}
