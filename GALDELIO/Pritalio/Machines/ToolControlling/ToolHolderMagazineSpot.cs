/*
 * Holds one magazine spot's data (a Point2D position, tool name, tool instance GUID, tool type
 * class id, present cycle, optional Z position and ramp offset) as plain properties that
 * XmlSerializer can read and write under the ToolHolderMagazineSpot root. The constructor sets
 * every field to zero, empty or ToolController.EmptyToolHolder, and DeepCopy builds a copy that
 * does not share the Position object with its source.
 */
using System;
using System.Xml.Serialization;
using GALDELIO.Core.Utility;
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
[ComVisible(false)]
[XmlRoot("ToolHolderMagazineSpot")]
public class ToolHolderMagazineSpot
{
    private GALDELIO.Core.Utility.Point2D m_Position;
    private String m_Tool = "";
    private string m_ToolInstance_GUID = "";
    private double m_PresentCycle;
    private double m_Opt_ZPosition;
    private double m_OffsetOnRamp_mm = 0;
    /// <summary>
    /// A new spot's type id starts as ToolController.EmptyToolHolder rather than an empty string,
    /// both here and in the constructor.
    /// </summary>
    private string m_ToolType_ClassId = ToolController.EmptyToolHolder;

    #region properties
    public GALDELIO.Core.Utility.Point2D Position
    {
        get { return this.m_Position; }
        set { m_Position = value; }
    }

    public String Tool
    {
        get { return this.m_Tool; }
        set { m_Tool = value; }
    }

    public double PresentCycle
    {
        get { return this.m_PresentCycle; }
        set { this.m_PresentCycle = value; }
    }

    public double Opt_ZPosition
    {
        get { return this.m_Opt_ZPosition; }
        set { this.m_Opt_ZPosition = value; }
    }

    public string ToolType_ClassId
    {
        get { return this.m_ToolType_ClassId; }
        set { this.m_ToolType_ClassId = value; }
    }

	public string ToolInstance_GUID
    {
        get { return this.m_ToolInstance_GUID; }
        set { this.m_ToolInstance_GUID = value; }
    }

    public double OffsetOnRamp_mm
    {
        get { return this.m_OffsetOnRamp_mm; }
        set { this.m_OffsetOnRamp_mm = value; }
    }

    #region XML Serialization
    /// <summary>
    /// Returns true only when the offset's magnitude exceeds 0.001, so 0.0005 or -0.0008 gives
    /// false and 0.002 gives true.
    /// </summary>
    public bool ShouldSerializeOffsetOnRampForThisTool_mm()
    {
        return Math.Abs(this.m_OffsetOnRamp_mm) > 0.001;
    }
    #endregion

    #endregion

    #region constructors

    /// <summary>
    /// Default Constructor
    /// </summary>
    public ToolHolderMagazineSpot()
    {
        this.m_Position = new Point2D(0, 0);
        this.m_ToolInstance_GUID = "";
        this.m_Tool = "";
        this.m_PresentCycle = 0;
        this.m_Opt_ZPosition = 0;        
        this.m_OffsetOnRamp_mm = 0;
        this.m_ToolType_ClassId = ToolController.EmptyToolHolder;
    }

    #endregion


    #region methods


    /// <summary>
    /// Copies all the memebers of theInput into theOutput
    /// </summary>
    public static void DeepCopy(ToolHolderMagazineSpot theInput, out ToolHolderMagazineSpot theOutput)
    {
        // A null input yields a null output rather than an exception or a default spot.
        if (theInput == null)
        {
            theOutput = null;
        }
        else
        {
            // The constructor's defaults are overwritten field by field below, so every field ends
            // up matching the input.
            theOutput = new ToolHolderMagazineSpot();
            theOutput.m_ToolInstance_GUID = theInput.m_ToolInstance_GUID;

            //deepcopy Point2D
            Point2D point = new Point2D();
            // A fresh Point2D receives the values, so moving the copy's position later leaves the
            // source unchanged; a null position stays null.
            if (theInput.m_Position != null)
            {
                theInput.m_Position.CopyValuesTo(ref point);
                theOutput.m_Position = point;
            }
            else
            {
                theOutput.m_Position = null;
            }

            // Strings and doubles are assigned directly, since strings are immutable and doubles
            // are value types.
            theOutput.m_Tool = theInput.m_Tool;
            theOutput.m_PresentCycle = theInput.m_PresentCycle;
            theOutput.m_Opt_ZPosition = theInput.m_Opt_ZPosition;
            theOutput.m_OffsetOnRamp_mm = theInput.m_OffsetOnRamp_mm;
            theOutput.m_ToolType_ClassId = theInput.m_ToolType_ClassId;
        }
    }

    #endregion
}
}
