namespace GALDELIO.Core.Client.ClientDeviceBarcode
{
	using GALDELIO.Core.Client.ClientDevice;
	using GALDELIO.Core.Client.UI;
	using System.Runtime.CompilerServices;

	/// <summary>
	///   Controller for the barcode test form
	/// </summary>
	public class FormClientDeviceBarcodeTestController : FormClientDeviceTestController
	{
		#region Fields

		/// <summary>
		/// Reference to the barcode test control; only declared here, never assigned or read in
		/// this class.
		/// </summary>
		private ControlBarcodeTest m_ControlBarcodeTest;

		#endregion
	}
}
