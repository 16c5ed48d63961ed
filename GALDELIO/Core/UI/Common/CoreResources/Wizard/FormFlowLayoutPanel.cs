namespace GALDELIO.Core.UI.Common.CoreResources.Wizard
{
   using System.Drawing;
   using System.Drawing.Text;
   using System.Windows.Forms;

   /// <summary>
   /// Flow panel of a wizard page: holds the section controls in their order; redrawing can be
   /// stopped while the sections are rebuilt.
   /// </summary>
   public class FormFlowLayoutPanel : FlowLayoutPanel
   {
      public Font TheTextBoxFont { get; set; }
      public TextRenderingHint TheTextRendering { get; set; }

      public void Add(Control theControl)
      {
         if (theControl != null) this.Controls.Add(theControl);
      }

      /// <summary>A text section is shown as a label in the panel's text font.</summary>
      public void Add(string theText)
      {
         if (!string.IsNullOrEmpty(theText)) this.Controls.Add(new Label { Text = theText, Font = TheTextBoxFont ?? this.Font, AutoSize = true });
      }

      public void Clear() { this.Controls.Clear(); }

      public void StopRedraw() { this.Visible = false; }

      public void StartRedraw() { this.Visible = true; }
   }
}
