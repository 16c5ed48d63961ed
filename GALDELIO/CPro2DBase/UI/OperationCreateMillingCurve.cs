/*
 * Makes the polyline-drawing operation produce a milling curve, creating both a toolpath and
 * matching geometry. Its width is the diameter of the tool picked on the milling form, or 0.0 when
 * none is picked. The point lists from getElements feed toolpath creation, toolpath appending and
 * the polyline object alike, so all three carry the same points. The view is cast to the milling
 * form made by createForm, and a tool change goes through the same handler as a width change.
 */
using GALDELIO.Core;
using GALDELIO.Core.Drawing;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.UI
{
    public class OperationCreateMillingCurve : OperationCreatePolyline
    {
        public OperationCreateMillingCurve()
            : base((int)OperationID2DBase.CreateMillingCurve)
        {
            // Asks the base operation to output both a toolpath and a drawing object, not geometry
            // alone.
            this.ObjectTypeToCreate = CreationObjectType.ToolpathAndGeometry;
        }

        #region Methods

        protected override void startOperation()
        {
            FormCreateMillingCurve aFormCreateMillingCurve = OperationView as FormCreateMillingCurve;
            // This overwrites the key set in createForm, and it is set before the base start logic
            // runs.
            aFormCreateMillingCurve.LocKey = "CMillingCurveForm";

            base.startOperation();
        }

        protected override FormCreatePolyline createForm(int theOperationID)
        {
            FormCreatePolyline aFormCreateMillingCurve = new FormCreateMillingCurve();
            aFormCreateMillingCurve.LocKey = "CDrawingMillingCurveFormName";
            return aFormCreateMillingCurve;
        }

        protected override void installEventsHandlers()
        {
            base.installEventsHandlers();
            FormCreateMillingCurve aFormCreateMillingCurve = OperationView as FormCreateMillingCurve;
            if (aFormCreateMillingCurve != null)
            {
                // A new tool changes the diameter and so the width, which is why the width handler
                // is reused here.
                aFormCreateMillingCurve.ToolChanged += new EventHandler(onLineWidthChanged);
            }
        }

        protected override double getLineWidth()
        {
            FormCreateMillingCurve aFormCreateMillingCurve = OperationView as FormCreateMillingCurve;
            double aLineWidth = 0.0;
            // The default parameter set's diameter is the width, so a tool of diameter 6.0 gives
            // width 6.0.
            if (aFormCreateMillingCurve.Tool != null)
            {
                aLineWidth = aFormCreateMillingCurve.Tool.DefaultParameterSet.Diameter;
            }
            return aLineWidth;
        }

        protected override bool appendToToolpath(int theToolpathID)
        {
            IList<IList<double>> aElements = getElements();
            // The elements are appended to the toolpath whose ID was passed in.
            return myToolpathModel.AppendToToolpath(theToolpathID, aElements);
        }

        protected override int createToolpathObject(int thePhaseID, int theToolID)
        {
            IList<IList<double>> aElements = getElements();
            // Returns the ID the toolpath model gives to the new toolpath for this phase and tool.
            return myToolpathModel.CreateToolpath(thePhaseID, theToolID, aElements);
        }

        protected override int createObject(int theLayerID)
        {
            FormCreateMillingCurve aFormCreateMillingCurve = OperationView as FormCreateMillingCurve;
            int anObjectID = -1;
            // Uses the same width as getLineWidth, which falls back to 0.0 with no tool selected.
            double aLineWidth = getLineWidth();
            IList<IList<double>> aPoints = getElements();
            anObjectID = myModel.CreatePolyline(theLayerID, aPoints, aLineWidth, false, false);
            return anObjectID;
        }

        /// <summary>
        /// Gets the name of the specified object.
        /// </summary>
        /// <param name="theObjectID">
        /// The Object ID.
        /// </param>
        /// <returns>
        /// The Object Name.
        /// </returns>
        protected override string getObjectName(int theObjectID)
        {
            // -1 is the ID for an object not yet created, matching createObject's starting value.
            if (theObjectID == -1)
            {
                return TranslationController.tr("TDrawingMillingCurve", this);
            }
            else if (UILogicController.Document.GetObjectType(theObjectID) == ObjectType.PadPolyline)
            {
                return ResourceUtils.GetString("MillingCurveParameterFormCreate");
            }
            else if (UILogicController.Document.GetObjectType(theObjectID) == ObjectType.Polyline)
            {
                return TranslationController.tr("TDrawingMillingCurve", this);
            }
            else
            {
                return ResourceUtils.GetString("Error");
            }
        }
#endregion
    }
}
