using TelbeRen.ValiFrame.Base;
namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Class containing information on one M8000 ISI point
    /// </summary>
    public class M8000IsiPoint
    {
        #region Public properties

        /// <summary>
        /// Frequency of the ISI point.  Range depends on model and M8000 version type.
        /// The range applicable to the instrument can be found using CyroDex::IsiFreqMinimum and CyroDex::IsiFreqMaximum.
        /// </summary>
        public double Frequency { get; private set; }

        /// <summary>
        /// Insertion loss of the ISI point.  Range depends on model and M8000 version type.
        /// The range applicable to the instrument can be found using CyroDex::IsiLossMaximumMinimum and CyroDex::IsiLossMaximumMaximum.
        /// </summary>         
        public double InsertionLoss { get; private set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// M8000 ISI point initialization function.
        /// </summary>
        /// <param name="frequency"> Frequency of the ISI point.  Range depends on model and M8000 version type.
        /// The range applicable to the instrument can be found using CyroDex::IsiFreqMinimum and CyroDex::IsiFreqMaximum.</param>
        /// <param name="insertionLoss"> Insertion loss of the ISI point.  Range depends on model and M8000 version type.
        /// The range applicable to the instrument can be found using CyroDex::IsiLossMaximumMinimum and CyroDex::IsiLossMaximumMaximum.
        /// </param>
        /// <returns></returns>
        public M8000IsiPoint( double frequency, double insertionLoss )
        {
            Frequency = frequency;
            InsertionLoss = insertionLoss;
        }

        /// <summary>
        /// Tests equality against another M8000IsiPoint
        /// </summary>
        /// <param name="obj">obj to be compared to</param>
        /// <returns>True if both have the same Frequency and InsertionLoss</returns>
        public override bool Equals(object obj)
        {
            var point = obj as M8000IsiPoint;

            return ((point != null)
                && VFMath.AlmostEqual(Frequency, point.Frequency)
                && VFMath.AlmostEqual(InsertionLoss, point.InsertionLoss)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Constant hashcode, consistent with the tolerance-based Equals</returns>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Gets a human readable version of the ISI point
        /// </summary>
        /// <returns>Human readable "frequency: insertion loss"</returns>
        public override string ToString()
        {
            return string.Format("{0} GHz: {1} dB", Frequency / 1E9, InsertionLoss);
        }

        /// <summary>
        /// Return a maximum insertion loss for a ISI point.
        /// This is based on the ISI mode.
        /// </summary>
        /// <returns>Maximum insertion loss for point</returns>
        public double GetMaxIsiInsertionLoss()
        {
            return M8000IsiPointFactory.MaxInsertionLoss;
        }
        #endregion
    }
}
