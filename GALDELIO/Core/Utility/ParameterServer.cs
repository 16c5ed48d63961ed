/*
 * Declares a parameter server whose Init, Close, Send and Recieve methods and constructor have
 * empty bodies, so calling them has no effect.
 */
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility
{
	public class ParameterServer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Init()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Close()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Send(string theString)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Recieve()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ParameterServer()
		{
		}
	}
}
