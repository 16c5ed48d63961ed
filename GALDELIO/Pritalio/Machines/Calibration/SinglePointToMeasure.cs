/*
 * Holds one calibration target position in millimetres, an offset difference and the list of
 * values measured for it. The constructor gives every field a new, empty value. DeepCopy builds a
 * second instance by copying both points and each measured value into newly created objects.
 */
using System.Collections.Generic;



using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	public class SinglePointToMeasure
	{
		private Point2D m_PointToMeasure_mm;

		private Point2D m_PointToComeFrom_Difference_mm;

		private List<Point2D> m_MeasuredValues;

		public Point2D PointToMeasure_mm {
			get { return m_PointToMeasure_mm; }
			set { m_PointToMeasure_mm = value; }
		}

		public Point2D PointToComeFrom_Difference_mm {
			get { return m_PointToComeFrom_Difference_mm; }
			set { m_PointToComeFrom_Difference_mm = value; }
		}

		public List<Point2D> MeasuredValues {
			get { return m_MeasuredValues; }
			set { m_MeasuredValues = value; }
		}

		public SinglePointToMeasure ()
		{
			m_PointToMeasure_mm = new Point2D ();

			m_MeasuredValues = new List<Point2D> (0);

			m_PointToComeFrom_Difference_mm = new Point2D ();
		}

		internal SinglePointToMeasure DeepCopy ()
		{
			SinglePointToMeasure copy = new SinglePointToMeasure ();

			m_PointToMeasure_mm.CopyValuesTo (ref copy.m_PointToMeasure_mm);

			// The copy gets its own list, so adding to or removing from one instance's
			// measurements leaves the other's list unchanged.
			copy.m_MeasuredValues = new List<Point2D> ();

			foreach (Point2D point2D in m_MeasuredValues) {
				Point2D pointToAdd = new Point2D ();

				point2D.CopyValuesTo (ref pointToAdd);

				copy.m_MeasuredValues.Add (pointToAdd);
			}

			m_PointToComeFrom_Difference_mm.CopyValuesTo (ref copy.m_PointToComeFrom_Difference_mm);

			return copy;
		}
	}
}
