using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace GALDELIO.CPro2DBase.ATE.Core
{
    /// <summary>
    /// Reading and writing the template file and matching a template against an aperture list.
    /// </summary>
    public partial class Document
    {
        public bool Load(string theFileName)
        {
            try
            {
                List<TemplateObject> aTemplates = new List<TemplateObject>();
                foreach (XElement aNode in XDocument.Load(theFileName).Root.Elements("Template"))
                {
                    TemplateObject aTemplate = new TemplateObject((string)aNode.Attribute("Name"));
                    TemplateObject.TemplateParameters aParams = aTemplate.Parameters;
                    aParams.Configuration = (Config)Enum.Parse(typeof(Config), (string)aNode.Attribute("Configuration"));
                    aParams.ApertureUnits = (Units)Enum.Parse(typeof(Units), (string)aNode.Attribute("ApertureUnits"));
                    aParams.CoordUnits = (Units)Enum.Parse(typeof(Units), (string)aNode.Attribute("CoordUnits"));
                    aParams.Mode = (ViewMode)Enum.Parse(typeof(ViewMode), (string)aNode.Attribute("Mode"));
                    aParams.Zeros = (ViewZeros)Enum.Parse(typeof(ViewZeros), (string)aNode.Attribute("Zeros"));
                    aParams.Digits = ((string)aNode.Attribute("Digits")).Split(',').Select(int.Parse).ToList();
                    aParams.Scale = double.Parse((string)aNode.Attribute("Scale"), CultureInfo.InvariantCulture);
                    aParams.RequiredString = (string)aNode.Attribute("RequiredString");
                    aParams.Comment = (string)aNode.Attribute("Comment");
                    aParams.Encoding = Encoding.GetEncoding((int)aNode.Attribute("Encoding"));
                    foreach (XElement aFormat in aNode.Elements("Format"))
                    {
                        TemplateObject.TemplateApertureFormat aApertureFormat = new TemplateObject.TemplateApertureFormat();
                        aApertureFormat.DrawType = (ApertureType)Enum.Parse(typeof(ApertureType), (string)aFormat.Attribute("DrawType"));
                        aApertureFormat.FlashType = (ApertureType)Enum.Parse(typeof(ApertureType), (string)aFormat.Attribute("FlashType"));
                        aApertureFormat.Format = aFormat.Value;
                        aTemplate.Formats.Add(aApertureFormat);
                    }
                    aTemplates.Add(aTemplate);
                }
                myTemplates = aTemplates;
                myFileName = theFileName;
                myIsNew = false;
                myIsSaved = true;
                return true;
            }
            catch (Exception anException)
            {
                myErrorMessage = anException.Message;
                return false;
            }
        }

        public bool Save()
        {
            try
            {
                XElement aRoot = new XElement("Templates");
                foreach (TemplateObject aTemplate in myTemplates)
                {
                    TemplateObject.TemplateParameters aParams = aTemplate.Parameters;
                    aRoot.Add(new XElement("Template",
                        new XAttribute("Name", aTemplate.Name ?? ""),
                        new XAttribute("Configuration", aParams.Configuration),
                        new XAttribute("ApertureUnits", aParams.ApertureUnits),
                        new XAttribute("CoordUnits", aParams.CoordUnits),
                        new XAttribute("Mode", aParams.Mode),
                        new XAttribute("Zeros", aParams.Zeros),
                        new XAttribute("Digits", string.Join(",", aParams.Digits)),
                        new XAttribute("Scale", aParams.Scale.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("RequiredString", aParams.RequiredString ?? ""),
                        new XAttribute("Comment", aParams.Comment ?? ""),
                        new XAttribute("Encoding", aParams.Encoding.CodePage),
                        aTemplate.Formats.Select(f => new XElement("Format", new XAttribute("DrawType", f.DrawType), new XAttribute("FlashType", f.FlashType), f.Format))));
                }
                new XDocument(aRoot).Save(myFileName);
                myIsNew = false;
                myIsSaved = true;
                return true;
            }
            catch (Exception anException)
            {
                myErrorMessage = anException.Message;
                return false;
            }
        }

        /// <summary>
        /// Indices of the lines of the aperture list that one of the template's formats matches.
        /// </summary>
        public IList<int> FindMatched(TemplateObject theTemplate, string theApertureListFile)
        {
            List<Regex> aPatterns = theTemplate.Formats.Select(f => new Regex(LocalizableStrings.ToRegex(f.Format))).ToList();
            string[] aLines = File.ReadAllLines(theApertureListFile, theTemplate.Parameters.Encoding);
            List<int> aMatched = new List<int>();
            for (int i = 0; i < aLines.Length; i++)
            {
                if (aPatterns.Any(p => p.IsMatch(aLines[i])))
                    aMatched.Add(i);
            }
            return aMatched;
        }
    }
}
