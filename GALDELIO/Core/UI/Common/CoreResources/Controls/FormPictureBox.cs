using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Picture of a wizard section with its text below.</summary>
    public class FormPictureBox : UserControl
    {
        public FormPictureBox(Image theImage, string theText)
        {
            Controls.Add(new PictureBox { Image = theImage, Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom });
            if (!string.IsNullOrEmpty(theText)) Controls.Add(new Label { Text = theText, Dock = DockStyle.Bottom, AutoSize = true });
            if (theImage != null) Size = theImage.Size;
        }
    }
}
