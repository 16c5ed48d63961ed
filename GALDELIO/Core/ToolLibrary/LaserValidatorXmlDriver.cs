using System;
using GALDELIO.Core.Utility.Xml;

/*
 * <summary>
 * These are SSChecker which contains all settings which can be checked und are installed at the rules.
 * </summary>
 */
namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Provides a Xml driver for the LaserValidator
    /// </summary>
    public class LaserValidatorXmlDriver: ToolValidatorXmlDriver
    {
#region Methods

        /// <summary>
        /// This node name identifies laser validators in the XML, so changing it breaks reading
        /// rules already stored.
        /// </summary>
        public override String GetNodeName ()
        {
            return "LaserValidator";
        }

        /// <summary>
        /// The XML reader creates an empty validator and fills its settings from the node
        /// afterwards.
        /// </summary>
        public override XmlSerializableObject CreateObjectInstance ()
        {
            return new LaserValidator ();
        }

#endregion
    }
}
