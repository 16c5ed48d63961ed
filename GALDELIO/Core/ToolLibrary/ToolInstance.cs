using System;

using GALDELIO.Core.Utility.Xml;
using T = GALDELIO.Core.ToolLibrary.ToolInstance;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Class represents a instance of a tool implementation.
    /// This instance may stores and represents any kind of needed parameters to
    /// control the tool behaviour.
    /// This instance is a type that is specific for one tool. So this type
    /// of the parameter instance can not be used in combination with another tool.
    /// The ToolInstance object can be used instead.
    /// </summary>
    public class ToolInstance : XmlSerializableObject
    {
        /// <summary>
        /// A single driver is shared by all instances and handed out by GetXmlDriver.
        /// </summary>
        private static readonly ToolInstanceXmlDriver myDriverInstance = new ToolInstanceXmlDriver();

        private string myGUID;
        private double myLifeCycle;
        private double myOffsetOnRamp;
        private string myDescription;
        private string myMachineID;
        private ToolTask myToolTask;
        private ToolClass myToolClass;

        /// <summary>
        /// Returns the driver that can load/save this obect
        /// </summary>
        /// <returns>The static Xml driver.</returns>
        public override XmlSerializeDriver GetXmlDriver()
        {
            return myDriverInstance;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ToolInstance()
        {
            // The ToolClass is created before anything else, since Copy and the equality checks
            // call it without a null test.
            ToolClass = new ToolClass();

            // Each new instance gets its own id, and Copy overwrites it with the source id, which
            // IsEqual then compares.
            GUID = Guid.NewGuid().ToString(); // Generate a unique id
            myLifeCycle = 0.0;
            myOffsetOnRamp = 0.0;
            myDescription = string.Empty;
            myMachineID = string.Empty;

            // A new instance has no task, and IsValid skips the task checks while it stays null.
            CurrentToolTask = null;
        }

        /// <summary>
        /// This value specifies the global id of this instance.
        /// On creation this id is automatically generated.
        /// </summary>
        public string GUID
        {
            get { return myGUID; }
            set { myGUID = value; }
        }

        /// <summary>
        /// This property returns true of the LifeCycle property has reached 100 %.
        /// </summary>
        public bool IsExpired
        {
            // LifeCycle is a fraction, so 1.0 means 100 %; e.g. 0.75 is not expired, while 1.0 or
            // 1.2 is.
            get { return LifeCycle >= 1.0; }
        }


        /// <summary>
        /// Defines the lifecycle status of this tool instance in percent.
        /// You can you IsExpired to get info if this has reached 100 % yet.
        /// </summary>
        public double LifeCycle
        {
            get { return myLifeCycle; }
            set { myLifeCycle = value; }
        }

        /// <summary>
        /// Returns the remaining life cycle in precentage 
        /// </summary>
        public double RemainLifeCycle
        {
            // This can go below zero once the tool is past its life, e.g. a LifeCycle of 1.2 gives
            // -0.2.
            get { return 1.0 - LifeCycle; }
        }

        /// <summary>
        /// Defines an offset value that specifies the offset for the spindle in the plunge-cut phase.
        /// </summary>
        public double OffsetOnRamp
        {
            get { return myOffsetOnRamp; }
            set { myOffsetOnRamp = value; }
        }

        /// <summary>
        /// With this property you can store a human readapble description for any usage.
        /// </summary>
        public string Description
        {
            get { return myDescription; }
            set { myDescription = value; }
        }

        /// <summary>
        /// This property can be used to store the Unique ID of the associated Machine.
        /// </summary>
        public string MachineID
        {
            get { return myMachineID; }
            set { myMachineID = value; }
        }

        /// <summary>
        /// Get and/or set the used tool task .
        /// </summary>
        public ToolTask CurrentToolTask
        {
            get { return myToolTask; }
            set { myToolTask = value; }
        }

        /// <summary>
        /// Get and/or set the used tool class.
        /// </summary>
        public ToolClass ToolClass
        {
            get { return myToolClass; }
            set { myToolClass = value; }
        }

        /// <summary>
        /// Make a copy from theToolInstance and store all value in this instance.
        /// If theToolInstance is null only the current tool task will be reset.
        /// </summary>
        public void Copy(ToolInstance theToolInstance)
        {
            // A null source clears only the task; id, life cycle, offset, description, machine and
            // class keep their values.
            if (theToolInstance == null)
            {
                CurrentToolTask = null;
                return;
            }

            GUID = theToolInstance.GUID;
            LifeCycle = theToolInstance.LifeCycle;
            OffsetOnRamp = theToolInstance.OffsetOnRamp;
            Description = theToolInstance.Description;
            MachineID = theToolInstance.MachineID;
            
            // The tool class is copied into the existing ToolClass object, which the constructor
            // always creates. A source whose tool class the consistency check cleared leaves none
            // here either.
            if (theToolInstance.ToolClass == null)
            {
                ToolClass = null;
            }
            else
            {
                ToolClass.Copy(theToolInstance.ToolClass);
            }

            if (theToolInstance.CurrentToolTask != null)
            {
                // The existing task object is filled in place, not replaced, so the source and
                // this instance keep separate task objects. A task object is created first when
                // this instance has none yet.
                if (CurrentToolTask == null)
                {
                    CurrentToolTask = new ToolTask();
                }
                CurrentToolTask.Copy(theToolInstance.CurrentToolTask);
            }
            else
            {
                CurrentToolTask = null;
            }
        }

        /// <summary>
        /// Check equality of two tool instances by testing:
        /// - validity
        /// - guids
        /// - tool classes
        /// Note: The referenced task is NOT tested for equality!
        /// </summary>
        /// <param name="theOtherToolInstance">Second instance for comparison.</param>
        /// <returns>True if all members are equal or possibly equal, 
        /// false if at least one tested member is not equal.</returns>
        public bool IsEqual(ToolInstance theOtherToolInstance)
        {
            // IsValid is checked only on the other instance, not on this one; it also rejects a
            // null argument before any member is read.
            return IsValid(theOtherToolInstance) && 
                GUID == theOtherToolInstance.GUID && 
                ToolClass.IsEqual(theOtherToolInstance.ToolClass);
        }

        /// <summary>
        /// Check equality of two tool instances by testing:
        /// - validity
        /// - description
        /// - lifecycle
        /// - offsetOnRamp
        /// - machineID
        /// - tool class parameters
        /// </summary>
        /// <param name="theOtherToolInstance">Second instance for comparison.</param>
        /// <returns>True if all members are equal or possibly equal, 
        /// false if at least one tested member is not equal.</returns>
        public bool IsEqualParameters(ToolInstance theOtherToolInstance)
        {
            // IsEqual runs first, so an invalid other instance or a different GUID ends the test
            // before any parameter is compared. Doubles go through Utilities.IsEquals instead of
            // ==.
            bool equal =
                IsEqual(theOtherToolInstance) &&
                Description == theOtherToolInstance.Description && 
                Utilities.IsEquals(LifeCycle, theOtherToolInstance.LifeCycle) && 
                ToolClass.IsEqualParameters(theOtherToolInstance.ToolClass) && 
                Utilities.IsEquals(OffsetOnRamp, theOtherToolInstance.OffsetOnRamp) && 
                MachineID == theOtherToolInstance.MachineID;

            if (equal)
            {
                // The tasks count as equal when both are null, or when both are set and their
                // parameters match; a task on only one side means not equal.
                if (CurrentToolTask != null)
                {
                    if (theOtherToolInstance.CurrentToolTask == null)
                    {
                        return false;
                    }
                    equal = CurrentToolTask.IsEqualParameters(theOtherToolInstance.CurrentToolTask);
                }
                else
                {
                    equal = theOtherToolInstance.CurrentToolTask == null;
                }
            }

            return equal;
        }

        /// <summary>
        /// Check if this instance is valid. 
        /// The following members will be tested for validity:
        /// - tool instance
        /// - tool class
        /// - tool task (if set)
        /// </summary>
        /// <param name="aToolInstance">Instance to test.</param>
        /// <returns>True if all members are valid, false if at least one invalid member is detectected.</returns>
        public static bool IsValid(T aToolInstance)
        {
            // A negative LifeCycle makes the instance invalid; values at or above 1.0 still pass
            // and only mark the tool as expired.
            bool isValid = aToolInstance != null && aToolInstance.LifeCycle >= 0.0;

            if (isValid)
            {
                isValid = !string.IsNullOrEmpty(aToolInstance.GUID);
            }

            if (isValid)
            {
                isValid = ToolClass.IsValid(aToolInstance.ToolClass);
            }

            if (isValid)
            {
                if (aToolInstance.CurrentToolTask != null)
                {
                    isValid = ToolTask.IsValid(aToolInstance.CurrentToolTask);
                }
            }

            // A set task must refer to the same tool class as this instance, so assigning a task
            // of another class makes the instance invalid.
            if (isValid && aToolInstance.CurrentToolTask != null)
            {
                isValid = aToolInstance.ToolClass.IsEqual(aToolInstance.CurrentToolTask.ToolClass);
            }    

            return isValid;
        }
    }
}
