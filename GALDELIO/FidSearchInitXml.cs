/*
 * Gives an ImgOpInitXml subclass the fixed role name "FiducialSearch"; it adds no other behavior.
 */
using Infrastructure;
using System.Xml.Serialization;
using System.Windows.Forms;

public class FidSearchInitXml : ImgOpInitXml
{
    public FidSearchInitXml()
    {

    }
    public override string Role
    {
        get
        {
            string strRole = "FiducialSearch";
            return strRole;
        }
    }
}
