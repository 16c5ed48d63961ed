using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Core.ToolLibrary
{
  /// <summary>
	/// Client representation of a ProtoLaser parameter panel
	/// </summary>
	public class ProtoLaserToolPanel : LaserToolPanel
	{
		/// <summary>
		/// Names of the ProtoLaser task properties this panel exposes; TaskProperties hands back
		/// this array itself, so changes to it are seen by every caller.
		/// </summary>
		string[] myTaskProperties = { 
				"BeamDiameter", "Duty", "Frequency", "JumpDelay",  
				"JumpSpeed", "LoopAdvance", "LoopCycles", 
				"LoopDelayOff", "LoopDelayOn", 
				"LoopLength", "LoopType", "MarkDelay", "MarkSpeed", 
				"PolygonDelay", "Power", "RingCycles", "RingIncrement", 
				"ToolNumber",
				"AutomaticRotation"
				
		};

		private System.ComponentModel.IContainer components;

		public ProtoLaserToolPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Implementation with supported properties
		/// </summary>
		protected override string[] TaskProperties
		{
			get { return myTaskProperties; }
		}


		/// <summary>
		/// Implementation of the dispose method
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit dispose, never from a finalizer.
			if ( disposing == true ) // normal dispose operation
			{
				if ( components != null ) components.Dispose();
			}

			// dispose the base class
			base.Dispose( disposing );
		}

		/// <summary>
		/// Init GIU components.
		/// </summary>
		private void InitializeComponent( )
		{
			SuspendLayout();


			AutoScaleDimensions = new SizeF( 6F, 13F );
			AutoScaleMode = AutoScaleMode.Font;
			AvailableOperations = ( AvailableTaskOperations.Add | AvailableTaskOperations.Remove | AvailableTaskOperations.CopyPaste);

			Name = "ProtoLaserToolPanel";

			ResumeLayout( false );
		}


	}

}
