/*
 * Keeps a bit mask of the object kinds the user may select and turns it into a selection filter on
 * the selection controller. The IVariform methods read and toggle single bits. Every change, and
 * every DocumentSet event, goes through updateFilter, which removes the one shared filter instance
 * and reinstalls it only when the mask is not All. Starting the operation installs the filter and
 * stopping it removes it. The nested TypeSelectionFilter decides per object ID, using its own copy
 * of the mask and a geometry model of the current document.
 */
using System;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.UI
{
    class OperationSelectionFilters : OperationController , IVariform
    {
        /// <summary>
        /// Each category is one bit. All is 0xFF, so it also carries the Other bit, which no IsOk
        /// test below checks.
        /// </summary>
        [Flags]
        public enum FilterType
        {
            None = 0,
            OpenOrClosedPath = 0x01,
            Polygon = 0x02,
            Circle = 0x04,
            Rectangle = 0x08,
            Text = 0x10,
            Flash = 0x20,
            Toolpath = 0x40,
            Other = 0x80,
            All = 0xFF
        }

        public OperationSelectionFilters()
            : base((int)OperationType.PcbEditorFilters)
        {
            // The subscription is made in the constructor, so the filter's model follows document
            // changes from the moment this object exists.
            UILogicController.Instance.DocumentSet +=
                new System.EventHandler<DocumentEventArgs>(OnDocumentSet);
            myFilterType = FilterType.All;
            // This single instance is reused for the life of the operation, and HasFilter and
            // RemoveFilter are called with it in removeFilter.
            myFilter = new TypeSelectionFilter();
        }

        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            if (args != null)
            {
                OccDocument occDoc = args.Document as OccDocument;
                myFilter.SetDocument(occDoc);
                updateFilter();
            }
        }


        #region IVariform Members

        /// <summary>
        /// All reports every mode except None as on, and None reports only None as on. A mixed mask
        /// reports a mode as on when it shares any bit. For example, with a mask of 0x06 and Circle
        /// (0x04), 0x04 &amp; 0x06 is nonzero, so the result is true.
        /// </summary>
        public bool IsModeOnOff(int theMode)
        {
            bool result = false;
            if (myFilterType == FilterType.All)
            {
                result = (theMode != (int)FilterType.None);
            }
            else if (myFilterType == FilterType.None)
            {
                result = (theMode == (int)FilterType.None);
            }
            else
            {
                // In a mixed mask the All mode always reads as off, even when many bits are set.
                if (theMode != (int)FilterType.All)
                {
                    if (theMode != (int)FilterType.All)
                    {
                        if ((theMode & (int)myFilterType) != 0)
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Switching a category on while the mask is All first clears the mask, so that category
        /// becomes the only one. For example, All plus Circle gives 0x04, not 0xFF. Switching None
        /// on clears every bit.
        /// </summary>
        public void SwitchModeOnOff(int theMode, bool theOn)
        {
            int result = (int)myFilterType;
            if (theOn)
            {
                if (theMode == (int)FilterType.None)
                {
                    result = (int)FilterType.None;
                }
                else
                {
                    if (myFilterType == FilterType.All)
                    {
                        result = (int)FilterType.None;
                    }
                    result = result | theMode;
                    // All minus Other is 0x7F. Once all seven named categories are on, for example
                    // 0x3F | 0x40, the mask is promoted to 0xFF, which also sets Other.
                    if (result == (int)FilterType.All - (int)FilterType.Other)
                    {
                        result = (int)FilterType.All;
                    }
                }
            }
            else
            {
                // Switching All or None off leaves the mask unchanged. Any other mode clears only
                // its own bits, so All with Circle off becomes 0xFB.
                if (theMode != (int)FilterType.All)
                {
                    if (theMode != (int)FilterType.None)
                    {
                        result = result & ~theMode;
                    }
                }
            }
            myFilterType = (FilterType)result;
            updateFilter();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Removing first keeps the filter from being installed twice. With All, no filter stays
        /// installed, so selection is unrestricted.
        /// </summary>
        private void updateFilter()
        {
            removeFilter();

            if (myFilterType != FilterType.All)
            {
                myFilter.SetFilterType(myFilterType);
                UILogicController.SelectionController.InstallFilter(myFilter);
            }
        }

        private void removeFilter()
        {
            if (UILogicController.SelectionController.HasFilter(myFilter))
            {
                UILogicController.SelectionController.RemoveFilter(myFilter);
            }
        }

        #endregion


        #region Public overrides

        /// <summary>
        /// Accepts every other operation ID.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            return true;
        }

        public override string ToString()
        {
            return OperationStack.ToString(this);
        }

        #endregion

        #region Protected methods

        protected override void startOperation()
        {
            updateFilter();
        }

        protected override void stopOperation()
        {
            removeFilter();
        }

        protected override void abortOperation()
        {
        }

        protected override void commitOperation()
        {
        }

        protected override void resumeOperation()
        {
        }

        protected override void suspendOperation()
        {
        }

        #endregion

        /// <summary>
        /// Answers per object ID whether it may be selected, using an int copy of the outer mask
        /// set through SetFilterType.
        /// </summary>
        public class TypeSelectionFilter : ISelectionFilter
        {
            public TypeSelectionFilter()
            {
                myType = (int)FilterType.All;
                // The model starts on whatever document is current at construction, and
                // SetDocument later replaces it.
                myModel = new GeomEditorModel(UILogicController.Document as OccDocument);
            }

            public void SetFilterType(FilterType theType)
            {
                myType = (int)theType;
            }

            public void SetDocument(OccDocument theDoc)
            {
                myModel.Document = theDoc;
            }

            /// <summary>
            /// Only ViewPart, Toolpath and Machine objects are tested, and every other object type
            /// passes. A ViewPart passes on the Text bit and a Toolpath on the Toolpath bit.
            /// Otherwise the geometry kind decides. For example, with a mask of 0x04, a Toolpath
            /// object whose geometry is an Arc passes through the Circle test.
            /// </summary>
            public bool IsOk(int theObjectID)
            {
                if (myType == (int)FilterType.All)
                {
                    return true;
                }
                bool r = true;
                ObjectType type = UILogicController.Document.GetObjectType(theObjectID);
                switch(type)
                {
                    case ObjectType.ViewPart:
                    case ObjectType.Toolpath:
                    case ObjectType.Machine:
                        {
                            r = false;
                            if ((myType & (int)FilterType.Text) != 0 && type == ObjectType.ViewPart)
                            {
                                r = true;
                            }
                            else if ((myType & (int)FilterType.Toolpath) != 0 && type == ObjectType.Toolpath)
                            {
                                r = true;
                            }
                            else if (myType != (int)FilterType.None)
                            {
                                GeomObjectType gType = myModel.GetObjectType(theObjectID);
                                if ((myType & (int)FilterType.OpenOrClosedPath) != 0 &&
                                    ((gType == GeomObjectType.OpenPath) || (gType == GeomObjectType.ClosedPath)))
                                {
                                    r = true;
                                }
                                else if ((myType & (int)FilterType.Polygon) != 0 &&
                                         (gType == GeomObjectType.Polygon))
                                {
                                    r = true;
                                }
                                else if ((myType & (int)FilterType.Circle) != 0 &&
                                         ((gType == GeomObjectType.Circle) || (gType == GeomObjectType.Arc)))
                                {
                                    r = true;
                                }
                                else if ((myType & (int)FilterType.Rectangle) != 0 &&
                                         ((gType == GeomObjectType.Rectangle) || (gType == GeomObjectType.RoundedRectangle)))
                                {
                                    r = true;
                                }
                                else if ((myType & (int)FilterType.Flash) != 0 &&
                                         (gType == GeomObjectType.Flash))
                                {
                                    r = true;
                                }
                            }
                            break;
                        }
                }
                return r;
            }

            #region Private instance variables

            private int myType;
            private GeomEditorModel myModel;

            #endregion
        }


        #region Private instance variables

        private FilterType myFilterType;
        private TypeSelectionFilter myFilter;

        #endregion
    }
}
