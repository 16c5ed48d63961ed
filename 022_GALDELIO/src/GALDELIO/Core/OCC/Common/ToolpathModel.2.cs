namespace GALDELIO.Core.OCC.Common
{
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.UnmanagedCommon;

    public partial class ToolpathModel
    {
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
