/*
 * Static helpers that each take the object to change as a plain object, cast it to the charting
 * type they expect, and assign or read one property. The getters return a nested part of a chart,
 * such as the border skin, 3D style, axes, label style, grid, scale view, scroll bar, cursors,
 * position, legends or area collection. Those results are reference objects owned by their parent,
 * so the matching setters applied to them change the chart itself. Styling a chart therefore means
 * chaining a getter into one or more setters, with the color helpers supplying the values. Every
 * method is marked NoInlining, so the JIT keeps each one as a separate call.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Device.SyreDex
{
	public partial class FormSyreDex : Form, IGUI
	{
		/// <summary>
		/// Casting a null target to Chart succeeds, and the assignment then throws
		/// NullReferenceException. A target of any other type throws InvalidCastException at the
		/// cast. Every helper below behaves the same way for its own target type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartBackGradientStyle(object target, GradientStyle value)
		{
			((Chart)target).BackGradientStyle = value;
		}

		/// <summary>
		/// Unlike its neighbours, this casts to Control, so it accepts any Windows Forms control, a
		/// Chart included.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlBackgroundImageLayout(object target, ImageLayout value)
		{
			((Control)target).BackgroundImageLayout = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartBackSecondaryColor(object target, Color value)
		{
			((Chart)target).BackSecondaryColor = value;
		}

		/// <summary>
		/// Alpha is fixed at 255, so the color is fully opaque. Each component must lie in 0–255 or
		/// Color.FromArgb throws ArgumentException. For example, (255, 0, 0) gives opaque red.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color CreateRgbColor(int red, int green, int blue)
		{
			return Color.FromArgb(red, green, blue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartBorderlineColor(object target, Color value)
		{
			((Chart)target).BorderlineColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartBorderlineDashStyle(object target, ChartDashStyle value)
		{
			((Chart)target).BorderlineDashStyle = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartBorderlineWidth(object target, int value)
		{
			((Chart)target).BorderlineWidth = value;
		}

		/// <summary>
		/// The result is returned as object and is meant to be passed as the target of
		/// SetBorderSkinStyle, which casts it back to BorderSkin.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartBorderSkin(object target)
		{
			return ((Chart)target).BorderSkin;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBorderSkinStyle(object target, BorderSkinStyle value)
		{
			((BorderSkin)target).SkinStyle = value;
		}

		/// <summary>
		/// The returned ChartArea3DStyle is the target for the SetArea3D* helpers that follow.
		/// Because it is the area's own style object, changes made through it apply to that area.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartArea3DStyle(object target)
		{
			return ((ChartArea)target).Area3DStyle;
		}

		/// <summary>
		/// This and the following SetArea3D* setters cast to ChartArea3DStyle, so their target must
		/// come from GetChartArea3DStyle rather than from the ChartArea itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetArea3DInclination(object target, int value)
		{
			((ChartArea3DStyle)target).Inclination = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetArea3DIsClustered(object target, bool value)
		{
			((ChartArea3DStyle)target).IsClustered = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetArea3DRightAngleAxes(object target, bool value)
		{
			((ChartArea3DStyle)target).IsRightAngleAxes = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetArea3DLightStyle(object target, LightStyle value)
		{
			((ChartArea3DStyle)target).LightStyle = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetArea3DPerspective(object target, int value)
		{
			((ChartArea3DStyle)target).Perspective = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetArea3DPointDepth(object target, int value)
		{
			((ChartArea3DStyle)target).PointDepth = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetArea3DRotation(object target, int value)
		{
			((ChartArea3DStyle)target).Rotation = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetArea3DWallWidth(object target, int value)
		{
			((ChartArea3DStyle)target).WallWidth = value;
		}

		/// <summary>
		/// This returns the primary X axis. That Axis is the target for the SetAxis* setters and
		/// for GetAxisLabelStyle, GetAxisMajorGrid, GetAxisScaleView and GetAxisScrollBar.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartAreaAxisX(object target)
		{
			return ((ChartArea)target).AxisX;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAxisIntervalAutoMode(object target, IntervalAutoMode value)
		{
			((Axis)target).IntervalAutoMode = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAxisLabelAutoFit(object target, bool value)
		{
			((Axis)target).IsLabelAutoFit = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAxisStartedFromZero(object target, bool value)
		{
			((Axis)target).IsStartedFromZero = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAxisLabelStyle(object target)
		{
			return ((Axis)target).LabelStyle;
		}

		/// <summary>
		/// The value is cast to Font. A null passes the cast unchanged, and any other type throws
		/// InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelStyleFont(object target, object value)
		{
			((LabelStyle)target).Font = (Font)value;
		}

		/// <summary>
		/// The string is a .NET format string applied to axis values. For example, "N2" renders
		/// 3.14159 as "3.14".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelStyleFormat(object target, object value)
		{
			((LabelStyle)target).Format = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelStyleStaggered(object target, bool value)
		{
			((LabelStyle)target).IsStaggered = value;
		}

		/// <summary>
		/// Alpha comes first, and all four values must be within 0–255. For example, (128, 0, 0,
		/// 255) gives a roughly half-transparent blue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color CreateArgbColor(int alpha, int red, int green, int blue)
		{
			return Color.FromArgb(alpha, red, green, blue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAxisLineColor(object target, Color value)
		{
			((Axis)target).LineColor = value;
		}

		/// <summary>
		/// The returned Grid is the target of SetGridLineColor, which colors the major grid lines
		/// of that axis.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAxisMajorGrid(object target)
		{
			return ((Axis)target).MajorGrid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridLineColor(object target, Color value)
		{
			((Grid)target).LineColor = value;
		}

		/// <summary>
		/// The returned AxisScaleView holds the axis zoom and scroll view. It is the target for the
		/// SetScaleView* helpers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAxisScaleView(object target)
		{
			return ((Axis)target).ScaleView;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScaleViewSizeType(object target, DateTimeIntervalType value)
		{
			((AxisScaleView)target).SizeType = value;
		}

		/// <summary>
		/// This number is read in the units chosen by SetScaleViewSmallScrollMinSizeType. For
		/// example, a value of 5 with DateTimeIntervalType.Minutes means five minutes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScaleViewSmallScrollMinSize(object target, double value)
		{
			((AxisScaleView)target).SmallScrollMinSize = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScaleViewSmallScrollMinSizeType(object target, DateTimeIntervalType value)
		{
			((AxisScaleView)target).SmallScrollMinSizeType = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScaleViewSmallScrollSizeType(object target, DateTimeIntervalType value)
		{
			((AxisScaleView)target).SmallScrollSizeType = value;
		}

		/// <summary>
		/// The returned AxisScrollBar belongs to this axis. It is the target for the SetScrollBar*
		/// helpers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAxisScrollBar(object target)
		{
			return ((Axis)target).ScrollBar;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScrollBarBackColor(object target, Color value)
		{
			((AxisScrollBar)target).BackColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScrollBarButtonColor(object target, Color value)
		{
			((AxisScrollBar)target).ButtonColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScrollBarPositionedInside(object target, bool value)
		{
			((AxisScrollBar)target).IsPositionedInside = value;
		}

		/// <summary>
		/// Color.Blue is returned as a value for setters such as SetScrollBarLineColor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetBlueColor()
		{
			return Color.Blue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScrollBarLineColor(object target, Color value)
		{
			((AxisScrollBar)target).LineColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScrollBarSize(object target, double value)
		{
			((AxisScrollBar)target).Size = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAxisTextOrientation(object target, TextOrientation value)
		{
			((Axis)target).TextOrientation = value;
		}

		/// <summary>
		/// The cast to string lets callers pass the title as object. A null passes the cast
		/// unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAxisTitle(object target, object value)
		{
			((Axis)target).Title = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartAreaAxisY(object target)
		{
			return ((ChartArea)target).AxisY;
		}

		/// <summary>
		/// MinSizeType sets the units in which SetScaleViewMinSize's number is read, in the same
		/// way as the small-scroll pair above.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScaleViewMinSizeType(object target, DateTimeIntervalType value)
		{
			((AxisScaleView)target).MinSizeType = value;
		}

		/// <summary>
		/// This returns the secondary Y axis. It takes the same Axis helpers as AxisX and AxisY.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartAreaAxisY2(object target)
		{
			return ((ChartArea)target).AxisY2;
		}

		/// <summary>
		/// Axis.Maximum defaults to double.NaN, which means automatic. Assigning a number fixes the
		/// upper bound instead of letting the chart compute it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAxisMaximum(object target, double value)
		{
			((Axis)target).Maximum = value;
		}

		/// <summary>
		/// This works like SetAxisMaximum for the lower bound. Setting Minimum 0 and Maximum 100,
		/// for example, pins the visible range to 0–100.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAxisMinimum(object target, double value)
		{
			((Axis)target).Minimum = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScaleViewMinSize(object target, double value)
		{
			((AxisScaleView)target).MinSize = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartAreaBackColor(object target, Color value)
		{
			((ChartArea)target).BackColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartAreaBackGradientStyle(object target, GradientStyle value)
		{
			((ChartArea)target).BackGradientStyle = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartAreaBackSecondaryColor(object target, Color value)
		{
			((ChartArea)target).BackSecondaryColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartAreaBorderColor(object target, Color value)
		{
			((ChartArea)target).BorderColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartAreaBorderDashStyle(object target, ChartDashStyle value)
		{
			((ChartArea)target).BorderDashStyle = value;
		}

		/// <summary>
		/// The returned cursor is the target for the SetCursor* helpers. The cast there is fully
		/// qualified because System.Windows.Forms also defines a Cursor type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartAreaCursorX(object target)
		{
			return ((ChartArea)target).CursorX;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCursorIntervalType(object target, DateTimeIntervalType value)
		{
			((System.Windows.Forms.DataVisualization.Charting.Cursor)target).IntervalType = value;
		}

		/// <summary>
		/// IsUserEnabled lets the user move the cursor with the mouse. IsUserSelectionEnabled, set
		/// by the next helper, lets the user drag a range selection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCursorUserEnabled(object target, bool value)
		{
			((System.Windows.Forms.DataVisualization.Charting.Cursor)target).IsUserEnabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCursorUserSelectionEnabled(object target, bool value)
		{
			((System.Windows.Forms.DataVisualization.Charting.Cursor)target).IsUserSelectionEnabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartAreaCursorY(object target)
		{
			return ((ChartArea)target).CursorY;
		}

		/// <summary>
		/// ChartNamedElement is the base of ChartArea, Legend and Series. The name set here is the
		/// string that SetSeriesChartArea, SetSeriesLegend and SetLegendDockedToChartArea use to
		/// refer to an element.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartNamedElementName(object target, object value)
		{
			((ChartNamedElement)target).Name = (string)value;
		}

		/// <summary>
		/// ElementPosition values are percentages of the chart's size. For example, X 0 and Width
		/// 50 place the area across the left half of the chart.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartAreaPosition(object target)
		{
			return ((ChartArea)target).Position;
		}

		/// <summary>
		/// Auto lets the chart lay the element out itself. The X, Y, Width and Height setters below
		/// give explicit percentage coordinates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetElementPositionAuto(object target, bool value)
		{
			((ElementPosition)target).Auto = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetElementPositionHeight(object target, float value)
		{
			((ElementPosition)target).Height = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetElementPositionWidth(object target, float value)
		{
			((ElementPosition)target).Width = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetElementPositionX(object target, float value)
		{
			((ElementPosition)target).X = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetElementPositionY(object target, float value)
		{
			((ElementPosition)target).Y = value;
		}

		/// <summary>
		/// Color.Transparent has alpha 0. As a shadow color, it keeps the shadow from showing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetTransparentColor()
		{
			return Color.Transparent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartAreaShadowColor(object target, Color value)
		{
			((ChartArea)target).ShadowColor = value;
		}

		/// <summary>
		/// This returns the chart's ChartAreaCollection, the collection to which configured areas
		/// are added.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartAreas(object target)
		{
			return ((Chart)target).ChartAreas;
		}

		/// <summary>
		/// The data source is read by series whose XValueMember names one of its fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartDataSource(object target, object value)
		{
			((Chart)target).DataSource = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendAlignment(object target, StringAlignment value)
		{
			((Legend)target).Alignment = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendBackColor(object target, Color value)
		{
			((Legend)target).BackColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendBackGradientStyle(object target, GradientStyle value)
		{
			((Legend)target).BackGradientStyle = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendBackImageAlignment(object target, ChartImageAlignmentStyle value)
		{
			((Legend)target).BackImageAlignment = value;
		}

		/// <summary>
		/// The string must match the Name of a ChartArea in the same chart, as set through
		/// SetChartNamedElementName.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendDockedToChartArea(object target, object value)
		{
			((Legend)target).DockedToChartArea = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendDocking(object target, Docking value)
		{
			((Legend)target).Docking = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendFont(object target, object value)
		{
			((Legend)target).Font = (Font)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendHeaderSeparator(object target, LegendSeparatorStyle value)
		{
			((Legend)target).HeaderSeparator = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendHeaderSeparatorColor(object target, Color value)
		{
			((Legend)target).HeaderSeparatorColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendTextAutoFit(object target, bool value)
		{
			((Legend)target).IsTextAutoFit = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendItemColumnSeparator(object target, LegendSeparatorStyle value)
		{
			((Legend)target).ItemColumnSeparator = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendStyle(object target, LegendStyle value)
		{
			((Legend)target).LegendStyle = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendMaximumAutoSize(object target, float value)
		{
			((Legend)target).MaximumAutoSize = value;
		}

		/// <summary>
		/// The legend's ElementPosition takes the same SetElementPosition* helpers, in percentages
		/// of the chart.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLegendPosition(object target)
		{
			return ((Legend)target).Position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendTitle(object target, object value)
		{
			((Legend)target).Title = (string)value;
		}

		/// <summary>
		/// This returns the chart's LegendCollection, into which configured legends are placed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartLegends(object target)
		{
			return ((Chart)target).Legends;
		}

		/// <summary>
		/// DataPointCustomProperties is the base of both Series and DataPoint. This helper and the
		/// other SetDataPoint* helpers therefore accept either one, or an EmptyPointStyle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDataPointBorderWidth(object target, int value)
		{
			((DataPointCustomProperties)target).BorderWidth = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSeriesChartArea(object target, object value)
		{
			((Series)target).ChartArea = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSeriesChartType(object target, SeriesChartType value)
		{
			((Series)target).ChartType = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDataPointColor(object target, Color value)
		{
			((DataPointCustomProperties)target).Color = value;
		}

		/// <summary>
		/// EmptyPointStyle is a DataPointCustomProperties, so the SetDataPoint* setters style how
		/// empty points in this series are drawn.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSeriesEmptyPointStyle(object target)
		{
			return ((Series)target).EmptyPointStyle;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDataPointLabelBorderColor(object target, Color value)
		{
			((DataPointCustomProperties)target).LabelBorderColor = value;
		}

		/// <summary>
		/// This links the series to a legend by name. The string must equal the Name of a legend in
		/// the chart.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSeriesLegend(object target, object value)
		{
			((Series)target).Legend = (string)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDataPointLegendText(object target, object value)
		{
			((DataPointCustomProperties)target).LegendText = (string)value;
		}

		/// <summary>
		/// This names the field of the chart's DataSource that supplies X values when data is
		/// bound. The cast lets callers pass the name as object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSeriesXValueMember(object target, object value)
		{
			((Series)target).XValueMember = (string)value;
		}
	}
}
