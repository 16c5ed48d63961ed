/*
 * Bridges a tool library dialog and the tools stored in the open document, and runs as the
 * tool-library operation on the operation stack. Starting it shows the library dialog; on
 * acceptance it resynchronizes the document tools, flips a preference value and commits.
 * SynchronizeTools walks every document tool: those whose class is still valid and used are
 * refreshed, the others go to processPureVirtualTools, which deletes unused ones and turns used
 * ones into pure virtual tools. Standard class IDs of such tools are remembered per tool ID, so a
 * later library that offers them again restores them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// transaction 'OperationTools'.
	/// </summary>
	public partial class OperationTools : OperationTransaction, IObjectsCreator, IObjectsModifier
	{
		#region events
		// -------------------------------------------------------------------
		/// <summary>
		/// Event concerning new created objects.
		/// </summary>
		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;
		/// <summary>
		/// Event invoked when a document is modified.
		/// </summary>
		public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
		#endregion
		/// <summary>
		/// The tool, toolpath, 3D toolpath and preference models all work on one document and are
		/// rebound together in OnDocumentSet.
		/// </summary>
		protected ToolModel myToolModel;
		protected ToolpathModel myToolpathModel;
		private Toolpath3DModel myToolpath3DModel;
		private GALDELIO.Core.OCC.Common.PreferencesModel myPrefModel;
		/// <summary>
		/// Maps a document tool ID to the standard class ID it had before processPureVirtualTools
		/// made it pure virtual; cleared whenever the document changes.
		/// </summary>
		protected Dictionary<int, string> myVirtualStandardTools;
		/// <summary>
		/// Stays null if the constructor got no library, in which case startOperation aborts at
		/// once.
		/// </summary>
		protected GALDELIOToolLibrary myToolLibrary;
		private ToolType myDefaultToolType;
		/// <summary>
		/// View type passed in ObjectsModified events raised by processPureVirtualTools.
		/// </summary>
		private ViewType myUpdateViewType;
		/// <summary>
		/// Static, so one policy is shared by every instance; the static constructor sets it to
		/// FullSynchronization.
		/// </summary>
		private static SynchronizePolicy mySynchronizePolicy;
		/// <summary>
		/// Whether SynchronizeTools ends the transaction it opens.
		/// </summary>
		private bool myIsEndTransaction = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="OperationTools" /> class.
		/// </summary>
		public OperationTools(GALDELIOToolLibrary theToolLibrary, ToolType theDefaultToolType, ToolModel theToolModel, ViewType theUpdateViewType)
			: base((int)OperationID.ToolLibrary)
		{
			// The three other models are built on the same document as the given tool model.
			myToolModel = theToolModel;
			myToolpathModel = new ToolpathModel(theToolModel.Document);
			myToolpath3DModel = new Toolpath3DModel(theToolModel.Document);
			myPrefModel = new GALDELIO.Core.OCC.Common.PreferencesModel(theToolModel.Document);
			myVirtualStandardTools = new Dictionary<int, string>();

			// Keeps all four models pointed at the current document when the user switches
			// documents.
			UILogicController.Instance.DocumentSet += OnDocumentSet;
			if (theToolLibrary != null)
			{
				theToolLibrary.NewTools += onNewTools;
				myToolLibrary = theToolLibrary;
			}

			myDefaultToolType = theDefaultToolType;
			myUpdateViewType = theUpdateViewType;
		}
		#region static
		// -------------------------------------------------------------------
		static OperationTools()
		{
			// Default policy: refresh each valid, used tool from its library class during
			// SynchronizeTools.
			mySynchronizePolicy = SynchronizePolicy.FullSynchronization;
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Gets the running instance of this operation.
		/// </summary>
		public static OperationTools GetInstance()
		{
			// Returns null when no tool-library operation is on the stack, or when the one found
			// is of another type.
			return UILogicController.OperationStack.GetOperation((int)OperationID.ToolLibrary) as OperationTools;
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Available tool classes of the tool library.
		/// </summary>
		public static IEnumerable<ToolClass> LibraryTools
		{
			get
			{
				// Each of these static properties goes through the running instance, so they
				// return an empty list when the operation is not running or has no library.
				OperationTools myOperation = GetInstance();
				if (null == myOperation || null == myOperation.myToolLibrary || null == myOperation.myToolLibrary.ToolDataHandler)
				{
					return new List<ToolClass>();
				}
				return myOperation.myToolLibrary.ToolDataHandler.GetAvailableToolClasses();
			}
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Catalog tool classes of the tool library.
		/// </summary>
		public static IEnumerable<ToolClass> LibraryCatalogTools
		{
			get
			{
				OperationTools myOperation = GetInstance();
				if (null == myOperation || null == myOperation.myToolLibrary || null == myOperation.myToolLibrary.ToolDataHandler)
				{
					return new List<ToolClass>();
				}
				return myOperation.myToolLibrary.ToolDataHandler.GetCatalogToolClasses();
			}
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Tool classes which are not available in the tool library.
		/// </summary>
		public static IEnumerable<ToolClass> NotAvailableTools
		{
			get
			{
				OperationTools myOperation = GetInstance();
				if (null == myOperation || null == myOperation.myToolLibrary || null == myOperation.myToolLibrary.ToolDataHandler)
				{
					return new List<ToolClass>();
				}
				return myOperation.myToolLibrary.ToolDataHandler.GetNotAvailableToolClasses();
			}
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Policy used to synchronize the document tools with the tool library.
		/// </summary>
		public static SynchronizePolicy SynchronizePolicy
		{
			get
			{
				return mySynchronizePolicy;
			}
			set
			{
				mySynchronizePolicy = value;
			}
		}
		#endregion
		#region protected methodes
		// -------------------------------------------------------------------
		protected virtual void OnDocumentSet(Object theSender, DocumentEventArgs theArgs)
		{
			// A null argument or a document that is not an OccDocument detaches all models by
			// setting their document to null.
			OccDocument myOccDocument = null;

			if (null != theArgs)
			{
				myOccDocument = theArgs.Document as OccDocument;
			}
			myToolModel.Document = myOccDocument;
			myToolpathModel.Document = myOccDocument;
			myToolpath3DModel.Document = myOccDocument;
			myPrefModel.Document = myOccDocument;
			// Remembered standard class IDs belong to the old document's tool IDs and would be
			// wrong for the new one.
			myVirtualStandardTools.Clear();
		}

		// -------------------------------------------------------------------
		protected override void startOperation()
		{
			if (null == myToolLibrary)
			{
				Abort();
				return;
			}
			// Forwards library validation messages to the message window only while the dialog is
			// shown; the handler is removed again at the end.
			myToolLibrary.ValidationMessage += new EventHandler<MsgEventArgs>(onToolLibraryValidationMessage);
			// Lets the library dialog ask how many toolpaths use a class, answered by
			// getToolpathsCount.
			myToolLibrary.AssignedToolpaths = new AssignedToolpathDelegate(getToolpathsCount);

			bool isAccepted = myToolLibrary.ShowDialog();
			if (true == isAccepted)
			{
				// The path equals the current ToolPath, so UpdateToolLibrary loads nothing but,
				// with the flag set, still forces a synchronization.
				UpdateToolLibrary(myToolLibrary.ToolPath, true);
				openTransaction();
				doCustomAction();

				// The stored integer flips its sign on each accepted dialog, e.g. 1 becomes -1 and
				// then 1 again; when absent, 1 is written.
				int myValue = 1;
				if (true == myPrefModel.IsValueFound("", ""))
				{
					myValue = myPrefModel.GetIntegerValue("", "");
					myValue *= -1;
				}
				myPrefModel.SetValue(myValue, "", "");
				commitTransaction();
				Commit();
			}
			else
			{
				Abort();
			}
			myToolLibrary.ValidationMessage -= new EventHandler<MsgEventArgs>(onToolLibraryValidationMessage);
		}

		// -------------------------------------------------------------------
		protected virtual void doCustomAction()
		{
		}
		#endregion
		#region public methodes
		// -------------------------------------------------------------------
		/// <summary>
		/// Synchronizes the tools of the document with the tool library.
		/// </summary>
		public void SynchronizeTools()
		{
			// Nothing is done without a document or a loaded library; with policy None no
			// transaction is opened either.
			if (null == myToolModel.Document || null == myToolpathModel.Document || null == myToolLibrary || null == myToolLibrary.ToolDataHandler)
			{
				return;
			}
			if (SynchronizePolicy.None == SynchronizePolicy)
			{
				return;
			}

			List<ToolDescriptorObject> myPureVirtualTools = new List<ToolDescriptorObject>();
			List<int> myModifiedTools = new List<int>();
			openTransaction();
			bool isModified = false;

			// Example: tool 7 had standard class X, which a library lacked, so it became pure
			// virtual with map entry 7 to X. Once a library offers X again, X is put back here,
			// found valid, the entry is dropped and 7 is reported as modified.
			foreach (ToolDescriptorObject myTool in myToolModel.Tools())
			{
				if (ToolModel.PureVirtualToolLibraryID == myTool.ClassID && true == myVirtualStandardTools.ContainsKey(myTool.ID))
				{
					myTool.ClassID = myVirtualStandardTools[myTool.ID];
				}
				ToolClass myToolClass = myToolLibrary.ToolDataHandler.FindToolClass(myTool.ClassID);
				// Tools with no valid class or not used by any toolpath are handled together after
				// the loop.
				if (false == ToolClass.IsValid(myToolClass) || false == myToolModel.IsToolUsed(myTool.ID))
				{
					myPureVirtualTools.Add(myTool);
					continue;
				}
				if (true == myVirtualStandardTools.ContainsKey(myTool.ID))
				{
					myVirtualStandardTools.Remove(myTool.ID);
					myModifiedTools.Add(myTool.ID);
				}
				// Under CopyDefaultTools valid tools are only checked, not refreshed from their
				// class.
				if (SynchronizePolicy.FullSynchronization == SynchronizePolicy)
				{
					bool isToolModified = false;
					myToolModel.UpdateTool(myTool.ID, myToolClass, out isToolModified);
					isModified = isModified || isToolModified;
				}
			}

			if (true == processPureVirtualTools(myPureVirtualTools))
			{
				isModified = true;
			}
			// The transaction is kept only when something changed, so a synchronization without
			// effect leaves no undo step.
			if (true == myIsEndTransaction)
			{
				if (true == isModified)
				{
					commitTransaction();
				}
				else
				{
					abortTransaction();
				}
			}

			// Reports every tool object of the document, not only ones created by this call.
			IList<int> myNewTools = myToolModel.Document.GetObjects(ObjectType.Tool);
			if (null != NewObjectsCreated && null != myNewTools)
			{
				UILogicController.MessageController.AddMessage(MSG_TYPE.LOG, TranslationController.tr("", this), myNewTools);
				NewObjectsCreated(this, new ObjectCollectionEventArgs(myNewTools));
			}
			if (null != ObjectsModified && myModifiedTools.Count > 0)
			{
				ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.Tool, myModifiedTools));
			}
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Updates the name of a document tool from its tool class.
		/// </summary>
		public bool UpdateToolName(int theDataModelToolID)
		{
			// Returns true only when the name was actually changed; no class, an empty class name
			// or an equal name give false.
			IDocument myDocument = myToolModel.Document;
			string myOldName = myDocument.GetObjectName(theDataModelToolID);
			ToolClass myToolClass = FindToolClass(myToolModel.GetClassID(theDataModelToolID), myToolModel.GetToolDiameter(theDataModelToolID));

			if (null == myToolClass || true == string.IsNullOrEmpty(myToolClass.Name))
			{
				return false;
			}
			if (true == myToolClass.Name.Equals(myOldName))
			{
				return false;
			}
			myDocument.SetObjectName(theDataModelToolID, myToolClass.Name);
			return true;
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Finds a valid tool class by class id and diameter.
		/// </summary>
		public ToolClass FindToolClass(string theClassID, double theDiameter)
		{
			ToolClass myToolClass = null;

			// An empty class ID or a diameter of zero or less returns null without searching.
			if (false == string.IsNullOrEmpty(theClassID) && theDiameter > 0d)
			{
				foreach (ToolClass myClass in myToolLibrary.ToolDataHandler.GetAvailableToolClasses())
				{
					// The first valid available class with the same ID whose CheckDiameter accepts
					// the diameter wins; later matches are ignored.
					if (true == ToolClass.IsValid(myClass) && myClass.ClassID == theClassID && true == myClass.CheckDiameter(theDiameter))
					{
						myToolClass = myClass;
						break;
					}
				}
			}
			return myToolClass;
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Loads the given tool library and synchronizes the document tools.
		/// </summary>
		public void UpdateToolLibrary(string theFileName, bool theSync)
		{
			// Compared with the path already loaded, so passing the current path loads nothing.
			bool isNewLibrary = theFileName != myToolLibrary.ToolPath;

			if (true == isNewLibrary)
			{
				Result myResult = Result.LoadFailed;
				try
				{
					// A thrown exception is logged as an error and ends the method; a returned
					// result other than OK or UnexpectedException is logged as a warning and also
					// ends it.
					myResult = myToolLibrary.LoadToolLibrary(theFileName);
				}
				catch (Exception myException)
				{
					string myErrorMessage = TranslationController.format("", this, new object[] { theFileName });
					UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, myErrorMessage, myException);
					return;
				}
				if (Result.OK != myResult && Result.UnexpectedException != myResult)
				{
					string myMessage = TranslationController.format("", this, new object[] { theFileName, myResult });
					UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, myMessage);
					return;
				}
			}
			// Same library and no forced sync: nothing to do.
			if (false == isNewLibrary && false == theSync)
			{
				return;
			}

			SynchronizeTools();
			switch (SynchronizePolicy)
			{
				// Default tools are copied only when a different library file was loaded.
				case SynchronizePolicy.CopyDefaultTools:
					if (true == isNewLibrary)
					{
						myToolLibrary.CopyDefaultTools();
					}
					break;
				case SynchronizePolicy.FullSynchronization:
					// With pure virtual or erroneous tools left after synchronizing, the
					// assign-tool operation is started; for a new library the user is first asked
					// and must confirm with OK.
					if (true == PureVirtualToolsExist())
					{
						if (true == isNewLibrary)
						{
							DialogResult myDialogResult = CProMessageBox.ShowDialog(
								TranslationController.tr("", this),
								TranslationController.tr("", this),
								TranslationController.tr("", this),
								TranslationController.tr("", this),
								MessageBoxIcon.Exclamation);
							if (DialogResult.OK == myDialogResult)
							{
								UILogicController.OperationStack.StartOperation((int)OperationID.AssignTool, true);
							}
						}
						else
						{
							UILogicController.OperationStack.StartOperation((int)OperationID.AssignTool, true);
						}
					}
					break;
			}

			// Checked again because the assign-tool operation may have resolved the remaining
			// tools.
			if (false == PureVirtualToolsExist())
			{
				return;
			}
			// Standard configuration reports the unresolved tools in a modal dialog; other
			// configurations only add a hint message.
			if (SystemConfigurationType.Standard == GALDELIOToolLibrary.ConfigurationType)
			{
				string myToolNames = string.Empty;
				foreach (ToolDescriptorObject myTool in PureVirtualTools())
				{
					myToolNames = string.Concat(myToolNames, "", myTool.Name, "");
				}
				string myMessage = TranslationController.format("", this, new object[] { myToolNames });
				CProMessageBox.ShowDialog(TranslationController.tr("", this), myMessage, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				string myToolNames = string.Empty;
				foreach (ToolDescriptorObject myTool in PureVirtualTools())
				{
					// Names are joined with a separator only between entries, so a single tool
					// gives just its name.
					if (myToolNames == string.Empty)
					{
						myToolNames = myTool.Name;
					}
					else
					{
						myToolNames = string.Concat(myToolNames, "", myTool.Name);
					}
				}
				string myMessage = TranslationController.format("", this, new object[] { myToolNames });
				UILogicController.MessageController.AddMessage(MSG_TYPE.HINT, myMessage);
			}
		}

		// -------------------------------------------------------------------
		public void OverrideOldFile(bool isOverrideOldFiles)
		{
			GALDELIOToolLibrary.OverrideOldFile(isOverrideOldFiles);
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Loads the tool instances from the given file.
		/// </summary>
		public void UpdateToolInstances(string theFileName)
		{
			// Empty paths and the path already loaded are skipped without loading.
			if (true == string.IsNullOrEmpty(theFileName))
			{
				return;
			}
			if (theFileName == myToolLibrary.ToolInstancePath)
			{
				return;
			}

			Result myResult = Result.LoadFailed;
			try
			{
				myResult = myToolLibrary.LoadToolInstances(theFileName);
			}
			catch (Exception myException)
			{
				// Set so that the warning branch below is skipped after the error was logged.
				myResult = Result.UnexpectedException;
				string myErrorMessage = TranslationController.format("", this, new object[] { theFileName });
				UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, myErrorMessage, myException);
			}
			if (Result.OK != myResult && Result.UnexpectedException != myResult)
			{
				string myMessage = TranslationController.format("", this, new object[] { theFileName, myResult });
				UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, myMessage);
			}
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Checks whether the document contains pure virtual or erroneous tools.
		/// </summary>
		public bool PureVirtualToolsExist()
		{
			IList<ToolDescriptorObject> myTools = myToolModel.Tools();
			foreach (ToolDescriptorObject myTool in myTools)
			{
				// Both pure virtual and erroneous class IDs count; the first match ends the
				// search.
				if (ToolModel.PureVirtualToolLibraryID == myTool.ClassID || ToolModel.ErrorToolLibraryID == myTool.ClassID)
				{
					return true;
				}
			}
			return false;
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Gets the pure virtual or erroneous tools of the document.
		/// </summary>
		public IEnumerable<ToolDescriptorObject> PureVirtualTools()
		{
			IList<ToolDescriptorObject> myPureVirtualTools = new List<ToolDescriptorObject>();
			foreach (ToolDescriptorObject myTool in myToolModel.Tools())
			{
				if (ToolModel.PureVirtualToolLibraryID == myTool.ClassID || ToolModel.ErrorToolLibraryID == myTool.ClassID)
				{
					myPureVirtualTools.Add(myTool);
				}
			}
			return myPureVirtualTools;
		}

		// -------------------------------------------------------------------
		public override bool IsValid(int theOtherOperationID)
		{
			// Only the delete and assign-tool operations, which this class starts itself, may run while this one is
			// active.
			return theOtherOperationID == (int)OperationID.Delete || theOtherOperationID == (int)OperationID.AssignTool;
		}

		// -------------------------------------------------------------------
		public IList<ToolClass> ToolIDsToClasses(IList<int> theDataModelTools)
		{
			// Tools whose class ID does not resolve are left out, so the result can be shorter
			// than the input; input order is kept.
			List<ToolClass> myToolClasses = new List<ToolClass>();
			ToolClass myToolClass;
			foreach (int myToolID in theDataModelTools)
			{
				// This overload also calls UpdateTool on the tool model and drops the class if
				// that returns -1.
				myToolClass = FindToolClass(myToolModel.GetClassID(myToolID), false);
				if (null != myToolClass)
				{
					myToolClasses.Add(myToolClass);
				}
			}
			return myToolClasses;
		}

		// -------------------------------------------------------------------
		public IList<ToolClass> StandardToolsToClasses(IList<StandardTools> theStandardTools, bool createIfNotFound)
		{
			List<ToolClass> myToolClasses = new List<ToolClass>();
			ToolClass myToolClass;
			foreach (StandardTools myStandardTool in theStandardTools)
			{
				myToolClass = StandardToolToClass(myStandardTool, createIfNotFound);
				if (null != myToolClass)
				{
					myToolClasses.Add(myToolClass);
				}
			}
			return myToolClasses;
		}

		// -------------------------------------------------------------------
		public ToolClass StandardToolToClass(StandardTools theStandardTool, bool createIfNotFound)
		{
			// The standard tool is mapped to its class ID and then looked up like any other class.
			return FindToolClass(StandardToolIDs.ToolToClassID(theStandardTool), createIfNotFound);
		}

		// -------------------------------------------------------------------
		public ToolClass FindToolClass(string theToolClassId)
		{
			ToolClass myToolClass = null;
			if (null == myToolLibrary)
			{
				return myToolClass;
			}
			// An invalid class found in the library is reported as null, same as no library.
			myToolClass = myToolLibrary.ToolDataHandler.FindToolClass(theToolClassId);
			if (false == ToolClass.IsValid(myToolClass))
			{
				myToolClass = null;
			}
			return myToolClass;
		}

		// -------------------------------------------------------------------
		public ToolClass FindToolClass(string theToolClassId, bool createIfNotFound)
		{
			ToolClass myToolClass = null;
			if (null == myToolLibrary)
			{
				return myToolClass;
			}
			myToolClass = myToolLibrary.ToolDataHandler.FindToolClass(theToolClassId);
			if (false == ToolClass.IsValid(myToolClass))
			{
				return null;
			}
			// Found classes are passed to UpdateTool; a return of -1 makes the lookup fail even
			// though the class exists.
			if (-1 == myToolModel.UpdateTool(myToolClass, createIfNotFound))
			{
				return null;
			}
			return myToolClass;
		}

		// -------------------------------------------------------------------
		/// <summary>
		/// Replaces the set of standard tools of the tool library.
		/// </summary>
		public Result UpdateSetOfStandardTools(IList<StandardTools> theNewListOfStandardTools, bool isAddDefaultInstances, bool isUpdateDocument)
		{
			Result myResult = Result.OK;
			List<StandardTools> myExistingTools = new List<StandardTools>();
			ToolDataHandler myDataHandler = myToolLibrary.ToolDataHandler;

			// Example: library holds standard A and B, new list is B and C; A is removed, B kept
			// and C added below. Non-standard classes are left alone.
			foreach (ToolClass myToolClass in myDataHandler.GetAvailableToolClasses())
			{
				StandardTools myStandardTool = StandardToolIDs.ClassIDToTool(myToolClass.ClassID);
				if (StandardTools.UNKNOWN != myStandardTool)
				{
					if (true == theNewListOfStandardTools.Contains(myStandardTool))
					{
						myExistingTools.Add(myStandardTool);
					}
					else
					{
						myDataHandler.RemoveTool(myToolClass);
					}
				}
			}

			List<ToolClass> myNewToolClasses = null;
			if (Result.OK == myResult)
			{
				// Only standard tools of the new list that were not already present are added.
				IEnumerable<StandardTools> myMissingTools = theNewListOfStandardTools.Except(myExistingTools);
				myResult = myDataHandler.AddStandardTools(myMissingTools, true, out myNewToolClasses);
				if (Result.OK == myResult && true == isAddDefaultInstances)
				{
					ToolInstance myToolInstance = null;
					foreach (ToolClass myToolClass in myNewToolClasses)
					{
						List<ToolInstance> myToolInstances = myDataHandler.FindToolInstancesByClass(myToolClass);
						// A new class gets a default instance only if it has none; the first
						// failing creation returns at once, before the library is saved.
						if (myToolInstances.Count <= 0)
						{
							myResult = myDataHandler.CreateToolInstance(myToolClass, out myToolInstance);
							if (Result.OK != myResult)
							{
								return myResult;
							}
						}
					}
				}
			}

			// Removals and additions are written to disk before the document is synchronized with
			// them.
			myToolLibrary.ToolDataHandler.Save();
			if (true == isUpdateDocument)
			{
				SynchronizeTools();
				// Unlike UpdateToolLibrary, only the standard configuration reports remaining pure
				// virtual tools here, and nothing is logged otherwise.
				if (true == PureVirtualToolsExist() && SystemConfigurationType.Standard == GALDELIOToolLibrary.ConfigurationType)
				{
					string myToolNames = string.Empty;
					foreach (ToolDescriptorObject myTool in PureVirtualTools())
					{
						myToolNames = string.Concat(myToolNames, "", myTool.Name, "");
					}
					CProMessageBox.ShowDialog(
						TranslationController.tr("", this),
						TranslationController.format("", this, new object[] { myToolNames }),
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
				}
			}
			return myResult;
		}
		#endregion
		#region private methodes
		// -------------------------------------------------------------------
		private bool processPureVirtualTools(IEnumerable<ToolDescriptorObject> theDataModelTools)
		{
			bool isModified = false;
			List<int> myToolsToRemove = new List<int>();
			List<int> myModifiedObjects = new List<int>();

			foreach (ToolDescriptorObject myTool in theDataModelTools)
			{
				// Unused tools are deleted; used tools must stay because toolpaths refer to them.
				if (false == myToolModel.IsToolUsed(myTool.ID))
				{
					myToolsToRemove.Add(myTool.ID);
				}
				else
				{
					// Only the first standard class ID seen is stored, so a later pass does not
					// overwrite it with another value.
					if (StandardTools.UNKNOWN != StandardToolIDs.ClassIDToTool(myTool.ClassID) && false == myVirtualStandardTools.ContainsKey(myTool.ID))
					{
						myVirtualStandardTools[myTool.ID] = myTool.ClassID;
					}
					// The tool keeps its ID but loses its class and color, marking it as pure
					// virtual.
					myToolModel.SetClassID(myTool.ID, ToolModel.PureVirtualToolLibraryID);
					myToolModel.SetColor(myTool.ID, Color.Empty);
					myModifiedObjects.Add(myTool.ID);
				}
			}
			// Counts both deleted and converted tools as a change to commit.
			isModified = myToolsToRemove.Count > 0 || myModifiedObjects.Count > 0;
			removeDataModelTools(myToolsToRemove);

			if (myModifiedObjects.Count > 0 && null != ObjectsModified)
			{
				IDocument myDocument = myToolpathModel.Document;
				// Toolpaths and 3D toolpaths that use a converted tool are added to the event so
				// their views refresh too.
				foreach (int myToolpathID in myDocument.GetObjects(ObjectType.Toolpath))
				{
					int myToolID = myToolpathModel.GetTool(myToolpathID);
					if (-1 != myModifiedObjects.IndexOf(myToolID))
					{
						myModifiedObjects.Add(myToolpathID);
					}
				}
				foreach (int myToolpath3DID in myDocument.GetObjects(ObjectType.Toolpath3D))
				{
					int myToolID = myToolpath3DModel.GetTool(myToolpath3DID);
					if (-1 != myModifiedObjects.IndexOf(myToolID))
					{
						myModifiedObjects.Add(myToolpath3DID);
					}
				}
				ObjectsModified(this, new ObjectModifiedEventArgs(myUpdateViewType, myModifiedObjects));
			}
			return isModified;
		}

		// -------------------------------------------------------------------
		private void updateToolNames(IEnumerable<int> theDataModelTools)
		{
			if (null != theDataModelTools)
			{
				foreach (int myToolID in theDataModelTools)
				{
					UpdateToolName(myToolID);
				}
			}
		}

		// -------------------------------------------------------------------
		private void removeDataModelTools(IList<int> theToolIDsToRemove)
		{
			if (null != theToolIDsToRemove && theToolIDsToRemove.Count > 0)
			{
				// Deletion runs as a separate delete operation, which IsValid lets start while
				// this one is active.
				bool isSuccess = UILogicController.OperationStack.StartOperation((int)OperationID.Delete, theToolIDsToRemove);
				IOperationController myOperation = UILogicController.OperationStack.GetOperation((int)OperationID.Delete, false);
				// Success requires both that the operation started and that it finished; otherwise
				// a warning lists the tool IDs.
				isSuccess = isSuccess && myOperation.ExecutionStatus == ExecutionStatus.Finished;
				if (false == isSuccess)
				{
					UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr("", this), theToolIDsToRemove);
				}
				if (theToolIDsToRemove.Count > 0)
				{
					UILogicController.MessageController.AddMessage(MSG_TYPE.LOG, TranslationController.tr("", this));
				}
			}
		}

		// -------------------------------------------------------------------
		private void onNewTools(object theSender, IdEventArgs theEventArgs)
		{
		}

		// -------------------------------------------------------------------
		private void onToolLibraryValidationMessage(object theSender, MsgEventArgs theMessage)
		{
			if (null != theMessage && false == string.IsNullOrEmpty(theMessage.Message))
			{
				// Queued onto the main frame's UI thread with BeginInvoke, so the message is added
				// there asynchronously.
				UILogicController.MainFrame.BeginInvoke((MethodInvoker)delegate
				{
					UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, theMessage.Message);
				});
			}
		}

		// -------------------------------------------------------------------
		private void onBeforeGlobalUndo(object theSender, CancelEventArgs theArgs)
		{
			// Library changes are undone only when the document's last transaction is the one this
			// operation created, keeping library and document in step.
			if (myToolModel.Document.GetLastTransactionName() == getTransactionName())
			{
				myToolLibrary.ToolDataHandler.UndoToolLibraryChanges();
			}
		}

		// -------------------------------------------------------------------
		private void onBeforeGlobalRedo(object theSender, CancelEventArgs theArgs)
		{
			// Mirrors the undo check, using the next transaction for redo.
			if (myToolModel.Document.GetNextTransactionName() == getTransactionName())
			{
				myToolLibrary.ToolDataHandler.RedoToolLibraryChanges();
			}
		}

		// -------------------------------------------------------------------
		private int getToolpathsCount(ToolClass theTool)
		{
			// Number of toolpaths the tool model reports for this class; used by the library
			// dialog through the delegate set in startOperation.
			return myToolModel.GetAssignedToolpaths(theTool).Count;
		}
		#endregion
	}
}
