/*
 * Returns the provider object itself when its runtime type implements the requested interface, and
 * null otherwise. The operator-style instance method only forwards to the static lookup.
 */
using System;
using System.Runtime.InteropServices;

namespace Infrastructure
{
	[ComVisible(true)]
	public class GetInterfaceImpl
	{
		[System.Runtime.CompilerServices.SpecialName]
		public object op_FunctionCall(Type Type, object Provider)
		{
			object iface = GetInterface(Type, Provider);
			return iface;
		}



		public static object GetInterface(Type Type, object Provider)
		{
			int i;
			Type[] Interfaces;
			object Interface;

			Type ProviderType = null;
			Interfaces = null;

			ProviderType = Provider.GetType();
			Interfaces = ProviderType.GetInterfaces();

			Interface = null;
			i = 0;
			while (i < Interfaces.GetLength(0))
			{
				// Only exact equality with an implemented interface matches, so passing a class
				// type returns null.
				if (Type == Interfaces[i])
				{
					Interface = Provider;
					break;
				}
				i++;
			}

			return Interface;
		}
	}
}
