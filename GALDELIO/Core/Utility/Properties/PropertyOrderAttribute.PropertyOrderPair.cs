/*
 * Carries an integer sort order for a property as an attribute, and pairs a property name with its
 * order so that a list of pairs sorts by order first and then by name.
 */
using System;

namespace GALDELIO.Core.Utility.Properties
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        
        #region Member
        private int _order;
        #endregion

        #region Properties
        public int Order
        {
            get { return _order; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Any int is accepted, including negative values and duplicates.
        /// </summary>
        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }
        #endregion
    }

    #region PropertyOrderPair
    //Implement IComparable interface for sorting

    public class PropertyOrderPair : IComparable
    {
      
        #region Properties
        public string Name
        {
            get{return _name;}
        }
        #endregion  
        #region Member
        private int _order;
        private string _name;  
        #endregion
        #region Constructors
        public PropertyOrderPair(string name, int order)
        {
            _name = name;  
            _order = order;
        }
        #endregion
        #region IComparable Members
        /// <summary>
        /// The argument is cast directly, so a null argument throws NullReferenceException and any
        /// other type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {  
     int objectOrder = ((PropertyOrderPair)obj)._order;    
       string objectName = ((PropertyOrderPair)obj)._name;

            // For example, ("B", 1) against ("A", 2) returns -1, so "B" sorts first despite its
            // name; only equal orders fall through to String.Compare on the names.
            if (_order > objectOrder)
                return 1;

            if (_order == objectOrder)
                return String.Compare(_name, objectName);

            return -1;
        }    
        #endregion
    }
    #endregion
}
