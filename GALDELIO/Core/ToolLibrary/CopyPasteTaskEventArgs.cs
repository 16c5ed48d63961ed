/*
 * Event data that pairs a ToolTask with a flag saying whether the event is a copy or a paste.
 */
using System;

namespace GALDELIO.Core.ToolLibrary
{
	internal class CopyPasteTaskEventArgs : EventArgs
	{
		public enum Option
		{
			Copy,
			Paste
		}

		private Option m_EventOption;

		private ToolTask m_Task;

		public ToolTask Task
		{
			get
			{
				return m_Task;
			}
			// Outside code can only read the task, because the setter is protected; the
			// constructor or a subclass sets it.
			protected set
			{
				m_Task = value;
			}
		}

		public Option EventOption
		{
			get
			{
				return m_EventOption;
			}
			protected set
			{
				m_EventOption = value;
			}
		}

		public CopyPasteTaskEventArgs(Option theOption, ToolTask theTask)
		{
			Task = theTask;
			EventOption = theOption;
		}
	}
}
