namespace GALDELIO.Core.ToolLibrary.Deprecated
{
  using System;
  using System.Collections.Generic;
  using System.Xml.Serialization;
  using System.Drawing.Drawing2D;
  using System.Drawing;
  using GALDELIO.Core.Client.IContracts.Enumerations.Type;

  [Serializable()]
  [System.Xml.Serialization.XmlInclude(typeof(Tool))]
  public class Tool
  {
    protected List<ToolTask> myTasks;
    protected String myName;
    protected String myDescription;
    protected String m_UniqueID;
    protected ToolType m_ToolType;
    protected String m_Note;
    protected Int32 m_priority;
    private Color m_color;
    private Double m_Overlap_mm;
    private Double m_FluteLength_mm;
    private Double m_Diameter_mm;
    private Double m_DiameterMax_mm;
    private Double m_DiameterMin_mm;
    private Double m_DiameterStep_mm;
    private Double m_Length_mm;
    private String m_ClassID;
    private String m_IConID;
    private ToolShapeType m_ToolShapeAngle;
    private Double m_ThresholdLifeCycle_AdjustmentIncrease;
    private Double m_AdjustmentIncrease_Step;

    /// <summary>
    /// An unnamed tool without tasks; the XML reader fills it in.
    /// </summary>
    public Tool() : this(null, false) {
    }

    public Tool(String theName, bool isWithTask) {
      myName = theName;
      m_ToolShapeAngle = ToolShapeType.StandardToolAngle;
      myTasks = new List<ToolTask>();

      if (isWithTask)
        TasksList.Add(new ToolTask(0));
    }

    public override string ToString() {
      return Name;
    }

    /// <summary>
    /// copies all values of this tool, including the ID, into the given tool
    /// </summary>
    /// <param name="theTool">tool to get information</param>
    public void Copy(Tool theTool) {
      theTool.Name = Name;
      theTool.Overlap_mm = m_Overlap_mm; 
      theTool.Type = Type;
      theTool.Description = Description;
      theTool.myTasks = new List<ToolTask>(myTasks.Count);
      CopyPritalioTool(theTool);
      theTool.UniqueID = UniqueID;
      theTool.ClassID = ClassID;
      theTool.Description = Description;
      theTool.Color = Color;
      theTool.Note = Note;
      theTool.Priority = Priority;

      foreach (ToolTask oTask in myTasks) {
        ToolTask oNewTask = new ToolTask(0);
        oTask.Copy(oNewTask);
        theTool.myTasks.Add(oNewTask);
      } // next Task
    } // method: Copy

    [XmlElement("Task")]
    public List<ToolTask> TasksList {
      get {
        return myTasks;
      }
      set {
        myTasks = value;
      }
    } // property: TasksList

    public String Name {
      get {
        return myName;
      }
      set {
        myName = value;
      }
    } // property: Name

    public String Description {
      get {
        return myDescription;
      } // get()
      set {
        myDescription = value;
      } // set()
    } // property: Description

    public String UniqueID {
      get {
        return m_UniqueID;
      } // get()
      set {
        m_UniqueID = value;
      } // set()
    }

    public ToolType Type {
      get {
        return m_ToolType;
      }
      set {
        m_ToolType = value;
      }
    }

    public int Priority {
      get {
        return m_priority;
      } // get()
      set {
        m_priority = value;
      } // set()
    } // property: Priority

    public String Note {
      get {
        return m_Note;
      } // get()
      set {
        m_Note = value;
      } // set()
    } // property: Note

    [XmlIgnore()]
    public Color Color {
      get {
        return m_color;
      } // get()
      set {
        m_color = value;
      } // set()
    } // property: Color

    public Int32 ColorRGB {
      get {
        return m_color.ToArgb();
      } // get()
      set {
        m_color = Color.FromArgb(value);
      } // set()
    }

    public Double Overlap_mm {
      get {
        return m_Overlap_mm;
      }
      set {
        m_Overlap_mm = value;
      }
    }

    protected void CopyPritalioTool(Tool theTool) {
      theTool.Diameter_mm = m_Diameter_mm;
      theTool.DiameterMax_mm = m_DiameterMax_mm;
      theTool.DiameterMin_mm = m_DiameterMin_mm;
      theTool.DiameterStep_mm = m_DiameterStep_mm;
      theTool.ToolLength_mm = m_Length_mm;
      theTool.FluteLength_mm = m_FluteLength_mm;
      theTool.ClassID = m_ClassID;
      theTool.IConID = m_IConID;
      theTool.ToolShapeAngle = ToolShapeAngle;
      theTool.AdjustmentIncrease_Step = m_AdjustmentIncrease_Step;
      theTool.m_ThresholdLifeCycle_AdjustmentIncrease = m_ThresholdLifeCycle_AdjustmentIncrease;

    } // method: CopyPritalioTool


    public double Diameter_mm {
      get {
        return m_Diameter_mm;
      }
      set {
        m_Diameter_mm = value;
      } //  set()
    } // property: Diameter

    public double DiameterMax_mm {
      get {
        return m_DiameterMax_mm;
      }
      set {
        m_DiameterMax_mm = value;
      } //  set()
    } // property: DiameterMax

    public double DiameterMin_mm {
      get {
        return m_DiameterMin_mm;
      }
      set {
        m_DiameterMin_mm = value;
      } //  set()
    } // property: DiameterMin

    public double DiameterStep_mm {
      get {
        return m_DiameterStep_mm;
      }
      set {
        m_DiameterStep_mm = value;
      } //  set()
    } // property: DiameterStep

    public double ToolLength_mm {
      get {
        return m_Length_mm;
      }
      set {
        m_Length_mm = value;
      } //  set()
    } // property: Length

    public double FluteLength_mm {
      get {
        return m_FluteLength_mm;
      }
      set {
        m_FluteLength_mm = value;
      }
    } // property: FluteLength

    public String ClassID {
      get {
        return m_ClassID;
      }
      set {
        m_ClassID = value;
      } // set()
    } // property: ClassID

    internal String IConID {
      get {
        return m_IConID;
      }
      set {
        m_IConID = value;
      }
    } // property: IconID

    public ToolShapeType ToolShapeAngle {
      get {
        return m_ToolShapeAngle;
      }
      set {
        m_ToolShapeAngle = value;
      }
    } // Property ToolShapeAngle

    public double ThresholdLifeCycle_AdjustmentIncrease {
      get {
        return m_ThresholdLifeCycle_AdjustmentIncrease;
      } // get()
      set {
        value = m_ThresholdLifeCycle_AdjustmentIncrease; // read_only
      } // set()
    }


    public Double AdjustmentIncrease_Step {
      get {
        return m_AdjustmentIncrease_Step;
      }
      set {
        m_AdjustmentIncrease_Step = value;
      }
    } // AdjustmentIncrease_Step

  } // class: Tool
} // namespace
