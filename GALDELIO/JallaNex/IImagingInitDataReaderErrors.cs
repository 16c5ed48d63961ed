using System.Collections.Generic;

namespace JallaNex
{
	/// <summary>
	/// Error codes of reading an imaging plug-in's init data, registered as IImgChainErrors does.
	/// </summary>
	public class IImagingInitDataReaderErrors
	{
		static int m_NextValue = 0;
		static Dictionary<int, string> m_mapDesc = new Dictionary<int, string>();

		[System.Runtime.CompilerServices.SpecialName]
		public static DeviceError.CErrCode get_ErrCode(int code)
		{
			if (!m_mapDesc.ContainsKey(code))
				throw new System.ArgumentException();
			return new DeviceError.CErrCode(code, "IImagingInitDataReader");
		}
		[System.Runtime.CompilerServices.SpecialName]
		public static string get_Description(int code)
		{
			string strDescr;
			return m_mapDesc.TryGetValue(code, out strDescr) ? strDescr : "";
		}
		private static int AddDescription(string descr)
		{
			m_mapDesc.Add(m_NextValue, descr);
			return m_NextValue++;
		}
		static int m_INIT_DATA_NOERR = AddDescription("No error");
		static int m_INIT_DATA_INVALID = AddDescription("MSG_INIT_DATA_INVALID");

		public static int INIT_DATA_INVALID
		{
			get { return m_INIT_DATA_INVALID; }
		}
	}
}
