namespace GALDELIO.Pritalio.UI.Wizard
{
  using System.Windows.Forms;

  /// <summary>
  /// Wizard form for the equipment configuration: connecting the machine (its steps are shown in
  /// the connecting steps panel), then machine, options, tools, dispenser tools, plating,
  /// multilayer, finishing and CAD, each chapter holding the sections of its block, and the summary.
  /// </summary>
  public class FormECWizard : FormBaseWizard
  {
    private readonly FlowLayoutPanel myConnectingStepsPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Width = 500, Height = 300 };

    public FormECWizard()
    {
      SuspendLayout();
      this.LocKey = "FRM_ECW_HEADLINE";

      AddChapter(ChapterID.Connect);
      AddInstruction(SectionID.ConnectMachine);

      // One machine is chosen (type 1: the buttons exclude each other); options and tools are
      // chosen freely (type 0).
      AddChapter(ChapterID.Machine);
      addButtons(SectionID.S43, SectionID.VIRTUAL, 1);

      AddChapter(ChapterID.ConnectSteps);
      AddInstruction(SectionID.ConnectSteps);
      AddInstructionObject(myConnectingStepsPanel, SectionID.ConnectSteps, SectionType.Statically);

      AddChapter(ChapterID.Options);
      addButtons(SectionID.VacuumTable, SectionID.Camera, 0);

      AddChapter(ChapterID.Tools);
      addButtons(SectionID.AllTools, SectionID.LaserC_PW104, 0);

      AddChapter(ChapterID.DispenserTools);
      addButtons(SectionID.Dispenser_026, SectionID.Dispenser_161, 0);

      AddChapter(ChapterID.Plating);
      addButtons(SectionID.ProConduct, SectionID.NonePlating, 1);

      AddChapter(ChapterID.Multilayer);
      addButtons(SectionID.MultiPress, SectionID.NonePress, 1);

      AddChapter(ChapterID.Finishing);
      addButtons(SectionID.ProMask, SectionID.ZelPrintLT300, 0);

      AddChapter(ChapterID.CAD);
      addButtons(SectionID.Eagle, SectionID.UnknownCad, 1);

      AddChapter(ChapterID.ECWsummary);
      AddSummary(SectionID.ECWsummary);

      ResumeLayout(false);
      PerformLayout();
    }

    /// <summary>The panel that shows the machine's connecting steps while the wizard is open.</summary>
    public FlowLayoutPanel ConnectingStepsPanel
    {
      get { return myConnectingStepsPanel; }
    }

    private void addButtons(SectionID theFirst, SectionID theLast, int theType)
    {
      foreach (SectionID aSection in System.Enum.GetValues(typeof(SectionID)))
      {
        if (aSection >= theFirst && aSection <= theLast) AddButton(aSection, theType);
      }
    }
  }
}
