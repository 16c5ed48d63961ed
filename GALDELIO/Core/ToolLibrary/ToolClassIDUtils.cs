/*
 * Extension methods map a StandardPLTools or StandardPWTools value to the identifier in its
 * ToolClassIDAttribute. Both pass the value's type and name to one private lookup, which finds the
 * member by reflection and returns the first attribute's identifier, or an empty string when
 * nothing matches.
 */
using System;
using System.Reflection;

namespace GALDELIO.Core.ToolLibrary
{
	public static class ToolClassIDUtils
	{
		public static string ToolClassID(this GALDELIO.Core.ToolLibrary.StandardPLTools theStandardTool)
		{
			return ToolClassID(theStandardTool.GetType(), (object)theStandardTool.ToString());
		}

		public static string ToolClassID(this GALDELIO.Core.ToolLibrary.StandardPWTools theStandardTool)
		{
			return ToolClassID(theStandardTool.GetType(), (object)theStandardTool.ToString());
		}

		private static string ToolClassID(Type theEnumType, Object theMember)
		{
			String answer;
			answer = string.Empty;
		
			MemberInfo[] info = theEnumType.GetMember((String)theMember);
			// Zero or several members with that name leave the answer empty.
			if (info != null && info.Length == 1)
			{
				ToolClassIDAttribute[] attributes = info[0].GetCustomAttributes(typeof(ToolClassIDAttribute), false) as ToolClassIDAttribute[];
				if (attributes != null && attributes.Length > 0)
				{
					answer = attributes[0].ToolClassID;
				}
			}

			return answer;
		}
	}
}
