using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Pritalio.UI.Wizard
{
	public class FormPPWizard : FormBaseWizard
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The process planning pages. The branch of each chapter is what the operation hides by process
		/// type: 1 the process type, 0 the PCB pages, 2 the substrate, 3 the 2.5D sides, 4 the summary.
		/// </summary>
		public FormPPWizard()
		{
			InitializeComponent();
			SuspendLayout();
			this.LocKey = "FRM_PPW_HEADLINE";
			addChapter(ChapterID.ProcessType, 1, SectionID.TypePcbMode, SectionID.Type25DMode, 1);
			addChapter(ChapterID.SelectSides, 3, SectionID.Process25DBottom, SectionID.Process25DDouble, 1);
			addChapter(ChapterID.Layers, 0, SectionID.SingleSided_Bottom, SectionID.DoubleCore8Layer, 1);
			addChapter(ChapterID.Substrate, 2, SectionID.MaterialCEM1FR3, SectionID.MaterialPertinex, 1);
			addChapter(ChapterID.PPWplating, 0, SectionID.ProConduct, SectionID.NonePlating, 1);
			addChapter(ChapterID.PPWfinishing, 0, SectionID.ProMask, SectionID.ZelPrintLT300, 0);
			AddChapterDescriptor(false, false, true, (int)ChapterID.PPWsummary, -1, 4, false);
			AddSummary(SectionID.PPWsummary);
			ResumeLayout(false);
			PerformLayout();
		}

		private void addChapter(ChapterID theChapter, int theBranch, SectionID theFirst, SectionID theLast, int theType)
		{
			AddChapterDescriptor(false, false, true, (int)theChapter, -1, theBranch, false);
			foreach (SectionID aSection in System.Enum.GetValues(typeof(SectionID)))
			{
				if (aSection >= theFirst && aSection <= theLast) AddButton(aSection, theType);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(GALDELIO.Pritalio.UI.Wizard.FormPPWizard));
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // FormPPWizard
            // 
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FormPPWizard";
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).EndInit();
            this.ResumeLayout(false);

        }
	}
}
