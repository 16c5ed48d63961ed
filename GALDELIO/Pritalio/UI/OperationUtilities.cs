/*
 * Static helpers for UI operations: they read the active document to build lists of
 * BaseDescriptorObject items for layers, phases, groups and toolpath projects with optionally
 * translated display names, find the first 2D or machining view, and do small numeric tasks. The
 * layer, phase and group lists come back empty rather than null when the current document is not
 * an OccDocument or holds no such objects.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Controller;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.View3D;


namespace GALDELIO.Pritalio.UI
{
    internal class OperationUtilities
    {
        public static string CurrentOperationName
        {
            // Takes the current operation's ID from the operation stack and asks the same stack
            // for its name, so a current operation must exist.
            get
            {
                int cID = UILogicController.OperationStack.CurrentOperation.ID;
                return UILogicController.OperationStack.OperationName(cID);
            }
        }

        public static string GetLayerPrefix()
        {
            // The translated text is later used as a format string whose {0} receives the object
            // name.
            string cPrefix = TranslationController.tr("IT_LAYER_NAME", typeof(OperationUtilities).FullName);
            return cPrefix;
        }

        public static IList<BaseDescriptorObject> GetDocumentSortedLayers(bool theUsePrefix)
        {
            IList<BaseDescriptorObject> cSortedLayers = new List<BaseDescriptorObject>();
            OccDocument cDocument = UILogicController.Document as OccDocument;
            if (cDocument != null)
            {
                // Items keep the order GetObjects returns, as no sorting happens here; a null or
                // empty ID list yields an empty result.
                IList<int> cLayerIDs = cDocument.GetObjects(ObjectType.Layer);
                if (cLayerIDs != null && cLayerIDs.Count > 0)
                {
                    // "{0}" is an identity format, so without a prefix each display name equals
                    // the object name; with a translated format such as "Layer {0}" an object
                    // named Top becomes "Layer Top".
                    string cPrefix = "{0}";
                    if (theUsePrefix)
                    {
                        cPrefix = GetLayerPrefix();
                    }
                    foreach (int cLayerID in cLayerIDs)
                    {
                        cSortedLayers.Add(new BaseDescriptorObject(cLayerID,
                            string.Format(cPrefix,
                            cDocument.GetObjectName(cLayerID))));
                    }
                }
            }
            return cSortedLayers;
        }

        public static string GetPhasePrefix()
        {
            string cPrefix = TranslationController.tr("IT_PHASE_NAME", typeof(OperationUtilities).FullName);
            return cPrefix;
        }

        public static IList<BaseDescriptorObject> GetDocumentSortedPhases(bool theUsePrefix, bool theOnlyDataPhases)
        {
            IList<BaseDescriptorObject> cSortedphases = new List<BaseDescriptorObject>();
            OccDocument cDocument = UILogicController.Document as OccDocument;
            if (cDocument != null)
            {
                PhaseModel cPhaseModule = new PhaseModel(cDocument);
                // theOnlyDataPhases is passed through to the phase model, which decides which
                // phases count; each item keeps the descriptor's ID and formats its Name.
                IList<PhaseDescriptorObject> cPhases = cPhaseModule.GetPhases(theOnlyDataPhases);
                if (cPhases != null && cPhases.Count > 0)
                {
                    string cPrefix = "{0}";
                    if (theUsePrefix)
                    {
                        cPrefix = GetPhasePrefix();
                    }
                    foreach (PhaseDescriptorObject cDescriptor in cPhases)
                    {
                        cSortedphases.Add(new BaseDescriptorObject(cDescriptor.ID,
                            string.Format(cPrefix,
                            cDescriptor.Name)));
                    }
                }
            }
            return cSortedphases;
        }

        public static string GetGroupPrefix()
        {
            string cPrefix = TranslationController.tr("IT_GROUP_NAME", typeof(OperationUtilities).FullName);
            return cPrefix;
        }

        public static IList<BaseDescriptorObject> GetDocumentGroups(bool theUsePrefix)
        {
            IList<BaseDescriptorObject> cGroups = new List<BaseDescriptorObject>();
            OccDocument cDocument = UILogicController.Document as OccDocument;
            if (cDocument != null)
            {
                // Same pattern as the layer list, using group objects and the group prefix.
                IList<int> cGroupIDs = cDocument.GetObjects(ObjectType.Group);
                if (cGroupIDs != null && cGroupIDs.Count > 0)
                {
                    string cPrefix = "{0}";
                    if (theUsePrefix)
                    {
                        cPrefix = GetGroupPrefix();
                    }
                    foreach (int cGroupID in cGroupIDs)
                    {
                        cGroups.Add(new BaseDescriptorObject(cGroupID,
                            string.Format(cPrefix,
                            cDocument.GetObjectName(cGroupID))));
                    }
                }
            }
            return cGroups;
        }

        public static IList<BaseDescriptorObject> GetToolpathProjects()
        {
            // Stays null when there is no OccDocument, unlike the other list builders.
            IList<BaseDescriptorObject> cToolpathProjects = null;
            OccDocument cDocument = UILogicController.Document as OccDocument;
            if (cDocument != null)
            {
                ToolpathModel cModel = new ToolpathModel(cDocument);
                cToolpathProjects = cModel.GetToolpathGroups();
                if (cToolpathProjects == null)
                {
                    cToolpathProjects = new List<BaseDescriptorObject>(1);
                }
                // The default project is inserted at index 0, so it is always first; a null result
                // from the model is first replaced by a new list so the insert has a target.
                cToolpathProjects.Insert(0, new BaseDescriptorObject(
                    PlacementController.DefaultProjectID,
                    TranslationController.tr("IT_DEFAULT_PROJECT_NAME", typeof(OperationUtilities).FullName)));
            }
            return cToolpathProjects;
        }

        public static int GetObjectID(object theObject)
        {
            // Null or any object that is not a BaseDescriptorObject maps to BaseModel.InvalidID.
            if (theObject != null && theObject is BaseDescriptorObject)
            {
                return (theObject as BaseDescriptorObject).ID;
            }
            return BaseModel.InvalidID;
        }


        /// <summary>
        /// search a maybe existing view 
        /// </summary>
        /// <returns>null if view doesn't exist</returns>
        public static ViewController GetView2D()
        {
            // Only the first 2D view returned by the display controller is used, and the result is
            // also null if that view is not a ViewController.
            IList<IDisplayView> cViews = UILogicController.DisplayController.DisplayViews(ViewType.View2D);

            if (cViews != null && cViews.Count > 0)
            {
                return cViews[0] as ViewController;
            }
            return null;
        }

        /// <summary>
        /// search a maybe existing view 
        /// </summary>
        /// <returns>null if view doesn't exist</returns>
        public static OCC.Algo.MachViewController GetMachiningView()
        {
            IList<IDisplayView> cViews = UILogicController.DisplayController.DisplayViews(ViewType.MachiningView3D);

            // Same lookup for the 3D machining view, with the same null results.
            if (cViews != null && cViews.Count > 0)
            {
                return cViews[0] as OCC.Algo.MachViewController;
            }
            return null;
        }
        /// <summary>
        /// compare two floating point values
        /// </summary>
        public static bool AreEqual(double v1, double v2)
        {
            // Absolute tolerance of 1e-6: 1.0 and 1.0000005 count as equal, 1.0 and 1.000002 do
            // not, and the tolerance does not scale with magnitude.
            return (Math.Abs(v1 - v2) <= 0.000001);
        }

        /// <summary>
        /// Rotates thePoint about theCenter by theAngle in radians and writes the result back
        /// through ref; angles within 0.0001 of zero leave it untouched. Example: point (2,1),
        /// center (1,1), angle π/2 gives offset (1,0), cos 0 and sin 1, so X = 1 + 0 − 0 = 1 and Y
        /// = 1 + 1 + 0 = 2, result (1,2).
        /// </summary>
        public static void RotatePoint( ref GALDELIO.Core.Utility.Point2D thePoint, GALDELIO.Core.Utility.Point2D theCenter, double theAngle)
        {
            if (Math.Abs(theAngle) > 0.0001)
            {
                double cM11 = Math.Cos(theAngle);	//|M11 M12|
                double cM12 = Math.Sin(theAngle);	//|M21 M22|
                double cD11 = thePoint.X - theCenter.X;
                double cD12 = thePoint.Y - theCenter.Y;
                thePoint.X = theCenter.X + cM11 * cD11 - cM12 * cD12; //Transformation d'Helmert!
                thePoint.Y = theCenter.Y + cM12 * cD11 + cM11 * cD12;
            }
        }


    }
}
