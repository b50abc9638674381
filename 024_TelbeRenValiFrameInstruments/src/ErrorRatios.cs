namespace TelbeRen.ValiFrame.Instruments
{
    using System;
    using TelbeRen.ValiFrame.Base;
    using TelbeRen.ValiFrame.VisaInstrument;

    /// <summary>
    /// Class to hold measured values of error ratios
    /// results can be read with :FETCh:SEQuence:PATTern:CHECk:RATios?
    /// </summary>
    public class ErrorRatios : IScpiValue<ErrorRatios>
    {
        /// <summary>
        /// Seconds since (around) 1970
        /// </summary>
        public double TimeStamp;

        /// <summary>
        /// Measured Bit Error Ratio
        /// </summary>
        public double BitErrorRatio;

        /// <summary>
        /// Measured Filler Symbol Ratio
        /// </summary>
        public double? FillerSymbolRatio;

        /// <summary>
        /// Measured Frame Error Ratio
        /// </summary>
        public double? FrameErrorRatio;

        /// <summary>
        /// Measured Symbol Error Ratio
        /// </summary>
        public double? SymbolErrorRatio;

        /// <summary>
        /// Measured Illegal Symbol Ratio
        /// </summary>
        public double? IllegalSymbolRatio;

        /// <summary>
        /// Measured Disparity Error Ratio
        /// </summary>
        public double? DisparityErrorRatio;

        /// <summary>
        /// Measured Block Error Ratio
        /// </summary>
        public double? BlockErrorRatio;

        /// <summary>
        /// Convert from instrument provided value to .NET value
        /// </summary>
        /// <param name="input">encoded return value of type string[] from instrument</param>
        /// <returns>converted return value of of .NET type ErrorRatios</returns>
        public static ErrorRatios FromStringArray(string[] input)
        {
            ErrorRatios returnValue = new ErrorRatios();
            returnValue.TimeStamp = double.Parse(input[0]);
            returnValue.BitErrorRatio = double.Parse(input[2]);
            if (input.Length > 3)
            {
                if (input.Length > 7) //KR4
                {
                    returnValue.SymbolErrorRatio = double.Parse(input[3]);
                    returnValue.IllegalSymbolRatio = double.Parse(input[4]);
                    returnValue.DisparityErrorRatio = double.Parse(input[5]);
                    returnValue.FillerSymbolRatio = double.Parse(input[6]);
                    returnValue.FrameErrorRatio = double.Parse(input[7]);
                }
                else
                {
                    returnValue.BlockErrorRatio = double.Parse(input[3]);
                    returnValue.FillerSymbolRatio = double.Parse(input[4]);
                    returnValue.FrameErrorRatio = double.Parse(input[5]);
                }
            }
            return returnValue;
        }

        public static ErrorRatios Default()
        {
            var returnValue = new ErrorRatios
            {
                TimeStamp = 0,
                BitErrorRatio = 0.5,
                FillerSymbolRatio = null,
                FrameErrorRatio = null,
                SymbolErrorRatio = null,
                IllegalSymbolRatio = null,
                DisparityErrorRatio = null,
                BlockErrorRatio = null
            };

            return returnValue;
        }

        public string ToScpiString(ErrorRatios value)
        {
            return this.ToString();
        }

        public ErrorRatios FromInstrument(VFVisaInstrument instrument, string query)
        {
            ScpiValueStringArray counter = new ScpiValueStringArray();
            return ErrorRatios.FromStringArray(counter.FromInstrument(instrument, query));
        }
    }
}
