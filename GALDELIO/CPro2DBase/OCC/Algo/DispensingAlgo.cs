/*
 * Holds the settings of a dispensing run and exposes the run itself. DispensePadDescriptor carries
 * per-pad settings, and DispenseParameter bundles the sources, a list of those descriptors and
 * run-wide options. DispensingAlgo.PerformDispensing takes a DispenseParameter, reads none of it
 * and returns AlgorithmFailure with an empty error list.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.Message;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Per-pad dispensing settings; every setter stores the value without checking it.
    /// </summary>
    public class DispensePadDescriptor
    {
        double myMinimumSize;

        int myToolID;

        double myDotDistance;

        double myGridAngle;

        double myMargin;

        /// <summary>
        /// Defaults to false, as do all the bool fields here, and the numbers default to 0 until
        /// set, since no constructor assigns them.
        /// </summary>
        bool myEnabled;

        /// <summary>
        /// Typed as Object, so any value, null included, is accepted, and a reader has to cast it
        /// to the type it expects.
        /// </summary>
        Object myToolClass;

        public double MinimumSize
        {
            get
            {
                return myMinimumSize;
            }
            set
            {
                myMinimumSize = value;
            }
        }

        public int ToolID
        {
            get
            {
                return myToolID;
            }
            set
            {
                myToolID = value;
            }
        }

        public double DotDistance
        {
            get
            {
                return myDotDistance;
            }
            set
            {
                myDotDistance = value;
            }
        }

        public double GridAngle
        {
            get
            {
                return myGridAngle;
            }
            set
            {
                myGridAngle = value;
            }
        }

        public double Margin
        {
            get
            {
                return myMargin;
            }
            set
            {
                myMargin = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return myEnabled;
            }
            set
            {
                myEnabled = value;
            }
        }

        public Object ToolClass
        {
            get
            {
                return myToolClass;
            }
            set
            {
                myToolClass = value;
            }
        }
    }

    /// <summary>
    /// Input for a dispensing run; the lists are stored by reference.
    /// </summary>
    public class DispenseParameter
    {
        IList<int> mySourceObjectIDs;

        /// <summary>
        /// Nothing here ties these descriptors to SourceObjectIDs by index or by count; each list
        /// is set and read on its own.
        /// </summary>
        IList<DispensePadDescriptor> myParameters;

        double myTolerance;

        /// <summary>
        /// Holds the enum's zero value until set.
        /// </summary>
        FillingStrategyEnum myStrategy;

        bool myIsInside;

        bool myIsRemoveExisting;

        /// <summary>
        /// IsInside, IsRemoveExisting and IsSmooth are independent flags; no setter here clears one
        /// or checks it against another.
        /// </summary>
        bool myIsSmooth;

        public IList<int> SourceObjectIDs
        {
            get
            {
                return mySourceObjectIDs;
            }
            set
            {
                mySourceObjectIDs = value;
            }
        }

        public IList<DispensePadDescriptor> Parameters
        {
            get
            {
                return myParameters;
            }
            set
            {
                myParameters = value;
            }
        }

        public double Tolerance
        {
            get
            {
                return myTolerance;
            }
            set
            {
                myTolerance = value;
            }
        }

        public FillingStrategyEnum Strategy
        {
            get
            {
                return myStrategy;
            }
            set
            {
                myStrategy = value;
            }
        }

        public bool IsInside
        {
            get
            {
                return myIsInside;
            }
            set
            {
                myIsInside = value;
            }
        }

        public bool IsRemoveExisting
        {
            get
            {
                return myIsRemoveExisting;
            }
            set
            {
                myIsRemoveExisting = value;
            }
        }

        public bool IsSmooth
        {
            get
            {
                return myIsSmooth;
            }
            set
            {
                myIsSmooth = value;
            }
        }
    }

    /// <summary>
    /// Only passes the document to ContourRoutingAlgo.
    /// </summary>
    public class DispensingAlgo : ContourRoutingAlgo
    {

        public DispensingAlgo(OccDocument theDocument)
            :
            base(theDocument)
        {
        }

        #region Computation the dispense operation starts
        /// <summary>
        /// Computes the dispensing toolpaths of the parameters' sources. The computation is the kernel's;
        /// the stand-in kernel computes no toolpaths, so nothing is made and the call reports failure.
        /// </summary>
        public GALDELIO.Core.OCC.Common.AlgoResult PerformDispensing(ref int theAlgoID, DispenseParameter theParameters, out System.Collections.Generic.IList<int> theErrorObjects)
        {
            // A new empty list is handed out so callers can iterate it without a null check.
            // theAlgoID and theParameters are left as passed, so a caller sees its own ID
            // unchanged after the failure.
            theErrorObjects = new System.Collections.Generic.List<int>();
            return GALDELIO.Core.OCC.Common.AlgoResult.AlgorithmFailure;
        }
        #endregion
    }
}
