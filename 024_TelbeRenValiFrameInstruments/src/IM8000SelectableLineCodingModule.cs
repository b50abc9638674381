/*
 * A module with selectable line coding that lists its CyroDexChannel channels and supports
 * transactions.
 */
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000SelectableLineCodingModule : ITransaction
    {
        IEnumerable<CyroDexChannel> Channels { get; }
    }
}
