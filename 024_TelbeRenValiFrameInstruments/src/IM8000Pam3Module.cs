/*
 * A PAM3 module contract that lists its CyroDexChannel channels and supports transactions.
 */
using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000Pam3Module : ITransaction
    {
        IEnumerable<CyroDexChannel> Channels { get; }
    }
}
