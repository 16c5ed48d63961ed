#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Pritalio.OCC.Algo;

using CoreUtilities = GALDELIO.Core.Utility;

#endregion

namespace GALDELIO.Pritalio.UI
{
	sealed class OperationPritalioTools : OperationTools
	{
		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="theToolLibrary"> the base tool library </param>
		/// <param name="theDefaultToolType"> the default tool type </param>
		/// <param name="theToolModel"> the base tool model </param>
		/// <param name="theUpdateViewType"> the view that is to update if needed </param>
		public OperationPritalioTools(
			GALDELIOToolLibrary					theToolLibrary,
			GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType			theDefaultToolType,
			ToolModel						theToolModel,
			GALDELIO.Core.IContracts.ViewType							theUpdateViewType
		)
			: base( theToolLibrary, theDefaultToolType, theToolModel, theUpdateViewType )
		{
		}

		#endregion Construction

		#region Methods

		/// <summary>
		/// Gets all possible tool which are applicable with the given material
		/// including the project material.
		/// </summary>
		/// <param name="theMaterial"> the additional material </param>
		/// <returns> the list of applicable tool or an empty list </returns>
		public static IList< ToolClass > ApplicableTools( Material theMaterial )
		{
			// Without a registered instance of this class the result is an empty list rather than
			// null.
			OperationPritalioTools	theRefInstance	= GetInstance() as OperationPritalioTools;

			if ( null == theRefInstance ){
				return new List< ToolClass >();
			}
			return theRefInstance.GetApplicableTools( theMaterial );
		}

		/// <summary>
		/// Gets all possible tool which are applicable with the given material
		/// including the project material.
		/// </summary>
		/// <param name="theMaterial"> the additional material </param>
		/// <returns> the list of applicable tool or an empty list </returns>
		public IList< ToolClass > GetApplicableTools( Material theMaterial )
		{
			List< ToolClass >	theClassList	= new List< ToolClass >();
			if ( null != myToolLibrary && null != myToolLibrary.ToolDataHandler ) {
				ToolTaskFilter	theFilter		= new ToolTaskFilter( theMaterial );
				// If GetAvailableToolClasses does not return a List<ToolClass>, the 'as' cast
				// assigns null to the filter.
				theFilter.ToolClassList			= myToolLibrary.ToolDataHandler.GetAvailableToolClasses() as List< ToolClass >;
				IEnumerable< ToolTask >		theCurTasks	= myToolLibrary.ToolDataHandler.GetFilteredToolTasks( theFilter );
				foreach ( ToolTask t in theCurTasks ) {
					// Different tasks can share one tool class; each class is listed only once.
					if ( !theClassList.Contains(t.ToolClass) ) {
						theClassList.Add( t.ToolClass );
					}
				}
			}
			return theClassList;
		}

		/// <summary>
		/// Checks whether a recalculation of the toolpath is necessary e.g because of changed parameters...
		/// </summary>
		public bool IsRecalculationNecessary()
		{
			// Without both documents and a tool data handler, no recalculation is reported.
			if ( (null != myToolModel.Document) && (null != myToolpathModel.Document) && (null != myToolLibrary) && (null != myToolLibrary.ToolDataHandler) ) {
				Material			theMaterial		= getCurrentMaterial();
				SpindleType			theSpindleType	= getCurrentSpindleType();
				ToolTaskFilter		theFilter		= new ToolTaskFilter( theMaterial );
				theFilter.SpindleTypeList.Add( theSpindleType );
				List< int >			theUsedTools	= new List< int >();

				IList< int >		toolpaths	= GALDELIO.Core.UI.UILogicController.Document.GetObjects( GALDELIO.Core.IContracts.ObjectType.Milling25DToolpath );
				foreach ( int theTPID in toolpaths ) {
					// check only toolpaths which needs to be checked
					if ( myToolpathModel.Is3D( theTPID ) ) {
						int	theToolID	= myToolpathModel.GetTool( theTPID );
						// Each valid tool ID is checked once; the first changed tool returns true
						// at once.
						if ( (false == BaseModel.InvalidID.Equals( theToolID )) && (false == theUsedTools.Contains( theToolID )) ) {
							if ( isToolChanged( theToolID, theFilter ) ) {
								return true;
							}
							theUsedTools.Add( theToolID );
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Handles the document-changing event
		/// </summary>
		protected override void OnDocumentSet( object theSender, CoreUtilities.EventArgs.DocumentEventArgs theArgs )
		{
			// The base class updates the models for the new document first; the check below
			// depends on that.
			base.OnDocumentSet( theSender, theArgs );

			// check the recalculation if necessary and informs the user
			if ( IsRecalculationNecessary() ) {
				string		theCaption		= CoreUtilities.TranslationController.tr( "MSG_NEED_RECALCULATION_TITLE", this );
				string		theMessage		= CoreUtilities.TranslationController.tr( "MSG_NEED_RECALCULATION", this );
				CProMessageBox.ShowDialogOn( (Control) UILogicController.MainFrame, theCaption, theMessage, CoreUtilities.TranslationController.tr( "BTN_OK" ), MessageBoxIcon.Exclamation );
			}
		}

		/// <summary>
		/// Gets the current project material
		/// </summary>
		private Material getCurrentMaterial()
		{
			Material		theMaterial		= null;
			OperationMaterialProperties.GetProjectMaterial( out theMaterial );
			return theMaterial;
		}

		/// <summary>
		/// Gets the current spindle type
		/// </summary>
		private SpindleType getCurrentSpindleType()
		{
			return GALDELIOToolLibrary.PritalioSpindleType;
		}

		/// <summary>
		/// Checks whether the tool has been changed for the given tool id
		/// </summary>
		/// <param name="theToolID"> the tool to be checked </param>
		/// <param name="theFilter"> the filter for the task list </param>
		/// <returns></returns>
		private bool isToolChanged( int theToolID, ToolTaskFilter theFilter )
		{
			string		theToolClassID	= myToolModel.GetClassID( theToolID );
			// Pure virtual tools are mapped back to the standard class recorded for them, so their
			// tasks can be looked up.
			if ( theToolClassID == ToolModel.PureVirtualToolLibraryID && myVirtualStandardTools.ContainsKey( theToolID ) ) {
				theToolClassID			= myVirtualStandardTools[ theToolID ];
			}
			ToolClass	theToolClass	= myToolLibrary.ToolDataHandler.FindToolClass( theToolClassID ) as ToolClass;
			// only for custom standard tools
			if ( null != theToolClass ) {
				// The shared filter is narrowed to this one class; every call overwrites what the
				// previous call set.
				theFilter.ToolClassList.Clear();
				theFilter.ToolClassList.Add( theToolClass );
				Milling25DTool		theTool		= new Milling25DTool();

				// Get all tool's task depending on the current project material
				IEnumerable< ToolTask >	theToolTasks	= myToolLibrary.ToolDataHandler.GetFilteredToolTasks( theFilter );
				foreach ( ToolTask aTT in theToolTasks ) {
					// A scratch tool carries each task's Z step and penetration depth for
					// comparison with the stored tool.
					theTool.ZStep					= aTT.ZPenetrationOffset;
					theTool.DepthPenetration		= aTT.MaxPenetrationDepth;
					// 1st find changed penetration: if exists -> class has been changed!
					if ( (myToolModel as ToolModelExt).IsPenetrationOffsetChanged( theToolID, theTool ) ) {
						return true;
					}
				}
			}
			return false;
		}

		#endregion Methods
	}
}
