using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager
{
	/// <summary>
	/// Spezialisiert des transformations objekt: verschiebt beim Transformieren alle betroffenen Positionen, 
	/// so dass die bestehende Ätzdaten dem Boardtopografie angepasst werden.
	/// </summary>
	[ComVisible(false)]
	public class AdjustWithFinetuneCalibration : Transformation
	{
		private string m_FileWithData;
		private FinetuningOperation m_FinetuneOperation;
		/// <summary>
		/// Scales each measured offset; with 0 the points are left where they are, with 1 the full
		/// offset is applied.
		/// </summary>
		private double m_Factor;
		private CAAManagerData m_AlgorithmData;

		#region Properties zum Lesen und Schreiben

		/// <summary>
		/// Get or Set the path to the file where the measured values are stored.
		/// </summary>
		[Description("Path of file")]
		public string FileWithData
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return m_FileWithData; 
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				m_FileWithData = value;
                // Setting the path reloads at once; the old data are kept only until the load
                // result is checked.
                loadData();
			}
		}

		/// <summary>
		/// Get or Set the Finetuning Operation.
		/// </summary>
		[Description("Finetune Operation")]
		public FinetuningOperation FinetuneOperation
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return m_FinetuneOperation; 
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				m_FinetuneOperation = value;
			}
		}


		/// <summary>
		/// Get or Set the multiplicaion factor.
		/// </summary>
		public double Factor
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_Factor;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_Factor = value;
			}
		}

		/// <summary>
		/// Indicated if the algorithm data are loaded.
		/// </summary>
		[Description("Is Data loaded")]
		public bool IsDataLoaded
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Data count as loaded only when the object exists and holds at least one measured
				// point.
				return ( (m_AlgorithmData != null ) && (m_AlgorithmData.DataPointsSize > 0 ));
			}
		}
		#endregion

		#region Load the measure data
		/// <summary>
        /// Loads the input data from the given file path.
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void loadData()
		{
			// The existing data object is reused so the reader can fill it through the ref
			// argument.
			if (m_AlgorithmData == null)
			{
				m_AlgorithmData = new CAAManagerData();
			}
			
			bool  isLoaded = CAAFileReaderWriter.LoadDataFromFile(this.m_FileWithData, ref m_AlgorithmData);
			// A failed read or an empty file drops the data, so IsDataLoaded is false and the
			// transformations return false instead of working on an empty set.
			if ((isLoaded == false) || (m_AlgorithmData.DataPointsSize < 1))
			{
				this.m_AlgorithmData = null;
			}
		}		
		#endregion


		///	<summary>
		/// Transformiert alle Koordinaten.
		///	</summary>
		///	<returns>
		/// false, wenn die Transformation nicht ausgeführt wird(in diesem Fall werden die
		/// Koordinaten nicht verändert). 
		///	</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Transform(ICAAData theData) 
		{
            // A failed earlier load leaves the data null, so every call tries to load again from
            // the current file path.
            if (this.IsDataLoaded == false)
            {
                this.loadData(); // try to load it
            }

			// When nothing could be loaded the coordinates stay untouched and false is returned.
			if (this.IsDataLoaded == false)
			{
				return false; // no  data  available
			}

			ICAADataPoint aCAADataPoint;
			// The closest point is looked up from the original X_mm/Y_mm, not from XNew_mm, so the
			// offset chosen does not depend on earlier transformations applied to this point.
			foreach (CAADataPoint aDataPoint in theData.DataPoints)
			{
				// Revert looks up the same closest point from the unchanged X_mm/Y_mm, so applying
				// Transform and then RevertTransformation with the same Factor and operation
				// restores XNew_mm/YNew_mm; changing Factor or the operation in between breaks
				// that.
				aCAADataPoint = m_AlgorithmData.GetClosestPoint(aDataPoint.X_mm, aDataPoint.Y_mm);
                // An operation other than Subtracting or Adding leaves the point unchanged while
                // the method still returns true.
                switch (this.m_FinetuneOperation)
                {
                    case FinetuningOperation.Subtracting:
                        {
                            // Example: Factor 0.5 and DeltaX_mm 0.04 move XNew_mm from 10.00 to
                            // 9.98.
                            aDataPoint.XNew_mm = aDataPoint.XNew_mm - this.m_Factor*aCAADataPoint.DeltaX_mm;
                            aDataPoint.YNew_mm = aDataPoint.YNew_mm - this.m_Factor*aCAADataPoint.DeltaY_mm;
                        } break;
                    case FinetuningOperation.Adding:
                        {
                            aDataPoint.XNew_mm = aDataPoint.XNew_mm + this.m_Factor * aCAADataPoint.DeltaX_mm;
                            aDataPoint.YNew_mm = aDataPoint.YNew_mm + this.m_Factor * aCAADataPoint.DeltaY_mm;
                        } break;
                }
			
			}
			return true;
		}

		/// <summary>
		/// Transformation mit double Parametern um Genauigkeit zu wahren.
		/// </summary>
		/// <returns>true,wenn Transformation erfolgreich</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override bool TransformSinglePoint(ref double theX_mm, ref  double theY_mm, ref double theXNew_mm, ref double theYNew_mm)
		{
			// Same lazy load and guard as in Transform.
			if (this.IsDataLoaded == false)
			{
				this.loadData(); // try to load it
			}

			if (this.IsDataLoaded == false)
			{
				return false; // no  data  available
			}

			ICAADataPoint aCAADataPoint;
			// The offset is chosen by the original coordinates theX_mm/theY_mm, while only
			// theXNew_mm/theYNew_mm are changed.
			aCAADataPoint = m_AlgorithmData.GetClosestPoint(theX_mm, theY_mm);
            switch (this.m_FinetuneOperation)
            {
                case FinetuningOperation.Subtracting:
                    {
                        theXNew_mm = theXNew_mm - this.m_Factor * aCAADataPoint.DeltaX_mm;
                        theYNew_mm = theYNew_mm - this.m_Factor * aCAADataPoint.DeltaY_mm;
                    } break;
                case FinetuningOperation.Adding:
                    {
                        theXNew_mm = theXNew_mm + this.m_Factor * aCAADataPoint.DeltaX_mm;
                        theYNew_mm = theYNew_mm + this.m_Factor * aCAADataPoint.DeltaY_mm;
                    } break;
            }
			return true;
		}

		///	<summary>
		/// Revertiert alle Koordinaten.
		///	</summary>
		///	<returns>
		/// false, wenn die Transformation nicht ausgeführt wird(in diesem Fall werden die
		/// Koordinaten nicht verändert). 
		///	</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override bool RevertTransformation(ICAAData theData) 
		{
			if (this.IsDataLoaded == false)
			{
				this.loadData(); // try to load it
			}

			if (this.IsDataLoaded == false)
			{
				return false; // no  data  available
			}

			
			ICAADataPoint aCAADataPoint;
			foreach (CAADataPoint aDataPoint in theData.DataPoints)
			{
				aCAADataPoint = m_AlgorithmData.GetClosestPoint(aDataPoint.X_mm, aDataPoint.Y_mm);


                switch (this.m_FinetuneOperation)
                {
                    case FinetuningOperation.Subtracting:
                        {
                            // Inverse of Transform: Subtracting is undone by adding the same
                            // scaled offset.
                            aDataPoint.XNew_mm = aDataPoint.XNew_mm + this.m_Factor * aCAADataPoint.DeltaX_mm;
                            aDataPoint.YNew_mm = aDataPoint.YNew_mm + this.m_Factor * aCAADataPoint.DeltaY_mm;
                        } break;
                    case FinetuningOperation.Adding:
                        {
                            // Inverse of Transform: Adding is undone by subtracting the same
                            // scaled offset.
                            aDataPoint.XNew_mm = aDataPoint.XNew_mm - this.m_Factor * aCAADataPoint.DeltaX_mm;
                            aDataPoint.YNew_mm = aDataPoint.YNew_mm - this.m_Factor * aCAADataPoint.DeltaY_mm;
                        } break;
                }
			}
			return true;
		}

		#region ToString
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder("AdjustWithFinetuneCalibration: ");
            if (this.IsDataLoaded)
            {
                stringBuilder.Append("loaded\n");
            }
            else
            {
                stringBuilder.Append("not loaded\n");
            }
			return stringBuilder.ToString();
		}
		#endregion

		#region Helper for single point transformations
		//Helper to get the new x/y value in a single point transformation

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override bool RevertTransformSinglePoint(ref double theX_mm, ref  double theY_mm, ref double theXNew_mm, ref double theYNew_mm)
		{
			// Same lazy load and guard as in Transform.
			if (this.IsDataLoaded == false)
			{
				this.loadData(); // try to load it
			}
			if (this.IsDataLoaded == false)
			{
				return false; // no  data  available
			}

			
			ICAADataPoint aCAADataPoint;
			aCAADataPoint = m_AlgorithmData.GetClosestPoint(theX_mm, theY_mm);

            // Mirror of TransformSinglePoint, with the signs swapped per operation.
            switch (this.m_FinetuneOperation)
            {
                case FinetuningOperation.Subtracting:
                    {
                        theXNew_mm = theXNew_mm + this.m_Factor * aCAADataPoint.DeltaX_mm;
                        theYNew_mm = theYNew_mm + this.m_Factor * aCAADataPoint.DeltaY_mm;
                    } break;
                case FinetuningOperation.Adding:
                    {
                        theXNew_mm = theXNew_mm - this.m_Factor * aCAADataPoint.DeltaX_mm;
                        theYNew_mm = theYNew_mm - this.m_Factor * aCAADataPoint.DeltaY_mm;
                    } break;
            }

			return true;
		}
		#endregion
	}
}
