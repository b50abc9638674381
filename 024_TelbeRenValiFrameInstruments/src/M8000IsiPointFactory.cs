using System;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Factory class used to create M8000IsiPoint
    /// </summary>
    public static class M8000IsiPointFactory
    {
        #region Public properties

        /// <summary>
        /// The maximum insertion loss in a ISI point.
        /// This value depends on the isi mode, so therefore it is not possible to 
        /// set it separately. 
        /// Value will be -inf. if mode == M8000IsiModeE.PONE
        /// </summary>
        public static double MaxInsertionLoss { get; private set; }
        #endregion

        #region Public methods

        /// <summary>
        /// Creates a M8000IsiPoints.
        /// </summary>
        /// <param name="frequency">The x-position of the isi point coordinates in Hertz, must be between "MinFrequency" and "MaxFrequency"</param>
        /// <param name="insertionLoss">The y-position of the isi point coordinates in dB, must be between "MinLoss" and "MaxLoss"</param>
        /// <returns>A new M8000IsiPoint</returns>
        /// <exception cref="ArgumentException">"frequency" or "loss" out of range</exception>
        public static M8000IsiPoint Create(double frequency, double insertionLoss)
        {
            CheckLimitsSet();

            CheckFrequency(frequency);
            CheckInsertionLoss(insertionLoss);

            return new M8000IsiPoint(frequency, insertionLoss);
        }

        /// <summary>
        /// Create a copy of an M8000IsiPoint
        /// </summary>
        /// <param name="originalPoint">The original M8000IsiPoint</param>
        /// <returns>Copy of original M8000IsiPoint</returns>
        public static M8000IsiPoint Copy(M8000IsiPoint originalPoint)
        {
            CheckLimitsSet();

            return new M8000IsiPoint(originalPoint.Frequency, originalPoint.InsertionLoss);
        }
        #endregion

        #region Nondisclosed Methods
        /// <summary>
        /// Set the allowable frequency range
        /// </summary>
        /// <param name="minFreq">Minimum allowable frequency</param>
        /// <param name="maxFreq">Maximum allowable frequency</param>
        internal static void SetFrequencyLimits(double minFreq, double maxFreq)
        {
            m_MinFrequency = minFreq;
            m_MaxFrequency = maxFreq;
            m_FrequencyLimitsSet = true;
        }
        
        /// <summary>
        /// Set the allowable insertion loss range
        /// </summary>
        /// <param name="minLoss">Minimum allowable insertion loss</param>
        /// <param name="maxLoss">Maximum allowable insertion loss</param>
        internal static void SetInsertionLossLimits(double minLoss, double maxLoss)
        {
            m_MinInsertionLoss = minLoss;
            MaxInsertionLoss = maxLoss;
            m_LossLimitsSet = true;
        }
        #endregion

        #region Internal

        internal static void Reset()
        {
            m_FrequencyLimitsSet = false;
            m_LossLimitsSet = false;
        }
        #endregion

        #region Private properties
        private static double m_MinFrequency;

        private static double m_MaxFrequency;

        private static double m_MinInsertionLoss;

        private static bool m_FrequencyLimitsSet;

        private static bool m_LossLimitsSet;
        #endregion

        #region Private methods
        private static void CheckLimitsSet()
        {
            if (!(m_FrequencyLimitsSet && m_LossLimitsSet))
            {
                throw new InvalidOperationException("The frequency / insertion loss limits have not been set. Please check execution order");
            }
        }

        private static void CheckFrequency( double frequency)
        {
            if ((frequency < m_MinFrequency) || (frequency > m_MaxFrequency))
            {
                throw new ArgumentException(string.Format("The frequency must be between {0} and {1} GHz.", m_MinFrequency / 1E9, m_MaxFrequency / 1E9 ));
            }
        }

        private static void CheckInsertionLoss(double insertionLoss)
        {
            if ((insertionLoss < m_MinInsertionLoss) || (insertionLoss > MaxInsertionLoss))
            {
                throw new ArgumentException(string.Format("The insertion loss must be between {0} and {1} dB.", m_MinInsertionLoss, MaxInsertionLoss));
            }
        }
        #endregion
    }
}
