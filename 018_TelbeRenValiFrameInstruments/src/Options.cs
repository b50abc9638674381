using System;
using System.Collections.Generic;
using System.Linq;
using TelbeRen.ValiFrame.Base.Utilities;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// Helper class dealing with options of the M8195A
    /// </summary>
    public static class Options
    {
        /// <summary>
        /// Convert string of type <code>"Option001,Option002"</code> into a list of known options
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        internal static IEnumerable<M8195AOptions> Parse(string options)
        {
            var opts = from o in options.Split(',') select o.Trim();
            var allOptions = GetAllOptions();

            return from s in opts
                   join a in allOptions on s equals a.GetDisplayName()
                   select a;
        }

        /// <summary>
        /// Get all known options of the M8195A
        /// </summary>
        /// <returns></returns>
        internal static IEnumerable<M8195AOptions> GetAllOptions()
        {
            return Enum.GetValues(typeof(M8195AOptions)).Cast<M8195AOptions>();
        }

        /// <summary>
        /// Get a string of all known options of the M8195A seperated by commas
        /// </summary>
        /// <returns></returns>
        internal static string GetAllOptionsString()
        {
            return string.Join(",", GetAllOptions().Select(o => o.GetDisplayName()));
        }

        /// <summary>
        /// Check option to support a channel option
        /// </summary>
        /// <param name="channelOption">Option identifying a channel option</param>
        /// <param name="options">Array with support options</param>
        /// <returns></returns>
        public static bool SupportsChannelOption(M8195AOptions channelOption, M8195AOptions[] options)
        {
            switch (channelOption)
            {
                case M8195AOptions.Option001:
                    return true;
                case M8195AOptions.Option002:
                    return options.Contains(M8195AOptions.Option002) || options.Contains(M8195AOptions.Option004)
                        || options.Contains(M8195AOptions.OptionU02) || options.Contains(M8195AOptions.OptionU04);
                case M8195AOptions.Option004:
                    return options.Contains(M8195AOptions.Option004) || options.Contains(M8195AOptions.OptionU04);
                default:
                    throw new ArgumentException("Not a channel related option");
            }
        }
    }
}
