namespace GALDELIO.Core.UI
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.IContracts.EventArgs;
	using GALDELIO.Core.OCC.Common;
	using GALDELIO.Core.ToolLibrary;
	using GALDELIO.Core.UI.Common.CoreResources.Forms;
	using GALDELIO.Core.Client.IContracts.Enumerations;
	using GALDELIO.Core.UI.Common;
	using GALDELIO.Core.Utility;
	using GALDELIO.Core.Utility.EventArgs;

	/// <summary>
	/// Keeps the document's tools in step with the tool library. A used tool whose class is missing
	/// becomes pure virtual; a standard tool keeps its class ID in myVirtualStandardTools so it can
	/// be restored when the class returns. Unused missing tools are deleted.
	/// </summary>
	public sealed class OperationTools : OperationTransaction, IObjectsCreator, IObjectsModifier
	{
		private ToolModel myToolModel;
		private ToolpathModel myToolpathModel;
		private Dictionary<int, string> myVirtualStandardTools;
		private GALDELIOToolLibrary myToolLibrary;
		private ToolType myDefaultToolType;
	    public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
	    public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
		private ViewType myUpdateViewType;

		/// <summary>
		/// Initializes a new instance of the <see cref="OperationTools" /> class.
		/// </summary>
		/// <param name="theToolLibrary">
		/// The tool library.
		/// </param>
		/// <param name="theDefaultToolType">
		/// The default tool type.
		/// </param>
		/// <param name="theToolModel">
		/// The tool model.
		/// </param>
		/// <param name="theUpdateViewType">
		/// Type of the update view.
		/// </param>
		public OperationTools(GALDELIOToolLibrary theToolLibrary, ToolType theDefaultToolType, ToolModel theToolModel, ViewType theUpdateViewType)
			: base((int)OperationID.Tools)
		{
			myToolModel = theToolModel;
			myToolpathModel = new ToolpathModel(theToolModel.Document);
			myVirtualStandardTools = new Dictionary<int, string>();

			// The virtual-standard-tool map refers to tool IDs of one document, so it is cleared
			// whenever another document is set.
			UILogicController.Instance.DocumentSet += OnDocumentSet;
			if (theToolLibrary != null)
			{
				theToolLibrary.NewTools += onNewTools;
				myToolLibrary = theToolLibrary;
			}

			myDefaultToolType = theDefaultToolType;
			myUpdateViewType = theUpdateViewType;
		}

        #region Event handlers
        /// <summary>
        /// Executed when a new document is created.
        /// Clears the current model and updates the links to the OCC objects (the document can be created on the core's side)
        /// </summary>
        private void OnDocumentSet(Object theSender, DocumentEventArgs theArgs)
        {
            // A null argument or a document that is not an OccDocument leaves both models without
            // a document, which makes synchronizeTools return at once.
            OccDocument anOccDocument = null;
            if (theArgs != null)
            {
                anOccDocument = theArgs.Document as OccDocument;
            }
            myToolModel.Document = anOccDocument;
            myToolpathModel.Document = anOccDocument;
            myVirtualStandardTools.Clear();
        }
        #endregion

        /// <summary>
		/// Synchronizes the tools.
		/// </summary>
		private void synchronizeTools()
		{
			// Without a document or a tool data handler there is nothing to compare, so the method
			// returns before opening a transaction.
			if (myToolModel.Document == null || myToolpathModel.Document == null || myToolLibrary == null || myToolLibrary.ToolDataHandler == null) { return; }

			// tools which cannot be found are collected within a list
			List<ToolDescriptorObject> aUnknownTools = new List<ToolDescriptorObject>();

			// list of tools, which are not virtual anymore
			List<int> aToolsChangedToNonVirtual = new List<int>();

			// open the transaction, so the following process does not take too much time
			openTransaction();

			// iterate over the tools
			ToolClass aToolClass;
			foreach (ToolDescriptorObject aToolDescriptor in myToolModel.Tools())
			{
				// check whether the new tool library contains the desired tool
				if (aToolDescriptor.ClassID == ToolModel.PureVirtualToolLibraryID && myVirtualStandardTools.ContainsKey(aToolDescriptor.ID))
				{
					// A pure virtual tool that was a standard tool gets its remembered class ID
					// back, so the library lookup below can find it again once the library
					// provides that class.
					aToolDescriptor.ClassID = myVirtualStandardTools[aToolDescriptor.ID];
				}

				aToolClass = myToolLibrary.ToolDataHandler.FindToolClass(aToolDescriptor.ClassID);

				// update the values and collect the tools which cannot be found
				if (aToolClass == null || myToolModel.UpdateTool(aToolDescriptor.ID, aToolClass) == false)
				{
					aUnknownTools.Add(aToolDescriptor);
				}
				else
				{
					// the tool is referenced by the tool library again
					// make it non-virtual if it was virtual
					if (myVirtualStandardTools.ContainsKey(aToolDescriptor.ID))
					{
						myVirtualStandardTools.Remove(aToolDescriptor.ID);
						aToolsChangedToNonVirtual.Add(aToolDescriptor.ID);
					}
				}
			}

			// iterate over standard tools
			foreach (ToolClass aToolInfo in LibraryTools)
			{
				myToolModel.UpdateTool(aToolInfo, true);
			}

			// process tools which could not be found
			processPureVirtualTools(aUnknownTools);

			// commit the transaction
			commitTransaction();

			// fire notifications on object changes
			IList<int> aNewTools = myToolModel.Document.GetObjects(ObjectType.Tool);
			if (NewObjectsCreated != null && aNewTools != null)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.Information, TranslationController.tr("MSG_TOOLS_SYNCHRONIZATION_DONE", this), aNewTools);

				NewObjectsCreated(this, new ObjectCollectionEventArgs(aNewTools));
			}
			if (ObjectsModified != null && aToolsChangedToNonVirtual.Count > 0)
			{
				ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.All, aToolsChangedToNonVirtual));
			}
		}

		/// <summary>
		/// Processes the pure virtual tools.
		/// </summary>
		/// <param name="theDataModelTools">The data model tools.</param>
		private void processPureVirtualTools(IEnumerable<ToolDescriptorObject> theDataModelTools)
		{
			List<int> aToolIDsToRemove = new List<int>();
			List<int> aModifiedTools = new List<int>();

			// Each tool passed in has no usable library class; unused ones are deleted, used ones
			// must stay because toolpaths reference them.
			foreach (ToolDescriptorObject aToolInLibrary in theDataModelTools)
			{
				// check whether the current tool is used
				if (!myToolModel.IsToolUsed(aToolInLibrary.ID))
				{
					aToolIDsToRemove.Add(aToolInLibrary.ID);
				}
				else
				{
					// if it is a standard tool and not yet virtual mark it as virtual
					if (StandardToolIDs.ClassIDToTool(aToolInLibrary.ClassID) != StandardTools.Unknown && !myVirtualStandardTools.ContainsKey(aToolInLibrary.ID))
					{
						// The original class ID is recorded only once, so a tool that is already
						// virtual keeps its first recorded class ID and not the pure virtual ID
						// set below.
						myVirtualStandardTools[aToolInLibrary.ID] = aToolInLibrary.ClassID;
					}

					// modify the tool properties
					myToolModel.SetClassID(aToolInLibrary.ID, ToolModel.PureVirtualToolLibraryID);
					// Color.Empty removes the library color, since the tool no longer belongs to
					// any library class.
					myToolModel.SetColor(aToolInLibrary.ID, Color.Empty);

					aModifiedTools.Add(aToolInLibrary.ID);
				}
			}

			removeDataModelTools(aToolIDsToRemove);

			int aToolID;
			if (aModifiedTools.Count > 0 && ObjectsModified != null)
			{
				IList<int> aToolpaths = myToolpathModel.Document.GetObjects(ObjectType.Toolpath);
				// Toolpaths that use a modified tool are appended to the same list, so the event
				// covers both the tools and the toolpaths drawn with them. Example: modified tools
				// {5}, toolpath 9 uses tool 5, event list {5, 9}.
				foreach (int aToolpathID in aToolpaths)
				{
					// check whether the toolpath uses a modified tool
					aToolID = myToolpathModel.GetTool(aToolpathID);
					if (-1 != aModifiedTools.IndexOf(aToolID))
					{
						aModifiedTools.Add(aToolpathID);
					}
				}

				ObjectsModified(this, new ObjectModifiedEventArgs(myUpdateViewType, aModifiedTools));
			}
		}

		/// <summary>
		/// Updates the name of the tool.
		/// </summary>
		/// <param name="theDataModelTools">The data model tools.</param>
		private void updateToolNames(IEnumerable<int> theDataModelTools)
		{
			if (theDataModelTools != null)
			{
				foreach (int aDataModelTool in theDataModelTools)
				{
					UpdateToolName(aDataModelTool);
				}
			}
		}

		/// <summary>
		/// Updates the name of a certain tool
		/// </summary>
		/// <param name="theDataModelToolID">Data model tool ID</param>
		/// <returns>true, if there was an update</returns>
		public bool UpdateToolName(int theDataModelToolID)
		{
			IDocument doc = myToolModel.Document;
			string currentDataModelToolName = doc.GetObjectName(theDataModelToolID);
			ToolClass aToolClass = this.FindToolClass(myToolModel.GetClassID(theDataModelToolID), myToolModel.GetToolDiameter(theDataModelToolID));
			if (aToolClass != null && !String.IsNullOrEmpty(aToolClass.Name) && !aToolClass.Name.Equals(currentDataModelToolName))
			{
				doc.SetObjectName(theDataModelToolID, aToolClass.Name);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Removes the data model tools.
		/// </summary>
		/// <param name="theToolIDsToRemove">The tool IDs to remove.</param>
		private void removeDataModelTools(IList<int> theToolIDsToRemove)
		{
			if (theToolIDsToRemove!=null && theToolIDsToRemove.Count > 0)
			{
				// Deletion runs as a separate operation; IsValid allows DeleteTools to start while
				// this operation is active. Success needs both a started operation and a Finished
				// status.
				bool result = UILogicController.OperationStack.StartOperation((int)OperationID.DeleteTools, theToolIDsToRemove);
				IOperationController aDeleteToolsOperation = UILogicController.OperationStack.GetOperation((int)OperationID.DeleteTools, false);
				result = result && aDeleteToolsOperation.ExecutionStatus == ExecutionStatus.Finished;
				if (!result)
				{
					UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, TranslationController.tr("MSG_FAILED_TO_DELETE_TOOLS", this), theToolIDsToRemove);
				}

                // This condition is always true inside the outer check, so the information message
                // is added even after a failed deletion.
                if (theToolIDsToRemove.Count > 0)
                {

                    UILogicController.MessageController.AddMessage(MSG_TYPE.Information, TranslationController.tr("MSG_UNUSED_TOOLS_WERE_REMOVED", this));
                }
            }
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		public static OperationTools GetInstance()
		{
			// Returns null when no Tools operation is on the stack or the one found has another
			// type; the static properties below then yield empty lists.
			return UILogicController.OperationStack.GetOperation((int)OperationID.Tools) as OperationTools;
		}

		/// <summary>
		/// Gets all actually available tool classes.
		/// </summary>
		public static IEnumerable<ToolClass> LibraryTools
		{
			get
			{
				OperationTools aOperation = GetInstance();
				if (aOperation == null || aOperation.myToolLibrary == null || aOperation.myToolLibrary.ToolDataHandler == null)
				{
					return new List<ToolClass>();
				}

				return aOperation.myToolLibrary.ToolDataHandler.GetAvailableToolClasses();
			}
		}

		/// <summary>
		/// Gets all tool classes which are not available.
		/// </summary>
		public static IEnumerable<ToolClass> NotAvailableTools
		{
			get
			{
				OperationTools aOperation = GetInstance();
				if (aOperation == null || aOperation.myToolLibrary == null || aOperation.myToolLibrary.ToolDataHandler == null)
				{
					return new List<ToolClass>();
				}

				return aOperation.myToolLibrary.ToolDataHandler.GetNotAvailableToolClasses();
			}
		}

		/// <summary>
		/// Find proper tool class by classID and diameter.
		/// </summary>
		/// <param name="theClassID">The ClassID.</param>
		/// <param name="theDiameter">The diameter.</param>
		/// <returns>The matching ToolClass</returns>
		public ToolClass FindToolClass(string theClassID, double theDiameter)
		{
			ToolClass result = null;
			// An empty class ID or a diameter of zero or less never matches; the first valid class
			// with the same ID whose diameter check passes is returned.
			if (!string.IsNullOrEmpty(theClassID) && (theDiameter > 0.0))
			{
				foreach (ToolClass aToolInfo in myToolLibrary.ToolDataHandler.GetAvailableToolClasses())
				{
					if (ToolClass.IsValid(aToolInfo) && (aToolInfo.ClassID == theClassID) && aToolInfo.CheckDiameter(theDiameter))
					{
						result = aToolInfo;
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Event handler which is called when the tool library gets new tools.
		/// </summary>
		private void onNewTools(object theSender, IdEventArgs theEventArgs)
		{
			// update the document
			synchronizeTools();

			// show the user interface
			if (PureVirtualToolsExist())
			{
				DialogResult aAnswer = CProMessageBox.ShowDialog(TranslationController.tr("TLT_AUTO_ASSIGN_MISMATCH", this), TranslationController.tr("MSG_AUTO_ASSIGN", this),
					TranslationController.tr("BTN_OK_AUTO_ASSIGN", this), TranslationController.tr("BTN_CANCEL_AUTO_ASSIGN", this), MessageBoxIcon.Warning);

				if (DialogResult.OK == aAnswer)
				{
					UILogicController.OperationStack.StartOperation((int)OperationID.CreateToolSubstitutionMap, true);
				}
			}
		}

		/// <summary>
		/// Updates the tool library
		/// </summary>
		/// <param name="theFileName">The tool library file</param>
		/// <param name="theSync">Synchronize the tools of the document with the tool library</param>
		public void UpdateToolLibrary(string theFileName, bool theSync)
		{
			// check whether the file (library) should be changed
			if (theFileName != myToolLibrary.ToolPath)
			{
				Result result = Result.NotOk;

				try
				{
					result = myToolLibrary.LoadToolLibrary(theFileName);
				}
				catch (Exception anException)
				{
					// A thrown exception is reported here as an exception message; FileError is
					// then excluded below so the same failure is not reported a second time as a
					// warning.
					result = Result.FileError;

					string aMessage = string.Format(TranslationController.tr("MSG_EXCEPTION_LOADING", this), theFileName);
					UILogicController.MessageController.AddMessage(MSG_TYPE.Exception, aMessage, anException);
				}

				if (result != Result.Ok && result != Result.FileError)
				{
					string aMessage = string.Format(TranslationController.tr("MSG_FAILED_TO_LOAD", this), theFileName, result);
					UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, aMessage);
					return;
				}
			}
			else
			{
				// the file did not change
				if (theSync)
				{
					// check whether the exiting ID mapping file must be updated
					synchronizeTools();

					// show the user interface
					if (PureVirtualToolsExist())
					{
						// Unlike onNewTools, the substitution map operation starts without asking
						// the user.
						UILogicController.OperationStack.StartOperation((int)OperationID.CreateToolSubstitutionMap, true);
					}
				}
			}
		}
		/// <summary>
		/// /Should old tool instances texts file be overrided? - see OperationOpenLibraryFile
		/// </summary>
		public void OverrideOldFile(bool isOverrideOldFiles)
		{
			GALDELIOToolLibrary.OverrideOldFile(isOverrideOldFiles);
		}
		public void UpdateToolInstances(string theFileName)
		{
			// An empty name or the file that is already loaded leaves the tool instances
			// unchanged.
			if(!String.IsNullOrEmpty(theFileName) && theFileName != myToolLibrary.ToolInstancePath)
			{
				Result result = Result.NotOk;

				try
				{
					result = myToolLibrary.LoadToolInstances(theFileName);
				}
				catch (Exception anException)
				{
					result = Result.FileError;

					string aMessage = string.Format(TranslationController.tr("MSG_EXCEPTION_LOADING", this), theFileName);
					UILogicController.MessageController.AddMessage(MSG_TYPE.Exception, aMessage, anException);
				}

				if (result != Result.Ok && result != Result.FileError)
				{
					string aMessage = string.Format(TranslationController.tr("MSG_FAILED_TO_LOAD", this), theFileName, result);
					UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, aMessage);
					return;
				}
			}
		}
		/// <summary>
		/// Checks, whether the document contains any pure virtual tools
		/// </summary>
		public bool PureVirtualToolsExist()
		{
			IList<ToolDescriptorObject> descriptorObjects = myToolModel.Tools();
			foreach(ToolDescriptorObject toolObject in descriptorObjects)
			{
				// Tools with the error library ID count as pure virtual too, both here and in
				// PureVirtualTools.
				if (ToolModel.PureVirtualToolLibraryID == toolObject.ClassID ||
					ToolModel.ErrorToolLibraryID == toolObject.ClassID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Yields all pure virtual tools of the document
		/// </summary>
		public IEnumerable<ToolDescriptorObject> PureVirtualTools()
		{
			IList<ToolDescriptorObject> pureVirtualTools = new List<ToolDescriptorObject>();

			IList<ToolDescriptorObject> descriptorObjects = myToolModel.Tools();
			foreach (ToolDescriptorObject toolObject in descriptorObjects)
			{
				if (ToolModel.PureVirtualToolLibraryID == toolObject.ClassID ||
					ToolModel.ErrorToolLibraryID == toolObject.ClassID)
				{
					pureVirtualTools.Add(toolObject);
				}
			}
			return pureVirtualTools;
		}

		/// <summary>
		/// Starts the operation by showing the tool library dialog.
		/// </summary>
		protected override void startOperation()
		{
			if (myToolLibrary == null)
            {
                Abort();
                return;
            }

			// The handler is attached only while the dialog is shown and removed afterwards, so
			// validation messages are reported only during this operation.
			myToolLibrary.ValidationMessage += onToolLibraryValidationMessage;

			bool aUserResult = myToolLibrary.ShowDialog();

			if (aUserResult)
			{
				Commit();
			}
			else
			{
				Abort();
			}

			myToolLibrary.ValidationMessage -= onToolLibraryValidationMessage;
		}

		public override bool IsValid(int theOtherOperationID)
		{
			// Only these two operations may start while the tools operation is active;
			// synchronization and the user prompt start them.
			return theOtherOperationID == (int)OperationID.DeleteTools || theOtherOperationID == (int)OperationID.CreateToolSubstitutionMap;
		}
		
		public IList<ToolClass> ToolIDsToClasses(IList<int> theDataModelTools)
		{
			List<ToolClass> aSelectedToolClasses = new List<ToolClass>();

			ToolClass aToolClass;
			foreach (int aDataModelToolId in theDataModelTools)
			{
				aToolClass = FindToolClass(myToolModel.GetClassID(aDataModelToolId));
				if (aToolClass != null)
				{
					aSelectedToolClasses.Add(aToolClass);
				}
			}

			return aSelectedToolClasses;
		}

		public IList<ToolClass> StandardToolsToClasses(IList<StandardTools> theStandardTools, bool createIfNotFound)
		{
			List<ToolClass> aSelectedToolClasses = new List<ToolClass>();

			ToolClass aToolClass;
			foreach (StandardTools aStandardTool in theStandardTools)
			{
				aToolClass = StandardToolToClass(aStandardTool, createIfNotFound);
				if (aToolClass != null)
				{
					aSelectedToolClasses.Add(aToolClass);
				}
			}

			return aSelectedToolClasses;
		}

		public ToolClass StandardToolToClass(StandardTools theStandardTool, bool createIfNotFound)
		{
			return FindToolClass(StandardToolIDs.ToolToClassID(theStandardTool), createIfNotFound);
		}

		/// <summary>
		/// Find a ToolClass by Id.
		/// </summary>
		/// <param name="theToolClassId">The tool class ID.</param>
		/// <returns>Returns the found ToolClass. If id not found returns null.</returns>
		public GALDELIO.Core.ToolLibrary.ToolClass FindToolClass(string theToolClassId)
		{
			ToolClass aToolClass = null;

			if (myToolLibrary != null)
			{
				aToolClass = myToolLibrary.ToolDataHandler.FindToolClass(theToolClassId);

				// check whether the tool can be used by the default tool
				if (!ToolClass.IsValid(aToolClass) || myToolModel.UpdateTool(aToolClass, false) == BaseModel.InvalidID)
				{
					aToolClass = null;
				}
			}
			return aToolClass;
		}

		/// <summary>
		/// Find a ToolClass by Id. Used by Objectview and OperationAutoAssign
		/// </summary>
		/// <param name="theToolClassId">The tool class ID.</param>
		/// <param name="createIfNotFound">Create the tool in the document if it is not found.</param>
		/// <returns>Returns the found ToolClass. If id not found returns null.</returns>
		public GALDELIO.Core.ToolLibrary.ToolClass FindToolClass(string theToolClassId, bool createIfNotFound)
		{
			GALDELIO.Core.ToolLibrary.ToolClass aToolClass = null;

			if (myToolLibrary != null)
			{
				aToolClass = myToolLibrary.ToolDataHandler.FindToolClass(theToolClassId);

				// check whether the tool can be used by the default tool
				if (!ToolClass.IsValid(aToolClass) || myToolModel.UpdateTool(aToolClass, createIfNotFound) == BaseModel.InvalidID)
				{
					aToolClass = null;
				}
			}
			return aToolClass;
		}

		public Result UpdateSetOfStandardTools(IList<StandardTools> theNewListOfStandardTools, bool isAddDefaultInstances, bool isUpdateDocument)
		{
			Result retVal = Result.Ok;
			List<StandardTools> addStdTools = new List<StandardTools>();
			ToolDataHandler toolDataHandler = myToolLibrary.ToolDataHandler;
			foreach (ToolClass aToolClass in toolDataHandler.GetAvailableToolClasses())
			{
				StandardTools aStdTool = StandardToolIDs.ClassIDToTool(aToolClass.ClassID);
				if (aStdTool != StandardTools.Unknown)
				{
					// Standard classes still wanted are kept; those dropped from the new list are
					// removed from the library, while non-standard classes are never touched.
					if (theNewListOfStandardTools.Contains(aStdTool))
					{
						addStdTools.Add(aStdTool);
					}
					else
					{
						// remove all tool classes from the library which are not used anymore
						toolDataHandler.RemoveTool(aToolClass);
					}
				}
			}
			if (retVal == Result.Ok)
			{
				// add the new list of standard tools
				IEnumerable<StandardTools> newStandardTools = theNewListOfStandardTools.Except(addStdTools);
				List<ToolClass> newToolClasses;
				retVal = toolDataHandler.AddStandardTools(newStandardTools, true, out newToolClasses);
				if (retVal == Result.Ok)
				{
					if (isAddDefaultInstances)
					{
						ToolInstance aToolInstance = null;
						foreach (ToolClass aToolClass in newToolClasses)
						{
							// check, whether the class already contains an instance
							IList<ToolInstance> instances = toolDataHandler.FindToolInstancesByClass(aToolClass);
							// A default instance is created only for a new class without
							// instances; the first failure returns at once and skips Save and
							// synchronization.
							if (instances.Count <=0)
							{
								retVal = toolDataHandler.CreateToolInstance(aToolClass, out aToolInstance);
								if (retVal != Result.Ok)
								{
									return retVal;
								}
							}
						}
					}
				}
			}

			// Saved even when AddStandardTools failed, so the removals above are kept.
			myToolLibrary.ToolDataHandler.Save();

			if (isUpdateDocument)
			{
				synchronizeTools();
			}
			return retVal;
		}

		private void onToolLibraryValidationMessage(object theSender, MsgEventArgs theMessage)
		{
			if (theMessage != null && !string.IsNullOrEmpty(theMessage.Message))
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.Error, theMessage.Message);
			}
		}
	}
}
