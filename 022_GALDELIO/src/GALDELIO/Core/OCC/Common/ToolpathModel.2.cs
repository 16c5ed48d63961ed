namespace GALDELIO.Core.OCC.Common
{
    using System.Collections.Generic;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.UnmanagedCommon;

    public partial class ToolpathModel
    {
        /// <summary>
        /// Creates a toolpath of elements made with a tool in a phase; the elements' geometry is the
        /// kernel's, the document keeps how many there are.
        /// </summary>
        /// <returns>ID of the new toolpath, InvalidID when the phase or the tool is unknown.</returns>
        public int CreateToolpath(int thePhaseID, int theToolID, IList<Toolpath2DElement> theElements)
        {
            if (getObject(thePhaseID, ObjectType.PhaseObject) == null || getObject(theToolID, ObjectType.ToolObject) == null)
            {
                return InvalidID;
            }
            int id = Document.CreateObject(ObjectType.ToolpathObject, Document.GetObjectName(theToolID));
            NativeObject toolpath = Document.Native.GetObject(id);
            setLink(toolpath, LinkPhase, thePhaseID);
            setLink(toolpath, LinkTool, theToolID);
            setValue(toolpath, "Elements", theElements == null ? 0 : theElements.Count);
            return id;
        }

        /// <summary>
        /// Gets the tool a toolpath is made with; InvalidID when it has none.
        /// </summary>
        public int GetTool(int theToolpathID)
        {
            NativeObject toolpath = getObject(theToolpathID, ObjectType.ToolpathObject);
            return toolpath == null ? InvalidID : toolpath.GetLink(LinkTool);
        }
    }
}
