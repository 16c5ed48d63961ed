/*
 * Shows a borderless, centered splash window with a background image and a white text label, both
 * loaded from the form's resources. The constructor builds the controls. OnApplicationLoaded has
 * the standard event-handler shape and closes the form, so the splash stays up until whatever
 * raises that event fires. Disposal releases the component container before the base form's own
 * resources.
 */
namespace CStarter
{
public class FormStartScreen : GALDELIO.Core.UI.Common.CoreResources.Forms.CProSplashScreen
{

    public FormStartScreen ()
    {
        bool initialized = false;
        // If InitializeComponent throws, initialized stays false and the finally disposes the
        // half-built form before the exception leaves the constructor.
        try {
            this.InitializeComponent();
            initialized = true;
        } finally {
            if (!initialized) {
                base.Dispose(true);
            }
        }
    }

    public void OnApplicationLoaded (System.Object theSender, System.EventArgs theArgs)
    {
        this.Close();
    }

    private void _Dispose ()
    {
        // Only a container that was created is disposed; otherwise there is nothing to release.
        if (components != null) {
            System.IDisposable disposable = components;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
    }

    protected override void Dispose (bool disposing)
    {
        if (disposing) {
            try {
                this._Dispose();
            } finally {
                // The base form is disposed even if releasing the components throws.
                base.Dispose(true);
            }
        } else {
            // On the finalizer path only the base class cleans up, because managed members such as
            // components must not be touched there.
            base.Dispose(false);
        }
    }

    private void InitializeComponent ()
    {
        System.ComponentModel.ComponentResourceManager resources = null;
        resources = new System.ComponentModel.ComponentResourceManager(typeof(CStarter.FormStartScreen));
        this.label1 = (new System.Windows.Forms.Label());
        this.SuspendLayout();
        //
        // label1
        //
        this.label1.AutoSize = (true);
        this.label1.BackColor = (System.Drawing.Color.Transparent);
        this.label1.Font = (new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0))));
        this.label1.ForeColor = (System.Drawing.Color.White);
        this.label1.Location = (new System.Drawing.Point(12, 439));
        this.label1.Name = ("label1");
        this.label1.Size = (new System.Drawing.Size(485, 45));
        this.label1.TabIndex = 0;
        this.label1.Text = (resources.GetString("label1.Text"));
        // With mnemonics off, an ampersand in the resource text is shown as is instead of
        // underlining the next character.
        this.label1.UseMnemonic = (false);
        //
        // FormStartScreen
        //
        this.AutoScaleDimensions = (new System.Drawing.SizeF(6F, 13F));
        this.AutoScaleMode = (System.Windows.Forms.AutoScaleMode.Font);
        this.AutoSize = (true);
        // Together with TransparencyKey below, every magenta pixel, including any in the
        // background image, becomes see-through, so the window takes the image's shape.
        this.BackColor = (System.Drawing.Color.Magenta);
        this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("StartScreen")));
        this.BackgroundImageLayout = (System.Windows.Forms.ImageLayout.Center);
        this.ClientSize = (new System.Drawing.Size(720, 540));
        this.Controls.Add(this.label1);
        this.DoubleBuffered = (true);
        this.FormBorderStyle = (System.Windows.Forms.FormBorderStyle.None);
        this.Name = ("FormStartScreen");
        this.ShowInTaskbar = (false);
        this.StartPosition = (System.Windows.Forms.FormStartPosition.CenterScreen);
        this.TransparencyKey = (this.BackColor);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private System.Windows.Forms.Label label1;
    private System.ComponentModel.Container components;
}
}
