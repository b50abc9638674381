using System;

namespace TelbeRen.ValiFrame.Instruments
{
    public class OnePointM8000IsiChannel : M8000IsiChannel
    {
        #region Public methods

        public OnePointM8000IsiChannel(M8000IsiPoint point)
        {
            double slope = CalculateSlope(0, 0, point.Frequency, point.InsertionLoss);
            CheckSlope(slope);
            
            m_Point = M8000IsiPointFactory.Copy(point);
        }
        #endregion

        #region Public properties

        public override M8000IsiModeE Mode
        {
            get { return M8000IsiModeE.PONE; }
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
                    return 0;
                case 2:
                    return m_Point.Frequency;
                default:
                    throw new ArgumentException(IndexDescription);
            }
        }

        /// <summary>
        /// Get the insertion loss for a certain isiPoint
        /// </summary>
        /// <param name="index">IsiPoint index</param>
        /// <returns></returns>
        public override double GetInsertionLoss(int index)
        {
            switch (index)
            {
                case 1:
                    return 0;
                case 2:
                    return m_Point.InsertionLoss;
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
            return new [] { m_Point };
        }
        #endregion

        #region Protected properties

        /// <summary>
        /// Maximum allowed slope of a one point channel.
        /// </summary>
        protected override double MaxSlope
        {
            get { return -0.01; }
        }
        #endregion
        
        #region Private fields

        /// <summary>
        /// 2nd point of the channel
        /// </summary>
        private readonly M8000IsiPoint m_Point;
        #endregion
    }
}
