/*
 * Keeps a private copy of tick samples and derives summary statistics from it: mean, population
 * standard deviation, total, median, interquartile range, minimum, maximum and range. Calculate
 * must run before the statistic accessors report anything other than zero. It computes the mean
 * first, then the standard deviation from that mean, then sorts the list ascending so that the
 * position-based values can be read by index. Each accessor converts its stored tick value through
 * Profiler.ConvertTicksToUnit using the caller's format info. Calculate, Reset and
 * NumberOfSnapshotValues take the lock, while the accessors and Percentile read without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility.Profiler
{
	#region EntryMethod ProfilerSnapshot

	public class ProfilerSnapshot
	{
		#region Construction and Destruction

		[MethodImpl(MethodImplOptions.NoInlining)] public ProfilerSnapshot ()
		{
			m_SampleValuesSnapshot = new List<long> ();

			m_SnapshotLockObject = new object ();

			m_MaximumSampleValue = 0;
			m_MinimumSampleValue = 0;
			m_MeanValue = 0.0;
			m_Median = 0;
			m_StandardDeviation = 0.0;
			m_InterquartileRange = 0;
			m_Total = 0;
			m_Range = 0;
		}

		/// <summary>
		/// The incoming list is copied, so later changes to the caller's list do not reach the
		/// snapshot, and sorting here does not reorder the caller's list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public ProfilerSnapshot (List<long> theSampleValues)
		{
			m_SampleValuesSnapshot = new List<long> (theSampleValues);

			m_SnapshotLockObject = new object ();

			m_InterquartileRange = 0;
			m_StandardDeviation = 0.0;
			m_Total = 0;
			m_Range = 0;
			m_MinimumSampleValue = 0;
			m_MaximumSampleValue = 0;
			m_MeanValue = 0.0;
			m_Median = 0;
		}

		#endregion

		#region Public Methods



		/// <summary>
		/// On an empty list calculateAll changes nothing, so the statistics keep their earlier
		/// values, which are zero after construction or Reset.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public void Calculate ()
		{
			lock (m_SnapshotLockObject)
			{
				calculateAll ();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public double InterquartilRange (Profiler.MyTimeResolutionFormatInfo theFormatInfo)
		{
			return Profiler.ConvertTicksToUnit (m_InterquartileRange, theFormatInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public double Maximum (Profiler.MyTimeResolutionFormatInfo theFormatInfo)
		{
			return Profiler.ConvertTicksToUnit (m_MaximumSampleValue, theFormatInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public double Mean (Profiler.MyTimeResolutionFormatInfo theFormatInfo)
		{
			return Profiler.ConvertTicksToUnit (m_MeanValue, theFormatInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public double Median (Profiler.MyTimeResolutionFormatInfo theFormatInfo)
		{
			return Profiler.ConvertTicksToUnit (m_Median, theFormatInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public double Minimum (Profiler.MyTimeResolutionFormatInfo theFormatInfo)
		{
			return Profiler.ConvertTicksToUnit (m_MinimumSampleValue, theFormatInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public int NumberOfSnapshotValues ()
		{
			int aCount = 0;

			lock (m_SnapshotLockObject)
			{
				aCount = m_SampleValuesSnapshot.Count;
			}

			return aCount;
		}

		/// <summary>
		/// Reads the list in its current order without the lock, so the result is a ranked value
		/// only after Calculate has sorted the samples.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public double Percentile (double thePercentileValue, Profiler.MyTimeResolutionFormatInfo theFormatInfo)
		{
			long aPercentileTicks = calculatePercentile (thePercentileValue);

			return Profiler.ConvertTicksToUnit (aPercentileTicks, theFormatInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public double Range (Profiler.MyTimeResolutionFormatInfo theFormatInfo)
		{
			return Profiler.ConvertTicksToUnit (m_Range, theFormatInfo);
		}

		/// <summary>
		/// Zeroes every statistic along with the samples, so a later Calculate on the empty list
		/// leaves all of them at zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public void Reset ()
		{
			lock (m_SnapshotLockObject)
			{
				m_SampleValuesSnapshot.Clear ();

				m_InterquartileRange = 0;
				m_StandardDeviation = 0.0;
				m_Total = 0;
				m_Range = 0;
				m_MinimumSampleValue = 0;
				m_MaximumSampleValue = 0;
				m_MeanValue = 0.0;
				m_Median = 0;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public double StandardDeviation (Profiler.MyTimeResolutionFormatInfo theFormatInfo)
		{
			return Profiler.ConvertTicksToUnit (m_StandardDeviation, theFormatInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)] public double Total (Profiler.MyTimeResolutionFormatInfo theFormatInfo)
		{
			return Profiler.ConvertTicksToUnit (m_Total, theFormatInfo);
		}

		#endregion

		#region Calculation Methods

		[MethodImpl(MethodImplOptions.NoInlining)] private void calculateAll ()
		{
			if (m_SampleValuesSnapshot.Count > 0)
			{
				// Both steps ignore order, so they can run before the sort; the standard deviation
				// reads m_MeanValue and therefore must follow calculateMean.
				calculateMean ();
				calculateStandardDeviation ();

				// Percentiles, median, minimum and maximum all pick elements by position, so they
				// are only meaningful after this ascending sort.
				sort (true); // sorting in ascending order is most interesting

				calculateInterquartileRange ();
				calculateMedian ();
				calculateTotal ();

				m_MinimumSampleValue = m_SampleValuesSnapshot[0];
				m_MaximumSampleValue = m_SampleValuesSnapshot[m_SampleValuesSnapshot.Count - 1];
				m_Range = m_MaximumSampleValue - m_MinimumSampleValue;
			}
		}

		/// <summary>
		/// Uses nearest-rank positions with no interpolation. For example, with 8 sorted samples,
		/// the 75th percentile is at index 5 and the 25th at index 1, so the result is element 5
		/// minus element 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] private void calculateInterquartileRange ()
		{
			m_InterquartileRange = this.calculatePercentile (75.0) - this.calculatePercentile (25.0);
		}

		/// <summary>
		/// Keeps a running mean, m = ((n - 1) * m + x) / n, instead of summing first. For samples
		/// 2, 4, 9 the mean moves from 2 to 3 to 5.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] private void calculateMean ()
		{
			double aAggregatedMeanValue = 0.0;
			int aMeanCalculationCount = 0;
			double aMeanCalculationCastCount = 0.0;

			m_MeanValue = 0.0;

			foreach (long aSampleValue in m_SampleValuesSnapshot)
			{
				aMeanCalculationCount++;
				aMeanCalculationCastCount = Convert.ToDouble (aMeanCalculationCount);

				aAggregatedMeanValue = Convert.ToDouble (aSampleValue);

				m_MeanValue = ((aMeanCalculationCastCount - 1.0) * m_MeanValue + aAggregatedMeanValue) / aMeanCalculationCastCount;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)] private void calculateMedian ()
		{
			long aMedian;
			int aMedianIndex;

			if (m_SampleValuesSnapshot.Count > 0)
			{
				if (m_SampleValuesSnapshot.Count % 2 == 0)
				{
					// With an even count the two middle elements are averaged using integer
					// division, which truncates. For example, with Count 4 the code uses indices 1
					// and 2, and the values 3 and 6 give 4.
					aMedianIndex = m_SampleValuesSnapshot.Count / 2 - 1;
					aMedian = (m_SampleValuesSnapshot[aMedianIndex] + m_SampleValuesSnapshot[aMedianIndex + 1]) / 2;
				}
				else
				{
					// With an odd count the single middle element is used. For example, Count 5
					// gives index 2.
					aMedianIndex = (m_SampleValuesSnapshot.Count + 1) / 2 - 1;
					aMedian = m_SampleValuesSnapshot[aMedianIndex];
				}
			}
			else
			{
				aMedianIndex = 0;
				aMedian = 0;
			}

			m_Median = aMedian;
		}

		/// <summary>
		/// Clamps the percentile to the range 0 to 100 and computes the index as Count * p / 100 -
		/// 1, truncated toward zero and clamped to the range 0 to Count - 1. For example, Count 10
		/// and p 50 give index 4, while p 5 gives -0.5, which truncates to 0. An empty list yields
		/// 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] private long calculatePercentile (double thePercentileValue)
		{
			int aPercentileIndex = 0;
			long aPercentileTicks = 0;

			if (thePercentileValue > 100.0)
			{
				thePercentileValue = 100.0;
			}
			else if (thePercentileValue < 0.0)
			{
				thePercentileValue = 0.0;
			}

			aPercentileIndex = (int)(Convert.ToDouble (m_SampleValuesSnapshot.Count) * (thePercentileValue / 100.0) - 1.0);

			if (aPercentileIndex >= m_SampleValuesSnapshot.Count)
			{
				aPercentileIndex = m_SampleValuesSnapshot.Count - 1;
			}
			else if (aPercentileIndex < 0)
			{
				aPercentileIndex = 0;
			}

			if (m_SampleValuesSnapshot.Count > 0)
			{
				aPercentileTicks = m_SampleValuesSnapshot[aPercentileIndex];
			}

			return aPercentileTicks;
		}

		/// <summary>
		/// Computes the population standard deviation, dividing by Count rather than Count - 1,
		/// measured around the stored mean.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] private void calculateStandardDeviation ()
		{
			double aSum = 0.0;
			double aSquareToSpan = 0.0;

			if (m_SampleValuesSnapshot.Count > 0)
			{
				m_StandardDeviation = 0.0;

				foreach (long aSampleValue in m_SampleValuesSnapshot)
				{
					aSquareToSpan = Math.Pow (Convert.ToDouble (aSampleValue) - m_MeanValue, 2.0);

					aSum += aSquareToSpan;
				}

				m_StandardDeviation = Math.Sqrt (aSum / Convert.ToDouble (m_SampleValuesSnapshot.Count));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)] private void calculateTotal ()
		{
			long aTotalTicks = 0;

			foreach (long aSampleValue in m_SampleValuesSnapshot)
			{
				aTotalTicks += aSampleValue;
			}

			m_Total = aTotalTicks;
		}

		#endregion

		#region Sorting

		/// <summary>
		/// Sorts in place with a custom comparison; calculateAll only ever requests ascending
		/// order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] private void sort (bool isAscendingOrder)
		{
			if (isAscendingOrder == true)
			{
				m_SampleValuesSnapshot.Sort (compareAscending);
			}
			else
			{
				m_SampleValuesSnapshot.Sort (compareDescending);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)] private static int compareAscending (long theFirst, long theSecond)
		{
			int aResult = 0;

			if (theFirst < theSecond)
			{
				aResult = -1;
			}
			else if (theFirst == theSecond)
			{
				aResult = 0;
			}
			else
			{
				aResult = 1;
			}

			return aResult;
		}

		/// <summary>
		/// Swaps the arguments so ascending order becomes descending order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] private static int compareDescending (long theFirst, long theSecond)
		{
			return ProfilerSnapshot.compareAscending (theSecond, theFirst);
		}

		#endregion

		#region Member Variables

		/// <summary>
		/// Owned by this snapshot and reordered in place by Calculate.
		/// </summary>
		private List<long> m_SampleValuesSnapshot;

		private long m_MaximumSampleValue;
		private long m_MinimumSampleValue;
		private double m_MeanValue;
		private long m_Median;
		private double m_StandardDeviation;
		private long m_InterquartileRange;
		private long m_Total;
		private long m_Range;

		/// <summary>
		/// Guards the sample list during Calculate, Reset and NumberOfSnapshotValues.
		/// </summary>
		private object m_SnapshotLockObject;

		#endregion

	}

	#endregion

}
