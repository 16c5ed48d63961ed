/*
 * Lets the user place a drill hole with a single click in the 2D view, which yields a circle of
 * the tool's size and one or two toolpaths at the clicked centre. When the operation starts, the
 * tool list is sorted and the optional mark-drill phase and tool are preset on the form. A click
 * stores the centre on the form and ends creation. The creation overrides then read that shared
 * centre, and getToolpathParams decides whether a main toolpath alone or a main plus auxiliary
 * pair is requested.
 */
namespace GALDELIO.CPro2DBase.UI
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using GALDELIO.Core.OCC.Common;
	using GALDELIO.Core.UI;
	using GALDELIO.Core.UI.View3D;
	using GALDELIO.Core.Utility;
	using CPro2DBase.OCC.Algo;
	using GALDELIO.Core.ToolLibrary;
	using GALDELIO.Core.IContracts;
	using GALDELIO.Core.UI.Common;
	using GALDELIO.Core.Client.IContracts.Enumerations.Type;
	using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

	internal class OperationCreateDrillHole : OperationGeomBase
	{
		/// <summary>
		/// Read from the controller on every access rather than cached, so it follows whichever
		/// document is current.
		/// </summary>
		private IDocument _Document
		{
		    get { return UILogicController.Document; }
		}

		public OperationCreateDrillHole()
		    : base((int)OperationID2DBase.CreateDrillHole)
		{
		    OperationView = new FormCreateDrillHole();
		}

        protected override void startOperation()
        {
            // A drill hole is a toolpath of the chosen tool with its circle (createToolpathObject,
            // createObject), so the form offers the phases and tools.
            ObjectTypeToCreate = CreationObjectType.ToolpathAndGeometry;
            ListTools = sortTools(OperationTools.LibraryTools);
            initMarkDrillGroupBox();
            base.startOperation();
        }

        private List<ToolClass> sortTools(IEnumerable<ToolClass> theTools)
        {
            // A separate copy, so removing from it while looping over theTools is allowed.
            IList<ToolClass> list = theTools.ToList();

            // The result puts 3-axis drills first, in their original order, followed by the
            // remaining tools; 5-axis drills and 5-axis routers are dropped. Example: [Mill,
            // Drill3Axis A, Router5Axis, Drill3Axis B] gives [A, B, Mill].
            var q3axisList = new List<ToolClass>();
            foreach (ToolClass tc in theTools)
            {
                switch (tc.Type)
                {
                    case ToolType.Drill3Axis:
                        {
                            q3axisList.Add(tc);
                            list.Remove(tc);
                            break;
                        }

                    case ToolType.Drill5Axis:
                    case ToolType.Router5Axis:
                        {
                            list.Remove(tc);
                            break;
                        }
                }
            }

            q3axisList.AddRange(list);
            return q3axisList;
        }

        private void initMarkDrillGroupBox()
        {
            setMarkDrillPhases();
            setMarkDrillTools();
        }

        private void setMarkDrillPhases()
        {
            var feature = OperationView as FormCreateDrillHole;

            // The phase list shown on the form and the fallback phase come from different sources;
            // the fallback is the first entry of GetPhasesByTech.
            IList<BaseDescriptorObject> phases = OperationUtilities.GetDocumentSortedPhases(true, true);
            var model = new PhaseModel(UILogicController.Document as OccDocument);
            IList<int> phasesByTech = model.GetPhasesByTech(56);
            feature.InitMarkDrillPhases(phases.ToArray());
            int id = UILogicController.Instance.GetCurrentObject(ObjectType.Phase);
            // The fallback applies only when no phase is current (id -1) and both lists are
            // non-empty; otherwise id keeps the current phase or stays -1.
            if (phasesByTech.Count > 0 && id == -1 && phases.Count > 0)
            {
                id = phasesByTech[0];
            }
            feature.MarkDrillPhaseID = id;
        }

        private void setMarkDrillTools()
        {
            var feature = OperationView as FormCreateDrillHole;

            // Kept as the default when no Mill is found, or when ListTools is null.
            ToolClass tool = feature.MarkDrillTool;

            if (ListTools != null) {
                // tool list
                List<ToolClass> list = new List<ToolClass>();

                // filter thies out
                foreach (ToolClass t in ListTools)
                {
                    // Dispensers cannot serve as the marking tool, so they are left out of the
                    // choice.
                    if (t.Type != ToolType.Dispenser)
                    {
                        list.Add(t);
                    }
                }
                feature.InitMarkDrillTools(list.ToArray());

                // The first Mill in sorted order becomes the default mark-drill tool.
                for (int iTool = 0; iTool < list.Count; iTool++)
                {
                    if (list[iTool].Type == ToolType.Mill) {
                        tool = list[iTool];
                        break;
                    }
                }
            }
            else {
                // Without a sorted list, the whole library is offered unfiltered and the form's
                // current tool is kept.
                feature.InitMarkDrillTools(OperationTools.LibraryTools.ToArray());
            }
            feature.MarkDrillTool = tool;
        }

        protected override bool appendToToolpath(int theToolpathID)
        {
            var feature = OperationView as FormCreateDrillHole;
            bool bIsAppended =
                myToolpathModel.AppendToToolpath(theToolpathID, feature.CenterPoint.X, feature.CenterPoint.Y);

            return bIsAppended;
        }

        protected override int createToolpathObject(int thePhaseID, int theToolID)
        {
            var feature = OperationView as FormCreateDrillHole;
            int toolpathID = myToolpathModel.CreateToolpath(thePhaseID, theToolID, feature.CenterPoint.X,
                                                            feature.CenterPoint.Y);
            return toolpathID;
        }
		
		protected override int createObject(int theLayerID)
		{
			var feature = OperationView as FormCreateDrillHole;

			double toolDiameter = feature.Tool.DefaultParameterSet.Diameter;
			// The circle radius is half the tool diameter, so the drawn outline matches the hole
			// the tool cuts.
			int objectID = myModel.CreateCircle(theLayerID, feature.CenterPoint.X, feature.CenterPoint.Y, toolDiameter / 2, true, false);

			// -1 means the circle was not created; the anchor is then left unchanged.
			if (objectID != -1) {
				// The anchor is the circle's rightmost point: a centre of (10, 5) with diameter 8
				// gives radius 4 and an anchor at (14, 5).
				setAnchorPoint(new Point2D(feature.CenterPoint.X + toolDiameter / 2, feature.CenterPoint.Y));
			}

			return objectID;
		}

        protected override string getObjectName(int theObjectID)
        {
            // -1 stands for an object not yet created; it gets the translated "new" title.
            if (theObjectID == -1)
            {
                return TranslationController.tr("CAM_OBJECT_NAME_HOLE_NEW_TITEL", this);
            }
            if (_Document.GetObjectType(theObjectID) == ObjectType.Toolpath)
            {
                switch (GetToolpathType(theObjectID))
                {
                    // Toolpath names are returned as untranslated keys, whereas the new-object and
                    // drilling titles go through TranslationController.
                    case ToolpathType.Auxiliary:
                        return "CAM_OBJECT_NAME_AUX_HOLE";
                }

                return "CAM_OBJECT_NAME_MAIN_HOLE";
            }
            if (_Document.GetObjectType(theObjectID) == ObjectType.Drilling)
            {
                return TranslationController.tr("CAM_OBJECT_NAME_DRILLSIMPLE_TITEL", this);
            }

            return "CAM_OBJECT_NAME_HOLE_DEFAULT_NAME";
        }

        protected override IList<ToolpathParams> getToolpathParams()
        {
            FormCreateDrillHole formCreateDrill = (FormCreateDrillHole)OperationView;

            // With mark drilling on, two toolpaths are requested: first the main one from the
            // geometry form's phase and tool, then an auxiliary one from the mark-drill group.
            if (formCreateDrill.MarkDrillCheckBoxChecked)
            {
                var geomFormView = OperationView as FormCreateGeomBase;

                ToolpathParams firstParams = new ToolpathParams(), secondParams = new ToolpathParams();
                IList<ToolpathParams> paramsList = new List<ToolpathParams>();

                firstParams.PhaseID = geomFormView.PhaseID;
                firstParams.Tool = geomFormView.Tool;
                firstParams.Type = ToolpathType.Main;

                secondParams.PhaseID = formCreateDrill.MarkDrillPhaseID;
                secondParams.Tool = formCreateDrill.MarkDrillTool;
                secondParams.Type = ToolpathType.Auxiliary;

                paramsList.Add(firstParams);
                paramsList.Add(secondParams);
                return paramsList;
            }
            else
            {
                return base.getToolpathParams();
            }
        }

		protected override void onPointClick(object sender, ClickEventArgs args)
		{
			FormCreateDrillHole view = OperationView as FormCreateDrillHole;
			// The centre is stored before endObjectCreation is called, because the toolpath and
			// circle methods read CenterPoint instead of the click arguments.
			view.CenterPoint.SetCoords(args.X, args.Y);
			endObjectCreation();
		}
	}
}
