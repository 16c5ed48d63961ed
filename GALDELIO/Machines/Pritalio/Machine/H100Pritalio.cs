/*
 * Machine definition for the H100 model, built on HPritalio_SMCU2 by overriding fixed properties
 * and component factories. The properties pin down the model identity: machine type, short name,
 * spindle type, default .tls file name, camera availability and a camera focus height constant.
 * The factory overrides store new H100-specific Z-axis and startup components in base-class fields
 * and always return SUCCESS. The warm-up override replaces WarmUpDescription with a fixed table.
 */
using System;

using System.Collections.Generic;

using GALDELIO.Machines.Pritalio.Auxiliaries.Accessories;
using GALDELIO.Machines.Pritalio.Auxiliaries.Axes;
using GALDELIO.Machines.Pritalio.Auxiliaries.BarcodeScanners;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Machines.Pritalio.Auxiliaries.CuttingFlows;
using GALDELIO.Machines.Pritalio.Auxiliaries.HeightDetectors;
using GALDELIO.Machines.Pritalio.Auxiliaries.Lasers;
using GALDELIO.Machines.Pritalio.Auxiliaries.Light;
using GALDELIO.Machines.Pritalio.Auxiliaries.PressureSensors;
using GALDELIO.Machines.Pritalio.Auxiliaries.Tools;
using GALDELIO.Machines.Pritalio.Auxiliaries.Tools.VacuumSensors;
using GALDELIO.Machines.Pritalio.Auxiliaries.Vacuum;
using GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes;
using GALDELIO.Machines.Pritalio.StateControlling;
using GALDELIO.Machines.Pritalio.StateControlling.Initializing;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using System.Runtime.CompilerServices;

namespace GALDELIO.Machines.Pritalio.Machine
{
	public sealed class H100Pritalio : HPritalio_SMCU2
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		internal H100Pritalio()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected sealed override void initWarmUpDescription()
		{
			// Builds a new two-entry list of (double, double) pairs with keys in ascending order,
			// (60, 0.15) then (120, 0.3), and assigns it to WarmUpDescription. Each call builds a
			// fresh list, so the property never shares a list with an earlier call.
			List<KeyValuePair<double, double>> myWarmUpDescription = new List<KeyValuePair<double, double>>();
			myWarmUpDescription.Add(new KeyValuePair<double, double>(60, 0.15));
			myWarmUpDescription.Add(new KeyValuePair<double, double>(120, 0.3));
			WarmUpDescription = myWarmUpDescription;
		}
		
		protected sealed override bool hasZ1Axis
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				// Always true for this model, so the base class treats the machine as having a Z1
				// axis.
				return true;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected sealed override Result initMachineComponent_ZAxis()
		{
			// Passes this machine to the Z-axis component and stores it in the inherited m_ZAxis
			// field; creation cannot fail here, so SUCCESS is returned unconditionally.
			m_ZAxis = new ZAxis_SMCU2_H100(this);
			return Result.SUCCESS;
		}
		
		public sealed override SpindleType SpindleMotorType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				return SpindleType.SPINDLETYPE_SERIES100_NORMAL;
			}
		}

		
		public sealed override PritalioTypes MachineType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				return PritalioTypes.H100;
			}
		}
		
		public sealed override string ShortMachineName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				return "H100";
			}
		}
		
		protected sealed override string DefaultTlsFileName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				return "H100_2.tls";
			}
		}
		
		internal sealed override Double CameraFocusHeightDifference_mm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				// Returns the fixed constant -9999 for this model rather than a measured offset.
				return -9999;
			}
		}
		
		public sealed override OptionState DefaultCameraAvailability
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			
			get
			{
				// The camera option defaults to NOT_POSSIBLE for this model.
				return Core.Client.IContracts.Enumerations.State.OptionState.NOT_POSSIBLE;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		
		protected sealed override Result initMachineComponent_Startup()
		{
			// Stores the H100-specific startup component in the inherited m_Startup field and
			// always reports SUCCESS.
			m_Startup = new Startup_SMCU2_H100(this);
			return Result.SUCCESS;
		}
	}
}
