/*
 * Accumulates a running sum, count, minimum and maximum of measurement values per test ID; the
 * first result for an ID creates its entry, and later results are folded into it.
 */
using System.Collections;
using Keysight.DigitalTestApps.Framework.Remote;

namespace TelbeRen.ValiFrame.Instruments
{
	public class VFMeasurementStats
	{
		private double m_Sum;
		private int m_Count;
		private readonly int m_TestID;
		private readonly MeasurementResult m_MeasurementResult;

		/// <summary>
		/// Values 2 and 4 give sum 6, count 2 and mean 3; the constructor adds one result, so count
		/// starts at one.
		/// </summary>
		public double Mean => m_Sum/ m_Count;

        public double Count => m_Count;

        /// <summary>
        /// Extreme start values are replaced by the first result.
        /// </summary>
        public double Max { get; private set; } = double.MinValue;

        public double Min { get; private set; } = double.MaxValue;

        public string TestID => m_TestID.ToString();
        /// <summary>
        /// Taken from the first result only.
        /// </summary>
        public string Parameter => m_MeasurementResult.ParameterName;

        public VFMeasurementStats(int testID, MeasurementResult mr)
		{
            m_TestID = testID;
            m_MeasurementResult = mr;
			AccumulateResult(mr);
		}

        public void AccumulateResult(MeasurementResult mr)
		{
			m_Sum += mr.ActualValue;
	
			if(mr.ActualValue > Max)
				Max = mr.ActualValue;

			if(mr.ActualValue < Min)
				Min = mr.ActualValue;
			
			m_Count ++;
		}
	}

	public class VFMeasurementStatSummary
	{
        private readonly Hashtable m_StatSummary = new Hashtable();

        public void ClearStats()
        {
            m_StatSummary.Clear();
        }

        public void AddResult(int TestID, MeasurementResult mr)
		{
			// The Hashtable indexer yields null for an absent key.
			if(m_StatSummary[TestID] == null)
			{
				VFMeasurementStats x = new VFMeasurementStats(TestID, mr);
				m_StatSummary.Add(TestID, x);
			}
			else
			{
				((VFMeasurementStats)(m_StatSummary[TestID])).AccumulateResult(mr);
			}		
		}

        public ArrayList ResultsAsArrayList
		{
			get
			{
				ArrayList list = new ArrayList();
				// Hashtable value order is unspecified.
				list.AddRange(m_StatSummary.Values);

				return list;
			}
		}
	}

}
