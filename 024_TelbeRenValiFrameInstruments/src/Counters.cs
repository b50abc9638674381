namespace TelbeRen.ValiFrame.Instruments
{
    using System;
    using TelbeRen.ValiFrame.Base;
    using TelbeRen.ValiFrame.VisaInstrument;

    /// <summary>
    /// Class to hold measured values of error counters.
    /// Counter results can be read with :FETCh:SEQuence:PATTern:CHECk:COUNters?
    /// </summary>
    public class Counters : IScpiValue<Counters>
    {
        /// <summary>
        /// Seconds since (around) 1970
        /// </summary>
        public double TimeStamp;

        /// <summary>
        /// Number of measured high symbols
        /// </summary>
        public double Counted1s;

        /// <summary>
        /// Number of measured low symbols
        /// </summary>
        public double Counted0s;

        /// <summary>
        /// Number of erroneous 1-symbols measured
        /// </summary>
        public double Erroneous1s;

        /// <summary>
        /// Number of erroneous 0-symbols measured
        /// </summary>
        public double Erroneous0s;

        /// <summary>
        /// Number of filler symbols measured
        /// </summary>
        public double? FillerSymbols;

        /// <summary>
        /// Number of frames measured
        /// </summary>
        public double? Frames;

        /// <summary>
        /// Number of erroneous frames measured
        /// </summary>
        public double? ErroredFrames;

        /// <summary>
        /// Number of Compared Symbols measured
        /// </summary>
        public double? ComparedSymbols;

        /// <summary>
        /// Number of Errored Symbols measured
        /// </summary>
        public double? ErroredSymbols;

        /// <summary>
        /// Number of Illegal Symbols measured
        /// </summary>
        public double? IllegalSymbols;

        /// <summary>
        /// Number of Wrong Disparity measured
        /// </summary>
        public double? WrongDisparity;

        /// <summary>
        /// Number of Received Symbols measured
        /// </summary>
        public double? ReceivedSymbols;

        /// <summary>
        /// Number of Compared Blocks measured
        /// </summary>
        public double? Blocks;

        /// <summary>
        /// Number of Errored Blocks measured
        /// </summary>
        public double? ErroredBlocks;

        /// <summary>
        /// Number of illegal sync headers measured
        /// </summary>
        public double? IllegalSyncHeaders;

        /// <summary>
        /// Number of modified filler symbols measured
        /// </summary>
        public double? ModifiedFillerSymbols;

        /// <summary>
        /// Convert from instrument provided value to .NET value
        /// </summary>
        /// <param name="input">encoded return value of type string[] from instrument</param>
        /// <returns>converted return value of of .NET type Counters</returns>
        public static Counters FromStringArray(string[] input)
        {
            Counters returnValue = new Counters();
            returnValue.TimeStamp = double.Parse(input[0]);
            returnValue.Counted1s = double.Parse(input[2]);
            returnValue.Counted0s = double.Parse(input[3]);
            returnValue.Erroneous1s = double.Parse(input[4]);
            returnValue.Erroneous0s = double.Parse(input[5]);
            if (input.Length > 6)
            {
                if (input.Length > 13) // KR4
                {
                    returnValue.ComparedSymbols = double.Parse(input[6]);
                    returnValue.ErroredSymbols = double.Parse(input[7]);
                    returnValue.IllegalSymbols = double.Parse(input[8]);
                    returnValue.WrongDisparity = double.Parse(input[9]);
                    returnValue.FillerSymbols = double.Parse(input[10]);
                    returnValue.ReceivedSymbols = double.Parse(input[11]);
                    returnValue.Frames = double.Parse(input[12]);
                    returnValue.ErroredFrames = double.Parse(input[13]);
                }
                else
                {
                    returnValue.Blocks = double.Parse(input[6]);
                    returnValue.ErroredBlocks = double.Parse(input[7]);
                    returnValue.IllegalSyncHeaders = double.Parse(input[8]);
                    returnValue.FillerSymbols = double.Parse(input[9]);
                    returnValue.ModifiedFillerSymbols = double.Parse(input[10]);
                    returnValue.Frames = double.Parse(input[11]);
                    returnValue.ErroredFrames = double.Parse(input[12]);
                }
            }
            return returnValue;
        }

        public static Counters Default()
        {
            var returnValue = new Counters()
            {
                TimeStamp = 0,
                Counted1s = 1,
                Counted0s = 1,
                Erroneous1s = 0,
                Erroneous0s = 0,
                FillerSymbols = null,
                Frames = null,
                ErroredFrames = null,
                ComparedSymbols = null,
                ErroredSymbols = null,
                IllegalSymbols = null,
                WrongDisparity = null,
                ReceivedSymbols = null,
                Blocks = null,
                ErroredBlocks = null,
                IllegalSyncHeaders = null,
                ModifiedFillerSymbols = null
            };
            return returnValue;
        }

        public string ToScpiString(Counters value)
        {
            return this.ToString();
        }

        public Counters FromInstrument(VFVisaInstrument instrument, string query)
        {
            ScpiValueStringArray counter = new ScpiValueStringArray();
            return Counters.FromStringArray(counter.FromInstrument(instrument, query));
        }

        public double CountedBits
        {
            get { return Counted1s + Counted0s; }
        }

        public double ErroneousBits
        {
            get { return Erroneous1s + Erroneous0s; }
        }
    }
}
