namespace GALDELIO.Core.OCC.Common
{
	using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.Connection;
using GALDELIO.Core.Client.Connection.Account;
using GALDELIO.Core.Client.Connection.Communication;
using GALDELIO.Core.Data;
using GALDELIO.Core.Drawing;
using GALDELIO.Core.Drawing.DrawStyle;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.ModelContract;
using GALDELIO.Core.Remoting;
using GALDELIO.Core.Utility;

	
	/// <summary>
	/// Class for O¡CT model for BRep
	/// </summary>
	public class BRepModel : BaseModel
	{
        /// <summary>
        /// As in the other models, a failing initialisation disposes the base part before
        /// rethrowing.
        /// </summary>
        public BRepModel(OccDocument theDocument) : base(theDocument)
        {
            try
            {
                IsUsePoseTransformation = false;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Auto-property; the private field below is not what backs it.
        /// </summary>
        public bool IsUsePoseTransformation
        {
            get;
            set;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Nothing of its own to release; base disposal runs in both paths.
                try {
                    
                } finally {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private bool myIsPoseTransformApplied;

        /// <summary>
        /// The kind of a BRep object; Indefinite for an unknown object.
        /// </summary>
        public BRepType GetType(int theObjectID)
        {
            return (BRepType)getValue(getObject(theObjectID, GALDELIO.Core.IContracts.ObjectType.BRepObject), "BRepType", (int)BRepType.Indefinite);
        }

        /// <summary>
        /// The own colour of a solid (its alpha the opacity); Color.Empty when it has none.
        /// </summary>
        public System.Drawing.Color GetColor(int theObjectID)
        {
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject nativeObject = getObject(theObjectID, GALDELIO.Core.IContracts.ObjectType.BRepObject);
            return nativeObject == null || !nativeObject.Values.ContainsKey("Color") ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(getValue(nativeObject, "Color", 0));
        }

        /// <summary>
        /// Sets the own colour of a solid; Color.Empty takes it back to the default colour.
        /// </summary>
        public void SetColor(int theObjectID, System.Drawing.Color theColor)
        {
            GALDELIO.Core.OCC.UnmanagedCommon.NativeObject nativeObject = getObject(theObjectID, GALDELIO.Core.IContracts.ObjectType.BRepObject);
            if (nativeObject == null)
            {
                return;
            }
            if (theColor.IsEmpty)
            {
                nativeObject.Values.Remove("Color");
                Document.ObjectModified(theObjectID);
            }
            else
            {
                setValue(nativeObject, "Color", theColor.ToArgb());
            }
        }
    }
}
