using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public class TwoPointM8000IsiChannel : M8000IsiChannel
    {
        #region Public methods

        public TwoPointM8000IsiChannel(M8000IsiPoint point1, M8000IsiPoint point2)
        {
            CheckFrequencies(point1.Frequency, point2.Frequency);

            double slope = CalculateSlope(point1.Frequency, point1.InsertionLoss, point2.Frequency, point2.InsertionLoss);
            CheckSlope(slope);

            double offset = CalculateOffset(point1.Frequency, point1.InsertionLoss, point2.Frequency, point2.InsertionLoss);
            CheckOffset(offset);
            
            m_Point1 = M8000IsiPointFactory.Copy(point1);
            m_Point2 = M8000IsiPointFactory.Copy(point2);
        }
        #endregion
        #region Public properties

        public override M8000IsiModeE Mode
        {
            get { return M8000IsiModeE.PTWO; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Get the frequency for a certain isiPoint
        /// </summary>
        /// <param name="index">IsiPoint index</param>
        /// <returns></returns>
        public override double GetFrequency(int index)
        {
            switch (index)
            {
                case 1:
                    return m_Point1.Frequency;
                case 2:
                    return m_Point2.Frequency;
                default:
                    throw new ArgumentException(IndexDescription);
            }
        }

        /// <summary>
        /// Get the insertion loss for a certain isiPoint
        /// </summary>
        /// <param name="index">IsiPoint index</param>
        public override double GetInsertionLoss(int index)
        {
            switch (index)
            {
                case 1:
                    return m_Point1.InsertionLoss;
                case 2:
                    return m_Point2.InsertionLoss;
                default:
                    throw new ArgumentException(IndexDescription);
            }
        }

        /// <summary>
        /// Get M8000 ISI points
        /// </summary>
        /// <returns>A array of M8000IsiPoints</returns>
        public override M8000IsiPoint[] GetIsiPoints()
        {
            return new [] { m_Point1, m_Point2 };
        }
        #endregion

        #region Protected properties

        /// <summary>
        /// Maximum allowed slope of a two point channel.
        /// </summary>
        protected override double MaxSlope
        {
            get { return -1.5; }
        }

        /// <summary>
        /// Smallest allowed offset of a two point channel.
        /// </summary>
        protected double MinOffset
        {
            get { return -2; }
        }
        #endregion

        #region Private properties

        /// <summary>
        /// Maximum allowed offset of a two point channel.
        /// </summary>
        private double MaxOffset
        {
            get { return 0; }
        }
        #endregion

        #region Private methods

        private void CheckFrequencies(double freq1, double freq2)
        {
            if (freq1 >= freq2)
            {
                throw new ArgumentException("The first frequency must be smaller than the second frequency.");
            }
        }

        /// <summary>
        /// Calculate the offset of the channel from the first point
        /// </summary>
        /// <param name="freq1">First point frequency</param>
        /// <param name="iLoss1">First point insertion loss</param>
        /// <param name="freq2">Second point frequency</param>
        /// <param name="iLoss2">Second point insertion loss</param>
        /// <returns>Offset in dB</returns>
        private double CalculateOffset(double freq1, double iLoss1, double freq2, double iLoss2)
        {
            double slope = CalculateSlope(freq1, iLoss1, freq2, iLoss2);
            return (iLoss1 - slope*freq1/1E9);
        }

        /// <summary>
        /// Make sure the offset is in accepted range
        /// </summary>
        /// <param name="offset">Offset in dB</param>
        private void CheckOffset(double offset)
        {
            if (offset > MaxOffset || offset < MinOffset)
            {
                throw new ArgumentException(string.Format("The offset is {0} dB, but it must be between {1} and {2} dB.",
                    offset.ToString("F2"), MinOffset.ToString("F2"), MaxOffset.ToString("F2")));
            }
        }


        #endregion
        #region Private fields

        /// <summary>
        /// 1nd point of the channel
        /// </summary>
        private readonly M8000IsiPoint m_Point1;

        /// <summary>
        /// 2nd point of the channel
        /// </summary>
        private readonly M8000IsiPoint m_Point2;
        #endregion
    }
}
