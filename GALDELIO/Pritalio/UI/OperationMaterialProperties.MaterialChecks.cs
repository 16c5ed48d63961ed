/*
 * Checks, edits and draws the stock material of a 3D job, keeping its width, height, depth and
 * type in the preferences controller. The static checks read those preferences and, when asked,
 * redraw the outline through the operation instance held on the operation stack. startOperation
 * fills a dialog from stored, default or built-in values, then writes the accepted values back
 * inside a transaction, refreshes dependent geometry and placement, redraws and notifies a
 * connected machine. initMaterial picks the material type through a chain of fallbacks, and its
 * result sets the dialog's force mode. updateCAMMaterialPresentation keeps one temporary quad per
 * 3D view and replaces it on each call.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;

namespace GALDELIO.Pritalio.UI
{
    internal class OperationMaterialProperties : OperationTransaction, IParameterizable
    {
        /// <summary>
        /// Dialog created once in the constructor and reused on every start, so values left from a
        /// previous run are overwritten in startOperation before it is shown.
        /// </summary>
        private FormMaterialProperties myForm;
        /// <summary>
        /// Starts at -1; after a redraw it holds the handle created for the last 3D view
        /// enumerated.
        /// </summary>
        private int myMaterialPrsCAMView;
        /// <summary>
        /// Temporary primitive handle per 3D view; a view with no entry is treated as -1 when
        /// erasing and removing, so the first redraw of a new view still works.
        /// </summary>
        private System.Collections.Generic.Dictionary<IDisplayView, int> myMaterialPrsByView = new System.Collections.Generic.Dictionary<IDisplayView, int>();
        private GALDELIOToolLibrary myToolLibrary;

        public OperationMaterialProperties()
            : base((int)SpecialOperations.MaterialProperties)
        {
            // -1 marks that no temporary primitive has been created yet.
            myMaterialPrsCAMView = -1;

            myForm = new FormMaterialProperties();
            myToolLibrary = UILogicController.InstanceRP.ToolLibrary;
        }

        public static bool CheckMaterialProperties(bool theIsQuietMode, bool theIsUpdatePresentation)
        {
            bool isVerified = true;

            // The static check needs an instance for its tool library, translation context and
            // redraw, so it uses the instance registered on the operation stack; without one, or
            // outside a 3D job, the method returns true.
            OperationMaterialProperties op = UILogicController.OperationStack.GetOperation((int)SpecialOperations.MaterialProperties) as OperationMaterialProperties;
            if (op != null && MachineProcessDatas.Is3DJob)
            {
                Core.UI.Common.PreferencesController pc = UILogicController.PreferencesController;
                // All four stored values must exist; if any is missing the result is false with no
                // message, even when not in quiet mode.
                if (!pc.IsValueFound(null, (int)InternalPreferences.MaterialWidth)
                    || !pc.IsValueFound(null, (int)InternalPreferences.MaterialHeight)
                    || !pc.IsValueFound(null, (int)InternalPreferences.MaterialDepth)
                    || !pc.IsValueFound(null, (int)InternalPreferences.MaterialType))
                {
                    isVerified = false;
                }
                else
                {
                    string materialCode = pc.GetStringValue(null, (int)InternalPreferences.MaterialType);
                    // The stored type is a material code resolved through the tool library; only
                    // an unresolvable or invalid material produces the error message.
                    Material mat = op.myToolLibrary.ToolDataHandler.FindMaterial(materialCode);
                    isVerified = Material.IsValid(mat);
                    if (!theIsQuietMode && !isVerified)
                        UILogicController.MessageController.AddMessage(MSG_TYPE.MT_ERROR, TranslationController.tr("ERR_INVALID_MATERIAL_TYPE", op));
                }
                if (isVerified)
                {
                    // Redrawing happens only for a verified material and only when the caller asks
                    // for it.
                    if (theIsUpdatePresentation)
                        op.updateCAMMaterialPresentation();
                }
            }

            return isVerified;
        }

        public bool CheckMaterialSize(bool theIsQuietMode)
        {
            bool isVerified = false;

            // Outside a 3D job the check stops before any redraw.
            if (!MachineProcessDatas.Is3DJob)
                return false;

            Core.UI.Common.PreferencesController pc = UILogicController.PreferencesController;
            // Material in Settings Found?
            if (!pc.IsValueFound(null, (int)InternalPreferences.MaterialWidth)
                || !pc.IsValueFound(null, (int)InternalPreferences.MaterialHeight)
                || !pc.IsValueFound(null, (int)InternalPreferences.MaterialDepth))
            {
                // Material in Settings not found:Ask for the Material or show Material Form dialog
                if (theIsQuietMode)
                {
                    // In quiet mode the check is deferred until the main window is shown; the
                    // handler then repeats it in non-quiet mode, which does not subscribe again.
                    UILogicController.MainFrame.Shown += MainFrame_Shown;
                }
            }

            // Redrawn whether or not the size was found; with no stored size the old quads are
            // erased and none is drawn.
            updateCAMMaterialPresentation();

            return isVerified;
        }
        
        private void MainFrame_Shown(object sender, EventArgs e)
        {
            // Unsubscribing first makes the handler run once per subscription.
            UILogicController.MainFrame.Shown -= MainFrame_Shown;

            if (UILogicController.InstanceRP.MachineController.IsMachineConnected)
                CheckMaterialSize(false);
        }
        
        /// <summary>
        /// Returns true only for the project properties and 2.5D conversion operation ids; any
        /// other id gives false.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            return theOtherOperationID == (int)SpecialOperations.ProjectProperties
                || theOtherOperationID == (int)SpecialOperations.ConvertTo25D;
        }

        protected override void startOperation()
        {
            Core.UI.Common.PreferencesController pc = UILogicController.PreferencesController;

            // Without preferences or a tool data handler the operation returns without showing the
            // dialog and without Abort or Commit.
            if (pc == null || myToolLibrary == null || myToolLibrary.ToolDataHandler == null)
                return;

            // Set Predefined Materials
            myForm.InitPredefinedMaterials(myToolLibrary.ToolDataHandler.GetAvailableMaterials());
            // Material in Settings Found ?
            bool forceMode = false;
            // is custom format found?
            if (pc.IsValueFound(null, (int)InternalPreferences.MaterialWidth) &&
                pc.IsValueFound(null, (int)InternalPreferences.MaterialHeight) &&
                pc.IsValueFound(null, (int)InternalPreferences.MaterialDepth))
            {
                // yes retrieve it
                myForm.MaterialWidth = pc.GetDoubleValue(null, (int)InternalPreferences.MaterialWidth);
                // Stored job size has priority; forceMode stays false only on this branch, unless
                // initMaterial had to fall back for the type.
                myForm.MaterialHeight = pc.GetDoubleValue(null, (int)InternalPreferences.MaterialHeight);
                myForm.MaterialDepth = pc.GetDoubleValue(null, (int)InternalPreferences.MaterialDepth);
            }
            // is standard format found?
            else if (pc.IsValueFound(null, (int)InternalPreferences.DefaultMaterialWidth) &&
                pc.IsValueFound(null, (int)InternalPreferences.DefaultMaterialHeight) &&
                pc.IsValueFound(null, (int)InternalPreferences.DefaultMaterialDepth))
            {
                // yes retrieve it
                myForm.MaterialWidth = pc.GetDoubleValue(null, (int)InternalPreferences.DefaultMaterialWidth);
                // Saved default size is used when no job size exists, and force mode is set.
                myForm.MaterialHeight = pc.GetDoubleValue(null, (int)InternalPreferences.DefaultMaterialHeight);
                myForm.MaterialDepth = pc.GetDoubleValue(null, (int)InternalPreferences.DefaultMaterialDepth);

                forceMode = true;
            }
            else
            {
                // no custom format found use factory format
                myForm.MaterialWidth = 100; // mm
                // Built-in 100 x 100 x 10 mm stock, with save-as-default preset so the next start
                // finds default values.
                myForm.MaterialHeight = 100; // mm
                myForm.MaterialDepth = 10; // mm

                myForm.SaveAsDefault = true;

                forceMode = true;
            }

            // Depth shown in the dialog, compared after editing to decide whether the surface
            // level must be redefined.
            double materialDepth_prev = myForm.MaterialDepth;

            // Material Type Found ?
            Material mt = null;
            // Force mode is on if either the size or the type came from a fallback; this replaces
            // any value set earlier through SetParameter.
            myForm.ForceMode = initMaterial(out mt) || forceMode;
            myForm.MaterialType = mt;


            if (myForm.ShowDialog() == DialogResult.Cancel)
            {
                // Cancelling aborts without touching preferences, geometry or the drawn outline.
                Abort();
                return;
            }

            // Preference writes and the geometry and placement refresh below sit between
            // openTransaction and commitTransaction.
            openTransaction();

            {
                // Set Values
                pc.SetValue(null, (int)InternalPreferences.MaterialWidth, myForm.MaterialWidth);
                pc.SetValue(null, (int)InternalPreferences.MaterialHeight, myForm.MaterialHeight);
                pc.SetValue(null, (int)InternalPreferences.MaterialDepth, myForm.MaterialDepth);
                // The type is stored by its GUID, the same string later resolved with
                // FindMaterial.
                pc.SetValue(null, (int)InternalPreferences.MaterialType, myForm.MaterialType.GUID);
                UILogicController.InstanceRP.ProcessTools.ActualMaterial = myForm.MaterialType;

                // Changing depth, for example from 10 to 1.6 mm, marks the surface level as
                // undefined; an unchanged depth keeps it.
                if (materialDepth_prev != myForm.MaterialDepth)
                    UILogicController.InstanceRP.ProcessDatas.IsSurfaceLevelDefined = false;

                // Set Values as Default if requested
                if (myForm.SaveAsDefault)
                {
                    pc.SetValue(null, (int)InternalPreferences.DefaultMaterialWidth, myForm.MaterialWidth);
                    pc.SetValue(null, (int)InternalPreferences.DefaultMaterialHeight, myForm.MaterialHeight);
                    pc.SetValue(null, (int)InternalPreferences.DefaultMaterialDepth, myForm.MaterialDepth);

                    // The default type written here is also what GetMaterialColor reads.
                    pc.SetValue(null, (int)InternalPreferences.DefaultMaterialType, myForm.MaterialType.GUID);
                }

                // Force refreshing geometrics datas consistency
                IOperationController op = UILogicController.OperationStack.GetOperation((int)SpecialOperations.ConvertTo25D);
                ((OperationConvertTo25D)op).UpdateBReps(true);

                // Reset material placement
                OperationMaterialPlacement.ResetMaterialPlacement();
                // Placement is reset and the project placement recomputed after the new size is
                // stored, since both follow the stored values.
                OperationMaterialPlacement.UpdateProjectPlacement();
            }
            commitTransaction();

            // Redraw, machine update and Commit run only after the transaction is committed.
            updateCAMMaterialPresentation();

            // Notify to Driver
            if (UILogicController.InstanceRP.MachineController.IsMachineConnected)
                UILogicController.InstanceRP.MachineController.UpdateMaterialParameters();

            Commit();
        }

        /// <summary>
        /// First loop replaces each 3D view's temporary quad with a new handle; second loop fills
        /// each quad from the stored size and color.
        /// </summary>
        private void updateCAMMaterialPresentation()
        {
            foreach (IDisplayView view in Core.UI.UILogicController.DisplayController.DisplayViews(ViewType.OCC3DView))
            {
                int prs;
                if (!myMaterialPrsByView.TryGetValue(view, out prs))
                    prs = -1;
                ((Core.UI.View3D.ViewController)view).DisplayerPrimitives.EraseTemporary(prs);
                ((Core.UI.View3D.ViewController)view).DisplayerPrimitives.RemoveTemporary(prs);
                // Each 3D view keeps its own handle; the field holds the one created last.
                myMaterialPrsCAMView = ((Core.UI.View3D.ViewController)view).DisplayerPrimitives.CreateTemporary(Core.UI.View3D.PrimitiveType.Quad);
                // Recording the handle per view lets the next call erase and remove exactly this
                // view's quad.
                myMaterialPrsByView[view] = myMaterialPrsCAMView;
            }

            foreach (IDisplayView view in Core.UI.UILogicController.DisplayController.DisplayViews(ViewType.OCC3DView))
            {
                Core.UI.View3D.ViewController viewController = view as Core.UI.View3D.ViewController;
                // Every 3D view has an entry here because the first loop enumerated the same
                // views.
                int viewPrs = myMaterialPrsByView[view];
                viewController.DisplayerPrimitives.EraseTemporary(viewPrs);

                Machines.Pritalio.Rect2D baseRectangle;
                double z_mm;
                // If the size cannot be read, the method returns at the first view, after erasing
                // only that view's quad in this loop.
                if (!GetMaterialSize(out baseRectangle, out z_mm) || baseRectangle == null)
                    return;

                // Add list of points
                var basePoints = new System.Collections.Generic.List<double>(4);
                basePoints.Add(baseRectangle.XMin);
                basePoints.Add(baseRectangle.YMin);
                basePoints.Add(baseRectangle.XMax);
                basePoints.Add(baseRectangle.YMax);

                viewController.DisplayerPrimitives.DisplayTemporary(viewPrs, basePoints, GetMaterialColor(), 2);
                viewController.DisplayerPrimitives.UpdateTemporaryContext();
            }
        }

        public static System.Drawing.Color GetMaterialColor()
        {
            // Color depends on the default material type preference, not the job's type; only the
            // standard FR4 GUID gives silver, and anything else, including a missing value, gives
            // dark orange.
            string colorSelection = UILogicController.PreferencesController.GetStringValue(null, (int)InternalPreferences.DefaultMaterialType);
            if (Core.ToolLibrary.Enumerations.GUIDAttribute.GetGUID(Core.ToolLibrary.Enumerations.StandardMaterials.StdMaterial_FR4_0).Equals(colorSelection))
                return System.Drawing.Color.Silver;

            return System.Drawing.Color.DarkOrange;
        }


        /// <summary>
        /// Returns false with a null rectangle and zero depth unless width, height and depth are
        /// all stored.
        /// </summary>
        public static bool GetMaterialSize(out Machines.Pritalio.Rect2D theBaseRectangle, out double theZ_mm)
        {
            Core.UI.Common.PreferencesController pc = UILogicController.PreferencesController;
            // Material in Settings Found?
            if (!pc.IsValueFound(null, (int)InternalPreferences.MaterialWidth)
                || !pc.IsValueFound(null, (int)InternalPreferences.MaterialHeight)
                || !pc.IsValueFound(null, (int)InternalPreferences.MaterialDepth))
            {
                theBaseRectangle = null;
                theZ_mm = 0d;
                return false;
            }

            // Rectangle runs from 0 to the stored width and from 0 to the stored height, so the
            // drawn stock starts at the origin.
            theBaseRectangle = new Machines.Pritalio.Rect2D(0, pc.GetDoubleValue(null, (int)InternalPreferences.MaterialWidth),
                0, pc.GetDoubleValue(null, (int)InternalPreferences.MaterialHeight));
            theZ_mm = pc.GetDoubleValue(null, (int)InternalPreferences.MaterialDepth);

            return true;
        }

        public static bool GetProjectMaterial(out Material theMaterial)
        {
            // Inverts initMaterial's flag: true when no fallback step set force mode, as when the
            // stored job type resolves to an available material.
            return !initMaterial(out theMaterial);
        }

        /// <summary>
        /// Tries in turn the stored job type, the default type, the standard FR4 material and the
        /// first available material, keeping the first valid and available one; returns true when
        /// any step after the first supplied it or was reached.
        /// </summary>
        private static bool initMaterial(out Material theMaterial)
        {
            bool forceMode = false;
            theMaterial = null;

            Core.UI.Common.PreferencesController pc = UILogicController.PreferencesController;
            GALDELIOToolLibrary toolLibrary = UILogicController.InstanceRP.ToolLibrary;

            // Without preferences or a tool data handler, theMaterial stays null and the result is
            // false.
            if (pc != null && toolLibrary != null && toolLibrary.ToolDataHandler != null)
            {
                // is custom material found?
                if (pc.IsValueFound(null, (int)InternalPreferences.MaterialType))
                {
                    string materialCode = pc.GetStringValue(null, (int)InternalPreferences.MaterialType);
                    Material mat = toolLibrary.ToolDataHandler.FindMaterial(materialCode);
                    // A material must be both valid and available; an unavailable stored type
                    // falls through to the defaults.
                    if (Material.IsValid(mat) && mat.Available)
                    {
                        theMaterial = mat;
                        forceMode = false;
                    }
                }

                // is default material found?
                if (theMaterial == null && pc.IsValueFound(null, (int)InternalPreferences.DefaultMaterialType))
                {
                    string materialCode = pc.GetStringValue(null, (int)InternalPreferences.DefaultMaterialType);
                    Material mat = toolLibrary.ToolDataHandler.FindMaterial(materialCode);
                    if (Material.IsValid(mat) && mat.Available)
                    {
                        theMaterial = mat;

                        // Falling back to the default type forces the dialog's force mode.
                        forceMode = true;
                    }
                }

                // is FR-4 Material found?
                if (theMaterial == null)
                {
                    Material mat = toolLibrary.ToolDataHandler.FindMaterial(Core.ToolLibrary.Enumerations.StandardMaterials.StdMaterial_FR4_0);
                    if (Material.IsValid(mat) && mat.Available)
                    {
                        theMaterial = mat;

                        forceMode = true;
                    }
                }

                // is ANY Material Found?
                if (theMaterial == null)
                {
                    // yes retrieve it
                    System.Collections.Generic.IEnumerable<Material> materials = toolLibrary.ToolDataHandler.GetAvailableMaterials();
                    // With no available materials theMaterial stays null, but force mode is still
                    // set.
                    if (System.Linq.Enumerable.Count(materials) > 0)
                        theMaterial = System.Linq.Enumerable.First(materials);

                    forceMode = true;
                }
            }

            return forceMode;
        }


        #region IParameterizable

        public void SetParameter(object theParameter)
        {
            // Only a bool parameter is applied; any other parameter is ignored.
            if (theParameter is bool)
            {
                myForm.ForceMode = (bool)theParameter;
            }
        }

        #endregion
    }


}
