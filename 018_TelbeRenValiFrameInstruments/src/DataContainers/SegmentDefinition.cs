/*
 * Reads segment definitions from an instrument as a flat integer list through ScpiValueIntArray,
 * then groups the integers pairwise into id and length records. Those records are appended to the
 * collection itself. Converting the collection to a SCPI string always throws
 * NotSupportedException.
 */
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.VisaInstrument;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelbeRen.ValiFrame.Instruments.DataContainers
{
    public struct SegmentDefinition
    {
        public int Id { get; set; }
        public int Length { get; set; }
    }

    public class SegmentDefinitions : List<SegmentDefinition>, IScpiValue<SegmentDefinitions>
    {
        public string ToScpiString(SegmentDefinitions value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Appends to whatever the list already holds rather than replacing it, so reading twice
        /// into one instance keeps both results; returns this so the call can be chained.
        /// </summary>
        public SegmentDefinitions FromInstrument(VFVisaInstrument instrument, string query)
        {
            var scpiValue = new ScpiValueIntArray();
            var ints = scpiValue.FromInstrument(instrument, query);
            AddRange(ParsePairs(ints));
            return this;
        }

        /// <summary>
        /// As an iterator this runs lazily, so the uneven-count check throws on first enumeration,
        /// not at the call. Example: 3,100,5,200 yields {3,100} then {5,200}; an empty source
        /// yields nothing.
        /// </summary>
        public static IEnumerable<SegmentDefinition> ParsePairs(IEnumerable<int> source)
        {
            if (source.Count() % 2 != 0)
            {
                throw new VFException("Source cannot be parsed as pairs, source has uneven count.");
            }

            while (source.Any())
            {
                yield return new SegmentDefinition { Id = source.ElementAt(0), Length = source.ElementAt(1) };
                source = source.Skip(2);
            }
        }
    }
}
