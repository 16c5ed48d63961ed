using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Laser;

namespace PowermapGraphic
{
	/// <summary>
	/// Chart of the beam's power map: one line per frequency, power over the second parameter.
	/// </summary>
	public class FormGraphic : Form
	{
		public delegate void UpdateValueDel(double theFrequency, double thePowerControlInput, double thePower);
		public event UpdateValueDel EvUpdateValue;

		private Chart m_pChart;

		public FormGraphic(IBeamIO pBeam)
		{
			m_pChart = new Chart();
			m_pChart.Dock = DockStyle.Fill;
			ChartArea area = new ChartArea();
			area.AxisX.Title = pBeam.Laser.PowerParam2Name;
			m_pChart.ChartAreas.Add(area);
			Controls.Add(m_pChart);

			int nCount = 0;
			pBeam.Powermap.GetNodeCount(ref nCount);
			for(int i = 0; i < nCount; i++)
			{
				PowermapNode node = new PowermapNode();
				pBeam.Powermap.GetNode(i, ref node);
				string strName = String.Format("{0:F2}", node.fFreq);
				Series series = m_pChart.Series.FirstOrDefault(x => x.Name == strName);
				if(series == null)
				{
					series = m_pChart.Series.Add(strName);
					series.ChartType = SeriesChartType.Line;
				}
				series.Points.AddXY(node.fParam2, node.fPower);
			}
		}
	}
}
