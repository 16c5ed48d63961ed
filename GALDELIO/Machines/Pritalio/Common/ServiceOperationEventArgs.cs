// This Document Is Under Version Control, $Revision: 17662 $

using System;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Machines.Pritalio.StateControlling.HardwareInfo;

#if MODEL_AS_CLIENT

using GALDELIO.Core.Client.Machines;

#else

using MachineController = GALDELIO.Core.Client.Machines.MachineController;
using GALDELIO.Core.Client.Machines;

#endif

namespace GALDELIO.Machines.Pritalio.Common {
	public class ServiceOperationEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs {
		public enum ServiceOperations {
			ShowMachineSettings,
			ShowMillingWidthAdusterSettings,
			ShowMachineSetUpDialog,
			ShowToolHolderMagazineView,
			ShowLifeTimeData,
			ShowCalibrationAdjustment
		}

		private ServiceOperations m_ServiceOperation;

		/// <summary>
		/// Gets or sets the service operation.
		/// </summary>
		/// <value>The service operation.</value>
		public ServiceOperations ServiceOperation {
			get { return m_ServiceOperation; }
			set { m_ServiceOperation = value; }
		}

		public ServiceOperationEventArgs(ServiceOperations theOperation) {
			m_ServiceOperation = theOperation;
		}
	}
}
