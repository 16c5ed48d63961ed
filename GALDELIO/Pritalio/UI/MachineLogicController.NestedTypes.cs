/*
 * Declares the nested enums, structs and delegate types that the partial MachineLogicController
 * uses to report errors, track machine conditions, pick special tasks, return tool-change and
 * fiducial-search outcomes, and describe holder tools and toolpath elements. It also carries the
 * WasAlreadyValidated flag. All of these are plain declarations with no behaviour of their own.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;


using System.Xml.Serialization;


using GALDELIO.Core.Remoting;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client;
using GALDELIO.Core.UI;
using GALDELIO.Core.OCC.Common;

using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase.OCC.Algo;

using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Enumerations;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

#endregion

namespace GALDELIO.Pritalio.UI {
    public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController {
        /// <summary>
        /// The new modifier hides the inherited member named errorClient, so inside this class the
        /// name resolves to this one-value enum and not to the base class member.
        /// </summary>
        private new enum errorClient {
            Pritalio = 0
        }

        /// <summary>
        /// Values run from 0 to 16 with no gaps; this enum also hides the base class errorUnit by
        /// name.
        /// </summary>
        internal new enum errorUnit {
            Interrupt = 0,
            MoveXY = 1,
            MoveArc = 2,
            MoveZ = 3,
            MovePen = 4,
            MoveHome = 5,
            MovePause = 6,
            MoveZero = 7,
            Spindle = 8,
            Vacuum = 9,
            ToolUpdate = 10,
            AbortExcecution = 11,
            Reset = 12,
            Connect = 13,
            ReadFiducials = 14,
            Camera = 15,
            Laser = 16
        }

        /// <summary>
        /// Explicit values 0 to 4, with no flags attribute, so a MachineState variable holds one
        /// condition at a time.
        /// </summary>
        private enum MachineState {
            MachineConnected = 0,
            CameraAvailable = 1,
            ToolHolderAvailable = 2,
            ToolpathAvailable = 3,
            VacuumTableMounted = 4
        };

        /// <summary>
        /// With no explicit values, C# numbers these in order: POSSIBLE is 0, NOT_POSSIBLE is 1 and
        /// INVALID_DATA is 2.
        /// </summary>
        public enum FiducialSearchResult {
            POSSIBLE,
            NOT_POSSIBLE,
            INVALID_DATA
        }


        /// <summary>
        /// Defines the start specification of a special task
        /// </summary>
        public enum SpecialTask {
            /// <summary>
            /// Explicit values run from 0 to 18. Casting an int outside that range still compiles
            /// but yields an unnamed value.
            /// </summary>
            MoveHome = 0,
            MovePause = 1,
            MoveZero = 2,
            MoveByMouse = 3,
            Switch2CameraHead = 4,
            Switch2DispenserHead = 5,
            Switch2MilDrilHead = 6,
            Switch2LaserHead = 7,
            Switch2Z1Axis = 8,
            Switch2Z2Axis = 9,
            HeadUpDown = 10,
            SpindleOnOff = 11,
            VacuumOnOff = 12,
            CleanDispenser = 13,
            ChangePhase = 14,
            CameraAutofocus = 15,
            CameraBrightMinus = 16,
            CameraBrightPlus = 17,
            ReAdjustTool = 18
        }


        /// <summary>
        /// result of a tool change
        /// </summary>
        private enum ToolChangeResult {
            /// <summary>
            /// The two OK_ values, 0 and 1, come first and the two ERROR_ values, 2 and 3, follow.
            /// </summary>
            OK_ToolWasChanged = 0,
            OK_ToolWasNotChanged = 1,
            ERROR_ToolChangeWasAborted = 2,
            ERROR_Internal = 3
        }

        /// <summary>
        /// Defines a structure for the tool of the tool holder
        /// </summary>
        public struct ToolOfToolHolder {
            /// <summary>
            /// Being a struct, a copy read from a List indexer or a foreach variable is
            /// independent, so changing that copy leaves the stored tool unchanged.
            /// </summary>
            public String Name;
            public bool IsFilled;
            public bool IsActiv;
            public Point3D Position;
            public Color ColorMark;
        }

        /// <summary>
        /// Defines a toolpath element; could be a Dot, Line or an Arc
        /// </summary>
        public struct sToolpathElement {
            /// <summary>
            /// A default sToolpathElement has ToolpathID 0, Z 0 and zero angles, so an unset
            /// element cannot be told apart from one whose values really are zero.
            /// </summary>
            public Toolpath2DElementType Type;
            public Point2D Point1;
            public Point2D Point2;
            public Point2D Center;
            public double StartAngle;
            public double EndAngle;
            public double Z;
            public DepthProcessMode ZMode;
            public int ToolpathID;
            public double Length_mm;
        }


        /// <summary>
        /// Takes an operation id and returns the matching operation controller interface.
        /// </summary>
        private delegate GALDELIO.Core.IContracts.IOperationController getOperationDelegate(int theOperationId);


        private delegate bool delegate_lockConnection();

        /// <summary>
        /// The bool argument is passed as the manual-centering flag, and the result is a WinForms
        /// DialogResult.
        /// </summary>
        private delegate DialogResult startAlignmentDelegate(bool theIsManualCentering);

        #region State validation after a preferences refresh
        /// <summary>
        /// Whether the machine state counts as already validated; the logic controller sets it when
        /// the preferences were refreshed.
        /// </summary>
        public bool WasAlreadyValidated { get; set; }
        #endregion
    }
}
