/*
 * Collects operation parameters and hands them back one at a time in the order they were added,
 * with each read removing what it returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.UI.Common
{
	public class OperationParametersContainer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OperationParametersContainer()
		{
			this.myParameters = new Queue<object>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddParameter(object theParameter)
		{
			this.myParameters.Enqueue(theParameter);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object GetLastParameter()
		{
			try
			{
				// An empty queue yields null, so a stored null and a missing parameter look the
				// same to callers.
				if (this.myParameters.Count > 0)
				{
					return this.myParameters.Dequeue();
				}
			}
			catch (InvalidOperationException)
			{
			}
			return null;
		}

		private Queue<object> myParameters;
	}
}
