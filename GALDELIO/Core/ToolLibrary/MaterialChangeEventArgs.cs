using System;

namespace GALDELIO.Core.ToolLibrary
{
	/// <summary>
	/// EventArgs for Events regarding the MaterialsPath.
	/// </summary>
	internal class MaterialChangeEventArgs : EventArgs
	{
		#region Properties
		/// <summary>
		/// The material the change refers to; the constructor stores it without a null check.
		/// </summary>
		public Material Material { get; private set; }

		/// <summary>
		/// Type of the MaterialChange.
		/// </summary>
		public MaterialChangeType ChangeType { get; private set; }
		#endregion

		#region Default Constructor
		/// <summary>
		/// Both properties are set only here, so a listener sees fixed values.
		/// </summary>
		public MaterialChangeEventArgs(MaterialChangeType theType, Material theMaterial)
		{
			this.Material = theMaterial;
			ChangeType = theType;
		}
		#endregion

		#region Enums

		/// <summary>
		/// Types for the MaterialChanges.
		/// </summary>
		public enum MaterialChangeType
		{
			/// <summary>
			/// Listeners can branch on these three cases only.
			/// </summary>
			MaterialAdded,
			MaterialRemoved,
			MaterialRenamed
		}
		#endregion
	}
}
