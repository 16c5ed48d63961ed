/*
 * Tree-view node that keeps a tool task and uses its name as the node label, but only when the
 * task is valid.
 */
using GALDELIO.Core.Client;
using System.Windows.Forms;

namespace GALDELIO.Core.ToolLibrary
{
	internal class TaskNode : TreeNode
	{
		public ToolTask Task { get; private set; }

		public TaskNode(ToolTask theTask)
		{
			Task = theTask;
			if (ToolTask.IsValid(theTask))
			{
				this.Text = theTask.Name;
			}
		}
	}
}
