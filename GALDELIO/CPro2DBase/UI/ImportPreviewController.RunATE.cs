/*
 * Supports the import preview: it ranks file formats into a load order, collects the objects of a
 * group together with those of its bound group, and finds toolpaths whose source layer holds given
 * objects. The Run ATE handler shows the ATE dialog modally, then reloads only the aperture-list
 * files among the loaded files and updates the rest. Dispose passes the progress object to
 * Helpers.SaveAndDisposeObject.
 */
using System ;
using System.Collections.Generic ;
using System.IO ;
using System.Linq ;
using System.Windows.Forms ;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
	public partial class ImportPreviewController : IDisposable
	{
		#region GUI Control Management

		/// <summary>
		/// Keeps the text before the first comma, skipping empty entries; for example ",abc,def"
		/// gives "abc". Null or empty input gives an empty string.
		/// </summary>
		private string getConfiguration( string theInfoString )
		{
			string aRes ;

			if(string.IsNullOrEmpty(theInfoString))
			{
				aRes = string.Empty ;
			}
			else
			{
				aRes = theInfoString.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries)[0] ;
			}

			return aRes ;
		}
		
		/// <summary>
		/// Lower numbers load earlier. A null format ranks 15, after everything else, and a format
		/// matching no rule gets 14. For example, a property format whose name ends with the text
		/// extension gets 1 + 1 = 2.
		/// </summary>
		private int getFileOrder( FormatDescriptor theFormat, string theInfo )
		{
			if (theFormat == null)
			{
				return 15 ;
			}

			int aOrder = 14 ;
			#region fixed format rules with respect to .proj files

			if (theFormat.Name == myForm.UndefinedFormat.Name)	// we will load this format again after the unknown one is loaded
			{
				// For the undefined format the info string decides the rank: a project extension
				// gives 0, a PCB or template extension gives 4, and anything else, empty included,
				// gives 7.
				if (!string.IsNullOrEmpty(theInfo) && theInfo.Contains(Strings.extProFile))
				{
					aOrder = 0 ;
				}
				else if (string.IsNullOrEmpty(theInfo))
				{
					aOrder = 7 ;
				}
				else if (theInfo.Contains(Strings.extPCBFile)			// we got firstly pcb file
						|| theInfo.Contains(Strings.extTemplate))
				{
					aOrder = 4 ;
				}
				else
				{
					aOrder = 7 ;
				}
			}
			else if(theFormat.Name.Contains(Strings.extProperty))
			{
				aOrder = 1 ;
				if(theFormat.Name.EndsWith(Strings.extText))
				{
					aOrder++ ;
				}
				else if(theFormat.Name.EndsWith(Strings.extPNL))
				{
					aOrder += 2 ;
				}
			}
			else if (theFormat.Format.Contains(Strings.extApertureList))    // we got some aperture list first 
			{
				aOrder = 5 ;
			}
			else if (theFormat.Format.Contains(Strings.extDeviceCL))
			{
				aOrder = 6 ;
			}
			else if (theFormat.Format.Contains(Strings.extExcellon))
			{
				aOrder = 8 ;
			}
			else if (theFormat.Format.Contains(Strings.extStepRepeat))
			{
				aOrder = 9 ;
			}
			else if (theFormat.Format.Contains(Strings.extAltiumGerber))
			{
				aOrder = 10 ;
			}
			else if (theFormat.Format.Contains(Strings.extPCBDoc))
			{
				aOrder = 11 ;
			}
			else if (theFormat.Format.Contains(Strings.extAltiumIL))
			{
				aOrder = 12 ;
			}
			#endregion
			return aOrder ;
		}
		#endregion

		#region Manage Controller

		/// <summary>
		/// Returns the group's object ids, adding the bound group's objects when GetBoundGroup
		/// returns nonzero; zero means there is no bound group.
		/// </summary>
		private IList<int> getAffectedObjects(int theGroupID)
		{
			var anObjectIds = myGroupModel.GetObjects(theGroupID) ;

			int aBoundGroup = myImportAlgo.GetBoundGroup(theGroupID);

			if(aBoundGroup != 0)
			{
				anObjectIds = anObjectIds.Concat(myGroupModel.GetObjects(aBoundGroup)).ToList() ;
			}
			return anObjectIds ;
		}

		/// <summary>
		/// Maps the objects to their layers, then scans every toolpath model for a source layer in
		/// that set. With a callback, each match is passed to it; without one, the scan stops at
		/// the first match. Null or empty ids give false.
		/// </summary>
		private bool checkRelatedToolpaths(IList<int> theObjectIDs, ProcessToolpath theCallback)
		{
			bool aRetVal = false ;
			if((theObjectIDs != null) && (theObjectIDs.Count != 0))
			{
				var aLayerIds = myLayerModel.GetObjectLayer(theObjectIDs) ;
				if((aLayerIds != null) && (aLayerIds.Count > 0))
				{
					var aToolpathIds = UILogicController.Document.GetObjects(ObjectType.ToolpathModel) ;
					foreach(int aToolpathID in aToolpathIds)
					{
						int aLayerID = myToolpathModel.GetSourceLayer(aToolpathID) ;
						if(aLayerIds.Contains(aLayerID))
						{
							aRetVal = true ;
							// if callback defined please execute it
							if(theCallback != null)
							{
								theCallback(aToolpathID) ;
							}
								// if no callback return on first found toolpath
							else
							{
								break ;
							}
						}
					}
				}
			}
			return aRetVal ;
		}

		#endregion

		#region Events

		/// <summary>
		/// ShowDialog blocks until the ATE form closes. DoEvents lets the wait cursor appear before
		/// the reload starts.
		/// </summary>
		private void onRunATEPressed( object sender, EventArgs e )
		{
			string aTempPath = ImportAssignmentsController.DefaultApertureTemplatesFile() ; 
			var aFormMain = new GALDELIO.CPro2DBase.ATE.FormMain(aTempPath) ;
			var aController = new GALDELIO.CPro2DBase.ATE.UIController(aFormMain) ;
			aFormMain.ShowDialog(myForm) ;
			Application.UseWaitCursor = true ;
			Application.DoEvents() ;
			var aGerberFiles = myForm.LoadedFiles ;
			var aApertures = new List < string >() ;
			if((aGerberFiles != null) && (aGerberFiles.Count() > 0))
			{
				foreach(var aGerber in aGerberFiles)
				{
					var aFile = new FileDescriptor(aGerber, myForm.GetFileFormat(aGerber)) ;
					// Clearing the layers and setting ToReload makes LoadFiles parse the aperture
					// list again; the flag is reset once loading finishes.
					if(isApertureList(aFile))
					{
						myData[aFile.ToString()].Layers = null ;
						myData[aFile.ToString()].ToReload = true ;
						aApertures.Add(aGerber) ;
					}
				}
				LoadFiles(aApertures.ToArray()) ;
				foreach(var aAperture in aApertures)
				{
					var aFd = new FileDescriptor(aAperture, myForm.GetFileFormat(aAperture)) ;
					myData[aFd.ToString()].ToReload = false ;
				}
				// Files that are not aperture lists are only updated, not reloaded.
				UpdateLoaded(aGerberFiles.Except(aApertures).ToArray()) ;
			}
			Application.UseWaitCursor = false ;
			Application.DoEvents() ;
		}
		#endregion

		#region IDisposable Member

		public void Dispose ()
		{
			Helpers.SaveAndDisposeObject(myProgressable) ;
		}
		#endregion

	}
}
