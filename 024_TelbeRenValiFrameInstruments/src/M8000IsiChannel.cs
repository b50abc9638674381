using System;
using System.Text.RegularExpressions;
using TelbeRen.ValiFrame.VFGlobals;
using TelbeRen.ValiFrame.Base;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Class containing infomation on the M8000 ISI channel
    /// </summary>
    public abstract class M8000IsiChannel
    {
        #region Constants

        /// <summary>
        /// Message used when an isi point index is out of range
        /// </summary>
        protected const string IndexDescription = "Index must be 1 or 2";

        /// <summary>
        /// Format of a channel string (spaces removed)
        /// </summary>
        private const string FormatRegEx = "\\d+(.\\d+)?GHz:-?\\d+(.\\d+)?dB,\\d+(.\\d+)?GHz:-?\\d+(.\\d+)?dB";

        #endregion

        #region Public class methods

        /// <summary>
        /// Parses a string describing the channel.
        /// Used if the string is read from the test plan.
        /// </summary>
        /// <param name="channelString">M8000IsiChannel string</param>
        /// <exception cref="ArgumentException">If string is not readable</exception>
        /// <returns>A M8000IsiChannel based on input string</returns>
        public static M8000IsiChannel Parse(string channelString)
        {
            // check if string has wrong input
            if (!Regex.IsMatch(channelString.Replace(" ", ""), FormatRegEx, RegexOptions.None, Globals.DefaultRegexTimeout))
            {
                return null;
            }

            string charExclude = "[a-zA-z ]";
            string[] temp = Regex.Replace(channelString, charExclude, "", RegexOptions.None, Globals.DefaultRegexTimeout).Split(',');
            double freq1 = double.Parse(temp[0].Split(':')[0])*1e9;
            double iLoss1 = double.Parse(temp[0].Split(':')[1]);
            double freq2 = double.Parse(temp[1].Split(':')[0])*1e9;
            double iLoss2 = double.Parse(temp[1].Split(':')[1]);

            return Build(freq1, iLoss1, freq2, iLoss2);
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Convert to human readable string
        /// </summary>
        /// <returns>A human readable string</returns>
        public override string ToString()
        {
            return string.Format("{0} GHz: {1} dB, {2} GHz: {3} dB", GetFrequency(1) / 1E9,
                                  GetInsertionLoss(1), GetFrequency(2) / 1E9, GetInsertionLoss(2));
        }

        /// <summary>
        /// Check equality
        /// </summary>
        /// <param name="obj">Compared to instance</param>
        /// <returns>True if equal</returns>
        public override bool Equals(object obj)
        {
            if ( !(obj is M8000IsiChannel) )
            {
                return false;
            }
            M8000IsiChannel channel = obj as M8000IsiChannel;

            // compare mode and isi points
            if (Mode == channel.Mode)
            {
                M8000IsiPoint[] thesePoints = GetIsiPoints();
                M8000IsiPoint[] otherPoints = channel.GetIsiPoints();
                for (int i = 0; i < thesePoints.Length; i++)
                {
                    if (!thesePoints[i].Equals(otherPoints[i]))
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Get hashcode.
        /// Note that this method can't use any results from Equals
        /// </summary>
        /// <returns>An int hashcode</returns>
        public override int GetHashCode()
        {
            int hashCode = 0;
            
            // combine hash codes
            foreach (M8000IsiPoint point in GetIsiPoints())
            {
                hashCode = hashCode ^ point.GetHashCode();
            }
            
            return hashCode;
        }
        #endregion

        #region Public abstract methods

        /// <summary>
        /// Get the frequency for a certain isiPoint
        /// </summary>
        /// <param name="index">IsiPoint index</param>
        /// <returns></returns>
        public abstract double GetFrequency(int index);

        /// <summary>
        /// Get the insertion loss for a certain isiPoint
        /// </summary>
        /// <param name="index">IsiPoint index</param>
        /// <returns></returns>
        public abstract double GetInsertionLoss(int index);

        /// <summary>
        /// Get the M8000IsiModeE
        /// </summary>
        public abstract M8000IsiModeE Mode { get; }

        #endregion

        #region Public abstract methods

        /// <summary>
        /// Get M8000 ISI points
        /// </summary>
        /// <returns>A array of M8000IsiPoints</returns>
        public abstract M8000IsiPoint[] GetIsiPoints();

        /// <summary>
        /// Maximum allowed slope of an ISI channel.
        /// Depends on ISI mode.
        /// </summary>
        protected abstract double MaxSlope { get; }

        #endregion

        #region Protected methods

        /// <summary>
        /// Calculate the slope between to points
        /// </summary>
        /// <param name="freq1">First point frequency</param>
        /// <param name="iLoss1">First point insertion loss</param>
        /// <param name="freq2">Second point frequency</param>
        /// <param name="iLoss2">Second point insertion loss</param>
        /// <returns>Slope (dB/GHz)</returns>
        protected double CalculateSlope(double freq1, double iLoss1, double freq2, double iLoss2)
        {
            double lossDiff = iLoss1 - iLoss2;
            double freqDiff = (freq1 - freq2)/1E9;

            return lossDiff/freqDiff;
        }

        /// <summary>
        /// Check the slope.
        /// The slope must be negative and SmallestSlope or greater (negative)
        /// </summary>
        /// <param name="slope">Slope dB/GHz</param>
        protected void CheckSlope(double slope)
        {
            if (slope > MaxSlope || slope < MinSlope)
            {
                throw new ArgumentException(string.Format("The slope is {0} dB/GHz, but it must be between {1} and {2} dB/GHz.",
                    slope.ToString("F2"), MinSlope.ToString("F2"), MaxSlope.ToString("F2")));
            }
        }
        #endregion

        #region Private propertied

        /// <summary>
        /// The minimum slope of a ISI channel
        /// </summary>
        private double MinSlope
        {
            get { return -6; }
        }
        #endregion
        #region Private class methods

        /// <summary>
        /// Builds the right kind of M8000IsiChannel
        /// </summary>
        /// <param name="freq1">Isi point 1 frequency</param>
        /// <param name="iLoss1">Isi point 1 insertion loss</param>
        /// <param name="freq2">Isi point 2 frequency</param>
        /// <param name="iLoss2">Isi point 2 insertion loss</param>
        /// <returns>A M8000IsiChannel based on input. Null if none matched</returns>
        private static M8000IsiChannel Build(double freq1, double iLoss1, double freq2, double iLoss2)
        {
            var point2 = new M8000IsiPoint(freq2, iLoss2);

            if (VFMath.AlmostEqual(freq1, 0) && VFMath.AlmostEqual(iLoss1, 0))
            {
                return new OnePointM8000IsiChannel(point2);
            }
            else
            {
                return new TwoPointM8000IsiChannel(new M8000IsiPoint(freq1, iLoss1), point2);
            }
        }
        #endregion
    }
}
