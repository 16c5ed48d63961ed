using System.Xml;

namespace TalteVio
{
    /// <summary>
    /// Reads a Data value from an XML element, the counterpart of IGeneratorXmlOut.
    /// </summary>
    public interface IGeneratorXmlIn<Data>
    {
        /// <summary>
        /// Convert XmlElement to Data
        /// Le XML est parfaitement appliqué a l'objet donné en paramêtre.
        /// Un objet peut avoir une partie de son bagage qui n'existe pas dans le XML et il ne changerais pas sa valeur pour cette partie-là.
        /// C'est l'appelant qui doit décider si il est plus intéréssant de ne pas toucher à la partie qui n'est pas dans le XML ou si il faut chaque fois créer un nouvel objet avec des valeurs par défaut. 
        /// 
        /// </summary>
        /// <param name="e">element</param>
        /// <returns>Donnée en entrée</returns>
        Data GetData(XmlElement e);
    }

    /// <summary>
    /// Writes a Data value as an element of the given document under the given name, so the result
    /// belongs to that document.
    /// </summary>
    public interface IGeneratorXmlOut<Data>
    {
        /// <summary>
        /// Convert Data to XmlElement
        /// </summary>
        /// <param name="d">Donné en sortie</param>
        /// <param name="doc">Document XML</param>
        /// <param name="name">Nom d'Element</param>
        /// <returns>element</returns>
        XmlElement GetXml(Data d, XmlDocument doc, string name);
    }
}
