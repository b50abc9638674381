/*
 * Extension methods that switch a channel to PAM3 line coding and load a custom symbol mapping
 * after checking it. SetCustomMapping requires CUSTom mapping to be selected first, then validates
 * the format of each symbol and that they are all distinct before anything is written.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;
    using TelbeRen.ValiFrame.VFGlobals;

    public static class IM8000Pam3ChannelExtension
    {
        public static void EnablePam3(this IM8000Pam3Channel channel)
        {
            channel.Pam3Channel.LineCoding.Set(M8000LineCodingE.PAM3);
        }

        public static void SetCustomMapping(this IM8000Pam3Channel channel, string symbol0, string symbol1, string symbol2, string symbol3)
        {
            var symbolMapping = channel.Pam3Channel.SymbolMapping.Get();
            if (symbolMapping != M8000SymbolMappingE.CUSTom)
            {
                // Checked before any symbol is validated, so a wrong mode is reported even for
                // valid symbols.
                throw new Exception("Custom mapping is not enabled but tried to set custom mapping values");
            }

            ValidateCustomMappingSymbol(symbol0);
            ValidateCustomMappingSymbol(symbol1);
            ValidateCustomMappingSymbol(symbol2);
            ValidateCustomMappingSymbol(symbol3);
            
            ValidateDistinctSymbols(symbol0, symbol1, symbol2, symbol3);

            // Sent as one comma-separated string in symbol order, for example 00,01,11,10.
            var symbolsAsString = string.Join(",", new [] {symbol0, symbol1, symbol2, symbol3});
            channel.Pam3Channel.CustomSymbolMapping.Set(symbolsAsString);
        }

        private static void ValidateCustomMappingSymbol(string symbol)
        {
            // Exactly two characters, each 0 or 1, so only 00, 01, 10 and 11 pass.
            var pattern = @"^[01]{1}[01]{1}$"; //line = 0 or 1, neighbor = 0 or 1
            var regex = new Regex(pattern, RegexOptions.None, Globals.DefaultRegexTimeout);
            var match = regex.Match(symbol);
            if (!match.Success)
            {
                throw new ArgumentException($"Invalid custom mapping symbol {symbol}. Must be two characters long and only contain 0 and 1");
            }
        }

        private static void ValidateDistinctSymbols(params string[] symbols)
        {
            var numberOfSymbols = symbols.Count();
            // With four symbols drawn from four possible values, distinctness makes the mapping a
            // permutation of them.
            var numberOfDistinctSymbols = symbols.Distinct().Count();
            if (numberOfSymbols != numberOfDistinctSymbols)
            {
                throw new ArgumentException($"All symbols must be distinct, duplicates are not allowed ({string.Join(",", symbols)})");
            }
        }
    }
}
