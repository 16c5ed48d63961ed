/*
 * Places a drill hole at a clicked point, creating both its toolpath and a circle in the geometry.
 * startOperation puts spiral drills at the front of the tool list before the base operation
 * starts. OnPointClick stores the clicked X and Y in the form's CenterPoint and ends object
 * creation. createObject, createToolpathObject and appendToToolpath then all read that shared
 * centre from the form, so a click must come before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core;
using GALDELIO.Core.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Pritalio.UI
{
    #region OperationCreateDrillHole

    class OperationCreateDrillHole : OperationGeomBase
    {
        #region Public Constructor

        public OperationCreateDrillHole()
            : base(OperationCodes.OP_CREATE_DRILLHOLE)
        {
            OperationView = new FormCreateDrillHole();
        }
        #endregion

        #region Start Operation Overwrite Methode

        protected override void startOperation()
        {
            ObjectTypeToCreate = CreationObjectType.ToolpathAndGeometry;
            // The tool list is reordered before base.startOperation runs, so the spiral drills
            // come first in that list.
            ListTools = sortTools(OperationTools.LibraryTools);
            base.startOperation();            
        }

        /// <summary>
        /// Returns all tools with the spiral drills first. Both groups keep their original relative
        /// order. For example, the list "End Mill 6", "Spiral Drill 8 mm", "Spiral Drill" gives
        /// "Spiral Drill 8 mm", "End Mill 6", "Spiral Drill".
        /// </summary>
        private List<ToolClass> sortTools(IEnumerable<ToolClass> theTools)
        {
            // A separate copy of the tools, so that matches can be removed from it while the loop
            // walks theTools unchanged.
            IList<ToolClass> allMilling25dTools = theTools.ToList();
            List<ToolClass> sortedTools = new List<ToolClass>();
            string[] specialTools;
            foreach (ToolClass tool in theTools)
            {
                string name = tool.Name;
                specialTools = name.Split(' ');
                // The name must split on spaces into more than two parts. A tool named just
                // "Spiral Drill" gives two parts and stays with the other tools.
                if (specialTools.Count() > 2)
                {
                    if (specialTools[0].Equals("Spiral") && specialTools[1].Equals("Drill"))
                    {
                        sortedTools.Add(tool);
                        // This removes the first equal entry from the copy, so the same tool is
                        // not added again by AddRange.
                        allMilling25dTools.Remove(tool);
                    }
                }
            }
            sortedTools.AddRange(allMilling25dTools);

            return sortedTools;
        }
        #endregion

        #region Private Methode

        protected override bool appendToToolpath(int theToolpathID)
        {
            // OperationView is set to a FormCreateDrillHole in the constructor, so this cast gives
            // that form.
            FormCreateDrillHole optionView = OperationView as FormCreateDrillHole;

            bool ret = myToolpathModel.AppendToToolpath(theToolpathID,
                                                        optionView.CenterPoint.X,
                                                        optionView.CenterPoint.Y);
            return ret;
        }

        protected override int createToolpathObject(int thePhaseID, int theToolID)
        {
            FormCreateDrillHole optionView = OperationView as FormCreateDrillHole;

            int retId = myToolpathModel.CreateToolpath(thePhaseID,
                                                       theToolID,
                                                       optionView.CenterPoint.X,
                                                       optionView.CenterPoint.Y);

            return retId;
        }

        protected override int createObject(int theLayerID)
        {           
            FormCreateDrillHole optionView = OperationView as FormCreateDrillHole;

            // The circle's radius comes from the selected tool's default diameter: a 6 mm tool
            // gives a circle of radius 3.
            double toolDia = optionView.SelectedTool.DefaultParameterSet.Diameter;

            int retId = myModel.CreateCircle(theLayerID,
                                             optionView.CenterPoint.X,
                                             optionView.CenterPoint.Y,
                                             toolDia / 2.0,
                                             true,
                                             false);
            // The anchor point is moved only when the circle was created. It is placed to the
            // right of the centre, on the same Y.
            if (retId != BaseModel.InvalidID)
            {
                AnchorPointProvider.SetAnchorPoint(optionView.CenterPoint.X + optionView.Diameter / 2, optionView.CenterPoint.Y);
            }

            return retId;
        }

        protected override string getObjectName()
        {
            return "DrillHole_";
        }
        #endregion

        #region Form Event

        protected override void OnPointClick(object sender, GALDELIO.Core.UI.View3D.ClickEventArgs args)
        {
            FormCreateDrillHole optionView = OperationView as FormCreateDrillHole;
            // The clicked coordinates become the centre that the create and append methods read
            // afterwards.
            optionView.CenterPoint.SetCoords(args.X, args.Y);

            endObjectCreation();
        }
        #endregion
    }
    #endregion
}
