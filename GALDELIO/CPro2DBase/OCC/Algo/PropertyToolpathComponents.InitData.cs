using GALDELIO.Core.IContracts;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	public partial class PropertyToolpathComponents
	{
		/// <summary>
		/// Reads the tool of the attached toolpath.
		/// </summary>
		private unsafe void InitData(ObjectWithComponents* theSelected)
		{
			myToolpathTool = string.Empty;
			if (myDocument != null && theSelected != null)
			{
				int tool = new GALDELIO.Core.OCC.Common.ToolpathModel(myDocument).GetTool(theSelected->ID);
				if (tool != GALDELIO.Core.OCC.Common.BaseModel.InvalidID)
				{
					myToolpathTool = myDocument.GetObjectName(tool);
				}
			}
		}
	}
}
