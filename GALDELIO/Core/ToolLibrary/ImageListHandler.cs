namespace GALDELIO.Core.ToolLibrary
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	using GALDELIO.Core.Client.IContracts.Enumerations.Type;
	using GALDELIO.Core.UI.Common.CoreResources;

	#endregion

	#region ImageListHandler Class

	/// <summary>
	/// This class handles the imagelist for the preset material/tool nodes
	/// </summary>
	internal class ImageListHandler
	{
		#region Fields

		/// <summary>
		/// Icon for the custom material
		/// </summary>
		internal static string _CustomMaterialIcon;

		/// <summary>
		/// Icon for the standard material
		/// </summary>
		internal static string _StandardMaterialIcon;

		/// <summary>
		/// Instance
		/// </summary>
		private static ImageListHandler _Instance;

		/// <summary>
		/// instance of the image list
		/// </summary>
		private ImageList _CommonImageList;

		/// <summary>
		/// Dictionary for the tool descriptions
		/// </summary>
		private Dictionary<ToolType, Image> _ToolDescriptions;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the ImageListHandler class
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SuppressMessage ("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
		private ImageListHandler()
		{
			// Both collections must exist before ReloadImages, which clears and fills them.
			CommonImageList = new ImageList();
			ToolDescriptions = new Dictionary<ToolType, Image>();
			ReloadImages();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the CommonImageList.
		/// </summary>
		public ImageList CommonImageList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _CommonImageList;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_CommonImageList = value;
			}
		}

		/// <summary>
		/// Gets or sets the ToolDescriptions.
		/// </summary>
		public Dictionary<ToolType, Image> ToolDescriptions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _ToolDescriptions;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_ToolDescriptions = value;
			}
		}

		/// <summary>
		/// Gets the Instance.
		/// </summary>
		public static ImageListHandler Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The instance is created on first use without locking, so two threads reaching
				// here at once can each build one.
				if (_Instance == null)
				{
					_Instance = new ImageListHandler();
				}

				return _Instance;
			}
		}

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Reloads the image list and the tool descriptions
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReloadImages()
		{
			// Both stores are cleared first so a reload rebuilds them from the current catalog
			// rather than merging.
			ToolDescriptions.Clear();
			CommonImageList.Images.Clear();

			// A null tool class list still leaves the two material icons loaded.
			List<ToolClass> toolClasses = ((Xml.ToolXmlModel)ToolXMLHandler.Instance.CatalogModel).ToolClasses;

			if (toolClasses != null)
			{
				foreach (ToolClass toolClass in toolClasses)
				{
					// Only the first tool class of each type is used; later classes with the same
					// type keep the first class's icon.
					if (ToolDescriptions.ContainsKey(toolClass.Type))
					{
						continue;
					}

					// This lookup uses the bare IconID, while the image list entries below use the
					// "Client.Images." prefix, so the two can resolve to different images.
					ToolDescriptions.Add(toolClass.Type, getResourceImage(toolClass.IconID));

					string imageKey = toolClass.Type.ToString();

					if (CommonImageList.Images.ContainsKey(imageKey))
					{
						CommonImageList.Images.RemoveByKey(imageKey);
					}

					CommonImageList.Images.Add(imageKey, getResourceImage("Client.Images." + toolClass.IconID));

					// The second entry per type is keyed by the type name plus one extra character
					// and loaded from the ".ico" resource, so a type owns two keys.
					// ToolNodeImageKey appends ".ico" for custom tools instead, so that key is not
					// one added here.
					imageKey = imageKey + ((char)25470).ToString();

					if (CommonImageList.Images.ContainsKey(imageKey))
					{
						CommonImageList.Images.RemoveByKey(imageKey);
					}

					CommonImageList.Images.Add(imageKey, getResourceImage("Client.Images." + toolClass.IconID + ".ico"));
				}
			}

			// The material keys are added after the tool keys and are not removed first, unlike
			// the tool keys above.
			CommonImageList.Images.Add(_CustomMaterialIcon, Pictures.CustomMaterial);
			CommonImageList.Images.Add(_StandardMaterialIcon, Pictures.StandardMaterial);
		}

		/// <summary>
		/// Gets an image from the resources, or the warning icon if it is not available
		/// </summary>
		/// <param name="anImageResourceKey">Input data</param>
		/// <returns>the resource image</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Image getResourceImage(object anImageResourceKey)
		{
			Image image = null;
			try
			{
				// A missing resource or a key that is not a string falls back to the warning icon,
				// so callers never get null.
				image = Pictures.ResourceManager.GetObject((string)anImageResourceKey) as Image;

				if (image == null)
				{
					image = Pictures.WarningIcon;
				}
			}
			catch
			{
				image = Pictures.WarningIcon;
			}

			return image;
		}

		/// <summary>
		/// Gets the image key for a tool node
		/// </summary>
		/// <param name="theTreeNode">Input data</param>
		/// <returns>iconID string</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ToolNodeImageKey(ToolNode theTreeNode)
		{
			// An empty key is returned for a null node or an invalid tool class.
			string imageKey = string.Empty;

			if (theTreeNode == null)
			{
				return imageKey;
			}

			if (!ToolClass.IsValid(theTreeNode.ToolClass))
			{
				return imageKey;
			}

			imageKey = theTreeNode.ToolClass.Type.ToString();

			if (theTreeNode.ToolClass.Custom)
			{
				imageKey = imageKey + ".ico".ToLower();
			}

			return imageKey;
		}

		/// <summary>
		/// Handling for the taskNodes in the treeview
		/// </summary>
		/// <param name="theTreeNode">Input data</param>
		/// <returns>the specific image for a task</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string TaskNodeImageKey(TaskNode theTreeNode)
		{
			string imageKey = string.Empty;

			if (theTreeNode == null)
			{
				return imageKey;
			}

			if (!ToolTask.IsValid(theTreeNode.Task))
			{
				return imageKey;
			}

			// Only the material's Custom flag picks between the two material keys.
			if (theTreeNode.Task.Material.Custom)
			{
				imageKey = _CustomMaterialIcon;
			}
			else
			{
				imageKey = _StandardMaterialIcon;
			}

			return imageKey;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Initializes the static members of the class
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SuppressMessage ("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage ("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		static ImageListHandler()
		{
			// Each material key is a single character, which keeps it distinct from the tool type
			// names used as keys.
			_CustomMaterialIcon = ((char)25521).ToString();
			_StandardMaterialIcon = ((char)25496).ToString();
		}

		#endregion
	}

	#endregion
}
