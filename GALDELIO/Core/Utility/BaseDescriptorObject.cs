namespace GALDELIO.Core.Utility
{
    using System;
    using System.Collections.Generic;

    #region .Class BaseDescriptorObject

    /// <summary>
    /// Represents simple objects that consists of an int ID and a Name that can be a ResourceString.
    /// </summary>
    public class BaseDescriptorObject : IEquatable<BaseDescriptorObject>
    {
        #region ... Variables  ...

        /// <summary>
        /// The ID. 
        /// </summary>
        public int ID;

        /// <summary>
        /// The name. 
        /// </summary>
        public string Name;

        #endregion ... Variables  ...

        #region ... Constructor ...

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDescriptorObject"/> class.
        /// </summary>
        /// <param name="theID">The ID to set.</param>
        /// <param name="theName">The name to set.</param>
        public BaseDescriptorObject(int theID, string theName)
        {
            this.ID = theID;
            this.Name = theName;
        }

        #endregion ... Constructor ...

        #region ... Methods    ...

        /// <summary>
        /// <see cref="object.ToString"></see>
        /// </summary>
        /// <returns>
        /// <see cref="object.ToString"></see>
        /// </returns>
        public override string ToString()
        {
            // The display text is the Name, which may be null when it was constructed that way.
            return this.Name;
        }

        /// <summary>
        /// <see cref="object.Equals(object)"></see>
        /// </summary>
        /// <param name="theObject"> <see cref="object.Equals(object)"></see></param>
        /// <returns>
        /// <see cref="object.Equals(object)"></see>
        /// </returns>
        public override bool Equals(object theObject)
        {
            // Anything that is not a BaseDescriptorObject becomes null and compares unequal.
            return this.Equals(theObject as BaseDescriptorObject);
        }

        /// <summary>       
        /// <see cref="IEquatable{T}.Equals(T)"></see>
        /// </summary>
        /// <param name="theOther"><see cref="IEquatable{T}.Equals(T)"></see></param>
        /// <returns><see cref="IEquatable{T}.Equals(T)"></see></returns>     
        public bool Equals(BaseDescriptorObject theOther)
        {
            // Only the ID decides equality, so two objects with different names but the same ID
            // are equal.
            return (theOther != null) && (this.ID == theOther.ID);
        }

        #endregion ... Methods    ...
    }

    #endregion BaseDescriptorObject

    #region .Class BaseDescriptorContainerObject

    /// <summary>
    /// Represents a list of IDs and a name including resource strings.
    /// </summary>
    public class BaseDescriptorContainerObject : BaseDescriptorObject, IEquatable<BaseDescriptorContainerObject>
    {
        #region ... Variables  ...

        /// <summary>
        /// The IDs.
        /// </summary>
        public IList<int> IDs;

        #endregion ... Variables  ...

        #region ... Constructor ...

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDescriptorContainerObject"/> class.
        /// </summary>
        /// <param name="theID">The ID to set.</param>
        /// <param name="theName">The name to set.</param>
        public BaseDescriptorContainerObject(int theID, string theName)
            : base(theID, theName)
        {
        }

        /// <summary>
        /// A container of several objects: it carries the ID -2 instead of one object's ID.
        /// </summary>
        /// <param name="theName">The name to set.</param>
        public BaseDescriptorContainerObject(string theName)
            : this(-2, theName)
        {
        }

        #endregion ... Constructor ...

        #region ... Methods    ...       
               
        /// <summary>
        /// <see cref="object.Equals(object)"></see>
        /// </summary>
        /// <param name="theObject"> <see cref="object.Equals(object)"></see></param>
        /// <returns>
        /// <see cref="object.Equals(object)"></see>
        /// </returns>
        public override bool Equals(object theObject)
        {
            // A plain BaseDescriptorObject becomes null here and compares unequal, even when its
            // ID matches.
            return this.Equals(theObject as BaseDescriptorContainerObject);
        }

        /// <summary>
        /// Checks whether the calling object is equal to the other object. Generic members are compared.
        /// </summary>
        /// <param name="theOther">The object to check against.</param>
        /// <returns>true if all members are equal.</returns>        
        public bool Equals(BaseDescriptorContainerObject theOther)
        {            
	        // The ID and the Name are not compared here. Only the number lists decide equality.
	        if (theOther == null)
            {
	            return false;
	        }

	        // A null list and an empty list count as the same, so two containers without numbers
	        // are equal.
	        if ((this.IDs == null) || (this.IDs.Count == 0))
            {
                return (theOther.IDs == null) || (theOther.IDs.Count == 0);
            }

	        if (theOther.IDs == null)
            {
                return false;
            }

	        if (theOther.IDs.Count <= 0)
            {
                return false;
            }

	        // Lists of different length can never match, so this check avoids the copy.
	        if (this.IDs.Count != theOther.IDs.Count)
            {
                return false;
            }

	        // Matching works on a copy, so each number in the other list can be used only once and
	        // the caller's list is left unchanged. Order is ignored but repeats count: {1, 1, 2}
	        // equals {2, 1, 1}, but {1, 1, 2} does not equal {1, 2, 2}.
	        List<int> remaining = new List<int>(theOther.IDs);

	        foreach (int id in this.IDs)
            {
	            if (!remaining.Contains(id))
                {
                    return false;
                }

                // Remove takes out only the first matching entry, so a duplicate number must
                // appear as often in both lists.
                remaining.Remove(id);
	        }
            
	        // With equal counts and every removal successful, this list is always empty here.
	        return remaining.Count == 0;
        }

        #endregion ... Methods    ...
    }

    #endregion BaseDescriptorContainerObject
}
