/*
 * Provides the shared base for 2D milling operations. The constructor builds tool, layer, phase
 * and toolpath models on the current document, and onDocumentSet rebinds them, together with the
 * algorithm model, whenever the document changes. Source objects are resolved from an ID code,
 * filtered by layer technology and phase, and each rejected layer adds text to myWarningMessage.
 * After an algorithm runs, displayNewObjects announces the new objects through NewObjectsCreated
 * and posts a status message. GenerateReport then combines the algorithm model's last results with
 * the warning and error text that derived classes and the filters have stored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.ToolLibrary.Enumerations;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.ATE;


namespace GALDELIO.CPro2DBase.UI {
	/// <summary>
	/// Basisklasse fuer die 2D Bearbeitungsoperationen
	/// </summary>
	public abstract partial class OperationMillingBase : OperationTransaction, IObjectsCreator {
		/// <summary>
		/// Not created in the constructor; it is assigned through AlgoModel and supplies toolpaths,
		/// temporary objects and last results for the reporting methods.
		/// </summary>
		private ContourRoutingAlgo myAlgoModel;
		private ToolModel myToolModel;
		private LayerModel myLayerModel;
		private PhaseModel myPhaseModel;
		private ToolpathModelExt myToolpathModel;
		private GALDELIO.Core.ToolLibrary.Material myMaterial;
		/// <summary>
		/// Split on '\n' by GenerateReport, so each line becomes one entry of the error report when
		/// the result is not Success.
		/// </summary>
		protected string myErrorMessage;
		/// <summary>
		/// removeInvalidObjects appends to this text; GenerateReport splits it on '\n' into the
		/// lines of one warning entry.
		/// </summary>
		protected string myWarningMessage;
		/// <summary>
		/// Exposed by reference through ResultToolpathIDs, so callers see later changes made to
		/// this list.
		/// </summary>
		protected List<int> myResultToolpaths = new List<int>();

		protected OperationMillingBase(int theOperationID)
			: base(theOperationID) {
			// If the current document is not an OccDocument, the cast yields null and all four
			// models start without a document.
			OccDocument aDocument = UILogicController.Document as OccDocument;
			myToolModel = new ToolModel(aDocument);
			myLayerModel = new LayerModel(aDocument);
			myPhaseModel = new PhaseModel(aDocument);
			myToolpathModel = new ToolpathModelExt(aDocument);
			// Keeps the models bound to whatever document is set later; the handler also writes to
			// myAlgoModel.
			UILogicController.Instance.DocumentSet += onDocumentSet;
		}


		protected ContourRoutingAlgo AlgoModel {
			get { return myAlgoModel; }
			set { myAlgoModel = value; }
		}

		protected ToolModel ToolModel {
			get { return myToolModel; }
			set { myToolModel = value; }
		}

		protected LayerModel LayerModel {
			get { return myLayerModel; }
			set { myLayerModel = value; }
		}

		protected PhaseModel PhaseModel {
			get { return myPhaseModel; }
			set { myPhaseModel = value; }
		}

		protected ToolpathModelExt ToolpathModel {
			get { return myToolpathModel; }
			set { myToolpathModel = value; }
		}

		#region Public Members

		/// <summary>
		/// Raised by raiseNewObjectsCreated with a fresh copy of the ID list, so handlers do not
		/// share the caller's collection.
		/// </summary>
		public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated = null;

		public string ErrorMessage {
			get { return myErrorMessage; }
		}

		public string WarningMessage {
			get { return myWarningMessage; }
		}

		/// <summary>
		/// Returns the live list rather than a copy.
		/// </summary>
		public List<Int32> ResultToolpathIDs {
			get {
				return myResultToolpaths;
			}
		}

		public GALDELIO.Core.ToolLibrary.Material SelectedMaterial {
			get {
				return myMaterial;
			}
			// onMaterialChanged runs on every assignment, even when the same material is set
			// again.
			set {
				myMaterial = value;
				onMaterialChanged();
			}
		}


		#endregion

		#region Protected Members

		protected virtual void onMaterialChanged() {
		}

		/// <summary>
		/// Null arguments, or a document that is not an OccDocument, leave every model with a null
		/// document.
		/// </summary>
		protected virtual void onDocumentSet(object theSender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs theArgs) {
			OccDocument theDocument = null;
			if(theArgs != null) {
				theDocument = theArgs.Document as OccDocument;
			}
			myAlgoModel.Document = theDocument;
			myLayerModel.Document = theDocument;
			myPhaseModel.Document = theDocument;
			myToolModel.Document = theDocument;
			myToolpathModel.Document = theDocument;
		}

		/// <summary>
		/// Returns null when no OperationTools instance exists; otherwise it returns whatever
		/// FindToolClass yields for the class ID.
		/// </summary>
		protected static ToolClass findToolByClassID(string theClassID) {
			ToolClass tool = null;
			OperationTools o = OperationTools.GetInstance();
			if(o != null) {
				tool = o.FindToolClass(theClassID);
			}
			return tool;
		}

		/// <summary>
		/// Ermittelt das Default-Fraestool fuer ein bestimmtes Material
		/// </summary>
		/// <param name="theMaterial">Bearbeitungsmaterial</param>
		/// <returns>Werkzeugklasse</returns>
		protected static ToolType getDefaultContourRouterTool(Material theMaterial) {
			// PlungeMilling is the fallback for a null material and for any GUID not listed below.
			// Each of the ten listed standard materials maps to Routing, so FR4 gives Routing
			// while an unlisted material keeps PlungeMilling.
			ToolType type = ToolType.PlungeMilling;
			if(theMaterial == null) {
				return type;
			}
			if(theMaterial.GUID == GUIDAttribute.GetGUID(StandardMaterials.AlNi)) {
				type = ToolType.Routing;
			} else if(theMaterial.GUID == GUIDAttribute.GetGUID(StandardMaterials.CuInvarCu)) {
				type = ToolType.Routing;
			} else if(theMaterial.GUID == GUIDAttribute.GetGUID(StandardMaterials.Aluminium)) {
				type = ToolType.Routing;
			} else if(theMaterial.GUID == GUIDAttribute.GetGUID(StandardMaterials.WhiteWax)) {
				type = ToolType.Routing;
			} else if(theMaterial.GUID == GUIDAttribute.GetGUID(StandardMaterials.Defoaming)) {
				type = ToolType.Routing;
			} else if(theMaterial.GUID == GUIDAttribute.GetGUID(StandardMaterials.FR2)) {
				type = ToolType.Routing;
			} else if(theMaterial.GUID == GUIDAttribute.GetGUID(StandardMaterials.FR4)) {
				type = ToolType.Routing;
			} else if(theMaterial.GUID == GUIDAttribute.GetGUID(StandardMaterials.FR4Free)) {
				type = ToolType.Routing;
			} else if(theMaterial.GUID == GUIDAttribute.GetGUID(StandardMaterials.HF)) {
				type = ToolType.Routing;
			} else if(theMaterial.GUID == GUIDAttribute.GetGUID(StandardMaterials.Kapton)) {
				type = ToolType.Routing;
			}
			return type;
		}

		/// <summary>
		/// The tool is registered or updated in ToolModel first. An invalid tool, or an UpdateTool
		/// result of -1, yields null; otherwise the returned ID and the tool's diameter range are
		/// packed together.
		/// </summary>
		protected ToolDiameterInfo getToolDiameterInfo(ToolClass theTool) {
			ToolDiameterInfo diaInfo = null;
			int toolID = -1;
			if(ToolClass.IsValid(theTool) == true) {
				toolID = ToolModel.UpdateTool(theTool, true);
			}
			if(toolID != -1) {
				diaInfo = new ToolDiameterInfo(toolID);
				diaInfo.DiameterMin = theTool.DiameterMin;
				diaInfo.DiameterMax = theTool.DiameterMax;
			}
			return diaInfo;
		}

		/// <summary>
		/// Takes the diameter from the routing tool's default parameter set. It returns the first
		/// twist drill, in library order, whose CheckDiameter accepts that diameter, or null when
		/// no drill does.
		/// </summary>
		protected ToolClass getDrillingTool(ToolClass theRoutingTool) {
			double diameter;
			if(theRoutingTool == null) {
				return null;
			}
			diameter = (theRoutingTool.DefaultParameterSet as ParameterSet).Diameter;
			foreach(ToolClass tool in OperationTools.LibraryTools) {
				if(tool.Type == ToolType.TwistDrill) {
					if(tool.CheckDiameter(diameter) == true) {
						return tool;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gibt true wenn das Objekt auf dem sich die Operation bezieht abgearbeitet werden soll
		/// </summary>
		protected virtual bool isSourceObjectType(ObjectType theType) {
			// Geometry, groups, OCC objects and layers count as sources; derived operations can
			// narrow or widen this through the override.
			return theType == ObjectType.Geometry || theType == ObjectType.Group || theType == ObjectType.OccObject || theType == ObjectType.Layer;
		}


		/// <summary>
		/// The ID doubles as a selector. -1 gives an empty list, any value of 0 or more is returned
		/// as itself, and -2 gives all layers. -5 gives layers whose technology equals
		/// theTechDescriptor, and -4 gives the current 2D selection filtered by isSourceObjectType.
		/// Any other negative value, such as -3, also gives an empty list.
		/// </summary>
		protected virtual IList<Int32> getSourceObjects(IDocument theDoc, Int32 theSourceID, Int32 theTechDescriptor) {
			List<Int32> list = new List<Int32>();
			if(theSourceID == -1) {
				return list;
			}
			if(theSourceID >= 0) {
				list.Add(theSourceID);
			} else {
				if(theSourceID == -2) {
					list.AddRange(getLayersWithDescriptor(theDoc, LayerModel.TD_UNKNOWN));
				} else if(theSourceID == -5) {
					list.AddRange(getLayersWithDescriptor(theDoc, theTechDescriptor));
				} else if(theSourceID == -4) {
					IDictionary<ObjectType, IList<Int32>> sel = UILogicController.SelectionController.SelectedByTypes(ViewType.View2D);
					if(sel != null && sel.Count > 0) {
						foreach(KeyValuePair<ObjectType, IList<Int32>> kvp in sel) {
							if(isSourceObjectType(kvp.Key) == true) {
								list.AddRange(kvp.Value);
							}
						}
					}
				}
			}
			return list;
		}

		protected IList<Int32> getLayersWithDescriptor(IDocument theDoc, Int32 theTechDescr) {
			List<Int32> layerList = new List<Int32>();
			foreach(Int32 layerID in theDoc.GetObjects(ObjectType.Layer)) {
				// TD_UNKNOWN acts as a wildcard here, which is why the -2 selector returns every
				// layer regardless of its technology.
				if(theTechDescr == LayerModel.TD_UNKNOWN || theTechDescr == myLayerModel.GetTechnology(layerID)) {
					layerList.Add(layerID);
				}
			}
			return layerList;
		}

		/// <summary>
		/// Ermittelt die Bearbeitungsphase zu einer Bearbeitungstechnologie
		/// </summary>
		/// <param name="theTechnology">Bearbeitungstechnologie</param>
		/// <param name="theForceCreate">Phase anlegen, falls sie nicht vorhanden ist</param>
		/// <returns>ID der Phase oder -1</returns>
		protected int getPhaseByTechnology(PhaseID theTechnology, bool theForceCreate) {
			int ret = -1;

			// The first phase whose Technology matches the enum's integer value wins; later
			// duplicates are ignored.
			IList<PhaseDescriptorObject> pl = PhaseModel.GetPhases(true);
			if(pl != null && pl.Count > 0) {
				foreach(PhaseDescriptorObject pdo in pl) {
					if(pdo.Technology == (Int32)theTechnology) {
						ret = pdo.ID;
						break;
					}
				}
			}
			if(ret == -1) {
				if(theForceCreate == true) {
					// create, if not in list
					ret = PhaseModel.CreatePhase(theTechnology.ToString(), (int)theTechnology, false, true);
					raiseNewObjectsCreated(new int[] { ret });
				}
			}

			return ret;
		}


		/// <summary>
		/// Does nothing when no handler is attached; otherwise it copies the IDs into a new list
		/// before raising the event.
		/// </summary>
		protected void raiseNewObjectsCreated(IEnumerable<int> theNewObjectsIDs) {
			if(NewObjectsCreated != null) {
				NewObjectsCreated(this, new ObjectCollectionEventArgs(new List<int>(theNewObjectsIDs)));
			}
		}

		protected void displayNewObjects(int theAlgoID, Profiler theTimer) {
			displayNewObjects(theAlgoID, theTimer, null);
		}

		/// <summary>
		/// This operation accepts only the delete operation as the other operation.
		/// </summary>
		public override bool IsValid(int theOtherOperationID) {
			// Returns true only for Delete; every other operation ID is rejected.
			return theOtherOperationID == (int)OperationID.Delete;
		}

		protected void displayNewObjects(int theAlgoID, Profiler theTimer, IList<int> theIgnoredIDs) {

			// Toolpaths are queried before the timer stops, so the reported time includes this
			// lookup. The caller must have started the measurement on theTimer.
			IList<int> toolpaths = AlgoModel.GetToolpaths(theAlgoID);

			long interval = theTimer.StopMeasurement();
			string time = Profiler.ConvertTicksToString(interval, Profiler.MyTimeResolutionFormatInfo.MillisOnly);
			List<int> newIDs = new List<int>();
			// The algorithm object comes first in the announced list, followed by its toolpaths.
			newIDs.Add(theAlgoID);
			bool hasToolpaths = false;
			if(toolpaths != null && toolpaths.Count > 0) {
				hasToolpaths = true;
				newIDs.AddRange(toolpaths);
			}
			raiseNewObjectsCreated(newIDs);

			string name = UILogicController.Document.GetObjectName(theAlgoID);
			string note = string.Empty;
			// The note carries only the count of ignored IDs and is embedded in both the success
			// message and the partial-success message.
			if(theIgnoredIDs != null && theIgnoredIDs.Count > 0) {
				note = TranslationController.format(CPro2DBase.ID.OperationMillingBase_AlgoPartialNote, this, theIgnoredIDs.Count);
			}
			// There are three outcomes. Toolpaths give an Info message that references them, for
			// example naming 3 toolpaths and, if 2 IDs were ignored, the note. No toolpaths but
			// ignored IDs give a partial-success warning, and no toolpaths and nothing ignored
			// give a failure warning; both warnings reference the algorithm object.
			if(hasToolpaths == true) {
				string msg = TranslationController.format(CPro2DBase.ID.OperationMillingBase_AlgoSuccess, this, name, toolpaths.Count, time, note);
				UILogicController.MessageController.AddMessage(MSG_TYPE.Info, msg, toolpaths);
			} else {
				// Es gibt keine Pfade dazu - Es war vermutlich ein Fehler
				if(theIgnoredIDs != null && theIgnoredIDs.Count > 0) {
					// Trotzdem gab es teilweise Ergebnisse
					string msg = TranslationController.format(CPro2DBase.ID.OperationMillingBase_AlgoPartialSuccess, this, name, note);
					UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, msg, theAlgoID);
				} else {
					// gar nichts gemacht
					string msg = TranslationController.format(CPro2DBase.ID.OperationMillingBase_AlgoFail, this, name);
					UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, msg, theAlgoID);
				}
			}
		}

		/// <summary>
		/// For each toolpath group whose detected algorithm group matches, the toolpaths are
		/// collected first, then the temporary objects, then the group ID itself. The result is
		/// empty when the document has no toolpath groups.
		/// </summary>
		protected virtual List<int> getObjectsOfGroup(ToolpathGroup theAlgoType) {
			List<int> list = new List<int>();
			IList<int> algoObj = myToolpathModel.Document.GetObjects(ObjectType.ToolpathGroup);
			if(algoObj != null && algoObj.Count > 0) {
				IList<int> epIDs;
				IList<int> tempIDs;
				foreach(int id in algoObj) {
					if(myToolpathModel.DetectAlgoGroup(id) == theAlgoType) {
						epIDs = AlgoModel.GetToolpaths(id);
						if(epIDs != null && epIDs.Count > 0) {
							list.AddRange(epIDs);
						}
						tempIDs = AlgoModel.GetTempObjects(id);
						if(tempIDs != null && tempIDs.Count > 0) {
							list.AddRange(tempIDs);
						}
						list.Add(id);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Generates a report about the computation.
		/// </summary>
		/// <param name="theResult">Result of the computation.</param>
		/// <param name="theAlgoType">Algorithm group of the computation.</param>
		/// <param name="theGroupName">Name shown with the report messages.</param>
		/// <returns>Report messages</returns>
		public virtual IList<FormReport.Message> GenerateReport(AlgoResult theResult, ToolpathGroup theAlgoType, string theGroupName) {
			List<FormReport.Message> lst = new List<FormReport.Message>();

			IList<string> lstSuccessLayers = null;
			IList<string> lstEmptyLayers = null;
			IList<string> lstIgnoredLayers = null;
			bool geomByLayers = true;
			// haveResults and the three name lists come from the overridable getProcessedLayers;
			// the lists may be null.
			bool haveResults = getProcessedLayers(theAlgoType, out lstSuccessLayers, out lstEmptyLayers, out lstIgnoredLayers, out geomByLayers);

			string[] msg = null;

			if(string.IsNullOrEmpty(myWarningMessage) == false) {
				string[] warn = myWarningMessage.Split(new char[] { '\n' });
				lst.Add(new FormReport.Message(MSG_TYPE.Warning, theGroupName, warn));
			}
			lst.Add(new FormReport.Message(MSG_TYPE.Warning, theGroupName, msg));

			// Layer lists are reported only for a successful run that produced results; a failed
			// run reports only the error below.
			if(haveResults == true && theResult == AlgoResult.Success) {
				// When processing was layer-wise, each non-empty list gets its own multi-line
				// entry. Otherwise a single entry is chosen by priority, success before unchanged
				// before ignored, with no layer names.
				if(geomByLayers == true) {
					// Ergebnis gibt auch Layer -> Liste
					if(lstSuccessLayers != null && lstSuccessLayers.Count > 0) {
						lst.Add(new FormReport.Message(MSG_TYPE.Info, theGroupName, getMultiLineMessage(TranslationController.tr(CPro2DBase.ID.OperationMillingBase_SuccessOperationOnLayers, this), lstSuccessLayers)));
					}
					if(lstEmptyLayers != null && lstEmptyLayers.Count > 0) {
						lst.Add(new FormReport.Message(MSG_TYPE.Info, theGroupName, getMultiLineMessage(TranslationController.tr(CPro2DBase.ID.OperationMillingBase_UnchangedOperationOnLayers, this), lstEmptyLayers)));
					}
					if(lstIgnoredLayers != null && lstIgnoredLayers.Count > 0) {
						lst.Add(new FormReport.Message(MSG_TYPE.Info, theGroupName, getMultiLineMessage(TranslationController.tr(CPro2DBase.ID.OperationMillingBase_IgnoredObjects, this), lstIgnoredLayers)));
					}
				} else {
					// geometrie -> nur eine Eintragung
					if(lstSuccessLayers != null && lstSuccessLayers.Count > 0) {
						lst.Add(new FormReport.Message(MSG_TYPE.Info, theGroupName, new string[] { TranslationController.tr(CPro2DBase.ID.OperationMillingBase_SuccessOperationOnGeometry, this) }));
					} else if(lstEmptyLayers != null && lstEmptyLayers.Count > 0) {
						lst.Add(new FormReport.Message(MSG_TYPE.Info, theGroupName, new string[] { TranslationController.tr(CPro2DBase.ID.OperationMillingBase_UnchangedOperationOnGeometry, this) }));
					} else if(lstIgnoredLayers != null && lstIgnoredLayers.Count > 0) {
						lst.Add(new FormReport.Message(MSG_TYPE.Info, theGroupName, new string[] { TranslationController.tr(CPro2DBase.ID.OperationMillingBase_IgnoredGeometry, this) }));
					}
				}
			}

			// Danach kann noch eine Fehlermeldung kommen warum es gar keine Ergebnisse gibt
			if(theResult != AlgoResult.Success) {
				// err stays null when ErrorMessage is empty, so the error entry is still added but
				// carries no lines.
				string[] err = null;
				if(string.IsNullOrEmpty(ErrorMessage) == false) {
					err = ErrorMessage.Split(new char[] { '\n' });
				}
				lst.Add(new FormReport.Message(MSG_TYPE.Error, theGroupName, err));
			}
			return lst;
		}

		/// <summary>
		/// Each item goes on its own indented line, and the whole block is inserted as {0} into the
		/// header. The result is then split on CR and LF with empty entries dropped. For example, a
		/// header "Layers:\n{0}" with Top and Bottom gives three lines: the header, then the two
		/// indented names. Null or empty items give null.
		/// </summary>
		protected string[] getMultiLineMessage(string theHeader, IList<string> theItems) {
			string[] lines = null;
			if(theItems != null && theItems.Count > 0) {
				StringBuilder layerList = new StringBuilder();
				foreach(string s in theItems) {
					layerList.AppendLine(FormReport.Message.Indent + s);
				}
				string msg = string.Format(theHeader, layerList.ToString());
				lines = msg.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			}
			return lines;
		}

		/// <summary>
		/// Collects the names of all layers and objects that have been processed by the last computation.
		/// </summary>
		/// <param name="theAlgoType">Indicates the algorithm used in the last operation.</param>
		/// <param name="theSuccessLayers">List of layers that have been processed successfully.</param>
		/// <param name="theEmptyLayers">List of layers that didn't result in any processing.</param>
		/// <param name="theIgnoredLayers">List of layers that have been ignored during processing, for example contours placed under filled pads.</param>
		/// <param name="theGeomByLayers">Indicates that the processing has been done layer-wise.</param>
		/// <returns>true if results are available</returns>
		protected virtual bool getProcessedLayers(ToolpathGroup theAlgoType, out IList<string> theSuccessLayers, out IList<string> theEmptyLayers, out IList<string> theIgnoredLayers, out bool theGeomByLayers) {
			// GetLastResults takes its lists in the order success, ignored, empty, so the out
			// parameters are passed in that order rather than the order of this method's
			// signature.
			return AlgoModel.GetLastResults(out theSuccessLayers, out theIgnoredLayers, out theEmptyLayers, out theGeomByLayers);
		}

		/// <summary>
		/// theMsg is a translation key whose {0} receives the layer list. Each layer and every
		/// object it references are removed from theOutList. Duplicate layer names appear only once
		/// in the single warning appended to myWarningMessage.
		/// </summary>
		private void removeInvalidObjects(IList<int> theLayers, string theMsg, ref IList<int> theOutList) {
			if(theLayers.Count > 0) {
				IList<string> nameList = new List<string>();
				foreach(Int32 layer in theLayers) {
					theOutList.Remove(layer);
					IList<Int32> objList = LayerModel.GetReferencedObjects(layer);
					foreach(Int32 id in objList) {
						theOutList.Remove(id);
					}
					string objName = UILogicController.Document.GetObjectName(layer);
					if(nameList.Contains(objName) == false) {
						nameList.Add(objName);
					}
				}
				if(nameList.Count > 0) {
					StringBuilder layerList = new StringBuilder();
					foreach(string name in nameList) {
						layerList.AppendLine(FormReport.Message.Indent + name);
					}
					myWarningMessage += string.Format(TranslationController.tr(theMsg, this), layerList);
				}
			}

		}

		/// <summary>
		/// Only the layers of the source objects are inspected. Unknown-technology layers are
		/// always removed, mechanical layers skip the phase check, and phase-less layers are
		/// removed only when no phase was given (thePhase == -1). A layer can land in both lists.
		/// </summary>
		protected void checkSourceObjects(ref IList<int> theSourceObjects, int thePhase) {

			if(theSourceObjects.Count > 0) {
				IList<Int32> unknownList = new List<Int32>();
				IList<Int32> noPhaseList = new List<Int32>();

				IList<Int32> layerList = LayerModel.GetObjectLayer(theSourceObjects);

				foreach(Int32 layer in layerList) {
					//Filtern: gewünschte Technologie
					Int32 tech = LayerModel.GetTechnology(layer);
					if(tech == LayerModel.TD_UNKNOWN) {
						unknownList.Add(layer);
					}
					if(tech == LayerModel.TD_MECHANICAL) {
						continue;
					}
					//Filtern: vorhandene Phase
					if(LayerModel.GetPhaseID(layer) == -1) {
						noPhaseList.Add(layer);
					}
				}

				if(thePhase == -1) {
					removeInvalidObjects(noPhaseList, CPro2DBase.ID.OperationMillingBase_InvalidPhase, ref theSourceObjects);
				}
				removeInvalidObjects(unknownList, CPro2DBase.ID.OperationMillingBase_InvalidLayer, ref theSourceObjects);
			}
		}

		/// <summary>
		/// Checks that the specified rubout layers actually contain remove objects
		/// </summary>
		/// <param name="theSourceLayers">source layers</param>
		/// <param name="theRuboutLayers">layers with objects to unmask</param>
		/// <param name="thePartialRubout">contourcleaning: partial rubout is possible</param>
		/// <param name="theEmptyRuboutLayers">layers that are not useable as active rubout layers for this computation</param>
		/// <returns>Validaty state</returns>
		protected bool checkRuboutLayers(IList<int> theSourceLayers, IList<int> theRuboutLayers, bool thePartialRubout, out string theEmptyRuboutLayers) {
			// A rubout layer with no referenced objects is recorded by name. It makes the result
			// invalid if any source layer in the same phase has referenced objects. With
			// thePartialRubout, the first rubout layer that has objects sets the result back to
			// valid and ends the loop, overriding earlier failures; without it, non-empty rubout
			// layers leave the result unchanged.
			bool valid = true;
			theEmptyRuboutLayers = string.Empty;
			List<string> emptyList = new List<string>();
			IList<int> sourceLayers = new List<int>();

			foreach(int ruboutLayer in theRuboutLayers) {
				IList<int> referencedObjects = LayerModel.GetReferencedObjects(ruboutLayer);
				// valid if at least one layer has remove objects
				if(referencedObjects == null || referencedObjects.Count == 0) {
					emptyList.Add(UILogicController.Document.GetObjectName(ruboutLayer));

					int ruboutLayerPhase = LayerModel.GetPhaseID(ruboutLayer);
					if(sourceLayers.Count == 0) {
						// The layers of the source objects are fetched lazily on the first empty
						// rubout layer; an empty result is fetched again for the next one.
						sourceLayers = LayerModel.GetObjectLayer(theSourceLayers);
					}

					foreach(int sourceLayer in sourceLayers) {
						int sourceLayerPhase = LayerModel.GetPhaseID(sourceLayer);
						if(sourceLayerPhase == ruboutLayerPhase) {
							IList<int> sourceLayerMaskObjects = LayerModel.GetReferencedObjects(sourceLayer);
							if(sourceLayerMaskObjects != null && sourceLayerMaskObjects.Count > 0) {
								valid = false;
								break;
							}
						}
					}
				} else {
					// contourcleaning: admits partial computation with at least one rubout layer
					if(thePartialRubout == true) {
						valid = true;
						break;
					}
				}
			}

			// Names of empty rubout layers are returned only when the check failed; on success the
			// out string stays empty.
			if(valid == false && emptyList.Count > 0) {
				theEmptyRuboutLayers = string.Join(CPro2DBase.ID.OperationMillingBase_EmptyRuboutLayerList, emptyList.ToArray());
			}

			return valid;
		}
		#endregion
		#region Private Members


		#endregion

		#region Removing a group's old toolpaths (the Pritalio milling operations)
		/// <summary>
		/// Deletes the given objects (old toolpaths of a group) from the document and the display.
		/// </summary>
		/// <returns>true if every object was deleted.</returns>
		protected bool deleteObjectsOfGroup(IList<int> theObjectIDs) {
			// An empty or null list counts as fully deleted without touching the document, while a
			// document that is not an OccDocument returns false.
			if(theObjectIDs == null || theObjectIDs.Count == 0) {
				return true;
			}
			OccDocument document = UILogicController.Document as OccDocument;
			if(document == null) {
				return false;
			}
			List<int> deleted = new List<int>();
			IList<int> notDeleted;
			bool result = document.DeleteObjects(theObjectIDs, deleted, out notDeleted);
			// Only objects reported as deleted are erased from the display; the result of
			// DeleteObjects is passed through unchanged.
			UILogicController.DisplayController.EraseObjects(deleted);
			return result;
		}
		#endregion
	}

}
