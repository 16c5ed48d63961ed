/*
 * Holds the machine-side state that a 2D machining UI reads: the machine, its machine and working
 * areas, a material outline and a fixed reflection axis. It also sends user messages through the
 * shared message controller. Machine families derive from this abstract class, supply cover
 * monitoring, settings updates and the material-parameter helper, and override hook methods whose
 * base versions do nothing or report false or failure. The material outline is one polyline behind
 * two properties, and each setter ends by asking the 2D UI controller to refresh the machining
 * view.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Client;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.IContracts;
using Polyline2D = GALDELIO.Core.Utility.Polyline2D;


namespace GALDELIO.CPro2DBase.UI
{
    /* Main class for central machine control
     *
     */

    #region MachineLogicController

    public abstract class MachineLogicController
    {
        #region Member Variables

        /// <summary>
        /// Left null by this class; derived classes assign it, and IsMachineConnected guards
        /// against the null.
        /// </summary>
        protected Machine2D         myMachine;
        protected Rect3D myMachineArea;
        protected Rect2D myWorkingArea;
        /// <summary>
        /// Shared storage for both MaterialRectangle and MaterialRegion, so writing either property
        /// changes what the other returns.
        /// </summary>
        protected Polyline2D myMaterialArea;

        /// <summary>
        /// Together with myReflexionAxisPt2 this defines the mirror axis; both are set only in the
        /// constructor.
        /// </summary>
        protected Point2D           myReflexionAxisPt1;
        protected Point2D           myReflexionAxisPt2;
        protected MachineMessages   myMessages;

        /// <summary>
        /// Plain flags with no reset logic here; whoever reads a change is expected to clear it
        /// through the public property.
        /// </summary>
        private bool myHasMaterialThicknesChanged = false;
        private bool myHasMaterialSurfaceThicknesChanged = false;
        public abstract bool CoverMonitoring
        {
            get;
            set;
        }
        public abstract void UpdateMachineSettings();

        #endregion

        #region Construction

        /// <summary>
        /// createMachineMessages is virtual and runs here, before any derived constructor body, so
        /// an override must not rely on fields that the derived constructor sets.
        /// </summary>
        public MachineLogicController()
        {
            myMessages = createMachineMessages();

            // A horizontal axis at Y = 160 running from X = 0 to X = 320.
            myReflexionAxisPt1 = new Point2D(0, 160);
            myReflexionAxisPt2 = new Point2D(320, 160);
        }
        

        #endregion

        #region Helper

        protected virtual MachineMessages createMachineMessages ()
        {
            return new MachineMessages();
        }

        public bool HasMaterialThicknessChanged
        {
            get
            {
                return myHasMaterialThicknesChanged;
            }
            set
            {
                myHasMaterialThicknesChanged = value;
            }
        }
        public bool HasMaterialSurfaceThicknessChanged
        {
            get
            {
                return myHasMaterialSurfaceThicknesChanged;
            }
            set
            {
                myHasMaterialSurfaceThicknesChanged = value;
            }
        }

        /// <summary>
        /// The global profile and the default config folder use the same file name, so a caller can
        /// fall back from one to the other by directory alone.
        /// </summary>
        public static string GetConfigPath()
        {
            return System.IO.Path.Combine(SettingsConfiguration.GetGlobalProfilePath(), "cooling_LPFK-CP2-setup.cfg");
        }
        protected static string getDefaultConfigPath()
        {
            return System.IO.Path.Combine(SettingsConfiguration.GetDefaultConfigPath(), "cooling_LPFK-CP2-setup.cfg");
        }

        #endregion

        #region Machine Command

        public Machine2D Machine
        {
            get { return myMachine; }
        }

        public MachineMessages MachineMessages
        {
            get { return myMessages; }
        }

        /// <summary>
        /// Short-circuits on a missing machine, so this reads false instead of dereferencing null
        /// before a derived class assigns myMachine.
        /// </summary>
        public bool IsMachineConnected
        {
            get { return myMachine != null && myMachine.IsConnected; }
        }

        #endregion

        #region Properties

        public Rect3D MachineArea
        {
            get { return myMachineArea; }
        }

        public Rect2D WorkingArea
        {
            get { return myWorkingArea; }
        }

        /// <summary>
        /// Only corners 0 and 2 are read, and the setter writes them as (XMin, YMin) and (XMax,
        /// YMax). Example: XMin 10, XMax 50, YMin 20, YMax 40 stores (10,20), (10,40), (50,40),
        /// (50,20), and the getter rebuilds the box from (10,20) and (50,40). A region assigned
        /// through MaterialRegion must have those two points as opposite corners for this box to
        /// match it.
        /// </summary>
        public virtual Rect2D MaterialRectangle
        {
            get
            {
                if (myMaterialArea != null)
                {
                    return new Rect2D(
                        myMaterialArea.Points[0].X,
                        myMaterialArea.Points[2].X,
                        myMaterialArea.Points[0].Y,
                        myMaterialArea.Points[2].Y);
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    myMaterialArea = null;
                }
                else
                {
                    // Reuses an existing polyline and replaces only its point list, so a reference
                    // obtained earlier from MaterialRegion sees the new corners.
                    if (myMaterialArea == null)
                    {
                        myMaterialArea = new Polyline2D();
                        myMaterialArea.IsClosed = true;
                    }
                    List<Point2D> points = new List<Point2D>(4);
                    points.Add(new Point2D(value.XMin, value.YMin));
                    points.Add(new Point2D(value.XMin, value.YMax));
                    points.Add(new Point2D(value.XMax, value.YMax));
                    points.Add(new Point2D(value.XMax, value.YMin));
                    myMaterialArea.Points = points;
                }
                // Runs for a null value too, so clearing the material also refreshes the view.
                UILogicController.Instance2DBase.UpdateMachiningView();
            }
        }

        public virtual Polyline2D MaterialRegion
        {
            get
            {
                return myMaterialArea;
            }
            set
            {
                // Stored by reference without copying the points; later changes made by the caller
                // to this polyline show up here without a view refresh.
                myMaterialArea = value;
                UILogicController.Instance2DBase.UpdateMachiningView();
            }
        }

        /// <summary>
        /// Each read builds a new Point3D with Z = 0 from the 2D field, so callers cannot move the
        /// stored axis through the result.
        /// </summary>
        public Point3D ReflexionAxisPoint1
        {
            get
            {
                return new Point3D(myReflexionAxisPt1.X, myReflexionAxisPt1.Y, 0);
            }
        }
        public Point3D ReflexionAxisPoint2
        {
            get
            {
                return new Point3D(myReflexionAxisPt2.X, myReflexionAxisPt2.Y, 0);
            }
        }

        /// <summary>
        /// The base class reports (-1, -1) for both reference holes; families that have holes
        /// override these properties.
        /// </summary>
        public virtual Point2D FirstReferenceHole
        {
            get
            {
                return new Point2D(-1, -1);
            }
        }

        public virtual Point2D SecondReferenceHole
        {
            get
            {
                return new Point2D(-1, -1);
            }
        }

        public virtual bool IsWeldingScenario
        {
            get { return false; }
        }

        #endregion

        #region Message Handling

        /// <summary>
        /// The text goes through TranslationController.tr with the given context before it is
        /// queued; quickService below passes its text on untranslated.
        /// </summary>
        protected void quickInfo (string theInfo, object theTranslationContext)
        {
            GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Information, GALDELIO.Core.Utility.TranslationController.tr (theInfo, theTranslationContext));
        }
        protected void quickWarning (string theInfo, object theTranslationContext)
        {
            GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Warning, GALDELIO.Core.Utility.TranslationController.tr (theInfo, theTranslationContext));
        }
        protected void quickError (string theInfo, object theTranslationContext)
        {
            GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Error, GALDELIO.Core.Utility.TranslationController.tr (theInfo, theTranslationContext));
        }
        protected void quickService (string theInfo)
        {
            GALDELIO.Core.UI.UILogicController.MessageController.AddMessage(MSG_TYPE.Service, theInfo);
        }

        #endregion

        /// <summary>
        /// The machine's helper for the material parameters operation.
        /// </summary>
        public abstract OperationMaterialParametersHelper OperationMaterialParametersHelperObject(OperationMaterialParameters theOperation);

        /// <summary>
        /// Whether a job is being streamed to the machine; the machine layer sets it while it processes.
        /// </summary>
        public bool IsStreamingActive { get; set; }

        #region Machine events and commands the machine families override

        /// <summary>
        /// Base hooks for machine events and commands. Families override only the ones their
        /// machine uses. The defaults do nothing, or report false, or report Result.Failure for a
        /// safe tool drop.
        /// </summary>
        protected virtual void OnWarmUpInformation(object theSender, GALDELIO.Pritalio.Machines.StateControlling.Messages.WarmUpArgs theEArgs) { }
        protected virtual void OnMachineDecisionNeeded(object theSender, GALDELIO.Pritalio.Machines.StateControlling.Messages.EventsAndMessages theEArgs) { }
        protected virtual void OnMachineToolExchange(object theSender, GALDELIO.Pritalio.Machines.Machine.ToolExchangeNeededEventArgs theEArgs) { }
        protected virtual bool ConnectionStarted() { return false; }
        protected virtual void OnTemporaryMessage(object theSender, GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.TemporaryMessageEventArgs theECallback) { }
        protected virtual void OnMachineMessageWithData(object theSender, GALDELIO.Pritalio.Machines.StateControlling.Messages.MessageWithDataArgs theMessage) { }
        protected virtual void OnMachineMessageWithDataAndReturn(object theSender, GALDELIO.Pritalio.Machines.StateControlling.Messages.MessageWithReturnValuesArgs theMessage) { }
        protected virtual GALDELIO.Core.Client.IContracts.Enumerations.Result OnStartSafeToolDropEvent(object theSender, GALDELIO.Pritalio.Machines.Machine.SafeToolDropEventArgs theEArgs) { return GALDELIO.Core.Client.IContracts.Enumerations.Result.Failure; }
        protected virtual bool IsZATBPositionChanged(double rotationAngle) { return false; }
        protected virtual void ChangeZATBPosition(double rotationAngle) { }
        public virtual void SynchronizeMachine() { }
        public virtual void CameraSelect(bool convert = false) { }
        public virtual void PlugInCamera(bool convert = false) { }
        internal virtual void CameraSelectNecessary() { }
        /// <summary>
        /// Separate from the abstract CoverMonitoring property; a family that does not override
        /// this reads false and ignores SetCoverMonitoringSetting.
        /// </summary>
        public virtual bool GetCoverMonitoringSetting() { return false; }
        public virtual void SetCoverMonitoringSetting(bool setting) { }
        internal virtual void InitVacuumCleaner() { }

        #endregion

        #region next processing step
        /// <summary>The base controller keeps no processing state of its own: nothing to reset.</summary>
        protected void resetProcessingState() { }
        #endregion
    }

    #endregion
}
