/*
 * Describes model-finder hits, each with score, position, angle and scale. The collection exposes
 * hits by index or as an array, and gives contour points per index through an indexer named
 * ContourPixels.
 */
namespace ValmeVan
{
    using System.Runtime.CompilerServices;

	public interface IMILModelFinderResult
	{
		double Score
		{
			get; set;
		}
		double X
		{
			get; set;
		}
		double Y
		{
			get; set;
		}

		double Angle
		{
			get; set;
		}
		double Scale
		{
			get; set;
		}
	}


    public interface IMILModelFinderResults
	{
        int Count { get; }
        [SpecialName]
        IMILModelFinderResult get_Result(int index);
		IMILModelFinderResult[] AllResults
		{
			get;
		}

		void Clear();

        [IndexerName("ContourPixels")]
        System.Drawing.PointF[] this[int index]
		{
			get;
		}


	}

}
