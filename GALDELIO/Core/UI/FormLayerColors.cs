using System;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Dialog of the layer view that picks the drawn and the flashed color of a layer.
    /// </summary>
    public class FormLayerColors : CProBaseForm
    {
        private readonly Button myDrawnBtn = new Button { Name = "myDrawnBtn", Text = "TEXT_DRAWN_COLOR", Left = 10, Top = 10, Width = 180 };
        private readonly Button myFlashedBtn = new Button { Name = "myFlashedBtn", Text = "TEXT_FLASHED_COLOR", Left = 10, Top = 40, Width = 180 };
        private readonly Button myOkBtn = new Button { Name = "myOkBtn", Text = "TEXT_OKBUTTON", Left = 200, Top = 10, DialogResult = DialogResult.OK };
        private readonly Button myCancelBtn = new Button { Name = "myCancelBtn", Text = "TEXT_CANCELBUTTON", Left = 200, Top = 40, DialogResult = DialogResult.Cancel };

        public FormLayerColors()
        {
            ClientSize = new Size(290, 75);
            myBaseMainPanel.Controls.AddRange(new Control[] { myDrawnBtn, myFlashedBtn, myOkBtn, myCancelBtn });
            AcceptButton = myOkBtn;
            CancelButton = myCancelBtn;
            myDrawnBtn.Click += (theSender, theArgs) => pickColor(myDrawnBtn);
            myFlashedBtn.Click += (theSender, theArgs) => pickColor(myFlashedBtn);
        }

        /// <summary>Color of the drawn objects of the layer.</summary>
        public Color DrawnColor
        {
            get { return myDrawnBtn.BackColor; }
            set { myDrawnBtn.BackColor = value; }
        }

        /// <summary>Color of the flashed objects of the layer.</summary>
        public Color FlashedColor
        {
            get { return myFlashedBtn.BackColor; }
            set { myFlashedBtn.BackColor = value; }
        }

        private static void pickColor(Button theButton)
        {
            using (ColorDialog aDialog = new ColorDialog { Color = theButton.BackColor })
            {
                if (aDialog.ShowDialog() == DialogResult.OK)
                    theButton.BackColor = aDialog.Color;
            }
        }
    }
}
