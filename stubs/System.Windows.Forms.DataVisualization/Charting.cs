// Stand-in for System.Windows.Forms.DataVisualization (the chart control), whose Mono copy is an
// unimplemented skeleton (adding a series or chart area throws NotImplementedException).
// It holds chart areas, series and their points as the data-logger window sets them, binds
// series to a data source, and draws each enabled series as a line over the chart's area.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, FastPoint, Line, FastLine, Column, Area }
    public enum ChartValueType { Auto, Double, Single, Int32, Int64, String, DateTime, Date, Time }
    public enum AxisType { Primary, Secondary }
    public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum BorderSkinStyle { None, Emboss, Raised, Sunken, FrameThin1 }
    public enum LightStyle { None, Simplistic, Realistic }
    public enum IntervalAutoMode { FixedCount, VariableCount }
    public enum DateTimeIntervalType { Auto, Number, Years, Months, Weeks, Days, Hours, Minutes, Seconds, Milliseconds, NotSet }
    public enum TextOrientation { Auto, Horizontal, Rotated90, Rotated270, Stacked }
    public enum LegendStyle { Column, Row, Table }
    public enum Docking { Top, Right, Bottom, Left }
    public enum ChartImageAlignmentStyle { TopLeft, Top, TopRight, Right, BottomRight, Bottom, BottomLeft, Left, Center }
    public enum StartFromZero { Auto, Yes, No }
    public enum LegendSeparatorStyle { None, Line, ThickLine, DoubleLine, DashLine, DotLine, GradientLine, ThickGradientLine }

    public class ChartNamedElement
    {
        public string Name { get; set; }
    }

    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement, new()
    {
        public T this[string name] => this.First(e => e.Name == name);

        public T Add(string name)
        {
            T element = new T { Name = name };
            Add(element);
            return element;
        }
    }

    public class ElementPosition
    {
        public bool Auto { get; set; } = true;
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public class BorderSkin { public BorderSkinStyle SkinStyle { get; set; } }

    public class Grid { public Color LineColor { get; set; } }

    public class LabelStyle
    {
        public Font Font { get; set; }
        public string Format { get; set; }
        public bool IsStaggered { get; set; }
    }

    public class AxisScrollBar
    {
        public Color BackColor { get; set; }
        public Color ButtonColor { get; set; }
        public Color LineColor { get; set; }
        public bool IsPositionedInside { get; set; }
        public double Size { get; set; }
    }

    public class AxisScaleBreakStyle
    {
        public bool Enabled { get; set; }
        public StartFromZero StartFromZero { get; set; }
    }

    public class AxisScaleView
    {
        public double Position { get; set; } = double.NaN;
        public double Size { get; set; } = double.NaN;
        public DateTimeIntervalType SizeType { get; set; }
        public double MinSize { get; set; }
        public DateTimeIntervalType MinSizeType { get; set; }
        public double SmallScrollMinSize { get; set; }
        public DateTimeIntervalType SmallScrollMinSizeType { get; set; }
        public DateTimeIntervalType SmallScrollSizeType { get; set; }
        public bool Zoomable { get; set; }

        public void Scroll(double newPosition) => Position = newPosition;

        public void Scroll(DateTime newPosition) => Position = newPosition.ToOADate();
    }

    public class Axis
    {
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public bool IsStartedFromZero { get; set; } = true;
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();
        public Color LineColor { get; set; }
        public Grid MajorGrid { get; set; } = new Grid();
        public double Maximum { get; set; } = double.NaN;
        public double Minimum { get; set; } = double.NaN;
        public AxisScaleBreakStyle ScaleBreakStyle { get; set; } = new AxisScaleBreakStyle();
        public AxisScaleView ScaleView { get; set; } = new AxisScaleView();
        public AxisScrollBar ScrollBar { get; set; } = new AxisScrollBar();
        public TextOrientation TextOrientation { get; set; }
        public string Title { get; set; }
    }

    public class Cursor
    {
        public double Interval { get; set; } = 1;
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int Inclination { get; set; }
        public bool IsClustered { get; set; }
        public bool IsRightAngleAxes { get; set; }
        public LightStyle LightStyle { get; set; }
        public int Perspective { get; set; }
        public int PointDepth { get; set; }
        public int Rotation { get; set; }
        public int WallWidth { get; set; }
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea() { }

        public ChartArea(string name) { Name = name; }

        public ChartArea3DStyle Area3DStyle { get; set; } = new ChartArea3DStyle();
        public Axis AxisX { get; set; } = new Axis();
        public Axis AxisX2 { get; set; } = new Axis();
        public Axis AxisY { get; set; } = new Axis();
        public Axis AxisY2 { get; set; } = new Axis();
        public Color BackColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BackSecondaryColor { get; set; }
        public Color BorderColor { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public Cursor CursorX { get; set; } = new Cursor();
        public Cursor CursorY { get; set; } = new Cursor();
        public ElementPosition Position { get; set; } = new ElementPosition();
        public Color ShadowColor { get; set; }
    }

    public class DataPoint
    {
        public DataPoint() { }

        public DataPoint(double xValue, double yValue) { XValue = xValue; YValues = new[] { yValue }; }

        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];
    }

    public class DataPointCustomProperties
    {
        public int BorderWidth { get; set; } = 1;
        public Color Color { get; set; }
        public Color LabelBorderColor { get; set; }
        public string LegendText { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }

        public int AddXY(object xValue, params object[] yValue) => AddXY(ToDouble(xValue), ToDouble(yValue[0]));

        internal static double ToDouble(object value) => value is DateTime time ? time.ToOADate() : value == null ? double.NaN : Convert.ToDouble(value);
    }

    public class Series : ChartNamedElement
    {
        public Series() { }

        public Series(string name) { Name = name; }

        public string ChartArea { get; set; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public Color Color { get; set; }
        public DataPointCustomProperties EmptyPointStyle { get; set; } = new DataPointCustomProperties();
        public bool Enabled { get; set; } = true;
        public bool IsXValueIndexed { get; set; }
        public string Legend { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
        public string XValueMember { get; set; }
        public ChartValueType XValueType { get; set; }
        public AxisType YAxisType { get; set; }
        public string YValueMembers { get; set; }
        public ChartValueType YValueType { get; set; }
    }

    public class Legend : ChartNamedElement
    {
        public StringAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public ChartImageAlignmentStyle BackImageAlignment { get; set; }
        public string DockedToChartArea { get; set; }
        public Docking Docking { get; set; } = Docking.Right;
        public Font Font { get; set; }
        public LegendSeparatorStyle HeaderSeparator { get; set; }
        public Color HeaderSeparatorColor { get; set; }
        public bool IsTextAutoFit { get; set; } = true;
        public LegendSeparatorStyle ItemColumnSeparator { get; set; }
        public LegendStyle LegendStyle { get; set; } = LegendStyle.Table;
        public float MaximumAutoSize { get; set; } = 50;
        public ElementPosition Position { get; set; } = new ElementPosition();
        public string Title { get; set; }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea> { }

    public class SeriesCollection : ChartNamedElementCollection<Series> { }

    public class LegendCollection : ChartNamedElementCollection<Legend> { }

    public class Chart : Control, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private static readonly Color[] ourPalette = { Color.Blue, Color.Green, Color.Red, Color.Orange, Color.Purple, Color.Brown };

        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public LegendCollection Legends { get; } = new LegendCollection();
        public object DataSource { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BackSecondaryColor { get; set; }
        public BorderSkin BorderSkin { get; set; } = new BorderSkin();
        public Color BorderlineColor { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public int BorderlineWidth { get; set; } = 1;

        /// <summary>
        /// Refills the points of every series that names its members from the data source.
        /// </summary>
        public void DataBind()
        {
            if (!(DataSource is IEnumerable items)) return;
            foreach (Series series in Series.Where(s => !string.IsNullOrEmpty(s.XValueMember) && !string.IsNullOrEmpty(s.YValueMembers)))
            {
                series.Points.Clear();
                foreach (object item in items)
                {
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                    object y = properties[series.YValueMembers]?.GetValue(item);
                    if (y != null) series.Points.AddXY(DataPointCollection.ToDouble(properties[series.XValueMember]?.GetValue(item)), Convert.ToDouble(y));
                }
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var points = Series.Where(s => s.Enabled).SelectMany(s => s.Points).ToList();
            if (points.Count < 2) return;
            double minX = points.Min(p => p.XValue), maxX = points.Max(p => p.XValue);
            double minY = points.Min(p => p.YValues[0]), maxY = points.Max(p => p.YValues[0]);
            float w = Math.Max(1, ClientSize.Width - 1), h = Math.Max(1, ClientSize.Height - 1);
            for (int i = 0; i < Series.Count; i++)
            {
                Series series = Series[i];
                if (!series.Enabled || series.Points.Count < 2) continue;
                PointF[] line = series.Points.Select(p => new PointF(
                    (float)(maxX > minX ? (p.XValue - minX) / (maxX - minX) * w : 0),
                    (float)(maxY > minY ? h - (p.YValues[0] - minY) / (maxY - minY) * h : h / 2))).ToArray();
                using (var pen = new Pen(series.Color.IsEmpty ? ourPalette[i % ourPalette.Length] : series.Color))
                    e.Graphics.DrawLines(pen, line);
            }
        }
    }
}
