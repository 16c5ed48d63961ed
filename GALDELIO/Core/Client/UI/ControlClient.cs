using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using GALDELIO.Core.Client;

namespace GALDELIO.Core.Client.UI
{
	/// <summary>
	/// This class is the base class in the GALDELIO.Core.Client.UI namespace for all user controls derived.
	/// </summary>
	public class ControlClient : UserControl
	{
		#region Private Attributes
		/// <summary>
		/// Releases the resources used by this control.
		/// </summary>
		/// <param name="disposing">True is this object is disposing.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			// The base call runs whether or not disposing is true.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initializes all components.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		#endregion

		#region Constructor/Desctructor
		/// <summary> 
		/// The constructor.
		/// Initializes a new instance of the ControlClient class.
		/// </summary>
		public ControlClient() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region Other Methods
		/// <summary>
		/// Fills given combo box with given enumeration.
		/// </summary>
		/// <param name="theComboBox">The combo box to fill.</param>
		/// <param name="theEnumType">The enumeration which gets filled.</param>
		protected void FillEnumerationComboBox(ComboBox theComboBox, Type theEnumType) {
			// Clearing first makes each call replace the list rather than append to it. A type
			// that is neither bool nor an enumeration leaves the box empty.
			theComboBox.Items.Clear();

			bool boolValue = false;

			// The bool check must come before the IsEnum test, because bool is not an enumeration
			// and would otherwise fall through to an empty list.
			if (theEnumType.Equals(boolValue.GetType()) == true) {
				theComboBox.Items.Add("");
				theComboBox.Items.Add("");
				return;
			}

			if (!theEnumType.IsEnum) {
				return;
			}

			Array enumValues = Enum.GetValues(theEnumType);

			foreach (object current in enumValues) {
				// Items are the boxed enumeration values, so SelectedItem can be cast back to the
				// enumeration type.
				theComboBox.Items.Add(current);
			}
		}
		#endregion
	}
}
