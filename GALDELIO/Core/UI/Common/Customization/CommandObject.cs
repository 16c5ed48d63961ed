using System;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.Customization
{
	/// <summary>
	/// Command Object
	/// </summary>
	public class CommandObject : XmlSerializable, ICloneable, ICommandObject
	{
		#region -------------------- Fields ---------------------------------------------

		private string myName;
		private string myCategory;
		private int myOperationID;
		private string myParameter;
		private int myCommandBinding;
		private bool myEnabled;
		private bool myIsToggle;

		#endregion

		#region -------------------- Properties ---------------------------------------------

		/// <summary>
		/// Name (does not have to be unique)
		/// </summary>
		public override string Name
		{
			get
			{
				return myName;
			}
			set
			{
				myName = value;
			}
		}

		public string Category
		{
			get
			{
				return myCategory;
			}
			set
			{
				myCategory = value;
			}
		}

		public int OperationID
		{
			get
			{
				return myOperationID;
			}
			set
			{
				myOperationID = value;
			}
		}

		public string Parameter
		{
			get
			{
				return myParameter;
			}
			set
			{
				myParameter = value;
			}
		}

		public int CommandBinding
		{
			get
			{
				return myCommandBinding;
			}
			set
			{
				myCommandBinding = value;
			}
		}

		public bool Enabled
		{
			get { return this.myEnabled; }
			set { this.myEnabled = value; }
		}

		public bool IsToggle
		{
			get { return this.myIsToggle; }
			set { this.myIsToggle = value; }
		}

		#endregion

		#region -------------------- Construction ---------------------------------------------

		/// <summary>
		/// Default Constructor (use Create to instanciate this class)
		/// </summary>
		private CommandObject()
		{
			// Enabled is the only field with a non-default start value. Strings start null, the
			// ids and CommandBinding start at 0, and IsToggle starts false.
			this.myEnabled = true;
		}

		/// <summary>
		/// Create a new UICommand and set the given name to the property Name of the new one.
		/// </summary>
		/// <param name="theName">Name of the new command</param>
		/// <returns>The new CommandObject</returns>
		internal static CommandObject Create(String theName)
		{
			CommandObject uicmd = new CommandObject();
			uicmd.Name = theName;
			return uicmd;
		}

		#endregion

		#region -------------------- Methods ---------------------------------------------

		/// <summary>
		/// Initiate a copy of this reference
		/// </summary>
		public object Clone()
		{
			// All fields are strings or value types, so the copy shares no mutable state with the
			// original.
			CommandObject reference = new CommandObject();
			reference.Name = this.Name;
			reference.Category = this.Category;
			reference.OperationID = this.OperationID;
			reference.Parameter = this.Parameter;
			reference.CommandBinding = this.CommandBinding;
			reference.Enabled = this.Enabled;
			reference.IsToggle = this.IsToggle;
			return reference;
		}
		#endregion
	}
}
