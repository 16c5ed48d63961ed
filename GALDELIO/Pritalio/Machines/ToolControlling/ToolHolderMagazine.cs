/*
 * Holds a machine's tool holder magazine as an ordered list of spots, addressed from outside by
 * 1-based holder ids, together with a position limit and three ramp offsets. Content arrives
 * either by XML deserialization of a whole instance (UpdateToolHolder) or by parsing a line-based
 * key=value *.tls file, and WriteTlsFile produces the same block format that ReadTlsFile parses. A
 * null spot list marks the magazine as undefined, while an empty list still counts as defined.
 * CheckValidity lowers the limit to the controller's value and trims surplus spots, and DeepCopy,
 * LastDefinedPos and Area derive copies and summaries from the list. Number parsing and formatting
 * for *.tls files goes through one static format provider with '.' as decimal separator, created
 * by the first construction.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using GALDELIO.Pritalio.Machines.Common;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    /// <summary>
    /// Describes the tool magazine of the machine
    /// </summary>
    [ComVisible(false)]
    public class ToolHolderMagazine
    {
        #region Fields
        /// <summary>
        /// Upper bound on spots: it sizes the list's initial capacity, stops ReadTlsFile from
        /// starting more spots and drives trimming in CheckValidity. Setting it does not resize an
        /// existing list, and AddMagazineSpot ignores it.
        /// </summary>
        private int m_MaxToolPositions;
        /// <summary>
        /// Spots in holder order, where index 0 is holder id 1. Null means no magazine is defined,
        /// which also makes ShouldSerializeUnderlyingSpots omit the element.
        /// </summary>
        private List<ToolHolderMagazineSpot> m_Magazine;
        /// <summary>
        /// Shared by all instances so that *.tls numbers use '.' for decimals and ',' for groups
        /// whatever the current culture; built once by init.
        /// </summary>
        private static NumberFormatInfo FormatProvider;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets/sets the maximum number of tool holder spots.
        /// </summary>
        public int MaxToolPositions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_MaxToolPositions; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_MaxToolPositions = value; }
        }

        /// <summary>
        /// The distance from the ramp center where the tool center point is located if the tool holder is loading.
        /// </summary>
        public double RampOffset90DegTool { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// The distance from the ramp center where the tool center point is located if the tool holder is loading.
        /// </summary>
        public double RampOffset60DegTool { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// The distance from the ramp center where the tool center point is located if the tool holder is cylindrical.
        /// </summary>
        public double RampOffsetCylindricalTool { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/Sets the underlying structure for serialization-purposes.
        /// </summary>
        [XmlElement(ElementName = "ToolHolderContent")]
        public List<ToolHolderMagazineSpot> UnderlyingSpots
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Magazine; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Magazine = value; }
        }

        /// <summary>
        /// Tells the serializer whether the underlying structure has to be written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ShouldSerializeUnderlyingSpots()
        {
            // XmlSerializer calls a ShouldSerialize<Name> method by convention, so a null list
            // writes no ToolHolderContent element at all.
            return (m_Magazine != null);
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolHolderMagazine()
        {
            // The default limit is 32 positions and -1 marks each ramp offset as unset. The limit
            // must be set before init, which uses it as the list capacity.
            MaxToolPositions = 32;
            RampOffset90DegTool = -1;
            RampOffsetCylindricalTool = -1;
            RampOffset60DegTool = -1;
            init();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolHolderMagazine(int theMaxPositions)
        {
            // Negative limits fall back to 32. Unlike the parameterless constructor, this one
            // leaves the three ramp offsets at 0.
            if (theMaxPositions < 0)
                MaxToolPositions = 32;
            else
                m_MaxToolPositions = theMaxPositions;
            init();
        }
        #endregion Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void init()
        {
            // Only the first instance creates the static provider; later instances reuse it.
            if (FormatProvider == null)
            {
                FormatProvider = new NumberFormatInfo();
                FormatProvider.NumberDecimalSeparator = ".";
                FormatProvider.NumberGroupSeparator = ",";
                FormatProvider.NumberGroupSizes = new[] { 3 };
            }
            // Starts with an empty but defined list; the capacity only preallocates and adds no
            // spots, so Count is 0 until spots are added or read.
            m_Magazine = new List<ToolHolderMagazineSpot>(this.MaxToolPositions);
        }

        #region Indexers
        /// <summary>
        /// Gets/sets the tool holder-Magazine structure.
        /// </summary>
        [XmlIgnore]
        public ToolHolderMagazineSpot this[int theToolHolderId]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Holder ids are 1-based: id 1 reads list index 0, while 0, negative ids or ids
                // above Count throw IndexOutOfRangeException.
                if (theToolHolderId <= 0)
                    throw new IndexOutOfRangeException("Value out of range");
                if ((m_Magazine == null) || (theToolHolderId > m_Magazine.Count))
                    throw new IndexOutOfRangeException("Value exceeds actual defined tool holders");
                else
                    return m_Magazine[theToolHolderId - 1];
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The setter only replaces an existing spot and cannot grow the list, so new spots
                // must come through AddMagazineSpot or a file or XML load.
                if (theToolHolderId <= 0)
                    throw new IndexOutOfRangeException("Value out of range");
                if ((m_Magazine == null) || (theToolHolderId > m_Magazine.Count))
                    throw new IndexOutOfRangeException("Value exceeds actual defined tool holders");
                else
                    m_Magazine[theToolHolderId - 1] = value;
            }
        }

        /// <summary>
        /// Gets a value corresponding to the actual number of defined tool holders.
        /// </summary>
        [XmlIgnore]
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Magazine == null ? 0 : m_Magazine.Count; }
        }
        #endregion Indexers

        #region Nested properties (task-related)

        /// <summary>
        /// Gets whether the machine's tool holder magazine has positions defined.
        /// </summary>
        public bool IsMagazineDefined
        {
            // True even for an empty list; only a null list counts as undefined.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (m_Magazine != null); }
        }
        #endregion Nested properties (task-related)

        #region Support methods

        #region Serialization
        /// <summary>
        /// Serializer
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateToolHolder(XmlNode theToolHolderNode)
        {
            XmlSerializer cSerializer;
            XmlNodeReader cReader;
            ToolHolderMagazine cTemp;

            // The node must hold a ToolHolderMagazine root element, otherwise Deserialize throws
            // before this instance is touched. The temporary instance starts from the
            // parameterless constructor and then receives the serialized values.
            cReader = new XmlNodeReader(theToolHolderNode);
            cSerializer = new XmlSerializer(typeof(ToolHolderMagazine));
            cTemp = (ToolHolderMagazine)cSerializer.Deserialize(cReader);
            // Only the spot list and the position limit are taken over; this instance's ramp
            // offsets stay as they were.
            UnderlyingSpots = cTemp.UnderlyingSpots;
            MaxToolPositions = cTemp.MaxToolPositions;
        }
        #endregion Serialization

        #region Reading and writing of *.tls files
        /// <summary>
        /// Reads the tool holder content from a toolholder sprecific *.tls file.
        /// </summary>
        /// <param name="theTlsFile">The tool holder specific file.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result ReadTlsFile(string theTlsFile)
        {
            TextReader cReader = null;
            bool rc = false;
            try
            {
                // A missing file returns early and leaves the current spots untouched; from here
                // on any failure replaces them with an empty list.
                if (!File.Exists(theTlsFile))
                    return Result.ToolHolderTlsFileNotFound;
                cReader = new StreamReader(theTlsFile);
                m_Magazine = new List<ToolHolderMagazineSpot>(m_MaxToolPositions);
                string line = cReader.ReadLine();
                // The first spot is created before any line is examined, so even an empty file
                // yields one default spot and returns Ok.
                m_Magazine.Add(new ToolHolderMagazineSpot());
                // proc is set by a Y line, which closes a spot; the next recognised key then
                // starts a new spot, or stops reading once the list has reached
                // m_MaxToolPositions. Example with a limit of 2 and three blocks: the third Tool
                // line finds Count 2 and breaks, leaving two spots and returning Ok.
                bool proc = false;
                while (line != null)
                {
                    // The branch order matters because the tests are substring checks. "Tool[" is
                    // tested before the plain X and Y tests, so a tool line is never taken
                    // as a coordinate.
                    if (line.Contains("Tool["))
                    {
                        if (proc)
                        {
                            if (m_Magazine.Count >= m_MaxToolPositions)
                                break;
                            m_Magazine.Add(new ToolHolderMagazineSpot());
                            proc = false;
                        }
                        // The value is the text between the first and a possible second '='; the
                        // bracketed index is ignored, so spots are filled in file order. A line
                        // without '=' throws here and ends in the catch.
                        string[] par = line.Split('=');
                        m_Magazine[m_Magazine.Count - 1].Tool = par[1];
                        // A tool name sets a placeholder class id only if none is set yet or it is
                        // the empty-holder marker: the empty-holder name maps to EmptyToolHolder,
                        // any other name to UnknownToolInToolHolder. A later ClassIdMember line
                        // overrides it.
                        if (!string.IsNullOrEmpty(m_Magazine[m_Magazine.Count - 1].Tool) && (string.IsNullOrEmpty(m_Magazine[m_Magazine.Count - 1].ToolType_ClassId) || (m_Magazine[m_Magazine.Count - 1].ToolType_ClassId == ToolController.EmptyToolHolder)))
                        {
                            if (m_Magazine[m_Magazine.Count - 1].Tool == ToolController.EmptyToolHolder)
                                m_Magazine[m_Magazine.Count - 1].ToolType_ClassId = ToolController.EmptyToolHolder;
                            else
                                m_Magazine[m_Magazine.Count - 1].ToolType_ClassId = ToolController.UnknownToolInToolHolder;
                        }
                    }
                    else if (line.ToLowerInvariant().Contains("classidmember"))
                    {
                        if (proc)
                        {
                            if (m_Magazine.Count >= m_MaxToolPositions)
                                break;
                            m_Magazine.Add(new ToolHolderMagazineSpot());
                            proc = false;
                        }
                        // The key was matched case-insensitively, so the 'ClassIdMember' written
                        // by WriteTlsFile and other casings are all accepted.
                        string[] par = line.Split('=');
                        m_Magazine[m_Magazine.Count - 1].ToolType_ClassId = par[1];
                    }
                    else if (line.Contains("PresentCycle"))
                    {
                        if (proc)
                        {
                            if (m_Magazine.Count >= m_MaxToolPositions)
                                break;
                            m_Magazine.Add(new ToolHolderMagazineSpot());
                            proc = false;
                        }
                        string[] par = line.Split('=');
                        StringBuilder val = new StringBuilder(par[1]);
                        m_Magazine[m_Magazine.Count - 1].PresentCycle = (Convert.ToDouble(val.ToString(), FormatProvider));
                    }
                    else if (line.Contains("Opt_ZPosition"))
                    {
                        if (proc)
                        {
                            if (m_Magazine.Count >= m_MaxToolPositions)
                                break;
                            m_Magazine.Add(new ToolHolderMagazineSpot());
                            proc = false;
                        }
                        string[] par = line.Split('=');
                        StringBuilder val = new StringBuilder(par[1]);
                        m_Magazine[m_Magazine.Count - 1].Opt_ZPosition = Convert.ToDouble(val.ToString(), FormatProvider);
                    }
                    else if (line.Contains("X ") || line.Contains("X="))
                    {
                        if (proc)
                        {
                            if (m_Magazine.Count >= m_MaxToolPositions)
                                break;
                            m_Magazine.Add(new ToolHolderMagazineSpot());
                            proc = false;
                        }
                        string[] par = line.Split('=');
                        StringBuilder val = new StringBuilder(par[1]);
                        m_Magazine[m_Magazine.Count - 1].Position.X = Convert.ToDouble(val.ToString(), FormatProvider);
                    }
                    else if (line.Contains("Y ") || line.Contains("Y="))
                    {
                        if (proc)
                        {
                            if (m_Magazine.Count >= m_MaxToolPositions)
                                break;
                            m_Magazine.Add(new ToolHolderMagazineSpot());
                            proc = false;
                        }
                        string[] par = line.Split('=');
                        StringBuilder val = new StringBuilder(par[1]);
                        m_Magazine[m_Magazine.Count - 1].Position.Y = Convert.ToDouble(val.ToString(), FormatProvider);
                        // Y is the last key of a block, so only this branch sets proc and lets the
                        // next key start a new spot.
                        proc = true;
                    }
                    line = cReader.ReadLine();
                }
                rc = true;
            }
            catch (Exception)
            {
                // fallback in case of read error
                m_Magazine = new List<ToolHolderMagazineSpot>(m_MaxToolPositions);
                // Any read or parse error discards the partly read spots in favour of the empty
                // list above and makes the method return FileAccess.
                rc = false;
            }
            finally
            {
                if (cReader != null)
                    cReader.Close();
            }
            // Ok covers both a read to the end of the file and a read cut short by the position
            // limit.
            if (rc)
                return Result.Ok;
            return Result.FileAccess;
        }

        /// <summary>
        /// Writes the tool holder content to a toolholder specific *.tls file.
        /// </summary>
        /// <param name="theTlsFile">The tool holder specific file.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result WriteTlsFile(string theTlsFile)
        {
            TextWriter cWriter = null;

            Result retVal = Result.FileAccess;
            try
            {
                // StreamWriter creates or overwrites the file before any spot is written, so a
                // failure part-way leaves a partial file and returns FileWrite.
                cWriter = new StreamWriter(theTlsFile);

                for (int i = 0; i < m_Magazine.Count; i++)
                {
                    // Each spot becomes one block in the key order ReadTlsFile expects, ending
                    // with Y and a blank line; the bracketed index is 0-based and is not read
                    // back.
                    String line = String.Format("Tool[{0}]={1}", i, m_Magazine[i].Tool);
                    cWriter.WriteLine(line);

                    line = String.Format("ClassIdMember={0}", m_Magazine[i].ToolType_ClassId);
                    cWriter.WriteLine(line);
                    line = String.Format("PresentCycle={0}", m_Magazine[i].PresentCycle.ToString(FormatProvider));
                    cWriter.WriteLine(line);
                    line = String.Format("Opt_ZPosition={0}", m_Magazine[i].Opt_ZPosition.ToString(FormatProvider));
                    cWriter.WriteLine(line);
                    // Non-finite coordinates are replaced by 0 in the spot itself, not just in the
                    // output, so writing also changes the in-memory magazine.
                    if (!PritalioUtility.IsFinite(m_Magazine[i].Position.X))
                        m_Magazine[i].Position.X = 0;
                    line = String.Format("X={0}", m_Magazine[i].Position.X.ToString(FormatProvider));
                    cWriter.WriteLine(line);
                    if (!PritalioUtility.IsFinite(m_Magazine[i].Position.Y))
                        m_Magazine[i].Position.Y = 0;
                    line = String.Format("Y={0}", m_Magazine[i].Position.Y.ToString(FormatProvider));
                    cWriter.WriteLine(line);
                    line = string.Empty;
                    cWriter.WriteLine(line);
                }
                retVal = Result.Ok;
            }
            catch (Exception)
            {
                retVal = Result.FileWrite;
            }
            finally
            {
                if (cWriter != null)
                    cWriter.Close();
            }
            return retVal;
        }
        #endregion Reading and writing of *.tls files

        /// <summary>
        /// Gets the last defined tool holder content.
        /// </summary>
        public int LastDefinedPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                int pos;
                pos = -1;
                if (IsMagazineDefined)
                {
                    // Counts the leading spots with a positive X or Y; the first spot with both
                    // coordinates at or below 0 ends the scan. Example: spots at (5,0), (3,2),
                    // (0,0): pos stops at 1 and is incremented to 2, the 1-based id of the last
                    // positioned spot. If the first spot is unpositioned, or the list is empty or
                    // null, the result stays -1 rather than 0.
                    for (pos = -1; pos < m_Magazine.Count - 1; pos++)
                    {
                        if (m_Magazine[pos + 1].Position.X > 0)
                            continue;
                        if (m_Magazine[pos + 1].Position.Y > 0)
                            continue;
                        break;
                    }
                    if (pos > -1)
                        pos++;
                }
                return pos;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddMagazineSpot(ToolHolderMagazineSpot theToolHolderMagazineSpot)
        {
            // Creates the list on demand, so an undefined magazine becomes defined; the position
            // limit is not checked here.
            if (m_Magazine == null)
                m_Magazine = new List<ToolHolderMagazineSpot>();
            m_Magazine.Add(theToolHolderMagazineSpot);
        }

        /// <summary>
        /// Performs a deep copy.
        /// </summary>
        /// <param name="theInput">The original.</param>
        /// <param name="theOutput">The cloned value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeepCopy(ToolHolderMagazine theInput, out ToolHolderMagazine theOutput)
        {
            if (theInput == null)
                theOutput = null;
            else
            {
                // Constructing with the input limit also runs init, whose list is replaced just
                // below.
                theOutput = new ToolHolderMagazine(theInput.MaxToolPositions);
                if (theInput.m_Magazine == null)
                    theOutput.m_Magazine = null;
                else
                {
                    // Each spot is cloned through ToolHolderMagazineSpot.DeepCopy, so the copy
                    // holds its own spot objects rather than the input's.
                    theOutput.m_Magazine = new List<ToolHolderMagazineSpot>();

                    for (int i = 0; i < theInput.m_Magazine.Count; i++)
                    {
                        ToolHolderMagazineSpot cSpot;
                        ToolHolderMagazineSpot.DeepCopy(theInput.m_Magazine[i], out cSpot);
                        theOutput.m_Magazine.Add(cSpot);
                    }
                }
                // Copied directly, which also keeps a negative input limit that the constructor
                // would have replaced with 32.
                theOutput.m_MaxToolPositions = theInput.m_MaxToolPositions;
                theOutput.RampOffset60DegTool = theInput.RampOffset60DegTool;
                theOutput.RampOffset90DegTool = theInput.RampOffset90DegTool;
                theOutput.RampOffsetCylindricalTool = theInput.RampOffsetCylindricalTool;
            }
        }

        /// <summary>
        /// Checks the validity of the magazine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CheckValidity(PritalioController thePritalio)
        {
            if (thePritalio == null)
                return;
            // The limit can only shrink, and a negative controller value is ignored. Example:
            // limit 32, controller 24 and 30 spots leave a limit of 24 and remove the last six
            // spots.
            if (thePritalio.MaxToolPositions >= 0)
                m_MaxToolPositions = Math.Min(m_MaxToolPositions, thePritalio.MaxToolPositions);
            // Trims from the end so that lower holder ids keep their spots.
            while ((m_Magazine != null) && (m_Magazine.Count > m_MaxToolPositions))
                m_Magazine.RemoveAt(m_Magazine.Count - 1);
        }
        #endregion Support methods

        #region Overrides
        /// <summary>
        /// Converts the instance to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            if (!IsMagazineDefined)
                return "Undefined";
            return string.Format("Defined [{0}]", m_Magazine.Count);
        }
        #endregion Overrides

        #region tool magazine area
        /// <summary>
        /// The rectangle around the positions of the spots; null when no spot has a position.
        /// </summary>
        [XmlIgnore]
        public GALDELIO.Core.Utility.Maths.Rect2D Area
        {
            get
            {
                // Spots that are null or whose position fails Point2D.IsValid are skipped; the
                // first valid one seeds a zero-size rectangle at its position, and each later one
                // is passed to EnwrapThePoint to include it.
                GALDELIO.Core.Utility.Maths.Rect2D anArea = null;
                foreach (ToolHolderMagazineSpot aSpot in m_Magazine)
                {
                    if (aSpot == null || !GALDELIO.Core.Utility.Point2D.IsValid(aSpot.Position))
                        continue;
                    if (anArea == null)
                        anArea = new GALDELIO.Core.Utility.Maths.Rect2D(aSpot.Position.X, aSpot.Position.X, aSpot.Position.Y, aSpot.Position.Y);
                    else
                        anArea.EnwrapThePoint(aSpot.Position);
                }
                return anArea;
            }
        }
        #endregion

    }
}
