/*
 * Pairs a view controller with the general configuration form by storing the form passed to its
 * constructor.
 */
using GALDELIO.Core.UI;
using GALDELIO.Core;


namespace GALDELIO.Core.Client.UI
{
	public class FormClientConfigurationGeneralController : FormClientViewController
	{
		private FormClientConfigurationGeneral m_FormConfigurationGeneral;


		public FormClientConfigurationGeneralController(FormClientConfigurationGeneral theForm) : base()
		{
			this.m_FormConfigurationGeneral = theForm;
		}
	}
}
