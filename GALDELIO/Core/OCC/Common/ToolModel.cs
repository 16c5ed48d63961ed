using System;

using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

using System.Runtime.InteropServices;

namespace GALDELIO.Core.OCC.Common
{
    /// <summary>
    /// This class provides functions to manage tools.
    /// </summary>
    public partial class ToolModel : BaseModel
    {
        public static unsafe sbyte* PureVirtualToolLibraryIDStr;
        public static string PureVirtualToolLibraryID;
        public static unsafe sbyte* ErrorToolLibraryIDStr;
        public static string ErrorToolLibraryID;

        public static double DiameterCompareTolerance;

        #region Constructor/Destructor


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="theDocument">Pointer to the internal document structure.</param>
        /// <param name="theIsShowOverlap">True if overlap should be.</param>
        public ToolModel(OccDocument theDocument, [MarshalAs(UnmanagedType.U1)] bool theIsShowOverlap)
            : base(theDocument)
        {
            try
            {
                myIsShowOverlap = theIsShowOverlap;
            }
            catch
            {
                this.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// By default the overlap is shown.
        /// </summary>
        public ToolModel(OccDocument theDocument)
            : base(theDocument)
        {
            try
            {
                myIsShowOverlap = true;
            }
            catch
            {
                this.Dispose(true);
                throw;
            }
        }


        private void cleanUp()
        {
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool theDisposing)
        {
            if (theDisposing)
            {
                try
                {
                    cleanUp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Translates the tool type to the DataModel_DrivingMode enumeration, source from the core dataModel.
        /// </summary>
        /// <param name="theIType">The incomming tool type.</param>
        /// <returns>Returns the desired driving mode.</returns>
        static public DataModel_DrivingMode ToolTypeToDrivingMode(ToolType theIType)
        {
            // This is a direct cast, so it depends on ToolType and DataModel_DrivingMode having
            // the same numeric values.
            return (DataModel_DrivingMode)theIType;
        }

        /// <summary>
        /// Replaces the specified object by the new tool.
        /// </summary>
        /// <param name="theToolToBeReplaced">Id of the tool that shall be replaced.</param>
        /// <param name="theNewTool">Id of the new tool.</param>
        /// <returns>True on success.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool ReplaceTool(int theToolToBeReplaced, int theNewTool)
        {

            // This returns false whatever the arguments are.
            bool bResult = false;

            return bResult;
        }

        /// <summary>
        /// This function checks whether the overlap information should be considered in the GetTool () request or not, in fact deciding on whether the overlap version of the tool can be returned.
        /// This setting shall be defined before any calls to Select.
        /// </summary>
        /// <returns>cTrue if should be, otherwise cFalse.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetIsShowOverlap()
        {
            return myIsShowOverlap;
        }


        /// <summary>
        /// The name is converted from UTF-8. The descriptor takes over this model's overlap
        /// setting.
        /// </summary>
        private unsafe ToolDescriptorObject createToolDescriptor(Handle_DataModel_ITool* theTool)
        {
            string name = null;
            string unicodestr;
            name = Util.ConvertFromUTF8(DataModel_IObject.GetName(DataModel_IObject.CastToIObject(ITool.GetITool(theTool))));
            unicodestr = new string(ITool.GetClassId(ITool.GetITool(theTool)));
            ToolDescriptorObject td = new ToolDescriptorObject(DataModel_IObject.GetID(DataModel_IObject.CastToIObject(ITool.GetITool(theTool))), name, ITool.GetDiameter(ITool.GetITool(theTool)), ITool.GetOverlap(ITool.GetITool(theTool)),
                unicodestr, DrivingModeToToolType(ITool.GetToolType(ITool.GetITool(theTool))), myIsShowOverlap);
            return td;
        }

        #endregion

        #region Private memebers

        private bool myIsShowOverlap;

        #endregion
    }

    /// <summary>
    /// The results of the evaluation of the attributes and the status of the objects in the
    /// tool path.
    /// </summary>
    public partial class ToolDescriptorObject : BaseDescriptorObject
    {
        /// <summary>
        /// A descriptor with only an ID has an empty name and class ID, a zero diameter and
        /// overlap, and hides the overlap.
        /// </summary>
        public ToolDescriptorObject(int theID) : base(theID, String.Empty) { Diameter = 0; Overlap = 0; ClassID = String.Empty; ShowOverlap = false; ShowInUserUnits = true; TypeOfTool = default(ToolType); }

        public ToolDescriptorObject(int theID, string theName, double theD, int theOverlap, string theClassID, ToolType theType, [MarshalAs(UnmanagedType.U1)] bool theIsShowOverlap)
            :
            base(theID, theName) { Diameter = theD; Overlap = theOverlap; ClassID = theClassID; ShowOverlap = theIsShowOverlap; ShowInUserUnits = true; TypeOfTool = theType; }

        /// <summary>
        /// Reports the diameter of the currently addressed tool.
        /// </summary>
        public double Diameter
        {
            get { return myDiameter; }
            set { myDiameter = value; }
        }

        /// <summary>
        /// Gets/sets the overlap in the internal unit system.
        /// </summary>
        public int Overlap
        {
            get { return myOverlap; }
            set { myOverlap = value; }
        }

        public string ClassID
        {
            get { return myClassID; }
            set { myClassID = value; }
        }

        public bool ShowOverlap
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return myShowOverlap; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { myShowOverlap = value; }
        }

        public bool ShowInUserUnits
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return myShowInUserUnits; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { myShowInUserUnits = value; }
        }

        public ToolClass LibraryTool
        {
            set { myLibTool = value; }
            get { return myLibTool; }
        }

        #region Public methods

        /// <summary>
        /// The diameter is converted to user units only when ShowInUserUnits is set. Otherwise the
        /// document length-unit precision is used. The overlap is formatted as a percentage and
        /// only shown when ShowOverlap is set.
        /// </summary>
        public override string ToString()
        {
            double dValue = Diameter;
            int precision = NumberProvider.GetDefaultPrecision(UnitSystem.DocumentUnits.LengthUnit);
            if (ShowInUserUnits)
            {
                dValue = UnitSystem.ConvertToUserValue(dValue, MeasureType.OneDimensional);
                precision = NumberProvider.GetDefaultPrecision(MeasureType.OneDimensional);
            }
            return ShowOverlap ? Name + "  [" + NumberProvider.DoubleToString(dValue, precision) + "  " + NumberProvider.DoubleToString(Overlap, MeasureType.Percentage) + "]" : Name + "  [" + NumberProvider.DoubleToString(dValue, precision) + "]";
        }
        #endregion

        /// <summary>
        /// Diameter of the tool in the units of the currenlty defined unit system.
        /// </summary>
        private double myDiameter;
        /// <summary>
        /// Overlap of the tool in internal units.
        /// </summary>
        private int myOverlap;
        /// <summary>
        /// The class id as string since the ids from the client database may be larger than int
        /// </summary>
        private string myClassID;
        /// <summary>
        /// Shows whether the overlap is to be considered.
        /// </summary>
        private bool myShowOverlap;
        /// <summary>
        /// Shows whether the tool data are in user's unit or in internal unis - is much faster when set to internal (much!)
        /// </summary>
        private bool myShowInUserUnits;
        /// <summary>
        /// Type of the tool.
        /// </summary>
        private ToolType myToolType;
        /// <summary>
        /// The specified tool with all the parameters, null if tool does not exist in document, but was pasted from the text report file.
        /// </summary>
        private ToolClass myLibTool;
    };
}
