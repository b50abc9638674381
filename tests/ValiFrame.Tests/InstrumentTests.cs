using System;
using TelbeRen.ValiFrame.Instruments;
using Xunit;

namespace ValiFrame.Tests
{
    public class InstrumentTests
    {
        [Fact]
        public void N4877ASetsAndReadsClockRecoverySettingsThroughVisa()
        {
            var cdr = new VFAgN4877A();
            cdr.Connect("TCPIP0::localhost::inst0::INSTR", TimeSpan.FromSeconds(1), true, true);
            cdr.SetRateDividerRatio(4);
            cdr.EnableAutoSelectPeaking(true);
            Assert.Equal(4, cdr.GetRateDividerRatio());
            Assert.True(cdr.QueryAutoSelectPeakingSettingStatus());
        }
    }
}
