using System;
using System.ComponentModel;
using System.Linq;

namespace GALDELIO.Core.Device.SyreDex.Settings
{
	/// <summary>
	/// Constructs the default sampling settings.
	/// </summary>
	public class DefaultSettings : BindingList<Setting>
	{
		/// <summary>
		/// Text of the download button while no download runs.
		/// </summary>
		public static readonly string BTN_DOWNLOAD_TXT = Localization.StringTable.GetString(19132);

		/// <summary>
		/// Constructor
		/// </summary>
		public DefaultSettings()
		{
			#region Setting 1 - Logger Learning Cycle

			Setting s = new Setting();
			s.ID = 1;
			s.Name = "Logging Cycle Learning";
			s.HumidityLimit = new Limit(18, 5, 60, 60);			//  Hum. Limit
			s.TemperatureLimit = new Limit(7);					//  Temp. Limit
			s.AccXLimit = new Limit(36, 2, -1.5, 1.5);			//  AccX Limit
			s.AccYLimit = new Limit(36, 3, -1.5, 1.5);			//  AccY Limit 
			s.AccZLimit = new Limit(36, 4, -0.5, 2.5);			//  AccZ Limit
			s.TemperatureRhLimit = new Limit(6);				//  Temp RH Limit
			s.RhRate = 1.0;								//  Rh Rate		 
			s.TRate = 600.0;							//  T Rate		
			s.AccelarationRate = 0.2;					//  Accel Rate		 
			s.OnlineInterval = 600.0;					//  Online Intervall		

			Add(s);
			#endregion

			#region Setting 0 - Default

			s = new Setting();
			s.ID = 0;
			s.Name = "Default";
			s.HumidityLimit = new Limit(18, 5, 60, 60);	//  Hum. Limit
			s.TemperatureLimit = new Limit(36, 7, 15, 25);	//  Temp. Limit
			// The acceleration limits here take only an index. The measured values stay with the
			// same indexes 2, 3 and 4 as in the learning preset, which gives them ranges.
			s.AccXLimit = new Limit(2);					//  AccX Limit
			s.AccYLimit = new Limit(3);					//  AccY Limit 
			s.AccZLimit = new Limit(4);					//  AccZ Limit
			s.TemperatureRhLimit = new Limit(36, 6, 15, 25);	//  Temp RH Limit
			s.RhRate = 1.0;								//  Rh Rate		 
			s.TRate = 600.0;							//  T Rate		
			s.AccelarationRate = 0.2;					//  Accel Rate		 
			// Polls online every 10 where the learning preset uses 600. All other rates match it.
			s.OnlineInterval = 10.0;					//  Online Intervall		

			Add(s);
			#endregion

			#region Setting 3

			s = new Setting();
			s.ID = 3;
			s.Name = "Setting 3";
			s.HumidityLimit = new Limit(18, 5, 65, 60);			//  Hum. Limit
			s.TemperatureLimit = new Limit(7);					//  Temp. Limit
			s.AccXLimit = new Limit(36, 2, -1.5, 1.5);			//  AccX Limit
			s.AccYLimit = new Limit(36, 3, -1.5, 1.5);			//  AccY Limit 
			s.AccZLimit = new Limit(36, 4, -0.5, 2.5);			//  AccZ Limit
			s.TemperatureRhLimit = new Limit(6);				//  Temp RH Limit
			s.RhRate = 1.0;								//  Rh Rate		 
			s.TRate = 600.0;							//  T Rate		
			s.AccelarationRate = 0.5;					//  Accel Rate		 
			s.OnlineInterval = 600.0;					//  Online Intervall		

			Add(s);
			#endregion

			#region Setting 2 - Inline Drilling

			s = new Setting();
			s.ID = 2;
			s.Name = "Inline Drilling";
			// Only this preset sets IsTwoG. The others keep whatever value Setting gives it by
			// default.
			s.IsTwoG = false;							//  2G range mode            			
			s.HumidityLimit = new Limit(18, 5, 65, 60);	//  Hum. Limit
			s.TemperatureLimit = new Limit(36, 7, 15, 25);	//  Temp. Limit
			s.AccXLimit = new Limit(2);					//  AccX Limit
			s.AccYLimit = new Limit(3);					//  AccY Limit 
			s.AccZLimit = new Limit(4);					//  AccZ Limit
			s.TemperatureRhLimit = new Limit(36, 6, 15, 25);	//  Temp RH Limit
			s.RhRate = 1.0;								//  Rh Rate		 
			s.TRate = 300.0;							//  T Rate		
			s.AccelarationRate = 0.5;					//  Accel Rate		 
			s.OnlineInterval = 15.0;					//  Online Intervall		

			Add(s);
			#endregion
		}

		/// <summary>
		/// Returns the preset whose ID equals theChannelId. The ID is matched, not the list
		/// position, because presets are added in the order 1, 0, 3, 2.
		/// </summary>
		public Setting GetDefaultSetting(int theChannelId)
		{
			Setting ret;
			try
			{
				// Single throws when no preset has the ID and also when two share one. Both cases
				// end up as the same error, so every preset ID must stay unique.
				ret = this.Single(sublist => sublist.ID == theChannelId);
			}
			catch
			{				
				// Any failure of the lookup is reported as InvalidEnumArgumentException, and the
				// cause from Single is not kept.
				throw new InvalidEnumArgumentException("Default Setting not found");
			}
			return ret;
		}

	}
}
