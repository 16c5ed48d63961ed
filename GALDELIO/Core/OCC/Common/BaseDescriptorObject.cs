/*
 * Pairs an integer ID with a display name; equality compares only the ID, and the string form is
 * the name.
 */
using System;

namespace GALDELIO.Core.OCC.Common
{
    public class BaseDescriptorObject : IEquatable<BaseDescriptorObject>
    {
        #region Properties
        public int ID { get; set; }
        public string Name { get; set; }
        #endregion Properties

        #region Construction
        public BaseDescriptorObject(int id, string name)
        {
            this.ID = id;
            this.Name = name;
        }
        #endregion Construction

        #region Methods
        public override string ToString() => this.Name;

        /// <summary>
        /// Null or non-descriptor arguments become null via as, so the typed overload returns
        /// false.
        /// </summary>
        public override bool Equals(Object other) => this.Equals(other as BaseDescriptorObject);

        /// <summary>
        /// Names are ignored: descriptors (3, "A") and (3, "B") compare equal.
        /// </summary>
        public virtual bool Equals(BaseDescriptorObject other) => (other != null) ? (this.ID == other.ID) : false;
        #endregion Methods
    }
}
